/*
 * Opens the medal show through the button and closes it with a click on the medal. Along the way
 * it checks which medal is chosen, the UV offsets of its text and crystal, and the camera blur
 * that is switched on, turned off and then removed. It also covers the logged errors when the
 * camera or prefab is absent, and the one-second period in which clicks are ignored.
 */
using UnityEngine;
using Xunit;

public class MedalTests
{
    [Fact]
    public void TheButtonShowsTheChosenMedalAndAClickEndsTheShow()
    {
        MedalScene scene = new MedalScene();
        scene.ClickButton();
        Engine.Run(1.5f);
        C4WaveTestMedalPrefabAnimation shown = scene.Shown;
        Assert.Same(shown.highMedal, scene.ShownMedal);
        Assert.False(shown.subMedal.activeSelf);
        // Each expected offset is entry 9 of the unit list scaled per axis by the unit size, so a
        // unit entry (2,1) with size (0.1,0.5) gives (0.2,0.5).
        Assert.Equal(Vector2.Scale(shown.classLevelUVOffsetListInUnit[9], shown.classLevelUVOffsetUnitSize), scene.Offset("Text"));
        Assert.Equal(Vector2.Scale(shown.crystalColorUVOffsetListInUnit[9], shown.crystalColorUVOffsetUnitSize), scene.Offset("Crystal"));
        Assert.True(scene.camera.GetComponent<C4CameraPauseCacheBlur>().blurCacheEnabled);

        scene.ClickMedal();
        // 0.6 seconds after the click the text alpha is 0 and blur is off, but the finish callback
        // has not fired. It fires only after a further 1.1 seconds, when the blur component and
        // the shown medal are gone.
        Engine.Run(0.6f);
        Assert.Equal(0f, scene.Part("Text").material.GetFloat("_Alpha"));
        Assert.False(scene.camera.GetComponent<C4CameraPauseCacheBlur>().blurCacheEnabled);
        Assert.Equal(0, scene.allFinishCalls);
        Engine.Run(1.1f);
        Assert.Equal(1, scene.allFinishCalls);
        Assert.Null(scene.camera.GetComponent<C4CameraPauseCacheBlur>());
        Assert.Null(scene.Shown);
    }

    [Fact]
    public void StartNowWithoutCameraOrPrefabLogsAndDoesNothing()
    {
        MedalScene scene = new MedalScene();
        // A null camera is caught first. The second half restores it so that the prefab check is
        // the one reached.
        scene.user.camToBlur = null;
        scene.ClickButton();
        Engine.Run(0.5f);
        Assert.Contains(Engine.log, l => l.StartsWith("Error: cameraToBlur is null"));
        Assert.Null(scene.Shown);

        scene.user.camToBlur = scene.camera;
        scene.controller.waveTestMedalPrefab = null;
        scene.ClickButton();
        Engine.Run(0.5f);
        Assert.Contains(Engine.log, l => l.StartsWith("Error: waveTestMedalPrefab is null"));
        Assert.Null(scene.Shown);
        Assert.Null(scene.camera.GetComponent<C4CameraPauseCacheBlur>());
    }

    [Fact]
    public void AClickBeforeOneSecondIsIgnored()
    {
        MedalScene scene = new MedalScene();
        scene.ClickButton();
        Engine.Run(0.5f);
        // A click at 0.5 seconds falls inside the ignored first second, so two more seconds later
        // the medal and blur are still there.
        scene.ClickMedal();
        Engine.Run(2f);
        Assert.NotNull(scene.Shown);
        Assert.True(scene.camera.GetComponent<C4CameraPauseCacheBlur>().blurCacheEnabled);
    }
}
