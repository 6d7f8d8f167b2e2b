using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The game's texts by id, from the string table in Resources/strings.
/// </summary>
public class CMultiLangMgr
{
    static Dictionary<string, object> table;

    /// <summary>
    /// An id that the table lacks is shown as it is.
    /// </summary>
    public static string getString(string id)
    {
        if (table == null)
            table = Json.Deserialize(Resources.Load<TextAsset>("strings").text) as Dictionary<string, object>;
        object text;
        return table.TryGetValue(id, out text) ? text.ToString() : id;
    }
}
