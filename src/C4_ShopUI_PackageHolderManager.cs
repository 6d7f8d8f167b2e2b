/*
 * Per-row references for a package prefab, filled in by the package page manager when it creates
 * the row.
 */
using UnityEngine;

public class C4_ShopUI_PackageHolderManager : MonoBehaviour {

    [HideInInspector]
    public C4_ShopUI_AudioPlayersHolder audioPlayersHolder;
    
    [HideInInspector]
    public C4_ShopUI_PackageDataHolder packageDataHolder;
  
    public C4_ShopUI_PackagePrefabButtonsReference packagePrefabButtonReference;

    [HideInInspector]
    public C4_Shop_UI_AudioPlayer[] audioPlayers;
}
