using UnityEngine;

/// <summary>
/// The base of the shop's data entries; UID names an entry, and PlayDetailAnimation finds a row by
/// it.
/// </summary>
public class C4_ShopUI_BuyableScriptableObject : ScriptableObject
{
    [Tooltip("unique id of this entry")]
    [SerializeField]
    public string UID;
}
