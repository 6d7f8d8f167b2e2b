using UnityEngine;

/// <summary>
/// The free-play scene.
/// </summary>
public class CFreePlaySceneMgr : CSingleton<CFreePlaySceneMgr>
{
    public static GameObject InstanceGameObject
    {
        get { return Instance.gameObject; }
    }
}
