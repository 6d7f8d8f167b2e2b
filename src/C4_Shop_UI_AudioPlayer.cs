using UnityEngine;

/// <summary>
/// On a song icon: a press plays the preview clip of AudioClipID through the shop's audio manager.
/// </summary>
public class C4_Shop_UI_AudioPlayer : MonoBehaviour {

    [HideInInspector]
    public string AudioClipID;
    [HideInInspector]
    public string BGCoverSpriteID;

    public AudioSource AudioSource
    {
        get { return GetComponent<AudioSource>(); }
    }

    void OnMouseUpAsButton()
    {
        C4_Shop_UI_AudioManager.Instance.PlayPreview(this);
    }
}
