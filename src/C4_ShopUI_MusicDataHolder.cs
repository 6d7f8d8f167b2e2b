using UnityEngine;

/// <summary>
/// Attached to a music row holder so buttons can find the music the row shows.
/// </summary>
public class C4_ShopUI_MusicDataHolder : MonoBehaviour {

    public C4_ShopUI_MusicDataScriptableObject musicDataScriptableObject;

}
