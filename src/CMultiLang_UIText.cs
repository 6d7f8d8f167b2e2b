/*
 * Sets the UI Text to CMultiLangMgr.getString(ID) on Start and on each enable. Reset also applies
 * the text in the editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class CMultiLang_UIText : MonoBehaviour {

    public Text text;
    public string ID;

    

	// Use this for initialization
	void Start () {
        ResetLanguage();
    }

    void OnEnable()
    {
        ResetLanguage();
    }
    private void Reset()
    {
        text = GetComponent<Text>();
        ResetLanguage();
    }

    public void ResetLanguage()
    {
        text.text = CMultiLangMgr.getString(ID);
    }
}
