using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The avatar pieces, from Resources/avators; the first avatar is the default one.
/// </summary>
public class CAvatorList
{
    public enum EAvatorType { AVATOR, TITLE, BACK, FRONT }

    public class AvatorInfo
    {
        public string id;
        public EAvatorType type;
        public string prefabId;
    }

    public static CAvatorList g_avatorList = new CAvatorList();

    public List<AvatorInfo> avators = new List<AvatorInfo>();

    CAvatorList()
    {
        foreach (object entry in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("avators").text))
        {
            Dictionary<string, object> avator = (Dictionary<string, object>)entry;
            AvatorInfo info = new AvatorInfo();
            info.id = avator["id"].ToString();
            info.type = (EAvatorType)System.Enum.Parse(typeof(EAvatorType), avator["type"].ToString());
            info.prefabId = avator["prefabId"].ToString();
            avators.Add(info);
        }
    }

    /// <summary>
    /// The piece of that id, or null.
    /// </summary>
    public AvatorInfo this[string id]
    {
        get { return avators.Find(info => info.id == id); }
    }
}
