/*
 * Puts the given sprite on this object's SpriteRenderer.
 */
using UnityEngine;

public class C4_ShopUI_MusicPage_SetMusicNameSprite : MonoBehaviour {

    public void SetNameSprite(Sprite musicNameSprite)
    {
        this.GetComponent<SpriteRenderer>().sprite = musicNameSprite;
    }
}
