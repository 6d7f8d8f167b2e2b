using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the UI's assets by bundle and name, taking a frame; a missing asset leaves obj null.
/// </summary>
public class AssetBundleManagerUI
{
    public class LoadClass<T> where T : Object
    {
        public T obj;
    }

    public LoadClass<T> GetLoadClass<T>() where T : Object
    {
        return new LoadClass<T>();
    }

    public IEnumerator LoadAync<T>(string bundle, string asset, LoadClass<T> load) where T : Object
    {
        yield return null;
        load.obj = Resources.Load<T>(bundle + "/" + asset);
    }
}
