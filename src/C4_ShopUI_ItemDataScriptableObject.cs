/*
 * Data asset for a shop item: its name, icon, currency type and price text, plus description
 * entries per language. Each entry carries a short preview text and a detail description given
 * either as a sprite or as text.
 */
using UnityEngine;
using System;

public class C4_ShopUI_ItemDataScriptableObject : C4_ShopUI_BuyableScriptableObject
{
    [Tooltip("the string shown for an item's name")]
    [SerializeField]
    public string itemName;

    [Tooltip("a 201*201 sprite for an item")]
    [SerializeField]
    public Sprite itemSprite;

    [Tooltip("either bit/frag")]
    [SerializeField]
    public C4_ShopUI_PriceType.PriceType itemPriceType;

    [Tooltip("the string for an item's price. e.g. HKD 15.00")]
    [SerializeField]
    public string itemPrice;

    /// <summary>
    /// Each entry is tied to one language through its language field; the array may hold any number
    /// of entries.
    /// </summary>
    public DescriptionInfo[] descriptionInfoList;

    [Serializable]
    public struct DescriptionInfo
    {
        [SerializeField] 
        public C4_ShopUI_MultiLangManager.Language language;

        [Tooltip("a short description text before user press the detail button of an item")]
        [SerializeField]
        public string itemPreviewDescription;

        [Tooltip("Detail description text shown after the detail button is pressed in item page\n\nOnly useful if Item Detail Description Sprite is null.\n\n use \\n to add newline")]
        [SerializeField]
        public string itemDetailDescriptionText;

        [Tooltip("A top left anchor sprite shown after the detail button is pressed in item page.\n\nIf this is assigned(not none), Item Detail Description Text will be ignored.")]
        [SerializeField]
        public Sprite itemDetailDescriptionSprite;
    }
}
