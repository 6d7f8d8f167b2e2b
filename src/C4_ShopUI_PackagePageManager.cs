/*
 * Builds the package page rows and adds detail-view handling on top of the base manager. Each row
 * gets a holder, the package prefab, and one song icon per song, with preview audio, buy, detail
 * and collapse events wired, and its three button colliders are registered in
 * allButtonsColliderInPackagePage. Opening a detail view locks the row's scrolling and may stop
 * preview audio. Pushing the row to the top then expands the prefab, and a finished collapse
 * unlocks scrolling again.
 */
using UnityEngine;

public class C4_ShopUI_PackagePageManager : C4_ShopUI_BuyableObjectBaseManagerWithDefailButton<C4_ShopUI_PackagePageManager, C4_ShopUI_PackageDataScriptableObject>
{
    public GameObject songIconPrefab;
    public GameObject packagePrefabExcludeSongIcon;

    /// <summary>
    /// Returns the row index opened by the base class, or -1 while a package is still in detail
    /// mode, in which case nothing else happens.
    /// </summary>
    public override int PlayDetailAnimation(string UID)
    {
        int rtn = base.PlayDetailAnimation(UID);

        if (rtn == -1)
        {
            Debug.LogWarning("package page still in detail mode, call to play another PlayGotoTargetPackageDetailModeAnimation() using C4_ShopUI_MasterManager is not allowed, ignore call");
            return -1;
        }

        // This row's audio players stay unscrollable until onDetailCollapseFinished re-enables
        // them.
        holderGameObjectList[rtn].GetComponent<C4_ShopUI_AudioPlayersHolder>().SetScrollable(false);

        stopAudioAndPlayDefaultBGMIfDetailPackageSongIsNotAlreadyPlaying(rtn);

        return rtn;
    }

    /// <summary>
    /// Uses the default 316 row height. The AudioPlayersHolder is added to the holder itself, where
    /// PlayDetailAnimation and the audio check later find it with GetComponent.
    /// </summary>
    protected override void createSingleBuyableObject(int row)
    {
        C4_ShopUI_PackageDataScriptableObject concreteBuyableScriptableObject = concreteBuyableScriptableObjectList[row];
     
        GameObject newHolder = new GameObject();
        holderGameObjectList[row] = newHolder;
        Vector3 targetLocalPosition = new Vector3(0f, C4_ShopUI_Utility.GetWorldHeight(row), 0f);
        newHolder.transform.parent = transform;
        newHolder.transform.localPosition = targetLocalPosition;
        GameObject packagePrefab = GameObject.Instantiate(packagePrefabExcludeSongIcon, Vector3.zero, Quaternion.identity);
        packagePrefab.transform.parent = newHolder.transform;
        packagePrefab.transform.localPosition = new Vector3(960f, 0f, 1f);
        C4_ShopUI_PackageHolderManager packageHolderManager = packagePrefab.GetComponent<C4_ShopUI_PackageHolderManager>();
        packageHolderManager.audioPlayersHolder = newHolder.AddComponent<C4_ShopUI_AudioPlayersHolder>();
        C4_ShopUI_PackagePrefabButtonsReference packagePrefabButtonsReference = packageHolderManager.packagePrefabButtonReference;

        // Both arrays are sized by the song count, and the one audio player array is shared by the
        // holder manager and the AudioPlayersHolder.
        GameObject[] songIcons = new GameObject[concreteBuyableScriptableObject.songDataList.Length];

        C4_Shop_UI_AudioPlayer[] songIconAudioPlayersAttachedScripts = new C4_Shop_UI_AudioPlayer[concreteBuyableScriptableObject.songDataList.Length];
        packageHolderManager.audioPlayers = songIconAudioPlayersAttachedScripts;

        for (int i = 0; i < concreteBuyableScriptableObject.songDataList.Length; i++)
        {
            GameObject songIcon = GameObject.Instantiate(songIconPrefab, Vector3.zero, Quaternion.identity);
            songIcons[i] = songIcon;
            songIcon.transform.parent = newHolder.transform;
            // Icons are spaced 220 apart starting at 149: song 0 sits at x 149 and song 3 at x
            // 809.
            songIcon.transform.localPosition = new Vector3((149 + i * 220), 0f, -5f);
            C4_ShopUI_SongIconSwitchSprite songIconSpriteSwitchScript = songIcon.GetComponentInChildren<C4_ShopUI_SongIconSwitchSprite>();
            songIconSpriteSwitchScript.SetSprite(concreteBuyableScriptableObject.songDataList[i].songIconSprite);
            
            C4_Shop_UI_AudioPlayer audioPlayerScript = songIcon.GetComponent<C4_Shop_UI_AudioPlayer>();
            songIconAudioPlayersAttachedScripts[i] = audioPlayerScript;
            audioPlayerScript.AudioClipID = concreteBuyableScriptableObject.songDataList[i].songAudioPreviewID;
            audioPlayerScript.BGCoverSpriteID = concreteBuyableScriptableObject.songDataList[i].BGCoverSpriteID;

            // songNames must have at least as many elements as songDataList, or this indexing
            // throws.
            packagePrefabButtonsReference.songNames[i].sprite = concreteBuyableScriptableObject.songDataList[i].songNameSprite;
        }

        packagePrefab.GetComponent<C4_ShopUI_PackagePrefabAnimator>().songIcons = songIcons;
        packageHolderManager.audioPlayersHolder.audioPlayers = songIconAudioPlayersAttachedScripts;
        packageHolderManager.packageDataHolder = newHolder.AddComponent<C4_ShopUI_PackageDataHolder>();
        packageHolderManager.packageDataHolder.packageDataScriptableObject = concreteBuyableScriptableObject;
      
        packagePrefabButtonsReference.dataHolder = packageHolderManager.packageDataHolder;
   
        packagePrefabButtonsReference.onBuyButtonPressEvent += actionToBuyButtonPress;
        packagePrefabButtonsReference.onDetailButtonPressEvent += actionToDetailButtonPress;
        // The animator's collapse event is what triggers the base class's back-button handling.
        newHolder.GetComponentInChildren<C4_ShopUI_PackagePrefabAnimator>().onCollapse += actionToDetailBackButtonPress;

        // Each row adds three colliders to the shared list, so n rows contribute 3n entries.
        allButtonsColliderInPackagePage.Add(packagePrefabButtonsReference.buyButtonHolder.GetComponentInChildren<BoxCollider2D>());
        allButtonsColliderInPackagePage.Add(packagePrefabButtonsReference.detailButtonHolder.GetComponentInChildren<BoxCollider2D>());
        allButtonsColliderInPackagePage.Add(packagePrefabButtonsReference.detailButtonBackHolder.GetComponentInChildren<BoxCollider2D>());

        updateSingleBuyableObject(row);
    }

