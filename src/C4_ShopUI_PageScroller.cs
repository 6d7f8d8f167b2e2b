using System.Collections;
using UnityEngine;

/// <summary>
/// Drags its page up and down, held between upperLimit and lowerLimit (the larger), and moves the
/// page so that a given row stands at the top.
/// </summary>
public class C4_ShopUI_PageScroller : MonoBehaviour {

    public float upperLimit;
    public float lowerLimit;
    public bool scrollable = true;

    Vector3 dragStartMouse;
    float dragStartY;

    void OnMouseDown()
    {
        BeginDrag();
    }

    void OnMouseDrag()
    {
        Drag();
    }

    public void BeginDrag()
    {
        dragStartMouse = Input.mousePosition;
        dragStartY = transform.localPosition.y;
    }

    public void Drag()
    {
        if (!scrollable)
            return;
        Vector3 position = transform.localPosition;
        position.y = Mathf.Clamp(dragStartY + Input.mousePosition.y - dragStartMouse.y, upperLimit, lowerLimit);
        transform.localPosition = position;
    }

    /// <summary>
    /// Moves the page over 1 / speed seconds until row stands where row 0 stands at the top, then
    /// calls onArrived.
    /// </summary>
    public void MoveRowToTop(int row, float speed, System.Action onArrived)
    {
        StartCoroutine(moveRowToTop(row, speed, onArrived));
    }

    IEnumerator moveRowToTop(int row, float speed, System.Action onArrived)
    {
        Vector3 from = transform.localPosition;
        Vector3 to = new Vector3(from.x, C4_ShopUI_Utility.GetWorldHeight(0) - C4_ShopUI_Utility.GetWorldHeight(row), from.z);
        for (float t01 = 0; t01 < 1; t01 += Time.deltaTime * speed)
        {
            transform.localPosition = Vector3.Lerp(from, to, t01);
            yield return null;
        }
        transform.localPosition = to;
        if (onArrived != null)
            onArrived();
    }
}
