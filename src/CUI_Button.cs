using UnityEngine;

/// <summary>
/// A button on a collider: a click raises onPressedEvent.
/// </summary>
public class CUI_Button : MonoBehaviour {

    public event System.Action onPressedEvent;

    void OnMouseUpAsButton()
    {
        if (onPressedEvent != null)
            onPressedEvent();
    }
}