    /// <summary>
    /// Runs the base collapse handling first, then lets the row scroll again.
    /// </summary>
    protected override void onDetailCollapseFinished(int row)
    {
        base.onDetailCollapseFinished(row);

        holderGameObjectList[row].GetComponent<C4_ShopUI_AudioPlayersHolder>().SetScrollable(true);
      
    }
    
    /// <summary>
    /// Expands the prefab at the same speed that was used to push the row to the top.
    /// </summary>
    protected override void onPushTargetRowToTopFinished(int row, float pushSpeed)
    {
        base.onPushTargetRowToTopFinished(row, pushSpeed);

        holderGameObjectList[row].GetComponentInChildren<C4_ShopUI_PackagePrefabAnimator>().Expand(pushSpeed);
    }

    /// <summary>
    /// Stops every audio player and resumes background music unless one of the target row's
    /// previews is already playing. A row with no songs always takes the stop path.
    /// </summary>
    private void stopAudioAndPlayDefaultBGMIfDetailPackageSongIsNotAlreadyPlaying(int targetRow)
    {
        C4_Shop_UI_AudioPlayer[] targetRowIconsWithAudioPlayer = holderGameObjectList[targetRow].GetComponent<C4_ShopUI_AudioPlayersHolder>().audioPlayers;

        bool noSongIsPlaying = true;

        foreach (C4_Shop_UI_AudioPlayer aplayer in targetRowIconsWithAudioPlayer)
        {
            if (aplayer.AudioSource.isPlaying)
            {
                noSongIsPlaying = false;
                break;
            }
        }

        if (noSongIsPlaying)
        {
            CSingleton<C4_Shop_UI_AudioManager>.Instance.StopAllAudioPlayerAndContinueBGM();
        }

    }

    /// <summary>
    /// Refreshes only the holder name, package name and price; song icons and preview audio are set
    /// once, in createSingleBuyableObject. The name sprite is shown if it is set, and the text mesh
    /// otherwise.
    /// </summary>
    public override void updateSingleBuyableObject(int row)
    {
        GameObject targetHolder = holderGameObjectList[row];
        C4_ShopUI_PackageDataScriptableObject buyableScriptableObject = concreteBuyableScriptableObjectList[row];
        C4_ShopUI_PackageHolderManager packageHolderManager = targetHolder.GetComponentInChildren<C4_ShopUI_PackageHolderManager>();

        targetHolder.name = "package - " + buyableScriptableObject.packageNameString;

        C4_ShopUI_PackagePrefabButtonsReference packagePrefabButtonsReference = packageHolderManager.packagePrefabButtonReference;
        packagePrefabButtonsReference.nameSprite.sprite = buyableScriptableObject.packageNameSprite;
        packagePrefabButtonsReference.nameTextMesh.text = buyableScriptableObject.packageNameString;
        packagePrefabButtonsReference.priceString.text = buyableScriptableObject.packagePriceString;

        if (packagePrefabButtonsReference.nameSprite.sprite != null)
        {
            packagePrefabButtonsReference.nameSprite.gameObject.SetActive(true);
            packagePrefabButtonsReference.nameTextMesh.gameObject.SetActive(false);
        }
        else
        {
            packagePrefabButtonsReference.nameTextMesh.gameObject.SetActive(true);
            packagePrefabButtonsReference.nameSprite.gameObject.SetActive(false);
        }
    }
}
