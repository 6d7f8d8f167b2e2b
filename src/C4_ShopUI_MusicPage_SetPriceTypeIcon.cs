/*
 * Shows bitIcon on this object's SpriteRenderer for a Bit price, and fragIcon for every other
 * price type.
 */
using UnityEngine;

public class C4_ShopUI_MusicPage_SetPriceTypeIcon : MonoBehaviour {

    public Sprite bitIcon;
    public Sprite fragIcon;

    public void SetPriceTypeIcon(C4_ShopUI_PriceType.PriceType priceType)
    {
        this.GetComponent<SpriteRenderer>().sprite = priceType == C4_ShopUI_PriceType.PriceType.Bit ? bitIcon : fragIcon;
    }
}
