/*
 * Raises OnClick when Unity reports a mouse press on this object's collider.
 */
using UnityEngine;

public class C4WaveTestMedalPrefabFullScreenClickBlockEvent : MonoBehaviour {

	public System.Action OnClick;

	void OnMouseDown() {
		if (OnClick != null) {
			OnClick();
		}
	}
}
