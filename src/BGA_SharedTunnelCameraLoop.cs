/*
 * Moves this object in a straight line from startPos to endPos over originalLoopCycleTime seconds
 * and then jumps back to the start. It advances by the master manager's ManagedDeltaTime, which is
 * zero while paused, times speedMultiplier.
 */
using UnityEngine;

public class BGA_SharedTunnelCameraLoop : MonoBehaviour
{
    public Transform startPos;
    public Transform endPos;

    [HideInInspector]
    public float originalLoopCycleTime = 5;
    [HideInInspector]
    public float speedMultiplier = 1;
    private float timeInLoop;

    private BGA_SharedTunnelMasterManager masterManager;

    // Update is called once per frame
    void Update()
    {
        if (!masterManager)
            masterManager = BGA_SharedTunnelMasterManager.Instance;

        var loopPercentage = timeInLoop / originalLoopCycleTime;


        transform.position = Vector3.Lerp(startPos.position, endPos.position, loopPercentage);
        timeInLoop += masterManager.ManagedDeltaTime * speedMultiplier;
        timeInLoop %= originalLoopCycleTime;
    }
}
