/*
 * Builds and refreshes the music page rows, one per music data asset. createSingleBuyableObject
 * makes an empty holder at the row's height, instantiates the music prefab under it, attaches
 * holder components and wires events. It then calls updateSingleBuyableObject to copy the asset's
 * fields onto the prefab. Difficulty clicks from any row are re-raised through
 * OnLevelButtonClicked.
 */
using UnityEngine;

public class C4_ShopUI_MusicPageManager : C4_ShopUI_BuyableObjectBaseManager<C4_ShopUI_MusicPageManager, C4_ShopUI_MusicDataScriptableObject>
{
    [SerializeField]
    private GameObject musicPrefab;

    public delegate void levelButtonClicked(C4_ShopUIMusicLevelAddUnlockNotice.ClickedSongData data);

    /// <summary>
    /// Raised whenever any row's difficulty notice reports a click; subscribers receive the clicked
    /// song data unchanged.
    /// </summary>
    public event levelButtonClicked OnLevelButtonClicked;

    /// <summary>
    /// Writes into holderGameObjectList at index row and reads the asset at that index during the
    /// update step, so both lists must already be sized.
    /// </summary>
    protected override void createSingleBuyableObject(int row)
    {
        GameObject newHolder = new GameObject();
        holderGameObjectList[row] = newHolder;
        // Rows stack downward from 622 in steps of 316: row 0 sits at 622, row 1 at 306 and row 2
        // at -10.
        Vector3 targetLocalPosition = new Vector3(0f, C4_ShopUI_Utility.GetWorldHeight(row, C4_ShopUI_Utility.DEFAULT_ROWHEIGHT), 0f);
        newHolder.transform.parent = transform;
        newHolder.transform.localPosition = targetLocalPosition;
        GameObject newMusicPrefab = GameObject.Instantiate(this.musicPrefab, Vector3.zero, Quaternion.identity);
        newMusicPrefab.transform.parent = newHolder.transform;
        newMusicPrefab.transform.localPosition = new Vector3(960f, 0, 1);
        C4_ShopUI_MusicHolderManager musicHolderManagerScript = newMusicPrefab.GetComponent<C4_ShopUI_MusicHolderManager>();
        // The audio and data holder components go on the row holder rather than the prefab, and
        // the manager script keeps references to them for the update step.
        musicHolderManagerScript.audioPlayersHolder = newHolder.AddComponent<C4_ShopUI_AudioPlayersHolder>();
        musicHolderManagerScript.musicDataHolder = newHolder.AddComponent<C4_ShopUI_MusicDataHolder>();
        musicHolderManagerScript.audioPlayer = musicHolderManagerScript.GetComponentInChildren<C4_Shop_UI_AudioPlayer>();
        musicHolderManagerScript.switchSpriteScript = musicHolderManagerScript.GetComponentInChildren<C4_ShopUI_SongIconSwitchSprite>();
        C4_ShopUIMusicLevelAddUnlockNotice[] musicAddNoticeScripts = newMusicPrefab.GetComponentsInChildren<C4_ShopUIMusicLevelAddUnlockNotice>();

        // Every difficulty notice in the prefab forwards its clicks here, and all of them are
        // given the same page scroller taken from scrollerScript.
        for (int i = 0; i < musicAddNoticeScripts.Length; i++)
        {
            musicAddNoticeScripts[i].OnMusicLevelClick += OnMusicLevelClick;
            musicAddNoticeScripts[i].pageToScroll = scrollerScript.GetComponent<C4_ShopUI_PageScroller>();
        }

        // Buy presses from this row go to the base class's actionToBuyButtonPress along with the
        // row's data asset.
        musicHolderManagerScript.musicPrefabbuttonsRef.onBuyButtonPressEvent += actionToBuyButtonPress;
        this.updateSingleBuyableObject(row);
    }

    /// <summary>
    /// Relays a notice click to OnLevelButtonClicked; with no subscribers, the click is dropped.
    /// </summary>
    void OnMusicLevelClick(C4_ShopUIMusicLevelAddUnlockNotice.ClickedSongData data)
    {
        if (OnLevelButtonClicked != null)
            OnLevelButtonClicked(data);
    }

