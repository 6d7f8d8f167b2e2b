using UnityEngine;

/// <summary>
/// Keeps a page's scroll range fitting its row count, which the page-specific subclass gives.
/// </summary>
public abstract class C4_ShopUI_UpdateScrollerLimit : MonoBehaviour
{
    public C4_ShopUI_PageScroller scrollerScript;

    protected abstract int updateRowCountToUse();

    void Update()
    {
        int rowCount = updateRowCountToUse();
        scrollerScript.upperLimit = 0f;
        scrollerScript.lowerLimit = -C4_ShopUI_Utility.GetWorldHeight(rowCount);
        // A single row is treated as two, as on the music page.
        if (rowCount == 1)
        {
            scrollerScript.lowerLimit = -C4_ShopUI_Utility.GetWorldHeight(2);
        }
    }
}
