using UnityEngine;

/// <summary>
/// The map (song chart) player: the player's HP and the playing map.
/// </summary>
public class CMapPlayer : CSingleton<CMapPlayer>
{
    public int m_hp;
    public int m_hp_max;
    public CMapAsset m_mapAsset;
}
