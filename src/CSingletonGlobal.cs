using UnityEngine;

/// <summary>
/// A component of which the whole run holds one: Instance finds it, or makes it where the scene has
/// none, and keeps it across scene loads.
/// </summary>
public class CSingletonGlobal<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}
