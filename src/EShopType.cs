/// <summary>
/// The shop type kept on each purchase record: STORE or CODE.
/// </summary>
public enum EShopType
{
    STORE,
    CODE
}
