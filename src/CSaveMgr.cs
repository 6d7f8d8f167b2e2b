/*
 * Loads the save from save.json under Application.persistentDataPath when the manager is
 * constructed. When no file exists it starts a new CSaveData with a fresh identifier. Save writes
 * the whole object back to that file, overwriting it.
 */
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's save, read from Application.persistentDataPath at start and written back by Save().
/// </summary>
public class CSaveMgr
{
    /// <summary>
    /// CSaveData keeps its data in public fields, which System.Text.Json ignores unless
    /// IncludeFields is set.
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public CSaveData saveData;

    string path
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    public CSaveMgr()
    {
        if (File.Exists(path))
        {
            saveData = JsonSerializer.Deserialize<CSaveData>(File.ReadAllText(path), options);
        }
        else
        {
            saveData = new CSaveData();
            // A new GUID as 32 hex digits with no hyphens, set only for a brand-new save.
            saveData.sysinfo0.identifier = System.Guid.NewGuid().ToString("N");
        }
    }

    public void Save()
    {
        // Creates the folder if needed, because WriteAllText does not create missing directories.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(path, JsonSerializer.Serialize(saveData, options));
    }
}
