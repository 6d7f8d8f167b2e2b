using UnityEngine;

/// <summary>
/// The game's global manager: the page shown, the save, the cloud save and the free-play pages.
/// </summary>
public class CGlobalMgr : CSingletonGlobal<CGlobalMgr>
{
    public enum Page { TITLE, FREE_PLAY }

    public Page page;

    CSaveMgr saveMgr;
    NetworkSave networkSave;
    CFreePlayMgr freePlay;
    AssetBundleManagerUI assetBundleManagerUI;

    public static CGlobalMgr get()
    {
        return Instance;
    }

    public static CSaveMgr SaveMgr { get { return get().saveMgr; } }
    public static NetworkSave NetworkSave { get { return get().networkSave; } }
    public static CFreePlayMgr FreePlay { get { return get().freePlay; } }
    public static AssetBundleManagerUI AssetBundleManagerUI { get { return get().assetBundleManagerUI; } }

    void Awake()
    {
        saveMgr = new CSaveMgr();
        networkSave = new NetworkSave();
        freePlay = new CFreePlayMgr();
        assetBundleManagerUI = new AssetBundleManagerUI();
    }

    /// <summary>
    /// With the save loaded, finishes the code entries whose commit could not be sent.
    /// </summary>
    void Start()
    {
        CDnxServer.Instance.checkAllLocalRecord();
    }
}
