/*
 * Tracks a timed colour fade toward a target colour. When clicked, it asks the free-play scene
 * manager to set the song level and hides the tutorial object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CFP_SBBall : MonoBehaviour {
	public GameObject tutorial;

	Color					colorFrom, colorTo;
	float					timer, fadeTime;

	bool						mouseOut;

	void Start() {
	}

	void Update() {
		// fade
		if( timer < fadeTime ) {
			timer += Time.deltaTime;
			// The clamp stops timer at exactly fadeTime, for example 0.45 plus 0.1 gives 0.5.
			timer = Mathf.Clamp( timer, 0f, fadeTime );
		}
	}

	public void setLevel( Color color, int level ) {
		fadeTo( color, 0.5f );
	}

	public void fadeTo( Color color, float time ) {
		colorTo = color;
		fadeTime = time;
		// Resetting timer restarts the fade that Update advances.
		timer = 0f;
	}

	void OnMouseUpAsButton() {
		CSingleton<CFreePlaySceneMgr>.Instance.setSongLevel();
		mouseOut = true;
		tutorial.SetActive(false);
	}
}
