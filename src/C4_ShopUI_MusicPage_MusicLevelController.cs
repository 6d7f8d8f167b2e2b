/*
 * Shows a song row's levels. The highlight at the index equal to the current level's number is
 * switched on and every other one is switched off. Separate boolean lists switch the level objects
 * and lock objects on or off, in the order casual, normal, hard, mega, giga.
 */
using UnityEngine;

/// <summary>
/// The five levels of a row, each array in the order casual, normal, hard, mega, giga.
/// </summary>
public class C4_ShopUI_MusicPage_MusicLevelController : MonoBehaviour {

    public GameObject[] levels;
    public GameObject[] highlights;
    public GameObject[] locks;

    public void setEventMusicCurrentLevel(EMapLevelName currentLevel)
    {
        for (int i = 0; i < highlights.Length; i++)
        {
            // Only one highlight can be on; a level number outside the array leaves them all off.
            highlights[i].SetActive(i == (int)currentLevel);
        }
    }

    public void setEventMusicAvailableLevel(bool casual, bool normal, bool hard, bool mega, bool giga)
    {
        bool[] available = { casual, normal, hard, mega, giga };
        // levels and locks must hold at most five entries, because the flag arrays have exactly
        // five.
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].SetActive(available[i]);
        }
    }

    public void setEventMusicLockedLevel(bool casual, bool normal, bool hard, bool mega, bool giga)
    {
        bool[] locked = { casual, normal, hard, mega, giga };
        for (int i = 0; i < locks.Length; i++)
        {
            locks[i].SetActive(locked[i]);
        }
    }
}
