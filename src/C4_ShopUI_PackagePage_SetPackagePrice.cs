/*
 * Writes the given price string into the TextMesh on this object.
 */
using UnityEngine;

public class C4_ShopUI_PackagePage_SetPackagePrice : MonoBehaviour {

    public void SetPackagePrice(string packagePrice)
    {
        this.GetComponent<TextMesh>().text = packagePrice;
    }
}
