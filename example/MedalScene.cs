/*
 * Puts a camera, a medal controller and Debug_MedalUser in one scene, and builds a medal prefab
 * for the controller. The prefab has four inactive medal children, flare and back-wind renderers,
 * a black strip, a congratulation sprite, a full-screen click target and its own camera. Run
 * clicks the GUI button and then finds the spawned C4WaveTestMedalPrefabAnimation through
 * FindObjectOfType. It reports the blur component on the camera, which medal is active, its
 * animator state and its Text and Crystal UV offsets. It samples the strip and tints while
 * clicking early once, then clicks after a wait and samples fades until the blur and medal object
 * are checked for removal.
 */
using System;
using UnityEngine;

/// <summary>Scene `medal`: Debug_MedalUser's button starts the medal show over a blurred camera.</summary>
public class MedalScene
{
    public Camera camera;
    public Debug_MedalUser user;
    public C4WaveTestMedalPrefabController controller;
    public GameObject prefab;
    public int allFinishCalls;

    public MedalScene()
    {
        Engine.Reset();
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        GameObject debug = new GameObject("MedalDebug");
        controller = debug.AddComponent<C4WaveTestMedalPrefabController>();
        // Counts OnAllFinish firings; the count is printed during and after the final fade.
        controller.OnAllFinish += () => allFinishCalls++;
        user = debug.AddComponent<Debug_MedalUser>();
        user.camToBlur = camera;
        user.medalController = controller;
        // Class level 10 and the High type are the inputs the first printed line names.
        user.yourTargetClassLevel = 10;
        user.yourTargetMedalType = C4WaveTestMedalPrefabController.MedalType.High;

        // prefab must be assigned before the Medal calls below, because Medal adds its children
        // under this field.
        prefab = Engine.Prefab("WaveTestMedal");
        C4WaveTestMedalPrefabAnimation anim = prefab.AddComponent<C4WaveTestMedalPrefabAnimation>();
        anim.subMedal = Medal("SubMedal", out anim.subMedalAnimator);
        anim.normalMedal = Medal("NormalMedal", out anim.normalMedalAnimator);
        anim.highMedal = Medal("HighMedal", out anim.highMedalAnimator);
        anim.primeMedal = Medal("PrimeMedal", out anim.primeMedalAnimator);
        anim.flareRenderer = Placeholder.Child(prefab, "Flare").AddComponent<MeshRenderer>();
        anim.backUVAnimationEffectRenderer = Placeholder.Child(prefab, "BackWind").AddComponent<MeshRenderer>();
        anim.blackBGStrip = Placeholder.Child(prefab, "BlackStrip");
        anim.blackBGStrip.AddComponent<SpriteRenderer>().sprite = Placeholder.Sprite("strip", 1920, 1);
        // The strip starts hidden and the congratulation renderer disabled, so any later change
        // comes from the medal show.
        anim.blackBGStrip.SetActive(false);
        anim.congratulationRenderer = Placeholder.Child(prefab, "Congratulation").AddComponent<SpriteRenderer>();
        anim.congratulationRenderer.enabled = false;
        anim.blackBGStrip_ExpandSpeedCurve = AnimationCurve.Linear(0, 0, 1, 1);
        anim.BGCircleUVEffectPlane = Placeholder.Child(prefab, "BGCircle").AddComponent<Animator>();
        GameObject click = Placeholder.Child(prefab, "FullScreenClick");
        anim.clickExitCollider = click.AddComponent<BoxCollider>();
        anim.clickActionTrigger = click.AddComponent<C4WaveTestMedalPrefabFullScreenClickBlockEvent>();
        anim.medalCamera = Placeholder.Child(prefab, "MedalCamera").AddComponent<Camera>();
        // The class-level grid uses cells of 0.25 by 0.25, giving four columns, and entry i is (i
        // % 4, i / 4); for example, i = 9 gives (1, 2). The crystal grid uses cells of 0.5 by 1/6,
        // giving two columns and six rows, and entry i is (i % 2, i / 2); for example, i = 9 gives
        // (1, 4). Both lists hold exactly 12 entries.
        anim.classLevelUVOffsetUnitSize = new Vector2(0.25f, 0.25f);
        anim.crystalColorUVOffsetUnitSize = new Vector2(0.5f, 1f / 6);
        anim.classLevelUVOffsetListInUnit = new Vector2[12];
        anim.crystalColorUVOffsetListInUnit = new Vector2[12];
        for (int i = 0; i < 12; i++)
        {
            anim.classLevelUVOffsetListInUnit[i] = new Vector2(i % 4, i / 4);
            anim.crystalColorUVOffsetListInUnit[i] = new Vector2(i % 2, i / 2);
        }
        controller.waveTestMedalPrefab = prefab;
    }