    /// <summary>
    /// Refreshes an existing row from its asset and looks up the manager script under the holder.
    /// The name text is set even when the name sprite is shown instead.
    /// </summary>
    public override void updateSingleBuyableObject(int row)
    {
        GameObject targetHolder = holderGameObjectList[row];
        C4_ShopUI_MusicDataScriptableObject buyableScriptableObject = concreteBuyableScriptableObjectList[row];
        C4_ShopUI_MusicHolderManager musicHolderManagerScript = targetHolder.GetComponentInChildren<C4_ShopUI_MusicHolderManager>();
    
        targetHolder.name = "music - " + buyableScriptableObject.musicNameString;
        musicHolderManagerScript.setNameTextMeshScript.SetName(buyableScriptableObject.musicNameString);

        if (string.IsNullOrEmpty(buyableScriptableObject.descString))
        {
            musicHolderManagerScript.DescTextMesh.gameObject.SetActive(false);
        }
        else
        {
            musicHolderManagerScript.DescTextMesh.gameObject.SetActive(true);
            musicHolderManagerScript.DescTextMesh.text = buyableScriptableObject.descString;
        }

        // Exactly one of the name sprite and the name text is left active, chosen by whether the
        // asset has a name sprite.
        if (buyableScriptableObject.musicNameSprite != null)
        {
            musicHolderManagerScript.setNameSpriteScript.SetNameSprite(buyableScriptableObject.musicNameSprite);
            musicHolderManagerScript.setNameSpriteScript.gameObject.SetActive(true);
            musicHolderManagerScript.setNameTextMeshScript.gameObject.SetActive(false);
        }
        else
        {
            musicHolderManagerScript.setNameTextMeshScript.gameObject.SetActive(true);
            musicHolderManagerScript.setNameSpriteScript.gameObject.SetActive(false);
        }


        musicHolderManagerScript.setPriceTypeIconScript.SetPriceTypeIcon(buyableScriptableObject.priceType);
        musicHolderManagerScript.setPriceStringScript.SetPriceString(concreteBuyableScriptableObjectList[row].musicPrice);
        musicHolderManagerScript.musicLevelController.setEventMusicCurrentLevel(buyableScriptableObject.playerCurrentPlayingLevel);
        bool casualAvailable = buyableScriptableObject.isCasualAvailable;
        bool normalAvailable = buyableScriptableObject.isNormalAvailable;
        bool hardAvailable = buyableScriptableObject.isHardAvailable;
        bool megaAvailable = buyableScriptableObject.isMegaAvailable;
        bool gigaAvailable = buyableScriptableObject.isGigaAvailable;
        musicHolderManagerScript.musicLevelController.setEventMusicAvailableLevel(casualAvailable, normalAvailable, hardAvailable, megaAvailable, gigaAvailable);
        musicHolderManagerScript.musicLevelController.setEventMusicLockedLevel(buyableScriptableObject.isCasualLocked, buyableScriptableObject.isNormalLocked, buyableScriptableObject.isHardLocked, buyableScriptableObject.isMegaLocked, buyableScriptableObject.isGigaLocked);
        musicHolderManagerScript.audioPlayer.AudioClipID = buyableScriptableObject.eventPreviewMusicID;
        // Replaces the holder's player list with a new one-element array holding only this row's
        // preview player.
        musicHolderManagerScript.audioPlayersHolder.audioPlayers = new C4_Shop_UI_AudioPlayer[1] { musicHolderManagerScript.audioPlayer };
        musicHolderManagerScript.switchSpriteScript.SetSprite(buyableScriptableObject.musicIcon);
        // Pointing the buttons' dataHolder at this holder is what lets a buy press report the
        // current asset.
        musicHolderManagerScript.musicDataHolder.musicDataScriptableObject = concreteBuyableScriptableObjectList[row];
        musicHolderManagerScript.musicPrefabbuttonsRef.dataHolder = musicHolderManagerScript.musicDataHolder;
    }
}
