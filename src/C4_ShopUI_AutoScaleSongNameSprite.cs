/*
 * Shifts this object sideways by half the gap between a maximum width and a song name sprite's
 * width. It recomputes only when the sprite's bounds change, and always offsets from the position
 * saved in Start, so shifts never accumulate.
 */
using UnityEngine;

public class C4_ShopUI_AutoScaleSongNameSprite : MonoBehaviour
{
    public SpriteRenderer songNameSprite;

    public float maxWidth = 440f;
    public float StandardHeight = 98f;

    private Bounds bcache = new Bounds(Vector3.zero, Vector3.zero);
    private Vector3 originalLocalPosition;

	// Use this for initialization
	void Start ()
    {
        originalLocalPosition = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (bcache == songNameSprite.bounds)
            return;

        bcache = songNameSprite.bounds;

        float nameWidth = songNameSprite.bounds.extents.x * 2;
        float nameHeight = songNameSprite.bounds.extents.y * 2;
        
        float widthToStretch = maxWidth - nameWidth;
        Vector3 newLocalPos = originalLocalPosition;
        // With maxWidth 440 and a name 300 wide, widthToStretch is 140 and x moves 70 left; a name
        // wider than 440 moves it right instead.
        newLocalPos.x -= widthToStretch / 2f;

        this.transform.localPosition = newLocalPos;

        this.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
	}
}
