using UnityEngine;

/// <summary>
/// The shop's BGM and song previews: one preview plays at a time, with the BGM paused.
/// </summary>
public class C4_Shop_UI_AudioManager : CSingleton<C4_Shop_UI_AudioManager> {

    public AudioSource BGM;

    C4_Shop_UI_AudioPlayer previewPlayer;

    /// <summary>
    /// Stops the other previews and the BGM, then plays the clip loaded from Resources by the
    /// player's AudioClipID.
    /// </summary>
    public void PlayPreview(C4_Shop_UI_AudioPlayer player)
    {
        StopPreview();
        BGM.Pause();
        previewPlayer = player;
        player.AudioSource.clip = Resources.Load<AudioClip>(player.AudioClipID);
        player.AudioSource.Play();
    }

    public void StopAllAudioPlayerAndContinueBGM()
    {
        StopPreview();
        BGM.UnPause();
    }

    void StopPreview()
    {
        if (previewPlayer != null)
        {
            previewPlayer.AudioSource.Stop();
            previewPlayer = null;
        }
    }
}
