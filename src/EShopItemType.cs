/// <summary>
/// The kinds of item a purchase record can hold: bits, premium, rank or package.
/// </summary>
public enum EShopItemType
{
    BITS,
    PREMIUM,
    RANK,
    PACKAGE
}
