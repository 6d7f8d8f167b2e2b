/*
 * Fades a background sprite and the flicker icon's base color between alpha 0 and 1 over 0.5 s.
 * FadeIn and FadeOut reset the timer and set the endpoints. Update lerps between them and calls
 * the stored callback once when the timer reaches its end. FadeOut's callback also hides the
 * object and restores the default sprite before calling the caller's callback.
 */
using UnityEngine;

public class CLoadingAnimation : MonoBehaviour
{
    public CLoadingIcon_Flick loadingFlick;
    public SpriteRenderer background;
    public Sprite backgroundDef;
    /// <summary>
    /// The start and end alpha of the current fade.
    /// </summary>
    float alpha0;
    float alpha1;
    float timer;
    float time = 0.5f;

    System.Action onFinishEvent;

    public void setBackground(Sprite sprite)
    {
        if (sprite == null)
        {
            background.sprite = backgroundDef;
        }
        else
        {
            background.sprite = sprite;
        }
    }

    public void FadeIn(System.Action onFinish)
    {
        // The object is activated first, because Update does not run while it is inactive.
        gameObject.SetActive(true);
        timer = 0;
        alpha0 = 0;
        alpha1 = 1;
        onFinishEvent = onFinish;
    }

    public void FadeOut(System.Action onFinish)
    {
        timer = 0;
        alpha0 = 1;
        alpha1 = 0;
        // This replaces any pending callback, so a FadeIn callback that has not fired yet never
        // runs.
        onFinishEvent = () =>
        {
            gameObject.SetActive(false);
            background.sprite = backgroundDef;
            if (onFinish != null)
            {
                onFinish();
            }
        };
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (timer < time)
        {
            timer += Time.deltaTime;
            if (timer >= time)
            {
                // Clamping makes the final lerp factor exactly 1. The callback runs before that
                // last color write.
                timer = time;

                if (onFinishEvent != null)
                {
                    onFinishEvent();
                    onFinishEvent = null;
                }
            }
            background.color = Color.Lerp(new Color(1, 1, 1, alpha0), new Color(1, 1, 1, alpha1), timer / time);
            loadingFlick.Color = Color.Lerp(new Color(1, 1, 1, alpha0), new Color(1, 1, 1, alpha1), timer / time);
        }

    }
}
