/*
 * Debug button: each press copies the camera, class level and medal type onto the controller and
 * calls StartNow.
 */
using UnityEngine;

public class Debug_MedalUser : MonoBehaviour {

	public Camera camToBlur;
	[Space(10)]
	[Header("ref you need")]
	public C4WaveTestMedalPrefabController medalController;
	[Header("data you need to set")]
	[Range(1, 12)]
	public uint yourTargetClassLevel = 10;
	public C4WaveTestMedalPrefabController.MedalType yourTargetMedalType = C4WaveTestMedalPrefabController.MedalType.High;

	void OnGUI() {
		if (GUI.Button(new Rect(200, 200, 200, 100), "Start medal")) {
			medalController.cameraToBlur = camToBlur;
			medalController.targetClassLevel = yourTargetClassLevel;
			medalController.targetMedalType = yourTargetMedalType;
			medalController.StartNow();
		}
	}
}
