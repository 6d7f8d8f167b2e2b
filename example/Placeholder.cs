using System.Reflection;
using UnityEngine;

/// <summary>Blank art for the scenes, and the small steps a Unity scene file would hold.</summary>
public static class Placeholder
{
    public static Sprite Sprite(string name, int width = 100, int height = 100)
    {
        Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 1);
        sprite.name = name;
        return sprite;
    }

    /// <summary>A new object under parent, at the given local position.</summary>
    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>Sets a serialized private field, as the Inspector does.</summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>Reads a private field, to show what a script keeps to itself.</summary>
    public static object Get(object target, string field)
    {
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }
}
