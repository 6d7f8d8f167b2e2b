using UnityEngine;

/// <summary>
/// The free-play scene: the selected song's level, shown by the ball's colour.
/// </summary>
public class CFreePlaySceneMgr : CSingleton<CFreePlaySceneMgr>
{
    public CFP_SBBall ball;
    public EMapLevelName songLevel;

    /// <summary>
    /// One colour per level, in EMapLevelName order.
    /// </summary>
    public Color[] levelColors;

    public static GameObject InstanceGameObject
    {
        get { return Instance.gameObject; }
    }

    /// <summary>
    /// The game is on the free-play page, which shows its first page.
    /// </summary>
    void Start()
    {
        CGlobalMgr.get().page = CGlobalMgr.Page.FREE_PLAY;
        CGlobalMgr.FreePlay.load(gameObject, 0, null);
    }

    /// <summary>
    /// Moves the selected song to its next level, back to the first after the last.
    /// </summary>
    public void setSongLevel()
    {
        songLevel = (EMapLevelName)(((int)songLevel + 1) % System.Enum.GetValues(typeof(EMapLevelName)).Length);
        ball.setLevel(levelColors[(int)songLevel], (int)songLevel);
    }
}
