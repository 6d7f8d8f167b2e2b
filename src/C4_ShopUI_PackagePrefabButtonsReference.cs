/*
 * Holds the package prefab's button holders and its text and sprite renderers. It turns buy and
 * detail presses into events that carry the row's package asset. Start hooks the CUI_Button found
 * under each holder, and dataHolder is read at press time, so it must be set before any press.
 */
using UnityEngine;

public class C4_ShopUI_PackagePrefabButtonsReference : MonoBehaviour
{
    [HideInInspector]
    public C4_ShopUI_PackageDataHolder dataHolder;

    public Transform buyButtonHolder;
	public Transform detailButtonHolder;
	public Transform detailButtonBackHolder;

	public TextMesh priceString;
    public TextMesh nameTextMesh;
    public SpriteRenderer nameSprite;
    
	public SpriteRenderer[] songNames;

    public delegate void OnPackageButtonPressEvent(C4_ShopUI_PackageDataScriptableObject packageData);
    /// <summary>
    /// Both events share one delegate type and pass the asset taken from dataHolder.
    /// </summary>
    public event OnPackageButtonPressEvent onBuyButtonPressEvent, onDetailButtonPressEvent;

    void Start()
    {
        CUI_Button buyButtonScript = this.buyButtonHolder.GetComponentInChildren<CUI_Button>();
        CUI_Button detailButtonScript = this.detailButtonHolder.GetComponentInChildren<CUI_Button>();
        buyButtonScript.onPressedEvent += this.BuyButton_onPressedEvent;
        detailButtonScript.onPressedEvent += this.DetailButton_onPressedEvent;
    }

    private void DetailButton_onPressedEvent()
    {
        onDetailButtonPressEvent(dataHolder.packageDataScriptableObject);
    }

    private void BuyButton_onPressedEvent()
    {
        onBuyButtonPressEvent(dataHolder.packageDataScriptableObject);
    }
}
