/*
 * Builds the shop's package page from two packages of four and two songs. Each song gets a name
 * sprite, an icon sprite and a registered preview clip. Separate song icon and package row prefabs
 * go to the page, whose buy event lands in bought, and a limit object links page and scroller. Run
 * prints each built row, plays one preview, and opens, closes and reopens detail views while
 * reporting page, button and icon state. It then buys the second package and tries the three text
 * setters on one shared TextMesh.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>Scene `package`: the shop's package page with its detail view.</summary>
public class PackageScene
{
    public C4_ShopUI_PackagePageManager page;
    public C4_ShopUI_PageScroller scroller;
    public C4_Shop_UI_AudioManager audio;
    public C4_ShopUI_PackageDataScriptableObject[] data;
    public C4_ShopUI_PackageDataScriptableObject bought;

    public PackageScene()
    {
        Engine.Reset();
        // Only the first package gets a name sprite, so the two rows show the sprite and the text
        // name in turn.
        data = new[] { Package("pack1", "Starter Pack", "HKD 38.00", 4), Package("pack2", "Duo Pack", "HKD 15.00", 2) };
        data[0].packageNameSprite = Placeholder.Sprite("Starter Pack name", 300, 60);

        audio = new GameObject("ShopAudio").AddComponent<C4_Shop_UI_AudioManager>();
        audio.BGM = audio.gameObject.AddComponent<AudioSource>();
        // The BGM plays without a clip; Run only reads its isPlaying flag.
        audio.BGM.Play();

        GameObject scrollerObject = new GameObject("PackageScroller");
        scrollerObject.AddComponent<BoxCollider2D>();
        scroller = scrollerObject.AddComponent<C4_ShopUI_PageScroller>();
        page = Placeholder.Child(scrollerObject, "PackagePage").AddComponent<C4_ShopUI_PackagePageManager>();
        page.concreteBuyableScriptableObjectList = data;
        page.scrollerScript = scroller;
        page.songIconPrefab = SongIconPrefab();
        page.packagePrefabExcludeSongIcon = PackagePrefab();
        page.OnBuyButtonPressed += d => bought = d;
        C4_ShopUI_UpdateScrollerLimit_Package limit = new GameObject("ScrollerLimit").AddComponent<C4_ShopUI_UpdateScrollerLimit_Package>();
        limit.scrollerScript = scroller;
        limit.packagePagemanager = page;
    }

    /// <summary>
    /// Array elements are written in place through their index. The preview id is the package id
    /// plus "_preview" and a number starting at 1; for example, "pack1_preview2". Each id is
    /// registered as a clip resource of the same name.
    /// </summary>
    static C4_ShopUI_PackageDataScriptableObject Package(string id, string name, string price, int songs)
    {
        C4_ShopUI_PackageDataScriptableObject d = ScriptableObject.CreateInstance<C4_ShopUI_PackageDataScriptableObject>();
        d.UID = id;
        d.packageNameString = name;
        d.packagePriceString = price;
        d.songDataList = new C4_ShopUI_PackageDataScriptableObject.SongData[songs];
        for (int i = 0; i < songs; i++)
        {
            d.songDataList[i].songNameSprite = Placeholder.Sprite(id + " song" + (i + 1), 200, 40);
            d.songDataList[i].songIconSprite = Placeholder.Sprite(id + " icon" + (i + 1), 201, 201);
            d.songDataList[i].songAudioPreviewID = id + "_preview" + (i + 1);
            Engine.AddResource(d.songDataList[i].songAudioPreviewID, AudioClip.Create(d.songDataList[i].songAudioPreviewID, 44100, 2, 44100, false));
        }
        return d;
    }

    /// <summary>
    /// Puts the same component set as the music row's icon on a prefab of its own.
    /// </summary>
    static GameObject SongIconPrefab()
    {
        GameObject icon = Engine.Prefab("SongIcon");
        icon.AddComponent<SpriteRenderer>();
        icon.AddComponent<C4_ShopUI_SongIconSwitchSprite>();
        icon.AddComponent<AudioSource>();
        icon.AddComponent<BoxCollider2D>();
        icon.AddComponent<C4_Shop_UI_AudioPlayer>();
        return icon;
    }

    /// <summary>
    /// Makes four SongName renderers whatever the package, so the two-song package leaves some
    /// without a sprite; Run lists only those with one.
    /// </summary>
    static GameObject PackagePrefab()
    {
        GameObject package = Engine.Prefab("PackageRow");
        C4_ShopUI_PackagePrefabButtonsReference buttons = package.AddComponent<C4_ShopUI_PackagePrefabButtonsReference>();
        package.AddComponent<C4_ShopUI_PackageHolderManager>().packagePrefabButtonReference = buttons;
        package.AddComponent<C4_ShopUI_PackagePrefabAnimator>();
        buttons.buyButtonHolder = Button(package, "Buy");
        buttons.detailButtonHolder = Button(package, "Detail");
        buttons.detailButtonBackHolder = Button(package, "Back");
        buttons.priceString = Placeholder.Child(package, "Price").AddComponent<TextMesh>();
        buttons.nameTextMesh = Placeholder.Child(package, "NameText").AddComponent<TextMesh>();
        buttons.nameSprite = Placeholder.Child(package, "NameSprite").AddComponent<SpriteRenderer>();
        buttons.songNames = Enumerable.Range(0, 4).Select(i => Placeholder.Child(package, "SongName" + i).AddComponent<SpriteRenderer>()).ToArray();
        return package;
    }

    /// <summary>
    /// Creates a holder with one clickable child button and returns the holder; Press clicks that
    /// child through GetChild(0).
    /// </summary>
    static Transform Button(GameObject package, string name)
    {
        GameObject holder = Placeholder.Child(package, name + "ButtonHolder");
        GameObject button = Placeholder.Child(holder, name + "Button");
        button.AddComponent<BoxCollider2D>();
        button.AddComponent<CUI_Button>();
        return holder.transform;
    }

    public C4_ShopUI_PackagePrefabButtonsReference Buttons(int row) { return page.holderGameObjectList[row].GetComponentInChildren<C4_ShopUI_PackagePrefabButtonsReference>(); }
    /// <summary>
    /// Reads the audio players from a C4_ShopUI_AudioPlayersHolder on the row object itself, not on
    /// a child.
    /// </summary>
    public C4_Shop_UI_AudioPlayer[] Players(int row) { return page.holderGameObjectList[row].GetComponent<C4_ShopUI_AudioPlayersHolder>().audioPlayers; }
    public void Press(Transform holder) { Engine.Click(holder.GetChild(0).gameObject); }
    /// <summary>
    /// Reports the page position, whether scrolling is on, which detail buttons are visible and the
    /// first song icon's y.
    /// </summary>
    public string State(int row)
    {
        return string.Format("page y {0}, scrolling {1}, detail button shown {2}, back button shown {3}, icon y {4}",
            scroller.transform.localPosition.y, scroller.scrollable, Buttons(row).detailButtonHolder.gameObject.activeSelf,
            Buttons(row).detailButtonBackHolder.gameObject.activeSelf, Players(row)[0].transform.localPosition.y);
    }

    public void Run()
    {
        Engine.Step();
        Console.WriteLine("Rows built (scroll limit {0}):", scroller.lowerLimit);
        for (int row = 0; row < data.Length; row++)
        {
            C4_ShopUI_PackagePrefabButtonsReference b = Buttons(row);
            Console.WriteLine("  \"{0}\": name {1}, price \"{2}\", icons at x [{3}], song names [{4}]", page.holderGameObjectList[row].name,
                b.nameSprite.gameObject.activeSelf ? "sprite \"" + b.nameSprite.sprite.name + "\"" : "text \"" + b.nameTextMesh.text + "\"", b.priceString.text,
                string.Join(" ", Players(row).Select(p => p.transform.localPosition.x)),
                string.Join(", ", b.songNames.Where(s => s.sprite != null).Select(s => s.sprite.name)));
        }
        // Clicks the second song icon of the first package before any detail view opens.
        Engine.Click(Players(0)[1].gameObject);
        Console.WriteLine("Preview \"{0}\" playing {1}, BGM playing {2}", Players(0)[1].AudioClipID, Players(0)[1].AudioSource.isPlaying, audio.BGM.isPlaying);
        Press(Buttons(0).detailButtonHolder);
        Engine.Run(1f);
        Console.WriteLine("Detail on \"Starter Pack\": {0}; preview still playing {1}", State(0), Players(0)[1].AudioSource.isPlaying);
        // Calls PlayDetailAnimation directly for the other package while the first detail is still
        // open, and prints what it returns.
        Console.WriteLine("Detail on \"Duo Pack\" while open: {0}", page.PlayDetailAnimation("pack2"));
        Press(Buttons(0).detailButtonBackHolder);
        Engine.Run(1f);
        Console.WriteLine("Back: {0}", State(0));
        Press(Buttons(1).detailButtonHolder);
        Engine.Run(1f);
        Console.WriteLine("Detail on \"Duo Pack\": {0}; preview playing {1}, BGM playing {2}", State(1), Players(0)[1].AudioSource.isPlaying, audio.BGM.isPlaying);
        Press(Buttons(1).buyButtonHolder);
        Console.WriteLine("  buy event: \"{0}\"", bought.packageNameString);
        // All three setters sit on one object with a single TextMesh, so each print shows the text
        // the latest setter wrote.
        GameObject text = new GameObject("Setters");
        TextMesh mesh = text.AddComponent<TextMesh>();
        text.AddComponent<C4_ShopUI_PackagePage_SetPackageName>().SetPackageName("Starter Pack");
        Console.WriteLine("SetPackageName: \"{0}\"", mesh.text);
        text.AddComponent<C4_ShopUI_PackagePage_SetPackagePrice>().SetPackagePrice("HKD 38.00");
        Console.WriteLine("SetPackagePrice: \"{0}\"", mesh.text);
        text.AddComponent<C4_ShopUI_ItemPage_SetItemDetail>().SetItemDetail("Four songs, every level");
        Console.WriteLine("SetItemDetail: \"{0}\"", mesh.text);
    }
}
