/*
 * Data asset for a purchasable bit bundle, adding display name and price text to the buyable base.
 */
using UnityEngine;

public class C4_ShopUI_BitDataScriptableObject : C4_ShopUI_BuyableScriptableObject
{
    [Tooltip("text for bit description. e.g. 300Bit")]
    [SerializeField]
    public string bitName;

    [Tooltip("price text for a bit purchase. e.g. HKD 270.00")]
    [SerializeField]
    public string bitPrice;
}
