/*
 * Builds the shop's music page from up to three song data objects. It also creates an audio
 * manager with a playing BGM, registers one preview clip per song under its eventPreviewMusicID,
 * adds a scroller holding the page, and builds a row prefab handed to the page by field name. The
 * page's buy and level events land in bought and levelClicked. Run steps once so the rows exist
 * and prints each row's name, description, price, levels, icon and clip. It then buys on row 1,
 * clicks a level notice on row 2, plays and stops a preview, drags the page three times against
 * its limits, and reports how row 0's song name sprite is placed.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>Scene `music`: the shop's music page builds its rows; buy, level, preview and drag.</summary>
public class MusicScene
{
    public C4_ShopUI_MusicPageManager page;
    public C4_ShopUI_PageScroller scroller;
    public C4_Shop_UI_AudioManager audio;
    public C4_ShopUI_MusicDataScriptableObject[] data;
    public C4_ShopUI_MusicDataScriptableObject bought;
    /// <summary>
    /// Stays null until a level notice raises OnLevelButtonClicked; Run reads .Value only after
    /// clicking one.
    /// </summary>
    public C4_ShopUIMusicLevelAddUnlockNotice.ClickedSongData? levelClicked;
    /// <summary>
    /// Index i is both the position in this array and the value cast to EMapLevelName in RowPrefab,
    /// so the order must match the enum.
    /// </summary>
    static readonly string[] levelNames = { "casual", "normal", "hard", "mega", "giga" };

    /// <summary>
    /// Take caps the list at three songs. entries must be at least 1, since data[0] is written
    /// unconditionally.
    /// </summary>
    public MusicScene(int entries = 3)
    {
        Engine.Reset();
        data = new[]
        {
            Music("song1", "Song One", "A bright tune", C4_ShopUI_PriceType.PriceType.Bit, "3000", EMapLevelName.NORMAL),
            Music("song2", "Song Two", "", C4_ShopUI_PriceType.PriceType.Frag, "50", EMapLevelName.HARD),
            Music("song3", "Song Three", "Fast and loud", C4_ShopUI_PriceType.PriceType.Bit, "1200", EMapLevelName.CASUAL),
        }.Take(entries).ToArray();
        data[0].musicNameSprite = Placeholder.Sprite("Song One name", 400, 98);
        // Song One has Hard and Giga locked. Song Two lacks Giga and has Mega locked. Song Three
        // lacks both Mega and Giga. The guards skip songs cut off by entries.
        data[0].isHardLocked = data[0].isGigaLocked = true;
        if (entries > 1) { data[1].isGigaAvailable = false; data[1].isMegaLocked = true; }
        if (entries > 2) data[2].isMegaAvailable = data[2].isGigaAvailable = false;

        audio = new GameObject("ShopAudio").AddComponent<C4_Shop_UI_AudioManager>();
        audio.BGM = audio.gameObject.AddComponent<AudioSource>();
        // AudioClip.Create with 44100 samples, 2 channels and 44100 Hz gives one second of stereo
        // silence.
        audio.BGM.clip = AudioClip.Create("shop bgm", 44100, 2, 44100, false);
        audio.BGM.Play();
        foreach (C4_ShopUI_MusicDataScriptableObject d in data)
            Engine.AddResource(d.eventPreviewMusicID, AudioClip.Create(d.eventPreviewMusicID, 44100, 2, 44100, false));

        GameObject scrollerObject = new GameObject("MusicScroller");
        scrollerObject.AddComponent<BoxCollider2D>();
        scroller = scrollerObject.AddComponent<C4_ShopUI_PageScroller>();
        page = Placeholder.Child(scrollerObject, "MusicPage").AddComponent<C4_ShopUI_MusicPageManager>();
        page.concreteBuyableScriptableObjectList = data;
        page.scrollerScript = scroller;
        // musicPrefab is assigned through Placeholder.Set by name instead of a plain field
        // assignment.
        Placeholder.Set(page, "musicPrefab", RowPrefab());
        page.OnBuyButtonPressed += d => bought = d;
        page.OnLevelButtonClicked += d => levelClicked = d;
        // The limit object is given both the scroller and the page, and Run prints the upperLimit
        // and lowerLimit the scroller then holds.
        C4_ShopUI_UpdateScrollerLimit_Music limit = new GameObject("ScrollerLimit").AddComponent<C4_ShopUI_UpdateScrollerLimit_Music>();
        limit.scrollerScript = scroller;
        limit.musicPagemanager = page;
    }

    static C4_ShopUI_MusicDataScriptableObject Music(string id, string name, string desc, C4_ShopUI_PriceType.PriceType priceType, string price, EMapLevelName level)
    {
        C4_ShopUI_MusicDataScriptableObject d = ScriptableObject.CreateInstance<C4_ShopUI_MusicDataScriptableObject>();
        d.UID = id;
        d.musicNameString = name;
        d.descString = desc;
        d.priceType = priceType;
        d.musicPrice = price;
        d.playerCurrentPlayingLevel = level;
        d.eventPreviewMusicID = "preview_" + id;
        d.musicIcon = Placeholder.Sprite(name + " icon", 201, 201);
        return d;
    }

    /// <summary>
    /// The Child arguments after the name are the x, then y, local position. For example, the name
    /// text and name sprite both sit at (-600, 60).
    /// </summary>
    static GameObject RowPrefab()
    {
        GameObject row = Engine.Prefab("MusicRow");
        C4_ShopUI_MusicHolderManager holder = row.AddComponent<C4_ShopUI_MusicHolderManager>();
        holder.musicPrefabbuttonsRef = row.AddComponent<C4_ShopUI_MusicPrefabButtonReference>();
        holder.musicPrefabbuttonsRef.buyButtonHolder = Placeholder.Child(row, "BuyButtonHolder", 700).transform;
        // The buy button is the holder's first child, which is what Buy reaches through
        // GetChild(0).
        GameObject buy = Placeholder.Child(holder.musicPrefabbuttonsRef.buyButtonHolder.gameObject, "BuyButton");
        buy.AddComponent<BoxCollider2D>();
        buy.AddComponent<CUI_Button>();
        // The song icon holds the sprite switch, audio source, collider and audio player on one
        // object, and the preview click lands on it.
        GameObject icon = Placeholder.Child(row, "SongIcon", -800);
        icon.AddComponent<SpriteRenderer>();
        icon.AddComponent<C4_ShopUI_SongIconSwitchSprite>();
        icon.AddComponent<AudioSource>();
        icon.AddComponent<BoxCollider2D>();
        icon.AddComponent<C4_Shop_UI_AudioPlayer>();
        GameObject nameText = Placeholder.Child(row, "NameText", -600, 60);
        nameText.AddComponent<TextMesh>();
        holder.setNameTextMeshScript = nameText.AddComponent<C4_ShopUI_MusicPage_SetMusicName>();
        // The name text and name sprite share a position; Describe prints whichever one is active.
        GameObject nameSprite = Placeholder.Child(row, "NameSprite", -600, 60);
        nameSprite.AddComponent<C4_ShopUI_AutoScaleSongNameSprite>().songNameSprite = nameSprite.AddComponent<SpriteRenderer>();
        holder.setNameSpriteScript = nameSprite.AddComponent<C4_ShopUI_MusicPage_SetMusicNameSprite>();
        holder.DescTextMesh = Placeholder.Child(row, "Desc", -600, 0).AddComponent<TextMesh>();
        GameObject priceIcon = Placeholder.Child(row, "PriceTypeIcon", 500);
        priceIcon.AddComponent<SpriteRenderer>();
        holder.setPriceTypeIconScript = priceIcon.AddComponent<C4_ShopUI_MusicPage_SetPriceTypeIcon>();
        holder.setPriceTypeIconScript.bitIcon = Placeholder.Sprite("bit icon", 40, 40);
        holder.setPriceTypeIconScript.fragIcon = Placeholder.Sprite("frag icon", 40, 40);
        GameObject price = Placeholder.Child(row, "Price", 560);
        price.AddComponent<TextMesh>();
        holder.setPriceStringScript = price.AddComponent<C4_ShopUI_MusicPage_SetPriceString>();
        GameObject levels = Placeholder.Child(row, "Levels", -600, -80);
        holder.musicLevelController = levels.AddComponent<C4_ShopUI_MusicPage_MusicLevelController>();
        holder.musicLevelController.levels = new GameObject[5];
        holder.musicLevelController.highlights = new GameObject[5];
        holder.musicLevelController.locks = new GameObject[5];
        // Each level child is spaced 90 apart: casual at 0, normal at 90, hard at 180, mega at 270
        // and giga at 360. Each has Highlight and Lock children kept in the parallel arrays.
        for (int i = 0; i < 5; i++)
        {
            GameObject level = holder.musicLevelController.levels[i] = Placeholder.Child(levels, levelNames[i], i * 90);
            level.AddComponent<BoxCollider2D>();
            level.AddComponent<C4_ShopUIMusicLevelAddUnlockNotice>().level = (EMapLevelName)i;
            holder.musicLevelController.highlights[i] = Placeholder.Child(level, "Highlight");
            holder.musicLevelController.locks[i] = Placeholder.Child(level, "Lock");
        }
        return row;
    }

    /// <summary>
    /// Takes the row object from the page's list and searches its children for the holder manager.
    /// </summary>
    public C4_ShopUI_MusicHolderManager Row(int row) { return page.holderGameObjectList[row].GetComponentInChildren<C4_ShopUI_MusicHolderManager>(); }

    /// <summary>
    /// Joins the level names whose index passes pick; for example, pick true for 1 and 3 gives
    /// "normal mega".
    /// </summary>
    public string Levels(Func<int, bool> pick)
    {
        return string.Join(" ", Enumerable.Range(0, 5).Where(pick).Select(i => levelNames[i]));
    }

    /// <summary>
    /// In the output, "current" means an active highlight, "existing" an active level object, and
    /// "locked" an active level whose Lock child is also active.
    /// </summary>
    public string Describe(int row)
    {
        C4_ShopUI_MusicHolderManager r = Row(row);
        C4_ShopUI_MusicPage_MusicLevelController levels = r.musicLevelController;
        return string.Format("\"{0}\" at y {1}: name {2}, description {3}, {4} {5}, current {6}, existing [{7}], locked [{8}], icon \"{9}\", clip \"{10}\"",
            page.holderGameObjectList[row].name, page.holderGameObjectList[row].transform.localPosition.y,
            r.setNameSpriteScript.gameObject.activeSelf ? "sprite \"" + r.setNameSpriteScript.GetComponent<SpriteRenderer>().sprite.name + "\"" : "text \"" + r.setNameTextMeshScript.GetComponent<TextMesh>().text + "\"",
            r.DescTextMesh.gameObject.activeSelf ? "\"" + r.DescTextMesh.text + "\"" : "none",
            r.setPriceTypeIconScript.GetComponent<SpriteRenderer>().sprite.name, r.setPriceStringScript.GetComponent<TextMesh>().text,
            Levels(i => levels.highlights[i].activeSelf), Levels(i => levels.levels[i].activeSelf),
            Levels(i => levels.levels[i].activeSelf && levels.locks[i].activeSelf),
            r.switchSpriteScript.GetComponent<SpriteRenderer>().sprite.name, r.audioPlayer.AudioClipID);
    }

    /// <summary>
    /// Clicks the first child of the row's buy button holder.
    /// </summary>
    public void Buy(int row) { Engine.Click(Row(row).musicPrefabbuttonsRef.buyButtonHolder.GetChild(0).gameObject); }

    /// <summary>
    /// Presses on the scroller, drags from the current mouse position by the given amount along y,
    /// and releases.
    /// </summary>
    public void DragPage(float by)
    {
        Engine.Press(scroller.gameObject);
        Engine.Drag(Input.mousePosition + new Vector3(0, by, 0));
        Engine.Release();
    }

    public void Run()
    {
        // The rows are read only after this first Step.
        Engine.Step();
        Console.WriteLine("Rows built:");
        for (int i = 0; i < data.Length; i++) Console.WriteLine("  " + Describe(i));
        Buy(1);
        Console.WriteLine("Buy pressed on row 1: the event carries \"{0}\"", bought.musicNameString);
        // levels[1] is the "normal" notice of row 2, which is Song Three.
        Engine.Click(Row(2).musicLevelController.levels[1]);
        Console.WriteLine("Level notice clicked on row 2: \"{0}\" {1}", levelClicked.Value.musicData.musicNameString, levelClicked.Value.level);
        Engine.Click(Row(0).audioPlayer.gameObject);
        Console.WriteLine("Preview of row 0: clip \"{0}\" playing {1}, BGM playing {2}", Row(0).audioPlayer.AudioSource.clip.name, Row(0).audioPlayer.AudioSource.isPlaying, audio.BGM.isPlaying);
        audio.StopAllAudioPlayerAndContinueBGM();
        Console.WriteLine("Previews stopped: preview playing {0}, BGM playing {1}", Row(0).audioPlayer.AudioSource.isPlaying, audio.BGM.isPlaying);
        Console.WriteLine("Scroll limits: upper {0}, lower {1}", scroller.upperLimit, scroller.lowerLimit);
        // Drags of +200, +1000 and -5000 push the page past both printed limits in turn.
        DragPage(200);
        Console.WriteLine("Drag up 200: page y {0}", scroller.transform.localPosition.y);
        DragPage(1000);
        Console.WriteLine("Drag up 1000 more: page y {0}", scroller.transform.localPosition.y);
        DragPage(-5000);
        Console.WriteLine("Drag down 5000: page y {0}", scroller.transform.localPosition.y);
        // The transform is captured before a Step, so the position printed is read after that
        // frame.
        Transform name = Row(0).setNameSpriteScript.transform;
        Engine.Step();
        Console.WriteLine("Song name sprite of row 0, {0} wide in a 440 slot: local x {1} (from -600), scale {2}",
            Row(0).setNameSpriteScript.GetComponent<SpriteRenderer>().bounds.size.x, name.localPosition.x, name.localScale.x);
    }
}
