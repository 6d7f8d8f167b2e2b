/*
 * Drives the shared tunnel background and keeps a pause-aware delta time that the other tunnel
 * scripts read. Each frame it maps the player's remaining HP to camera field of view and loop
 * speed, and pushes a wrapping time value to shaders. Start subscribes to miss, pause and play
 * events, waits one frame, resets colors and runs a fade-in. A miss starts a coroutine that eases
 * rim, fog and background colors and a damage texture blend back to their originals; ResetParam
 * restores them at the end.
 */
using UnityEngine;
using System.Collections;

public class BGA_SharedTunnelMasterManager : CSingleton<BGA_SharedTunnelMasterManager>
{
    public Texture2D mainTexOverride;

    [Header("When user press pause")]
    public bool isPausing;

    [Header("Fog")]
    public Color originalFogColor;

    [Range(0, 1)]
    public float speedLerpPercentage; //used to pass to camera and tunnel mover for change speed

    private bool needRestartTakeDamageCoroutine;

    [Header("internal ref")]
    public Camera BGACamera;
    public BGA_SharedTunnelCameraLoop cameraMoveLoopScript;
    public CMP_BGAnim bgAnimScript;

    private float _ManagedDeltaTime;
    /// <summary>
    /// Holds Time.deltaTime while playing and 0 while paused. The camera loop, the fade-in and the
    /// damage flash all advance by it, so they freeze during a pause.
    /// </summary>
    public float ManagedDeltaTime
    {
        get
        {
            return _ManagedDeltaTime;
        }

        private set
        {
            _ManagedDeltaTime = value;
        }
    }
    private float managedTime;
    [Header("speed up base on user remaining HP")]
    public float cameraLoopCycleTime = 4;
    public float cameraMoveSpeedMin = 1;
    public float cameraMoveSpeedMax = 1.25f;
    public float cameraFovMin = 70;
    public float cameraFovMax = 120;

    [Header("flash red when user miss a note")]
    public Color rimColorOverrideOnTakeDamage = Color.red;
    public Color fogColorOverideOnTakeDamage = Color.black;
    public float rimColorRecoverTime = 2;

    [Header("sin glow flash")]
    public float glowFlashFreq = 16;

    [Header("start fade in")]
    public float fadeInTimeInSecond = 10;
    public Color fadeInFromColor = Color.black;

    private Material _OpaqueTunnelSharedMaterial;
    public Material OpaqueTunnelSharedMaterial
    {
        get
        {
            return _OpaqueTunnelSharedMaterial;
        }

        set
        {
            // Assigning a material also stamps mainTexOverride onto it whenever an override
            // texture is set.
            _OpaqueTunnelSharedMaterial = value;
            if (mainTexOverride)
            {
                //override texture
                _OpaqueTunnelSharedMaterial.mainTexture = mainTexOverride;
            }
        }
    }

    private Material _GlowTunnelSharedMaterial;

    public Material GlowTunnelSharedMaterial
    {
        get
        {
            return _GlowTunnelSharedMaterial;
        }

        set
        {
            _GlowTunnelSharedMaterial = value;
            if (mainTexOverride)
            {
                //override texture
                _GlowTunnelSharedMaterial.mainTexture = mainTexOverride;
            }
        }
    }

    void StartTakeDamageOnce(INote note)
    {
        // A miss that arrives while a flash is running is ignored instead of stacking another
        // coroutine.
        if (!takeDamageisLocking)
            StartCoroutine(flashToRedAndFadeOutOverTime());
    }

    // Use this for initialization
    IEnumerator Start()
    {

        bgAnimScript.onMiss += StartTakeDamageOnce;
        bgAnimScript.onPause += BgAnimScript_onPause;
        bgAnimScript.onPlay += BgAnimScript_onPlay;
        mapPlayer = CMapPlayer.Instance;

        // The inspector value is replaced at start with the map asset's m_barPerMin.
        glowFlashFreq = CMapPlayer.Instance.m_mapAsset.m_barPerMin;

        Shader.SetGlobalFloat("_LerpToDamageColor", 0);
        // Waiting one frame lets the Start methods that create OpaqueTunnelSharedMaterial run
        // first, because it is read right after this.
        yield return null;

        ResetParam(OpaqueTunnelSharedMaterial.GetColor("_RimColor"), BGACamera.backgroundColor);
        OpaqueTunnelSharedMaterial.SetColor("_FogColor", originalFogColor);
        BGACamera.backgroundColor = originalFogColor;
        StartCoroutine(fadeGlobalTintFromBlackToWhite());
    }

    void BgAnimScript_onPlay()
    {
      
        isPausing = false;
    }

    void BgAnimScript_onPause()
    {
     
        isPausing = true;
    }

    IEnumerator fadeGlobalTintFromBlackToWhite()
    {

        Shader.EnableKeyword("GlobalFinalMultiplyColor_ON");
        Shader.SetGlobalColor("_GlobalFinalMultiplyColor", fadeInFromColor);
        var originalBackgroundColor = BGACamera.backgroundColor;
        float t = 0;
        // Each frame eases the global multiply tint toward white and the camera background toward
        // its starting color. With fadeInTimeInSecond at 10, both are halfway after 5 managed
        // seconds.
        while (t < fadeInTimeInSecond)
        {
            var t01 = t / fadeInTimeInSecond;
            setTintColor(t01, originalBackgroundColor);
            t += ManagedDeltaTime;
            yield return null;
        }

        // The loop exits before t01 reaches 1, so the final values are set here before the keyword
        // is switched off.
        setTintColor(1, originalBackgroundColor);

        BGACamera.backgroundColor = originalBackgroundColor;
        Shader.DisableKeyword("GlobalFinalMultiplyColor_ON");
    }

