/// <summary>
/// Currency kinds that an item or song can be priced in.
/// </summary>
public class C4_ShopUI_PriceType
{
    public enum PriceType { Bit, Frag };
}
