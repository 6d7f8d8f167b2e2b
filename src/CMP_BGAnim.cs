using UnityEngine;

/// <summary>
/// The map player's hook for background animations: it invokes these as the player misses a note,
/// pauses and plays on.
/// </summary>
public class CMP_BGAnim : MonoBehaviour
{
    public System.Action<INote> onMiss;
    public System.Action onPause;
    public System.Action onPlay;
}
