/*
 * Fills the TextMeshPro text with CMultiLangMgr.getString(ID) on Start and on every enable. Reset
 * fills in sp in the editor.
 */
using TMPro;
using UnityEngine;

public class CMultiLang_TextMeshPro : MonoBehaviour
{
    public TextMeshPro sp;
    public string ID;
    

    private void Reset()
    {
        sp = GetComponent<TextMeshPro>();
    }

    // Use this for initialization
    void Start()
    {
        ResetLanguage();
    }

    void OnEnable()
    {
        ResetLanguage();
    }

    public void ResetLanguage()
    {
        sp.text = CMultiLangMgr.getString(ID);
    }
}
