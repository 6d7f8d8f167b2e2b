/*
 * Writes the given price text into this object's TextMesh.
 */
using UnityEngine;

public class C4_ShopUI_MusicPage_SetPriceString : MonoBehaviour {

    public void SetPriceString(string price)
    {
        this.GetComponent<TextMesh>().text = price;
    }
}
