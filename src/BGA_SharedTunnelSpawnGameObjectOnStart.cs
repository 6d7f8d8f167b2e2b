/*
 * Instantiates goToSpawn once at start as a child of this object, at its local origin with no
 * rotation.
 */
using UnityEngine;

public class BGA_SharedTunnelSpawnGameObjectOnStart : MonoBehaviour
{
    public GameObject goToSpawn;
    // Use this for initialization
    void Start()
    {
        var obj = GameObject.Instantiate(goToSpawn);
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
    }
}
