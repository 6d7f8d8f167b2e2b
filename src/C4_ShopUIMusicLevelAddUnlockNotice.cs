using UnityEngine;

/// <summary>
/// The notice on one level of a music row: a click reports the row's song and this level; a drag
/// that starts here scrolls pageToScroll instead and is no click.
/// </summary>
public class C4_ShopUIMusicLevelAddUnlockNotice : MonoBehaviour {

    public struct ClickedSongData
    {
        public C4_ShopUI_MusicDataScriptableObject musicData;
        public EMapLevelName level;
    }

    public EMapLevelName level;
    public float dragThreshold = 10f;

    [HideInInspector]
    public C4_ShopUI_PageScroller pageToScroll;

    public event System.Action<ClickedSongData> OnMusicLevelClick;

    Vector3 pressMouse;
    bool dragging;

    void OnMouseDown()
    {
        pressMouse = Input.mousePosition;
        dragging = false;
        pageToScroll.BeginDrag();
    }

    void OnMouseDrag()
    {
        if (Vector3.Distance(Input.mousePosition, pressMouse) > dragThreshold)
            dragging = true;
        if (dragging)
            pageToScroll.Drag();
    }

    void OnMouseUpAsButton()
    {
        if (dragging || OnMusicLevelClick == null)
            return;
        ClickedSongData data = new ClickedSongData();
        data.musicData = GetComponentInParent<C4_ShopUI_MusicDataHolder>().musicDataScriptableObject;
        data.level = level;
        OnMusicLevelClick(data);
    }
}
