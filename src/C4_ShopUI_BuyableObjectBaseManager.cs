using UnityEngine;

/// <summary>
/// The base of a shop page: it builds one row per data entry at start and relays buy presses to
/// outside listeners.
/// </summary>
public abstract class C4_ShopUI_BuyableObjectBaseManager<TManager, TData> : CSingleton<TManager>
    where TManager : MonoBehaviour
    where TData : C4_ShopUI_BuyableScriptableObject
{
    public TData[] concreteBuyableScriptableObjectList;
    public C4_ShopUI_PageScroller scrollerScript;

    /// <summary>
    /// One row holder per entry, in the order of concreteBuyableScriptableObjectList.
    /// </summary>
    [HideInInspector]
    public GameObject[] holderGameObjectList;

    public delegate void buyButtonPressed(TData data);

    public event buyButtonPressed OnBuyButtonPressed;

    void Start()
    {
        holderGameObjectList = new GameObject[concreteBuyableScriptableObjectList.Length];
        for (int row = 0; row < concreteBuyableScriptableObjectList.Length; row++)
        {
            createSingleBuyableObject(row);
        }
    }

    protected abstract void createSingleBuyableObject(int row);

    public abstract void updateSingleBuyableObject(int row);

    protected void actionToBuyButtonPress(TData data)
    {
        if (OnBuyButtonPressed != null)
            OnBuyButtonPressed(data);
    }
}
