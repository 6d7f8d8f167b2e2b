/*
 * Connects the prefab's buy button to an event carrying the row's music asset. The asset is read
 * from dataHolder at press time, so a press reports whatever the latest update assigned.
 */
using UnityEngine;

public class C4_ShopUI_MusicPrefabButtonReference : MonoBehaviour {

    [HideInInspector]
    public C4_ShopUI_MusicDataHolder dataHolder;
    public Transform buyButtonHolder;

    public delegate void OnMusicButtonPressEvent(C4_ShopUI_MusicDataScriptableObject musicData);
    public event OnMusicButtonPressEvent onBuyButtonPressEvent;

    void Start()
    {
        CUI_Button buyButtonScript = this.buyButtonHolder.GetComponentInChildren<CUI_Button>();
        buyButtonScript.onPressedEvent += this.BuyButton_onPressedEvent;
    }
  

    private void BuyButton_onPressedEvent()
    {
        onBuyButtonPressEvent(dataHolder.musicDataScriptableObject);
    }
}
