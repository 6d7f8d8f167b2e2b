/*
 * Opens message boxes as new objects under the CUILayer singleton. Each box gets a TextMesh with
 * the message and a CUI_MessageBox component. Only the OK type also gets a pressable OK child,
 * which passes the box and the OK action to the caller's callback.
 */
using UnityEngine;

/// <summary>
/// The UI layer: message boxes open under it.
/// </summary>
public class CUILayer : CSingletonGlobal<CUILayer>
{
    public static CUI_MessageBox MessageBoxOK(string text)
    {
        // The OK box's callback calls Dismiss on the box itself, so the caller need do nothing.
        return MessageBox(text, CUI_MessageBox.MB_Type.OK, delegate (CUI_MessageBox mb, CUI_MessageBox.MB_ActionType action)
        {
            mb.Dismiss();
        });
    }

    public static CUI_MessageBox MessageBoxNoBtn(string text)
    {
        // No button is made and no callback is given, so the caller must keep the returned box to
        // close it.
        return MessageBox(text, CUI_MessageBox.MB_Type.NO_BUTTON, null);
    }

    public static CUI_MessageBox MessageBox(string text, CUI_MessageBox.MB_Type type, System.Action<CUI_MessageBox, CUI_MessageBox.MB_ActionType> callback)
    {
        GameObject box = new GameObject("MessageBox");
        // Assigning the parent directly keeps the box's world position rather than its local
        // values.
        box.transform.parent = Instance.transform;
        box.AddComponent<TextMesh>().text = text;
        CUI_MessageBox messageBox = box.AddComponent<CUI_MessageBox>();
        // For any type other than OK no button is created, so the callback is never called.
        if (type == CUI_MessageBox.MB_Type.OK)
        {
            GameObject ok = new GameObject("OK");
            ok.transform.parent = box.transform;
            ok.AddComponent<BoxCollider2D>();
            // The OK child gets a BoxCollider2D and a CUI_Button whose press passes OK to the
            // callback; a null callback is skipped.
            ok.AddComponent<CUI_Button>().onPressedEvent += delegate
            {
                if (callback != null)
                    callback(messageBox, CUI_MessageBox.MB_ActionType.OK);
            };
        }
        return messageBox;
    }
}
