/*
 * Makes the listed opaque renderers share one runtime copy of the first opaque renderer's
 * material, and the glow renderers share one copy of the first glow renderer's material. Both
 * copies are stored on the master manager.
 */
using UnityEngine;

public class BGA_SharedTunnelGetSharedMaterial : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer[] allOpaqueRendererWithSharedMaterial;
    [SerializeField]
    private MeshRenderer[] allGlowRendererWithSharedMaterial;
    // Use this for initialization
    void Start()
    {
        var originalSharedMaterial = allOpaqueRendererWithSharedMaterial[0].sharedMaterial;
        // Only the first instance to get here creates the copy, and later instances reuse the one
        // already stored on the manager. Both arrays need at least one element.
        if (!BGA_SharedTunnelMasterManager.Instance.OpaqueTunnelSharedMaterial)
        {
            BGA_SharedTunnelMasterManager.Instance.OpaqueTunnelSharedMaterial = Instantiate(originalSharedMaterial);
        }

        foreach (var meshMats in allOpaqueRendererWithSharedMaterial)
        {
            meshMats.sharedMaterial = BGA_SharedTunnelMasterManager.Instance.OpaqueTunnelSharedMaterial;
        }

        //=== Glow Material
        var originalGlowMaterial = allGlowRendererWithSharedMaterial[0].sharedMaterial;
        if (!BGA_SharedTunnelMasterManager.Instance.GlowTunnelSharedMaterial)
        {
            BGA_SharedTunnelMasterManager.Instance.GlowTunnelSharedMaterial = Instantiate(originalGlowMaterial);
        }

        foreach (var meshMats in allGlowRendererWithSharedMaterial)
        {
            meshMats.sharedMaterial = BGA_SharedTunnelMasterManager.Instance.GlowTunnelSharedMaterial;
        }
    }
}
