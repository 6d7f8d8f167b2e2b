using UnityEngine;

/// <summary>
/// Attached to a row holder: the row's preview players, and the switch for its page's scrolling.
/// </summary>
public class C4_ShopUI_AudioPlayersHolder : MonoBehaviour {

    public C4_Shop_UI_AudioPlayer[] audioPlayers;

    public void SetScrollable(bool scrollable)
    {
        GetComponentInParent<C4_ShopUI_PageScroller>().scrollable = scrollable;
    }
}
