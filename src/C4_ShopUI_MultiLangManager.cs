/// <summary>
/// The languages that shop texts are written in.
/// </summary>
public class C4_ShopUI_MultiLangManager
{
    public enum Language { English, TraditionalChinese, SimplifiedChinese, Japanese };
}
