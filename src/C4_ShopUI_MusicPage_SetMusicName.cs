/*
 * Sets the TextMesh on this object to the given song name.
 */
using UnityEngine;

public class C4_ShopUI_MusicPage_SetMusicName : MonoBehaviour {

    public void SetName(string musicName)
    {
        this.GetComponent<TextMesh>().text = musicName;
    }
}