    void setTintColor(float t01, Color originalBackgroundColor)
    {

        Shader.SetGlobalColor("_GlobalFinalMultiplyColor", Color.Lerp(fadeInFromColor, Color.white, t01));
        BGACamera.backgroundColor = Color.Lerp(fadeInFromColor, originalBackgroundColor, t01);
    }

    void Update()
    {

        if (!isPausing)
        {
            ManagedDeltaTime = Time.deltaTime;

        }
        else
        {
            ManagedDeltaTime = 0;
        }
        // The value rises as HP falls and saturates at half HP: 75 of 100 HP gives (1 - 0.75) * 2
        // = 0.5, and 50 HP or less gives 1. It overwrites each frame any value set through
        // SetHPpercentage.
        speedLerpPercentage = Mathf.Clamp01((1f - ((float)mapPlayer.m_hp / (float)mapPlayer.m_hp_max)) * 2f);

        // BGACameraFOVoffset is the extra kick written by the damage flash coroutine.
        BGACamera.fieldOfView = Mathf.Lerp(cameraFovMin, cameraFovMax, speedLerpPercentage) + BGACameraFOVoffset;
        //set camera loop speed
        cameraMoveLoopScript.originalLoopCycleTime = cameraLoopCycleTime;
        cameraMoveLoopScript.speedMultiplier = Mathf.Lerp(cameraMoveSpeedMin, cameraMoveSpeedMax, speedLerpPercentage);


        managedTime += ManagedDeltaTime * glowFlashFreq;
        // Wrapped to [0, 2π) so the value handed to shaders stays small. At glowFlashFreq 16 it
        // advances 16 radians per managed second.
        managedTime %= 2 * Mathf.PI;
        Shader.SetGlobalFloat("_ManagedTime", managedTime);
    }

    bool takeDamageisLocking;

    CMapPlayer mapPlayer;
    float BGACameraFOVoffset;
    public AnimationCurve BGACameraFOVoffsetCurve;

    IEnumerator flashToRedAndFadeOutOverTime()
    {
        takeDamageisLocking = true;
        // The flag stays true for one frame, and any running loop below stops when it sees it.
        // This instance clears the flag before starting its own loop.
        needRestartTakeDamageCoroutine = true;
        //wait once fore restart
        yield return null;

        needRestartTakeDamageCoroutine = false;



        float timePassed = 0;
        Shader.EnableKeyword("DamageTexLerp_ON");
        var originalRimColor = OpaqueTunnelSharedMaterial.GetColor("_RimColor");
        var originalCamClearColor = originalFogColor;
        while (timePassed < rimColorRecoverTime && !needRestartTakeDamageCoroutine)
        {
            var t01 = timePassed / rimColorRecoverTime;

            var newRimColor = Color.Lerp(rimColorOverrideOnTakeDamage, originalRimColor, t01);
            var newGlowTintColor = Color.Lerp(Color.red, Color.white, t01);
            var newCamBackgroundColor = Color.Lerp(fogColorOverideOnTakeDamage, originalCamClearColor, t01);

            BGACamera.backgroundColor = newCamBackgroundColor;
            OpaqueTunnelSharedMaterial.SetColor("_RimColor", newRimColor);
            OpaqueTunnelSharedMaterial.SetColor("_FogColor", newCamBackgroundColor);
            Shader.SetGlobalFloat("_LerpToDamageTex", 1 - t01);
            GlowTunnelSharedMaterial.SetFloat("_LerpToDamageTex", 1 - t01);


            // Scales the curve by 4 and by (speedLerpPercentage + 1), so at full danger the kick
            // is twice the size it is at full HP.
            BGACameraFOVoffset = BGACameraFOVoffsetCurve.Evaluate(t01) * 4 * (speedLerpPercentage + 1);
            timePassed += ManagedDeltaTime;
            yield return null;
        }

        //ensure switch back to original color:
        ResetParam(originalRimColor, originalCamClearColor);

        // The lock is released only after the colors are restored. BGACameraFOVoffset keeps its
        // last curve value.
        takeDamageisLocking = false;
    }

    /// <summary>
    /// Start also calls this with the material's current rim color and the camera background, so
    /// the damage keyword and the texture blend begin switched off.
    /// </summary>
    private void ResetParam(Color originalRimColor, Color originalCamClearColor)
    {
        OpaqueTunnelSharedMaterial.SetColor("_RimColor", originalRimColor);
        Shader.SetGlobalFloat("_LerpToDamageTex", 0);
        BGACamera.backgroundColor = originalCamClearColor;
        OpaqueTunnelSharedMaterial.SetColor("_FogColor", originalCamClearColor);
        OpaqueTunnelSharedMaterial.DisableKeyword("DamageTexLerp_ON");
        Shader.DisableKeyword("DamageTexLerp_ON");
    }

    public void SetHPpercentage(float value)
    {
        speedLerpPercentage = value;
    }

}
