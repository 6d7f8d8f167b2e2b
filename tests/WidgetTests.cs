/*
 * Covers a stepped slider, table-driven labels, a level ball and a platform switch. The slider
 * tests check how dragging and clicking snap the knob to a stop and report each change once, and
 * how SetWidth places, clones or hides nodes and links. The label tests check that text is
 * refilled on start and on re-enable, the ball test checks how clicks cycle the level, and the
 * platform test checks that one object is hidden and loses its component.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WidgetTests
{
    [Fact]
    public void ADraggedKnobSnapsToTheNearestStopAndReportsOnce()
    {
        SliderScene scene = new SliderScene();
        Engine.Step();
        // A knob dragged to x = 150 snaps to the nearest stop at x = 200. That is stop 1, which is
        // reported once and gives the Normal caption.
        scene.DragKnob(150);
        Engine.Run(1f);
        Assert.Equal(new[] { 1 }, scene.changes);
        Assert.Equal(200, scene.knob.localPosition.x, 1);
        Assert.Equal("Caption Normal", scene.Caption);
    }

    [Fact]
    public void AClickOnTheCurrentStopFiresNothing()
    {
        SliderScene scene = new SliderScene();
        Engine.Step();
        // The second click lands on the stop already chosen, so only one change is recorded.
        scene.Mid("MidNode")[0].GetComponent<Button>().onClick.Invoke();
        scene.Mid("MidNode")[0].GetComponent<Button>().onClick.Invoke();
        Engine.Run(1f);
        // The drag alone adds no change without a clock step. The left button then moves to stop
        // 0.
        scene.DragKnob(20);
        Assert.Equal(new[] { 1 }, scene.changes);
        scene.left.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 1, 0 }, scene.changes);
    }

    [Fact]
    public void MoreStopsCloneNodesAndLinksAndFewerHideThem()
    {
        SliderScene scene = new SliderScene();
        Engine.Step();
        // Five stops over a width of 400 are 100 apart, so the three middle nodes sit at 100, 200
        // and 300, joined by four visible links.
        scene.slider.SetWidth(400, 5);
        Assert.Equal(new float[] { 100, 200, 300 }, scene.Mid("MidNode").Select(n => n.localPosition.x));
        Assert.Equal(4, scene.Mid("MidLink").Count(l => l.gameObject.activeSelf));
        scene.Mid("MidNode")[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 3 }, scene.changes);
        // With two stops there are no middle nodes, so every node is hidden and one link stays
        // visible.
        scene.slider.SetWidth(400, 2);
        Assert.DoesNotContain(scene.Mid("MidNode"), n => n.gameObject.activeSelf);
        Assert.Equal(1, scene.Mid("MidLink").Count(l => l.gameObject.activeSelf));

        // With a stop count of 1, the right button reports 1 and sends the knob to the full width
        // of 400.
        scene.slider.SetWidth(400, 1);
        scene.right.GetComponent<Button>().onClick.Invoke();
        Engine.Run(1f);
        Assert.Equal(new[] { 3, 1 }, scene.changes);
        Assert.Equal(400, scene.knob.localPosition.x, 1);

        scene.slider.SetWidth(600, 4);
        scene.right.GetComponent<Button>().onClick.Invoke();
        Engine.Run(1f);
        // After the width drops from 600 to 300 with three stops, a press and release on the node
        // button snaps the knob to stop 2 at x = 300 with the Hard caption.
        scene.slider.SetWidth(300, 3);
        scene.slider.ButtonNodeOnMouseDown();
        scene.slider.ButtonNodeOnMouseUp();
        Engine.Run(1f);
        Assert.Equal(new[] { 3, 1, 3, 2 }, scene.changes);
        Assert.Equal("Caption Hard", scene.Caption);
        Assert.Equal(300, scene.knob.localPosition.x, 1);
    }

    [Fact]
    public void LabelsShowTheirTableTextOnStartAndWhenEnabledAgain()
    {
        LabelsScene scene = new LabelsScene();
        Engine.Step();
        Assert.Equal("Free Play", scene.uiText.text.text);
        // Clearing the text and toggling the component off and on refills it from its table entry.
        scene.tmpText.sp.text = "";
        scene.tmpText.enabled = false;
        scene.tmpText.enabled = true;
        Assert.Equal("Shop", scene.tmpText.sp.text);
    }

    [Fact]
    public void ABallClickMovesTheLevelOnAndHidesTheTutorial()
    {
        BallScene scene = new BallScene();
        Engine.Step();
        // The first click moves the level to GIGA and hides the tutorial. The next click wraps
        // around to CASUAL.
        scene.Click();
        Assert.Equal(EMapLevelName.GIGA, scene.freePlay.songLevel);
        Assert.False(scene.ball.tutorial.activeSelf);
        scene.Click();
        Assert.Equal(EMapLevelName.CASUAL, scene.freePlay.songLevel);
    }

    [Fact]
    public void ThePlatformEntrySetsTheObjectActiveOrNot()
    {
        PlatformScene scene = new PlatformScene();
        Engine.Step();
        Assert.True(scene.kept.activeSelf);
        Assert.False(scene.hidden.activeSelf);
        // The hidden object also has its CPlatfromObjectEnable component removed, while the kept
        // object stays active.
        Assert.Null(scene.hidden.GetComponent<CPlatfromObjectEnable>());
    }
}
