using UnityEngine;

/// <summary>
/// Loads the free-play pages; the pages' own content is not in this project.
/// </summary>
public class CFreePlayMgr
{
    CFreePlayPage shown;

    public CFreePlayPage get()
    {
        return shown;
    }

    /// <summary>
    /// Shows the page of pageType under root in place of the one shown, then calls onLoaded.
    /// </summary>
    public void load(GameObject root, int pageType, System.Action onLoaded)
    {
        if (shown != null)
            Object.Destroy(shown.gameObject);
        GameObject page = new GameObject("FreePlayPage" + pageType);
        page.transform.parent = root.transform;
        shown = page.AddComponent<CFreePlayPage>();
        shown.pageType = pageType;
        if (onLoaded != null)
            onLoaded();
    }
}
