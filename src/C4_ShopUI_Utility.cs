/*
 * Shared row-height math and a screen-bounds check for the shop pages.
 */
using UnityEngine;

public class C4_ShopUI_Utility
{
    public const int DEFAULT_ROWHEIGHT = 316;

    /// <summary>
    /// Row 0 sits at 622 and each later row is one row height lower; row 2 with the default gives
    /// -10.
    /// </summary>
    public static int GetWorldHeight(int rowIndex, int overrideRowHeight = DEFAULT_ROWHEIGHT)
    {
        return 622 - rowIndex * overrideRowHeight;
    }

    public static bool isInsideScreen(Vector3 position)
    {
        // Limits are inclusive, so x from -1910 to 1910 and y from -300 to 1080 count as inside.
        if(position.x < -1910f || position.x > 1910f)
        {
            return false;
        }
        if(position.y < -300f || position.y > 1080f)
        {
            return false;
        }

        return true;
    }
}
