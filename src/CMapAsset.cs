using UnityEngine;

/// <summary>
/// A map (song chart); m_barPerMin is its tempo in bars per minute.
/// </summary>
public class CMapAsset : ScriptableObject
{
    public float m_barPerMin;
}
