/*
 * Runs a tunnel scene on the Engine clock. It checks how the player's hp drives camera speed and
 * field of view, how a miss starts a damage flash that recovers, and how pause and play stop and
 * resume camera travel. It also checks that a main texture override reaches shared materials but
 * not their template, and how a mesh piece's scale follows its distance from the camera.
 */
using UnityEngine;
using Xunit;

public class TunnelTests
{
    [Fact]
    public void FallingHpSpeedsUpAndWidensAMissFlashesAndRecoversAPauseStopsTheCamera()
    {
        TunnelScene scene = new TunnelScene();
        Engine.Run(1.5f);
        float fov = scene.camera.fieldOfView, speed = scene.cameraLoop.speedMultiplier;
        // Lowering hp from its starting value to 80 widens the field of view and speeds up the
        // camera loop within half a second.
        scene.mapPlayer.m_hp = 80;
        Engine.Run(0.5f);
        Assert.True(scene.camera.fieldOfView > fov);
        Assert.True(scene.cameraLoop.speedMultiplier > speed);
        Assert.Equal(1, scene.spawner.transform.childCount);

        Color rim = scene.Rim;
        // A miss changes the rim colour and raises _LerpToDamageTex above 0. Two seconds later
        // both are back to where they were.
        scene.Miss();
        Engine.Run(0.5f);
        Assert.NotEqual(rim, scene.Rim);
        Assert.True(Shader.GetGlobalFloat("_LerpToDamageTex") > 0);
        Engine.Run(2f);
        Assert.Equal(rim, scene.Rim);
        Assert.Equal(0, Shader.GetGlobalFloat("_LerpToDamageTex"));

        scene.bgAnim.onPause();
        // Two 1/60 steps pass before the camera z is sampled, so the pause has taken effect and
        // the camera must not move in the following second.
        Engine.Run(2f / 60f);
        float z = scene.camera.transform.position.z;
        Engine.Run(1f);
        Assert.Equal(z, scene.camera.transform.position.z);
        scene.bgAnim.onPlay();
        Engine.Run(0.5f);
        Assert.NotEqual(z, scene.camera.transform.position.z);
    }

    [Fact]
    public void SpeedIsFullAtHalfHpAndStaysThereBelow()
    {
        TunnelScene scene = new TunnelScene();
        // At hp 50 the speed lerp is already 1 and the field of view is at its maximum. hp 10
        // leaves both at the maximum, never beyond it.
        scene.mapPlayer.m_hp = 50;
        Engine.Run(0.1f);
        Assert.Equal(1f, scene.manager.speedLerpPercentage);
        Assert.Equal(scene.manager.cameraFovMax, scene.camera.fieldOfView);
        scene.mapPlayer.m_hp = 10;
        Engine.Run(0.1f);
        Assert.Equal(1f, scene.manager.speedLerpPercentage);
        Assert.Equal(scene.manager.cameraMoveSpeedMax, scene.cameraLoop.speedMultiplier);
    }

    [Fact]
    public void ASecondMissDuringAFlashStartsNoSecondFlash()
    {
        TunnelScene scene = new TunnelScene();
        Engine.Run(0.5f);
        scene.Miss();
        Engine.Run(1f);
        float lerp = Shader.GetGlobalFloat("_LerpToDamageTex");
        // A miss during a running flash does not restart it, so the damage value keeps falling
        // instead of jumping back up.
        scene.Miss();
        Engine.Run(0.1f);
        Assert.True(Shader.GetGlobalFloat("_LerpToDamageTex") < lerp);
    }

    [Fact]
    public void MainTexOverrideReachesTheSharedMaterials()
    {
        Texture2D texture = new Texture2D(4, 4);
        TunnelScene scene = new TunnelScene(texture);
        Engine.Step();
        // Both opaque renderers share one material carrying the override texture, while the opaque
        // template keeps no main texture.
        Assert.Same(scene.opaqueA.sharedMaterial, scene.opaqueB.sharedMaterial);
        Assert.Same(texture, scene.opaqueB.sharedMaterial.mainTexture);
        Assert.Same(texture, scene.glowA.sharedMaterial.mainTexture);
        Assert.Null(scene.opaqueTemplate.mainTexture);
    }

    [Fact]
    public void MeshScaleIsZeroBeyondOneInsideAndTheCurveBetween()
    {
        TunnelScene scene = new TunnelScene();
        Transform piece = scene.nearPiece.transform;
        float[] distances = { 16f, 3f, 10f };
        float[] scales = { 0f, 1f, scene.nearPiece.scaleCurve.Evaluate(0.5f) };
        // The camera loop is turned off so that only the position set below moves the camera
        // during each step.
        scene.cameraLoop.enabled = false;
        for (int i = 0; i < distances.Length; i++)
        {
            // The camera goes to z = 50 - distance, so a distance of 10 puts it at z = 40.
            // Distance 16 expects scale 0, distance 3 expects 1, and distance 10 expects the curve
            // value at 0.5.
            scene.camera.transform.position = new Vector3(0, 0, 50 - distances[i]);
            Engine.Step();
            Assert.Equal(scales[i], piece.localScale.x, 4);
        }
    }
}
