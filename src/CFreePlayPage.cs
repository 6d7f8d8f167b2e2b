using UnityEngine;

/// <summary>
/// A free-play page that CFreePlayMgr shows.
/// </summary>
public class CFreePlayPage : MonoBehaviour
{
    public int pageType;
}
