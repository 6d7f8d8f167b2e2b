/*
 * Looks up package entries by id. The JSON list behind them is read once, on the first lookup,
 * from the "packages" TextAsset in Resources, and cached for the rest of the run.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The game's settings data: the packages, from Resources/packages.
/// </summary>
public class CGameSetting
{
    public class PackageMap
    {
        public string id;
        public string packageName;
    }

    static Dictionary<string, PackageMap> packageMaps;

    public static PackageMap getPackageMap(string id)
    {
        // The map is built on the first call only; later calls read the cached dictionary.
        if (packageMaps == null)
        {
            packageMaps = new Dictionary<string, PackageMap>();
            foreach (object entry in (List<object>)Json.Deserialize(Resources.Load<TextAsset>("packages").text))
            {
                Dictionary<string, object> package = (Dictionary<string, object>)entry;
                PackageMap map = new PackageMap();
                // Each entry needs both "id" and "packageName"; a missing key throws
                // KeyNotFoundException.
                map.id = package["id"].ToString();
                map.packageName = package["packageName"].ToString();
                // When two entries share an id, the later entry replaces the earlier one.
                packageMaps[map.id] = map;
            }
        }
        PackageMap found;
        // An unknown id gives null rather than throwing.
        return packageMaps.TryGetValue(id, out found) ? found : null;
    }
}
