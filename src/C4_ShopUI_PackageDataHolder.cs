/*
 * Component holding the package data asset that belongs to its row.
 */
using UnityEngine;

public class C4_ShopUI_PackageDataHolder : MonoBehaviour {

    public C4_ShopUI_PackageDataScriptableObject packageDataScriptableObject;

}
