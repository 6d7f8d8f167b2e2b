/*
 * Scales this object by its distance from the tunnel camera through scaleCurve. Each time the
 * camera's z moves past the object's z, it rolls a fresh chance of showing the object.
 */
using UnityEngine;

public class BGA_SharedTunnelMeshScaleToCamDistance : MonoBehaviour
{
    public AnimationCurve scaleCurve;
    private Transform cameraTransform;
    public float lerpDistance = 1;
    public float offset = 1;
    public float objectDistanceToCamera;
    public MeshRenderer meshRenderer;
    bool previousIsPassed;
    bool shouldRender;
    [Range(0, 1)]
    public float showPossibility = 0.5f;
    void Start()
    {
        cameraTransform = BGA_SharedTunnelMasterManager.Instance.BGACamera.transform;
    }

    void Update()
    {

        var isPassedCamera = cameraTransform.position.z > transform.position.z;
        if (!previousIsPassed && isPassedCamera)
        {
            onCameraPassObject();
        }
        previousIsPassed = isPassedCamera;
        var f = calculateScale();
        transform.localScale = new Vector3(f, f, f);
        // shouldRender starts false, so the mesh stays hidden until the camera first passes it. A
        // scale of 0 also hides it.
        meshRenderer.enabled = shouldRender && f > 0;
    }

    void onCameraPassObject()
    {
        shouldRender = Random.value < showPossibility;
    }

    float calculateScale()
    {
        objectDistanceToCamera = Vector3.Distance(cameraTransform.position, transform.position);
        if (objectDistanceToCamera > (offset + lerpDistance))
            return 0;
        if (objectDistanceToCamera < offset)
            return 1;

        // With offset 1 and lerpDistance 1, a distance of 1.5 evaluates the curve at 0.5. Beyond 2
        // the scale is 0, and inside 1 it is 1.
        var lerpTime = (objectDistanceToCamera - offset) / lerpDistance;
        return scaleCurve.Evaluate(lerpTime);
    }
}
