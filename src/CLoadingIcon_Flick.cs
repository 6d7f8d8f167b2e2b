/*
 * Pulses the sprite's alpha on a sine wave from 0.2 to 1. The result is multiplied into Color,
 * which CLoadingAnimation sets.
 */
using UnityEngine;


public class CLoadingIcon_Flick : MonoBehaviour
{

    public SpriteRenderer sprite;
    float timer;
    public Color Color;
    public float Flicktime = 1f;

    // Update is called once per frame
    void Update()
    {
        // The timer advances by a fixed 1/60 each frame, not by deltaTime. One pulse therefore
        // lasts Flicktime × 60 frames.
        timer += 1f / 60f;
        timer = timer % Flicktime;

        float alpha;

        float wave = Mathf.Sin(timer / Flicktime * Mathf.PI * 2);

        alpha = wave * 0.4f + 0.6f;

        sprite.color = Color * new Color(1, 1, 1, alpha);
    }
}
