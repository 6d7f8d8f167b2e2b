using UnityEngine;

/// <summary>
/// Links a music prefab to its parts, and to the components on its row holder, which are assigned
/// at runtime.
/// </summary>
public class C4_ShopUI_MusicHolderManager : MonoBehaviour
{
    [HideInInspector]
    public C4_ShopUI_AudioPlayersHolder audioPlayersHolder;
    [HideInInspector]
    public C4_ShopUI_MusicDataHolder musicDataHolder;
    [HideInInspector]
    public C4_Shop_UI_AudioPlayer audioPlayer;
    [HideInInspector]
    public C4_ShopUI_SongIconSwitchSprite switchSpriteScript;

    public C4_ShopUI_MusicPrefabButtonReference musicPrefabbuttonsRef;
    public C4_ShopUI_MusicPage_SetMusicName setNameTextMeshScript;
    public TextMesh DescTextMesh;
    public C4_ShopUI_MusicPage_SetMusicNameSprite setNameSpriteScript;
    public C4_ShopUI_MusicPage_SetPriceTypeIcon setPriceTypeIconScript;
    public C4_ShopUI_MusicPage_SetPriceString setPriceStringScript;
    public C4_ShopUI_MusicPage_MusicLevelController musicLevelController;
}
