/*
 * Entry point for the medal sequence. StartNow checks the camera and prefab. The coroutine then
 * adds and configures a blur component on that camera, spawns the prefab, and a frame later starts
 * its animation and hooks its callbacks. When the user quits, the blur cache is turned off. When
 * everything finishes, the blur component is destroyed and OnAllFinish is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C4WaveTestMedalPrefabController : MonoBehaviour {

	public System.Action OnAllFinish;

	public enum MedalType {
		Sub = 0,
		Normal,
		High,
		Prime
	}

	[Header("User setting")]
	public Camera cameraToBlur;
	public MedalType targetMedalType;
	/// <summary>
	/// The range applies only in the inspector. The animation indexes its arrays with level − 1.
	/// </summary>
	[Range(1, 12)]
	public uint targetClassLevel;
	[HideInInspector]
	public GameObject waveTestMedalPrefab;
	private GameObject spawnedMedalPrefab;
	private C4CameraPauseCacheBlur camBlurScript;
	private C4WaveTestMedalPrefabAnimation waveTestMedalPrefabAnimationScript;

	public void StartNow() {

		if (!cameraToBlur) {
			Debug.LogError("cameraToBlur is null, please assign the mainCamera to this script before calling StartNow()");
			return;
		}
		if (!waveTestMedalPrefab) {
			Debug.LogError("waveTestMedalPrefab is null, please assign the correct prefab to this script before calling StartNow()");
			return;
		}
		StartCoroutine(startNowNextFrame());
	}

	private IEnumerator startNowNextFrame() {

		// A new blur component is added on each run; resetCamera destroys it at the end.
		camBlurScript = cameraToBlur.gameObject.AddComponent<C4CameraPauseCacheBlur>();
		camBlurScript.totalBlurFrameNum = 60;
		camBlurScript.memoryMBAllocateToCache = 0.025f;
		camBlurScript.targetAspect = calculateGoodAspectRatio();
		camBlurScript.shouldLogDebugMessage = false;
		camBlurScript.correctToTargetAspect = true;
		camBlurScript.fadeOutDuration = 0.66f;

		camBlurScript.SetBlurCacheEnable(true);

		spawnedMedalPrefab = Instantiate(waveTestMedalPrefab);

		yield return new WaitForEndOfFrame();
		waveTestMedalPrefabAnimationScript = spawnedMedalPrefab.GetComponent<C4WaveTestMedalPrefabAnimation>();
		waveTestMedalPrefabAnimationScript.StartNow(cameraToBlur, targetMedalType, targetClassLevel);
		// Handlers run in subscription order, so the blur is removed before OnAllFinish listeners
		// are called.
		waveTestMedalPrefabAnimationScript.onAllFinished += resetCamera;
		waveTestMedalPrefabAnimationScript.onUserConfirmQuit += FadeOutNow;
		waveTestMedalPrefabAnimationScript.onAllFinished += ActionBeforeFinalDestroy;
	}

	void ActionBeforeFinalDestroy() {
		if (OnAllFinish != null) {
			OnAllFinish();
		}
	}

	/// <summary>
	/// Returns reference² / current. A 16:9 screen gives 1.778, a 2:1 screen about 1.58, and a 4:3
	/// screen about 2.37.
	/// </summary>
	float calculateGoodAspectRatio() {

		float referenceAspect = 16f / 9f;

		float currentAspect = (float)Screen.width / (float)Screen.height;

		float ratio = referenceAspect / currentAspect;

		float targetTotalAspect = referenceAspect * ratio;

		return targetTotalAspect;
	}

	void resetCamera() {
		Destroy(camBlurScript);
	}

	void FadeOutNow() {
		camBlurScript.SetBlurCacheEnable(false);
	}
}
