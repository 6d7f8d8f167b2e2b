using UnityEngine;

/// <summary>
/// A message box that CUILayer opens: its text, and an OK button for the OK type.
/// </summary>
public class CUI_MessageBox : MonoBehaviour
{
    public enum MB_Type { OK, NO_BUTTON }

    public enum MB_ActionType { OK }

    public string text
    {
        get { return GetComponent<TextMesh>().text; }
    }

    public void Dismiss()
    {
        Destroy(gameObject);
    }
}
