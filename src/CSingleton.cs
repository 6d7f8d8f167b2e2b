using UnityEngine;

/// <summary>
/// A component of which the scene holds one; Instance finds it on first read.
/// </summary>
public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<T>();
            return instance;
        }
    }
}
