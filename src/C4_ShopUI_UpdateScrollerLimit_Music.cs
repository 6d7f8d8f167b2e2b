/*
 * Resets the music page scroller's limits every frame from the current row count.
 */
using UnityEngine;

public class C4_ShopUI_UpdateScrollerLimit_Music : MonoBehaviour
{
    public C4_ShopUI_PageScroller scrollerScript;
    public C4_ShopUI_MusicPageManager musicPagemanager;

    void Update()
    {
        scrollerScript.upperLimit = 0f;
        // The lower limit is the negated height at the row-count index: 3 rows give 326, while a
        // single row uses the two-row value 10 instead of -306.
        scrollerScript.lowerLimit = -C4_ShopUI_Utility.GetWorldHeight(musicPagemanager.concreteBuyableScriptableObjectList.Length);
        if (musicPagemanager.concreteBuyableScriptableObjectList.Length == 1)
        {
			scrollerScript.lowerLimit = -C4_ShopUI_Utility.GetWorldHeight(2);
        }
    }
}
