using UnityEngine;

/// <summary>
/// On an avatar prefab: where its title and background stand.
/// </summary>
public class CAvatorBehavior : MonoBehaviour
{
    public Vector3 TitlePos;
    public Vector3 BackgroundPos;
}