    /// <summary>
    /// Adds a named child under prefab with an Animator, plus Text and Crystal children that each
    /// get their own Material from the Medal/Text or Medal/Crystal shader. The child is left
    /// inactive.
    /// </summary>
    GameObject Medal(string name, out Animator animator)
    {
        GameObject medal = Placeholder.Child(prefab, name);
        animator = medal.AddComponent<Animator>();
        Placeholder.Child(medal, "Text").AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Medal/Text"));
        Placeholder.Child(medal, "Crystal").AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Medal/Crystal"));
        medal.SetActive(false);
        return medal;
    }

    /// <summary>
    /// Null while no medal animation object exists in the scene.
    /// </summary>
    public C4WaveTestMedalPrefabAnimation Shown { get { return UnityEngine.Object.FindObjectOfType<C4WaveTestMedalPrefabAnimation>(); } }

    public GameObject ShownMedal
    {
        get
        {
            C4WaveTestMedalPrefabAnimation a = Shown;
            // Returns the first active medal in the order sub, normal, high, prime. It returns
            // null when there is no shown animation or none of the four is active.
            return a == null ? null : Array.Find(new[] { a.subMedal, a.normalMedal, a.highMedal, a.primeMedal }, m => m.activeSelf);
        }
    }

    /// <summary>
    /// Matches renderers under the shown medal by object name, such as "Text" or "Crystal".
    /// ShownMedal must be non-null here.
    /// </summary>
    public Renderer Part(string name) { return Array.Find(ShownMedal.GetComponentsInChildren<Renderer>(), r => r.name == name); }

    /// <summary>
    /// Reads the renderer's material rather than sharedMaterial, so the offset belongs to that
    /// renderer's own material.
    /// </summary>
    public Vector2 Offset(string part) { return Part(part).material.mainTextureOffset; }

    public void ClickButton()
    {
        // The click goes to GUI point (300, 250), and one extra Step follows it before the caller
        // goes on.
        Engine.ClickGUI(new Vector2(300, 250));
        Engine.Step();
    }

    /// <summary>
    /// The trigger sits on the FullScreenClick child, so this clicks that child object.
    /// </summary>
    public void ClickMedal() { Engine.Click(Shown.clickActionTrigger.gameObject); }

    public void Run()
    {
        Console.WriteLine("Click \"Start medal\" (High, class level 10)");
        ClickButton();
        Engine.Run(0.1f);
        C4CameraPauseCacheBlur blur = camera.GetComponent<C4CameraPauseCacheBlur>();
        C4WaveTestMedalPrefabAnimation shown = Shown;
        // blur is used without a null check, so the line needs C4CameraPauseCacheBlur to be on the
        // camera by now.
        Console.WriteLine("  blur on the camera: {0}, cache on {1}, target aspect {2:F3}", blur != null, blur.blurCacheEnabled, blur.targetAspect);
        Console.WriteLine("  medal shown: {0}, animator plays \"{1}\", medal camera on {2} at depth {3}",
            ShownMedal.name, ShownMedal.GetComponent<Animator>().playingState, shown.medalCamera.enabled, shown.medalCamera.depth);
        Console.WriteLine("  Text UV offset {0}, Crystal UV offset {1}", Offset("Text"), Offset("Crystal"));
        for (int i = 0; i < 4; i++)
        {
            Console.WriteLine("  t={0:F2} black strip scale y {1,5:F1}, flare tint {2:F2}, back wind tint {3:F2}, exit collider on {4}",
                Time.time, shown.blackBGStrip.transform.localScale.y, shown.flareRenderer.material.GetColor("_TintColor").r,
                shown.backUVAnimationEffectRenderer.material.GetColor("_TintColor").r, shown.clickExitCollider.enabled);
            // The first medal click comes on the second sample, well before the two-second wait
            // below.
            if (i == 1)
            {
                ClickMedal();
                Console.WriteLine("  click before one second: blur cache on {0}", blur.blurCacheEnabled);
            }
            Engine.Run(0.3f);
        }
        Engine.Run(2f);
        Console.WriteLine("  t={0:F2} flare tint {1:F2}, back wind tint {2:F2}", Time.time,
            shown.flareRenderer.material.GetColor("_TintColor").r, shown.backUVAnimationEffectRenderer.material.GetColor("_TintColor").r);
        Console.WriteLine("Click the medal");
        ClickMedal();
        // The Text material is fetched once and reused, so each loop pass reads _Alpha from the
        // same material.
        Material text = Part("Text").material;
        for (int i = 0; i < 3; i++)
        {
            Engine.Run(0.2f);
            Console.WriteLine("  t={0:F2} _Alpha {1:F2}, strip alpha {2:F2}, blur cache on {3}, OnAllFinish {4}",
                Time.time, text.GetFloat("_Alpha"), shown.blackBGStrip.GetComponent<SpriteRenderer>().color.a, blur.blurCacheEnabled, allFinishCalls);
        }
        Engine.Run(1f);
        // The last checks expect OnAllFinish to have fired and both the blur component and the
        // medal object to be gone.
        Console.WriteLine("  t={0:F2} OnAllFinish {1}, blur component gone {2}, medal object gone {3}",
            Time.time, allFinishCalls, camera.GetComponent<C4CameraPauseCacheBlur>() == null, Shown == null);
    }
}
