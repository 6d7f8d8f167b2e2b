/*
 * Shows the given item detail string in this object's TextMesh.
 */
using UnityEngine;

public class C4_ShopUI_ItemPage_SetItemDetail : MonoBehaviour
{
    public void SetItemDetail(string itemDetail)
    {
        this.GetComponent<TextMesh>().text = itemDetail;
    }
}
