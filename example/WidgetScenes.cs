/*
 * Builds four small test scenes and prints what their components did. Each scene's constructor
 * calls Engine.Reset first, which wipes any earlier scene, and then wires up the objects. Run then
 * steps frames before reading anything back. Objects are kept inactive while their fields are
 * filled, so the messages Engine sends when an object becomes active come after the setup. The
 * example's own code drives input either by calling a component's handlers directly or through
 * Engine.Click, which reaches only objects that have an enabled collider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene `slider`: a three-stop slider dragged and clicked.</summary>
public class SliderScene
{
    public CSlider slider;
    public RectTransform knob, left, right;
    /// <summary>
    /// Each index passed to the slider's OnChanged, in the order the calls came.
    /// </summary>
    public List<int> changes = new List<int>();
    /// <summary>
    /// One caption object per stop, in the order Easy, Normal, Hard.
    /// </summary>
    public GameObject[] captions;

    public SliderScene()
    {
        Engine.Reset();
        // This camera is given to the slider as its RenderingCamera.
        Camera camera = new GameObject("UICamera").AddComponent<Camera>();
        GameObject root = new GameObject("Slider", typeof(RectTransform));
        // The object stays inactive until every field below is set; it is switched on at the end
        // of the constructor.
        root.SetActive(false);
        slider = root.AddComponent<CSlider>();
        slider.width = 400;
        slider.NumberOfNode = 3;
        slider.RenderingCamera = camera;
        slider.OnChanged = i => changes.Add(i);
        // The knob gets no Button, while the left and right nodes do (true), so that Run can click
        // them through onClick.
        knob = Node(root, "ButtonNode", false);
        left = Node(root, "LeftNode", true);
        right = Node(root, "RightNode", true);
        // The end nodes are handed to the slider through Placeholder. MidNode and MidLink are
        // lists fetched from it, and one node is appended to each, so three stops give one middle
        // node and one link.
        Placeholder.Set(slider, "ButtonNode", knob);
        Placeholder.Set(slider, "LeftNode", left);
        Placeholder.Set(slider, "RightNode", right);
        ((List<RectTransform>)Placeholder.Get(slider, "MidNode")).Add(Node(root, "MidNode", true));
        ((List<RectTransform>)Placeholder.Get(slider, "MidLink")).Add(Node(root, "MidLink", false));
        // Makes the children "Caption Easy", "Caption Normal" and "Caption Hard" under the root.
        captions = new[] { "Easy", "Normal", "Hard" }.Select(c => Placeholder.Child(root, "Caption " + c)).ToArray();
        slider.CaptionList = captions;
        root.SetActive(true);
    }

    /// <summary>
    /// A 94 by 94 RectTransform under root. Passing false to SetParent keeps its local values as
    /// they are, instead of adjusting them to hold the world position.
    /// </summary>
    static RectTransform Node(GameObject root, string name, bool button)
    {
        GameObject node = new GameObject(name, typeof(RectTransform));
        node.transform.SetParent(root.transform, false);
        ((RectTransform)node.transform).sizeDelta = new Vector2(94, 94);
        if (button) node.AddComponent<Button>();
        return (RectTransform)node.transform;
    }

    public List<RectTransform> Mid(string list) { return (List<RectTransform>)Placeholder.Get(slider, list); }
    /// <summary>
    /// The names of the active captions, joined by commas. For example, "Caption Normal" when only
    /// the middle one is shown.
    /// </summary>
    public string Caption { get { return string.Join(",", captions.Where(c => c.activeSelf).Select(c => c.name)); } }

    /// <summary>Drags the knob by dx screen pixels, as the knob's event triggers report it.</summary>
    public void DragKnob(float dx)
    {
        // Presses at the centre of the 1920 by 1080 screen that Engine.Reset sets. A dx of 250
        // then moves to x 1210 before release, calling the slider's handlers directly rather than
        // Engine.Press.
        Input.mousePosition = new Vector3(960, 540, 0);
        slider.ButtonNodeOnMouseDown();
        Input.mousePosition = new Vector3(960 + dx, 540, 0);
        slider.ButtonNodeOnMouseMove();
        slider.ButtonNodeOnMouseUp();
    }

    void Print(string what)
    {
        // Runs one second, 60 frames at 1/60, so that any easing or fading finishes before the
        // values are printed.
        Engine.Run(1f);
        Console.WriteLine("{0}: OnChanged [{1}], caption \"{2}\", knob x {3:F1}", what, string.Join(" ", changes), Caption, knob.localPosition.x);
    }

    public void Run()
    {
        // One frame lets Start run, so the node positions are laid out before they are read.
        Engine.Step();
        Console.WriteLine("Laid out: left x {0}, mid x {1}, right x {2}, links at x [{3}] {4} wide",
            left.localPosition.x, Mid("MidNode")[0].localPosition.x, right.localPosition.x,
            string.Join(" ", Mid("MidLink").Select(l => l.localPosition.x)), Mid("MidLink")[0].sizeDelta.x);
        DragKnob(250);
        // Printed right after release, so it can be compared with the eased position that Print
        // shows.
        Console.WriteLine("Knob dropped at x {0}", knob.localPosition.x);
        Print("Eased to its stop");
        right.GetComponent<Button>().onClick.Invoke();
        Print("Right node clicked");
        // A second click on the same node shows whether OnChanged fires again for a stop that is
        // already selected.
        right.GetComponent<Button>().onClick.Invoke();
        Print("Right node clicked again");
    }
}

/// <summary>Scene `labels`: a UI Text and a TextMeshPro label show the string table's texts.</summary>
public class LabelsScene
{
    public CMultiLang_UIText uiText;
    public CMultiLang_TextMeshPro tmpText;

    public LabelsScene()
    {
        Engine.Reset();
        GameObject a = new GameObject("FreePlayLabel");
        // Built inactive so ID and the text reference are set before the component is activated.
        a.SetActive(false);
        uiText = a.AddComponent<CMultiLang_UIText>();
        uiText.text = a.AddComponent<Text>();
        uiText.ID = "_label_free_play";
        a.SetActive(true);
        GameObject b = new GameObject("ShopLabel");
        b.SetActive(false);
        tmpText = b.AddComponent<CMultiLang_TextMeshPro>();
        tmpText.sp = b.AddComponent<TextMeshPro>();
        tmpText.ID = "_label_shop";
        b.SetActive(true);
    }

    public void Run()
    {
        Engine.Step();
        Console.WriteLine("Text \"{0}\", TextMeshPro \"{1}\"", uiText.text.text, tmpText.sp.text);
        // Blanks both labels so the next print shows whether reactivating refills them.
        uiText.text.text = tmpText.sp.text = "";
        // Toggles the whole object off and on, and toggles only the component's enabled flag for
        // the TextMeshPro one.
        uiText.gameObject.SetActive(false);
        uiText.gameObject.SetActive(true);
        tmpText.enabled = false;
        tmpText.enabled = true;
        Console.WriteLine("Cleared, then disabled and enabled again: Text \"{0}\", TextMeshPro \"{1}\"", uiText.text.text, tmpText.sp.text);
    }
}

/// <summary>Scene `ball`: a click on the free-play ball moves the song to its next level.</summary>
public class BallScene
{
    public CFreePlaySceneMgr freePlay;
    public CFP_SBBall ball;

    public BallScene()
    {
        Engine.Reset();
        freePlay = new GameObject("FreePlayScene").AddComponent<CFreePlaySceneMgr>();
        // The song starts at MEGA, so the two clicks show the step past it.
        freePlay.songLevel = EMapLevelName.MEGA;
        freePlay.levelColors = new[] { new Color(0, 1, 0), new Color(0, 0.5f, 1), new Color(1, 0.6f, 0), new Color(1, 0, 0), new Color(0.6f, 0, 1) };
        GameObject ballObject = new GameObject("SongBall");
        // Engine.Click only delivers OnMouseDown/OnMouseUp to objects with an enabled collider, so
        // the ball needs one.
        ballObject.AddComponent<BoxCollider>();
        ball = freePlay.ball = ballObject.AddComponent<CFP_SBBall>();
        ball.tutorial = new GameObject("Tutorial");
    }

    public void Click()
    {
        // Press and release on the ball, then one second of frames so the colour fade can run.
        Engine.Click(ball.gameObject);
        Engine.Run(1f);
    }

    public void Run()
    {
        Engine.Step();
        for (int i = 0; i < 2; i++)
        {
            Click();
            Console.WriteLine("Ball clicked: level {0}, the ball fades to {1}, tutorial shown {2}",
                freePlay.songLevel, Placeholder.Get(ball, "colorTo"), ball.tutorial.activeSelf);
        }
    }
}

/// <summary>Scene `platform`: objects switched on or off for this platform (GPG).</summary>
public class PlatformScene
{
    public GameObject kept, hidden;

    public PlatformScene()
    {
        Engine.Reset();
        kept = Platform("LeaderboardButton", true);
        hidden = Platform("IOSShareButton", false);
    }

    static GameObject Platform(string name, bool activeOnGPG)
    {
        GameObject go = new GameObject(name);
        // Each object gets two entries: GPG with the given flag, and IOS with the opposite one.
        CPlatfromObjectEnable.PlatfromObj gpg = new CPlatfromObjectEnable.PlatfromObj { platfrom = CPlatfromObjectEnable.Platfrom.GPG, active = activeOnGPG };
        CPlatfromObjectEnable.PlatfromObj ios = new CPlatfromObjectEnable.PlatfromObj { platfrom = CPlatfromObjectEnable.Platfrom.IOS, active = !activeOnGPG };
        go.AddComponent<CPlatfromObjectEnable>().platfromObj = new[] { gpg, ios };
        return go;
    }

    public void Run()
    {
        Engine.Step();
        // For each object, prints whether it stayed active and whether its CPlatfromObjectEnable
        // component has been removed.
        foreach (GameObject go in new[] { kept, hidden })
            Console.WriteLine("{0}: active {1}, CPlatfromObjectEnable gone {2}", go.name, go.activeSelf, go.GetComponent<CPlatfromObjectEnable>() == null);
    }
}
