using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A shop page whose rows also open a detail view: a detail press pushes the row to the top and
/// opens it; the row's collapse ends the detail view.
/// </summary>
public abstract class C4_ShopUI_BuyableObjectBaseManagerWithDefailButton<TManager, TData> : C4_ShopUI_BuyableObjectBaseManager<TManager, TData>
    where TManager : MonoBehaviour
    where TData : C4_ShopUI_BuyableScriptableObject
{
    public float pushSpeed = 4f;

    /// <summary>
    /// Every button collider of the page; they are off while a row is pushed to the top.
    /// </summary>
    [HideInInspector]
    public List<BoxCollider2D> allButtonsColliderInPackagePage = new List<BoxCollider2D>();

    private bool isInDetailMode;
    private int detailRow;

    /// <summary>
    /// Returns -1 while a detail view is open; otherwise starts pushing the row of UID to the top and
    /// returns that row.
    /// </summary>
    public virtual int PlayDetailAnimation(string UID)
    {
        if (isInDetailMode)
            return -1;

        int row = System.Array.FindIndex(concreteBuyableScriptableObjectList, data => data.UID == UID);
        isInDetailMode = true;
        detailRow = row;
        SetAllButtonsEnabled(false);
        scrollerScript.MoveRowToTop(row, pushSpeed, () => onPushTargetRowToTopFinished(row, pushSpeed));
        return row;
    }

    protected void actionToDetailButtonPress(TData data)
    {
        PlayDetailAnimation(data.UID);
    }

    protected void actionToDetailBackButtonPress()
    {
        onDetailCollapseFinished(detailRow);
    }

    protected virtual void onPushTargetRowToTopFinished(int row, float pushSpeed)
    {
        SetAllButtonsEnabled(true);
    }

    protected virtual void onDetailCollapseFinished(int row)
    {
        isInDetailMode = false;
        SetAllButtonsEnabled(true);
    }

    void SetAllButtonsEnabled(bool enabled)
    {
        foreach (BoxCollider2D buttonCollider in allButtonsColliderInPackagePage)
        {
            buttonCollider.enabled = enabled;
        }
    }
}
