/*
 * Writes the given package name into the TextMesh on this object.
 */
using UnityEngine;

public class C4_ShopUI_PackagePage_SetPackageName : MonoBehaviour {

    public void SetPackageName(string packageName)
    {
        this.GetComponent<TextMesh>().text = packageName;
    }
}
