/*
 * Builds a tunnel scene: a looping camera from the origin to z 100, a map player at full HP, a
 * tunnel manager, two pieces whose renderers share template materials, a near piece that scales by
 * camera distance, and a spawner. Run fades in and prints the global multiply colour, checks that
 * the pieces share copied materials, lowers HP and prints camera speed and field of view. It then
 * triggers a miss and watches the rim colour recover, pauses and resumes the camera, samples the
 * near piece's scale over three passes, and reports the spawned child.
 */
using System;
using UnityEngine;

/// <summary>Scene `tunnel`: the tunnel background reacts to HP, a miss and a pause.</summary>
public class TunnelScene
{
    public BGA_SharedTunnelMasterManager manager;
    public BGA_SharedTunnelCameraLoop cameraLoop;
    public Camera camera;
    public CMP_BGAnim bgAnim;
    public CMapPlayer mapPlayer;
    public MeshRenderer opaqueA, opaqueB, glowA, glowB;
    public Material opaqueTemplate, glowTemplate;
    public BGA_SharedTunnelMeshScaleToCamDistance nearPiece;
    public BGA_SharedTunnelSpawnGameObjectOnStart spawner;

    public TunnelScene(Texture2D mainTexOverride = null)
    {
        Engine.Reset();
        GameObject cameraObject = new GameObject("BGACamera");
        camera = cameraObject.AddComponent<Camera>();
        cameraLoop = cameraObject.AddComponent<BGA_SharedTunnelCameraLoop>();
        cameraLoop.startPos = new GameObject("StartPos").transform;
        cameraLoop.endPos = new GameObject("EndPos").transform;
        cameraLoop.endPos.position = new Vector3(0, 0, 100);

        GameObject mapPlayerObject = new GameObject("MapPlayer");
        bgAnim = mapPlayerObject.AddComponent<CMP_BGAnim>();
        mapPlayer = mapPlayerObject.AddComponent<CMapPlayer>();
        // HP starts at its maximum of 100, and the map asset runs 8 bars per minute.
        mapPlayer.m_hp = mapPlayer.m_hp_max = 100;
        mapPlayer.m_mapAsset = ScriptableObject.CreateInstance<CMapAsset>();
        mapPlayer.m_mapAsset.m_barPerMin = 8;

        manager = new GameObject("TunnelManager").AddComponent<BGA_SharedTunnelMasterManager>();
        manager.mainTexOverride = mainTexOverride;
        manager.BGACamera = camera;
        manager.cameraMoveLoopScript = cameraLoop;
        manager.bgAnimScript = bgAnim;
        manager.originalFogColor = new Color(0.2f, 0.2f, 0.4f);
        manager.fadeInTimeInSecond = 1;
        // The field-of-view offset curve goes from 1 at time 0 down to 0 at time 1.
        manager.BGACameraFOVoffsetCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

        opaqueTemplate = new Material(Shader.Find("Tunnel/Opaque"));
        // The template's rim colour is (0, 0.5, 1). Run later checks that the pieces end up on a
        // shared copy and not on this template.
        opaqueTemplate.SetColor("_RimColor", new Color(0, 0.5f, 1));
        glowTemplate = new Material(Shader.Find("Tunnel/Glow"));
        opaqueA = Piece("TunnelPieceA", out glowA);
        opaqueB = Piece("TunnelPieceB", out glowB);

        // A null parent makes the near piece a top-level object at z 50, inside the camera's 0 to
        // 100 path.
        GameObject near = Placeholder.Child(null, "NearPiece", 0, 0, 50);
        nearPiece = near.AddComponent<BGA_SharedTunnelMeshScaleToCamDistance>();
        nearPiece.meshRenderer = near.AddComponent<MeshRenderer>();
        // The scale curve goes from 1 down to 0. Run samples the distances 7.5 and 2.5, which are
        // offset 5 plus and minus 2.5.
        nearPiece.scaleCurve = AnimationCurve.Linear(0, 1, 1, 0);
        nearPiece.offset = 5;
        nearPiece.lerpDistance = 10;

        GameObject prefab = Engine.Prefab("Ring");
        prefab.AddComponent<MeshRenderer>();
        spawner = Placeholder.Child(null, "Spawner", 0, 0, 30).AddComponent<BGA_SharedTunnelSpawnGameObjectOnStart>();
        spawner.goToSpawn = prefab;
    }

    /// <summary>
    /// Gives both pieces the same two templates and hands the renderer lists to the shared-material
    /// component by field name.
    /// </summary>
    MeshRenderer Piece(string name, out MeshRenderer glow)
    {
        GameObject piece = new GameObject(name);
        MeshRenderer opaque = Placeholder.Child(piece, "Opaque").AddComponent<MeshRenderer>();
        opaque.sharedMaterial = opaqueTemplate;
        glow = Placeholder.Child(piece, "Glow").AddComponent<MeshRenderer>();
        glow.sharedMaterial = glowTemplate;
        BGA_SharedTunnelGetSharedMaterial shared = piece.AddComponent<BGA_SharedTunnelGetSharedMaterial>();
        Placeholder.Set(shared, "allOpaqueRendererWithSharedMaterial", new[] { opaque });
        Placeholder.Set(shared, "allGlowRendererWithSharedMaterial", new[] { glow });
        return opaque;
    }

