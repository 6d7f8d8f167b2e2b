/*
 * Puts the given song icon sprite on this object's SpriteRenderer.
 */
using UnityEngine;

public class C4_ShopUI_SongIconSwitchSprite : MonoBehaviour {

    public void SetSprite(Sprite songIcon)
    {
        this.GetComponent<SpriteRenderer>().sprite = songIcon;
    }
}
