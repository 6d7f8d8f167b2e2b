using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the game's packaged assets by id.
/// </summary>
public class CLoadPkgMgr
{
    /// <summary>
    /// One load, taking a frame; a missing asset leaves obj null.
    /// </summary>
    public class CLoadPkgAsynOp<T> where T : Object
    {
        public T obj;

        public IEnumerator getAsyn(string id, bool flag)
        {
            yield return null;
            obj = Resources.Load<T>(id);
        }
    }
}