    public Color Rim { get { return manager.OpaqueTunnelSharedMaterial.GetColor("_RimColor"); } }

    public void Miss() { bgAnim.onMiss(null); }

    public void Run()
    {
        Console.WriteLine("Fade in from black:");
        // Runs 70 frames and prints on frames 15, 30, 45 and 60.
        for (int i = 1; i <= 70; i++)
        {
            Engine.Step();
            if (i % 15 == 0) Console.WriteLine("  t={0:F2} _GlobalFinalMultiplyColor {1}", Time.time, Shader.GetGlobalColor("_GlobalFinalMultiplyColor"));
        }
        Console.WriteLine("  faded in: _GlobalFinalMultiplyColor {0}, GlobalFinalMultiplyColor_ON {1}",
            Shader.GetGlobalColor("_GlobalFinalMultiplyColor"), Shader.IsKeywordEnabled("GlobalFinalMultiplyColor_ON"));
        Console.WriteLine("Shared materials: opaque pieces share one copy {0}, glow pieces share one copy {1}, templates untouched {2}",
            opaqueA.sharedMaterial == opaqueB.sharedMaterial && opaqueA.sharedMaterial != opaqueTemplate,
            glowA.sharedMaterial == glowB.sharedMaterial && glowA.sharedMaterial != glowTemplate, opaqueA.sharedMaterial != opaqueTemplate);

        Console.WriteLine("HP falls:");
        // HP goes 100, 90 and on down to 30, eight values, each held for half a unit of
        // Engine.Run.
        for (int hp = 100; hp >= 30; hp -= 10)
        {
            mapPlayer.m_hp = hp;
            Engine.Run(0.5f);
            Console.WriteLine("  hp {0,3}: camera z {1,5:F1}, field of view {2:F1}, speed multiplier {3:F3}",
                hp, camera.transform.position.z, camera.fieldOfView, cameraLoop.speedMultiplier);
        }

        Console.WriteLine("Miss:");
        Miss();
        // Prints on frames 1, 26, 51, 76, 101 and 126. The label counts 60 frames per unit, so
        // frame 26 shows t+0.43.
        for (int i = 1; i <= 150; i++)
        {
            Engine.Step();
            if (i % 25 == 1) Console.WriteLine("  t+{0:F2} _RimColor {1}, _LerpToDamageTex {2:F2}", i / 60f, Rim, Shader.GetGlobalFloat("_LerpToDamageTex"));
        }
        Console.WriteLine("  recovered: _RimColor {0}, _LerpToDamageTex {1:F2}", Rim, Shader.GetGlobalFloat("_LerpToDamageTex"));

        bgAnim.onPause();
        // The camera loop may update before the manager, so it takes up to two frames to stand still.
        Engine.Step();
        Engine.Step();
        // z is recorded after the two settling steps, so any movement over the next second shows
        // in the printed pair.
        float z = camera.transform.position.z;
        Engine.Run(1f);
        Console.WriteLine("Paused for 1 s: camera z {0:F2} -> {1:F2}", z, camera.transform.position.z);
        bgAnim.onPlay();
        Engine.Run(0.5f);
        Console.WriteLine("Playing again: camera z {0:F2}", camera.transform.position.z);

        Console.WriteLine("Near piece at z 50 (offset 5, lerpDistance 10), three passes:");
        for (int pass = 1; pass <= 3; pass++)
        {
            string line = "  pass " + pass + ":";
            float lastZ;
            // Steps until the camera crosses z 50 from at or below to above it, recording scale
            // only on the approach near distances 7.5 and 2.5.
            do
            {
                lastZ = camera.transform.position.z;
                Engine.Step();
                float d = nearPiece.objectDistanceToCamera;
                if (lastZ < 50 && (Math.Abs(d - 7.5f) < 0.25f || Math.Abs(d - 2.5f) < 0.25f))
                    line += string.Format(" distance {0:F1} scale {1:F2},", d, nearPiece.transform.localScale.x);
            } while (!(lastZ <= 50 && camera.transform.position.z > 50));
            Console.WriteLine(line + " shows after the pass " + nearPiece.meshRenderer.enabled);
            // A one-second run between passes moves the camera on before the next approach is
            // watched.
            Engine.Run(1f);
        }
        // The spawned object is read as the spawner's first child, with its name, parent and local
        // position printed.
        Transform spawned = spawner.transform.GetChild(0);
        Console.WriteLine("Spawned \"{0}\" under \"{1}\" at local {2}", spawned.name, spawned.parent.name, spawned.localPosition);
    }
}
