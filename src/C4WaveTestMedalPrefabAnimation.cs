/*
 * Plays a medal reveal on a spawned prefab. StartNow stores the medal type and class level and
 * puts the medal camera one depth above the blurred camera. It then starts a coroutine that
 * activates one of four medals, sets its level UV offsets, expands a black strip and starts the
 * flare and background fades. The fade coroutines only write alpha fields, and Update multiplies
 * them each frame into the `_TintColor` of the flare and background renderers. A click on
 * `clickActionTrigger` starts the final fade, which stops the earlier fades through the exit
 * flags, fades everything, raises the callbacks and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class C4WaveTestMedalPrefabAnimation : MonoBehaviour {

	public Renderer backUVAnimationEffectRenderer;
	public Renderer flareRenderer;
	public GameObject blackBGStrip;
	public SpriteRenderer congratulationRenderer;
	public AnimationCurve blackBGStrip_ExpandSpeedCurve;

	public float flareFlickMin = 0.5f;
	public float flareFlickMax = 1f;

	public float waitTime_fadeOutFlare = 2f;
	public float FlareFadeOutTime = 2f;
	public float waitTime_fadeOutBackWindUVEffect = 0.75f;
	public float backWindUVEffect_FadeOutTime = 3.25f;

	public float blackBGStrip_targetEndScaleY = 350f;

	public float blackBGStrp_ExpandDuration = 0.5f;

	public float uvCircleMatEffectTimeInSecond = 8f;
	[Space(20)]
	public Material uvCircleMat;

	[Space(20)]
	public float finalFadeOutInSecond = 0.5f;
	public Animator BGCircleUVEffectPlane;
	public C4WaveTestMedalPrefabFullScreenClickBlockEvent clickActionTrigger;
	public Collider clickExitCollider;

	public System.Action actionOnAnyPrizeButtonClick;
	public System.Action actionOnPrizeShow;
	public System.Action onAllFinished;
	public System.Action onUserConfirmQuit;
	public Camera medalCamera;

	public GameObject subMedal;
	public GameObject normalMedal;
	public GameObject highMedal;
	public GameObject primeMedal;

	public Animator subMedalAnimator;
	public Animator normalMedalAnimator;
	public Animator highMedalAnimator;
	public Animator primeMedalAnimator;

	/// <summary>
	/// A random factor between flareFlickMin and flareFlickMax, redrawn every frame. It is one of
	/// the three factors Update multiplies into the flare tint.
	/// </summary>
	private float flareFlickAlpha = 1f;

	/// <summary>
	/// Written by waitThenFadeOutBackUVWind, while fadeOutWindEffectAlpha is written by the final
	/// fade. Update uses their product.
	/// </summary>
	private float mainWindEffectAlpha = 1f;
	private float fadeOutWindEffectAlpha = 1f;

	/// <summary>
	/// flareMainAlpha comes from waitThenFadeOutFlare and flareFadeOutAlpha from the final fade.
	/// Both are multiplied in Update.
	/// </summary>
	private float flareMainAlpha = 1f;
	private float flareFadeOutAlpha = 1f;

	/// <summary>
	/// Each entry is an offset counted in units and scaled by the unit size. For example, unit size
	/// (0.25, 0.25) and entry (2, 1) give the texture offset (0.5, 0.25).
	/// </summary>
	public Vector2 classLevelUVOffsetUnitSize;
	public Vector2[] classLevelUVOffsetListInUnit;

	public Vector2 crystalColorUVOffsetUnitSize;
	public Vector2[] crystalColorUVOffsetListInUnit;

	private C4WaveTestMedalPrefabController.MedalType targetMedalType;
	private uint targetClassLevel;

	private GameObject targetMedalGO;

	/// <summary>
	/// Set by fadeOutThenDestroyAll so that the timed fades stop writing their alphas, leaving the
	/// final fade in control.
	/// </summary>
	private bool flareExit = false;
	private bool windEffectExit = false;

	public void StartNow(Camera camToBlur, C4WaveTestMedalPrefabController.MedalType medalType, uint classLevel) {
		targetMedalType = medalType;
		targetClassLevel = classLevel;
		// One depth above camToBlur makes the medal camera render after it, drawing on top. It
		// stays disabled until the medal is set up.
		medalCamera.depth = camToBlur.depth + 1;
		medalCamera.enabled = false;

		StartCoroutine(waitOneFrameThenShowPrefab());
		clickActionTrigger.OnClick += confirmAndFadeOut;
	}

	private void setCorrectClassLevelUV() {

		// Without includeInactive, only renderers on active objects are found. That is why this
		// runs after the chosen medal is activated, and why the inactive medals' children are
		// skipped.
		Renderer[] childRenderer = GetComponentsInChildren<Renderer>();
		Renderer[] childText = childRenderer.Where(testTarget => testTarget.gameObject.name == "Text").ToArray();
		Renderer[] childCrystal = childRenderer.Where(testTarget => testTarget.gameObject.name == "Crystal").ToArray();

		// The first child named exactly "Text" or "Crystal" is used. If there is none, indexing
		// [0] throws. `.material` gives this renderer its own material instance.
		Material textMat = childText[0].material;
		Material crystalMat = childCrystal[0].material;

		// Level 1 maps to element 0. The level must be at least 1 and no larger than either
		// array's length, or the index is out of range.
		textMat.mainTextureOffset = Vector2.Scale(classLevelUVOffsetListInUnit[targetClassLevel - 1], classLevelUVOffsetUnitSize);
		crystalMat.mainTextureOffset = Vector2.Scale(crystalColorUVOffsetListInUnit[targetClassLevel - 1], crystalColorUVOffsetUnitSize);

	}

	private IEnumerator waitOneFrameThenShowPrefab() {

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		// Only the chosen medal is activated and played. targetMedalGO is what the final fade
		// later reads its renderers from.
		switch (targetMedalType) {
			case C4WaveTestMedalPrefabController.MedalType.Sub:
				subMedal.SetActive(true);
				subMedalAnimator.Play("Scene");
				targetMedalGO = subMedal;
				break;
			case C4WaveTestMedalPrefabController.MedalType.Normal:
				normalMedal.SetActive(true);
				normalMedalAnimator.Play("Scene");
				targetMedalGO = normalMedal;
				break;
			case C4WaveTestMedalPrefabController.MedalType.High:
				highMedal.SetActive(true);
				highMedalAnimator.Play("Scene");
				targetMedalGO = highMedal;
				break;
			case C4WaveTestMedalPrefabController.MedalType.Prime:
				primeMedal.SetActive(true);
				primeMedalAnimator.Play("Scene");
				targetMedalGO = primeMedal;
				break;
		}

		// Waits a further frame after activation before the child renderers are searched.
		yield return new WaitForEndOfFrame();
		setCorrectClassLevelUV();

		BGCircleUVEffectPlane.Play("Scene");

		StartCoroutine(expandBlackBGStrip());

		// The exit collider stays off for the first second; waitThenEnableClickExit turns it back
		// on.
		clickExitCollider.enabled = false;

		StartCoroutine(waitThenEnableClickExit());

		yield return new WaitForEndOfFrame();

		medalCamera.enabled = true;

		FadeOutFlare(1);

		StartCoroutine(waitThenFadeOutFlare());
		StartCoroutine(waitThenFadeOutBackUVWind());
		StartCoroutine(flickFlareAlpha());

		// Scrolls the V offset from 0 to 1 over uvCircleMatEffectTimeInSecond. With 8 s at 60 fps,
		// each frame adds about 0.0021. The line after the loop pins the offset at exactly 1.
		float t = 0;
		while (t < 1) {
			backUVAnimationEffectRenderer.material.mainTextureOffset = new Vector2(0, t);
			t += Time.deltaTime * (1f / uvCircleMatEffectTimeInSecond);
			yield return null;
		}
		backUVAnimationEffectRenderer.material.mainTextureOffset = new Vector2(0, 1f);
	}

	private IEnumerator waitThenEnableClickExit() {
		yield return new WaitForSeconds(1f);
		clickExitCollider.enabled = true;
	}

	/// <summary>
	/// Has no end condition, so it runs until this object is destroyed.
	/// </summary>
	private IEnumerator flickFlareAlpha() {
		while (true) {
			flareFlickAlpha = Random.Range(flareFlickMin, flareFlickMax);

			yield return null;
		}
	}

	/// <summary>
	/// After the delay, alpha falls from 1 to 0 over FlareFadeOutTime. If flareExit is set, the
	/// loop stops and flareMainAlpha keeps its last value.
	/// </summary>
	private IEnumerator waitThenFadeOutFlare() {
		yield return new WaitForSeconds(waitTime_fadeOutFlare);
		float alpha = 1f;

		while (alpha > 0 && !flareExit) {
			FadeOutFlare(alpha);
			alpha -= Time.deltaTime * (1f / FlareFadeOutTime);
			yield return null;
		}

		if (!flareExit) {
			FadeOutFlare(0);
		}
	}

	/// <summary>
	/// Same pattern as the flare fade, stopped by windEffectExit.
	/// </summary>
	private IEnumerator waitThenFadeOutBackUVWind() {

		yield return new WaitForSeconds(waitTime_fadeOutBackWindUVEffect);

		float alpha = 1f;

		while (alpha > 0 && !windEffectExit) {
			mainWindEffectAlpha = alpha;
			alpha -= Time.deltaTime * (1f / backWindUVEffect_FadeOutTime);
			yield return null;
		}

		if (!windEffectExit) {
			mainWindEffectAlpha = 0;
		}
	}

	private IEnumerator expandBlackBGStrip() {

		blackBGStrip.SetActive(true);
		congratulationRenderer.enabled = true;

		float t01 = 0f;

		while (t01 < 1) {
			SetBlackBGStripScale(t01);
			// With a duration of 0.5 s, t01 grows by 2 per second. The call after the loop makes
			// the end scale exactly curve(1) × target.
			t01 += Time.deltaTime / blackBGStrp_ExpandDuration;
			yield return null;
		}

		SetBlackBGStripScale(1f);
	}

	private void SetBlackBGStripScale(float t01) {
		Transform blackBGStripTransform = blackBGStrip.transform;
		// Only Y changes. For example, curve(0.5) = 0.8 with a target of 350 gives a scale of 280.
		float newScaleY = (blackBGStrip_ExpandSpeedCurve.Evaluate(t01) * blackBGStrip_targetEndScaleY);
		blackBGStripTransform.localScale = new Vector3(blackBGStripTransform.localScale.x, newScaleY, blackBGStripTransform.localScale.z);
	}

	void confirmAndFadeOut() {

		// Turning off the trigger's BoxCollider stops later clicks from starting a second fade.
		clickActionTrigger.GetComponent<BoxCollider>().enabled = false;

		StartCoroutine(fadeOutThenDestroyAll());

	}

	/// <summary>
	/// Order: notify the quit listener, collect the medal's materials, set the exit flags, fade
	/// over finalFadeOutInSecond, hold at zero for 1 s, raise onAllFinished, then destroy.
	/// </summary>
	IEnumerator fadeOutThenDestroyAll() {
		if (onUserConfirmQuit != null) {
			onUserConfirmQuit();
		}
		// targetMedalGO must already have been set by waitOneFrameThenShowPrefab.
		Renderer[] allRenderers = targetMedalGO.GetComponentsInChildren<Renderer>();
		Material[] allMatsToFadeOut = new Material[allRenderers.Length];
		for (int i = 0; i < allMatsToFadeOut.Length; i++) {
			allMatsToFadeOut[i] = allRenderers[i].material;
		}
		float alpha = 1f;

		flareExit = true;

		windEffectExit = true;

		SpriteRenderer blackBGStrip_SpriteRednerer = blackBGStrip.GetComponent<SpriteRenderer>();

		while (alpha > 0) {
			FadeOutEveryThing(allMatsToFadeOut, alpha, blackBGStrip_SpriteRednerer);
			alpha -= Time.deltaTime * (1f / (finalFadeOutInSecond));
			yield return null;
		}

		FadeOutEveryThing(allMatsToFadeOut, 0f, blackBGStrip_SpriteRednerer);
		yield return new WaitForSeconds(1f);

		if (onAllFinished != null) {
			onAllFinished();
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// One alpha drives the medal materials' "_Alpha", the RGB and alpha of the strip and
	/// congratulation sprites (fading toward transparent black), and the flare and wind factors
	/// read by Update.
	/// </summary>
	private void FadeOutEveryThing(Material[] allMatsToFadeOut, float alpha, SpriteRenderer blackBGStrip_SpriteRednerer) {
		//set big medal asset fadeout
		for (int i = 0; i < allMatsToFadeOut.Length; i++) {
			allMatsToFadeOut[i].SetFloat("_Alpha", alpha);
		}
		//set black strip fadeout
		blackBGStrip_SpriteRednerer.color = new Color(alpha, alpha, alpha, alpha);
		//set congratuation fadeout
		congratulationRenderer.color = new Color(alpha, alpha, alpha, alpha);
		//back effect	
		FadeOutBackWindEffect(alpha);
		flareFadeOutAlpha = alpha;
	}
	private void FadeOutFlare(float alpha) {
		flareMainAlpha = alpha;
	}

	public void FadeOutBackWindEffect(float alpha) {
		fadeOutWindEffectAlpha = alpha;
	}

	private void Update() {
		// Example: main 0.5, flick 0.8 and fade 1 give 0.4. The three-argument Color leaves the
		// tint's own alpha at 1, so only RGB dims.
		float totalFlareAlpha = flareMainAlpha * flareFlickAlpha * flareFadeOutAlpha;
		flareRenderer.material.SetColor("_TintColor", new Color(totalFlareAlpha, totalFlareAlpha, totalFlareAlpha));
		float totalBackEffectAlpha = mainWindEffectAlpha * fadeOutWindEffectAlpha;
		backUVAnimationEffectRenderer.material.SetColor("_TintColor", new Color(totalBackEffectAlpha, totalBackEffectAlpha, totalBackEffectAlpha));
	}
}
