// Stands in for the camera effect that caches the rendered frame and blurs it. Rendering is not
// rebuilt here: this keeps the settings and whether the blur cache is on, so a run can read them.
using UnityEngine;

public class C4CameraPauseCacheBlur : MonoBehaviour
{
    public int totalBlurFrameNum;
    public float memoryMBAllocateToCache;
    public float targetAspect;
    public bool shouldLogDebugMessage;
    public bool correctToTargetAspect;
    public float fadeOutDuration;

    public bool blurCacheEnabled { get; private set; }

    public void SetBlurCacheEnable(bool enable)
    {
        blurCacheEnabled = enable;
    }
}
