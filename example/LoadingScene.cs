/*
 * Builds an inactive loading-screen root with a background renderer and a flickering icon, and
 * wires both into CLoadingAnimation. Run sets a second background and fades in, then fades out.
 * Every sixth frame it prints both alphas, the background sprite's name and whether the root is
 * active. Counters record how often each fade's callback fires. A final setBackground(null) shows
 * which sprite the renderer keeps.
 */
using System;
using UnityEngine;

/// <summary>Scene `loading`: the loading screen fades in over a chosen background and out again.</summary>
public class LoadingScene
{
    public CLoadingAnimation loading;
    public SpriteRenderer background, icon;
    public Sprite defaultBackground, secondBackground;
    public int fadeInCalls, fadeOutCalls;

    public LoadingScene()
    {
        Engine.Reset();
        GameObject root = new GameObject("LoadingScreen");
        // The root starts inactive, so the "shown" value printed in Frames reveals whether the
        // fades switch it on and off.
        root.SetActive(false);
        defaultBackground = Placeholder.Sprite("default background", 1920, 1080);
        secondBackground = Placeholder.Sprite("second background", 1920, 1080);
        background = Placeholder.Child(root, "Background").AddComponent<SpriteRenderer>();
        background.sprite = defaultBackground;
        GameObject iconObject = Placeholder.Child(root, "Icon");
        icon = iconObject.AddComponent<SpriteRenderer>();
        icon.sprite = Placeholder.Sprite("loading icon");
        CLoadingIcon_Flick flick = iconObject.AddComponent<CLoadingIcon_Flick>();
        flick.sprite = icon;
        loading = root.AddComponent<CLoadingAnimation>();
        loading.loadingFlick = flick;
        loading.background = background;
        // backgroundDef is the same sprite the renderer starts with, so a return to the default
        // shows up as the name "default background".
        loading.backgroundDef = defaultBackground;
    }

    /// <summary>
    /// Each callback bumps its own counter and logs Time.time. The totals printed at the end show
    /// whether a callback fired more than once.
    /// </summary>
    public void FadeIn() { loading.FadeIn(() => { fadeInCalls++; Console.WriteLine("  FadeIn callback at t=" + Time.time.ToString("F2")); }); }
    public void FadeOut() { loading.FadeOut(() => { fadeOutCalls++; Console.WriteLine("  FadeOut callback at t=" + Time.time.ToString("F2")); }); }

    void Frames(int count)
    {
        for (int i = 1; i <= count; i++)
        {
            Engine.Step();
            // Prints on frames 6, 12, 18 and so on, so each call of 36 frames gives six lines.
            if (i % 6 == 0)
                Console.WriteLine("  t={0:F2} background alpha {1:F2}, icon alpha {2:F2}, sprite \"{3}\", shown {4}",
                    Time.time, background.color.a, icon.color.a, background.sprite.name, loading.gameObject.activeSelf);
        }
    }

    public void Run()
    {
        loading.setBackground(secondBackground);
        Console.WriteLine("setBackground(second): \"" + background.sprite.name + "\"; FadeIn");
        FadeIn();
        Frames(36);
        Console.WriteLine("FadeOut");
        FadeOut();
        Frames(36);
        Console.WriteLine("End: shown {0}, background \"{1}\", FadeIn callbacks {2}, FadeOut callbacks {3}",
            loading.gameObject.activeSelf, background.sprite.name, fadeInCalls, fadeOutCalls);
        // Passes null; the printed name shows whether the renderer keeps the second sprite or goes
        // back to the default.
        loading.setBackground(null);
        Console.WriteLine("setBackground(null): \"" + background.sprite.name + "\"");
    }
}
