/*
 * Builds an avatar display from four separately loaded pieces: the avatar body, a title, a
 * background and a front layer. Each Set method ignores a repeated id, cancels any pending load of
 * that piece and starts a coroutine. The coroutine looks the id up in CAvatorList, loads the
 * shared sprite material once, loads the prefab, replaces the previous instance and re-runs
 * SetPartsPosistion. The other pieces are positioned from offsets on the current CAvatorBehavior,
 * so they are placed once an avatar exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CFP_AvatorView : MonoBehaviour {
	string lastAvatorId = "312123123";// invalid id
	string lastTitleId;
	string lastBackgroundId;
	string lastFrontId;

	public CAvatorBehavior Avator = null;
	public GameObject Title = null;
	public GameObject Background = null;
	public GameObject Front = null;

	Material spriteMtl = null;

	public void SetAvator(string id)
	{
		if (lastAvatorId == id) 
		{
			return;
		}

		lastAvatorId = id;
		// Stopping by name affects only coroutines started with the string overload, as here, so
		// an earlier, slower load cannot overwrite the latest request.
		StopCoroutine("SetAvatorCoroutine");
		StartCoroutine("SetAvatorCoroutine", id);
	}

	public void SetTitle(string id)
	{
		if (lastTitleId == id) 
		{
			return;
		}
		
		lastTitleId = id;
		StopCoroutine("SetTitleCoroutine");
		// A null or empty id removes the title instead of loading one.
		if (!string.IsNullOrEmpty(id)) 
		{
			StartCoroutine("SetTitleCoroutine", id);
		}
		else
		{
			// Destroy Title
			Destroy(Title);
			Title = null;
		}
	}

	public void SetBackground(string id)
	{
		if (lastBackgroundId == id) 
		{
			return;
		}
		
		lastBackgroundId = id;
		StopCoroutine("SetBackgroundCoroutine");
		if (!string.IsNullOrEmpty(id)) 
		{
			StartCoroutine("SetBackgroundCoroutine", id);
		}
		else
		{
			// Destroy Back Ground
			Destroy(Background);
			Background = null;
		}
	}

	public void SetFront(string id)
	{
		if (lastFrontId == id) 
		{
			return;
		}
		
		lastFrontId = id;
		StopCoroutine("SetFrontCoroutine");
		if (!string.IsNullOrEmpty(id)) 
		{
			StartCoroutine("SetFrontCoroutine", id);
		}
		else
		{
			// Destroy Front
			Destroy(Front);
			Front = null;
		}
	}

	void SetPartsPosistion()
	{
		if(Avator != null)
		{
			if(Title != null)
			{
				Title.transform.localPosition = Avator.TitlePos;
			}
			if(Background != null)
			{
				Background.transform.localPosition = Avator.BackgroundPos;
			}
			if(Front != null)
			{
				// The front layer reuses the background offset with z negated, which puts it on
				// the opposite side in depth.
				Front.transform.localPosition = new Vector3(Avator.BackgroundPos.x, Avator.BackgroundPos.y, (Avator.BackgroundPos.z * -1));
			}
		}
	}

	IEnumerator SetAvatorCoroutine(string id)
	{
		CAvatorList.AvatorInfo info = CAvatorList.g_avatorList[id];
		// An unknown id, or one that is not an avatar, falls back to the first list entry.
		// lastAvatorId still keeps the requested id.
		if (info == null || info.type != CAvatorList.EAvatorType.AVATOR) 
		{
			info = CAvatorList.g_avatorList.avators [0];	// defalut avator
			id = info.id;
		}

		// The sprite material is fetched through the global manager once and then cached for all
		// four coroutines.
		if (spriteMtl == null) 
		{
			AssetBundleManagerUI.LoadClass<Material> spriteMtlload = CGlobalMgr.AssetBundleManagerUI.GetLoadClass<Material>();
			yield return CGlobalMgr.get().StartCoroutine(CGlobalMgr.AssetBundleManagerUI.LoadAync<Material>("common", "IxriTro_MinimumSprite",spriteMtlload));
			spriteMtl = spriteMtlload.obj;
		}

		CLoadPkgMgr.CLoadPkgAsynOp<GameObject> sfLoadAsynOp = new CLoadPkgMgr.CLoadPkgAsynOp<GameObject>();
		yield return StartCoroutine(sfLoadAsynOp.getAsyn(info.prefabId, true));
		// If the prefab fails to load, the previous avatar stays in place.
		if (sfLoadAsynOp.obj != null)
		{
			// Both the old avatar's GameObject and its component are destroyed. The new instance
			// then takes its place at the local origin with unit scale.
			if (Avator != null && Avator.gameObject != null) 
			{
				Destroy(Avator.gameObject);
				Destroy(Avator);
			}
			GameObject newOne = Instantiate(sfLoadAsynOp.obj);
			newOne.transform.parent = this.transform;
			newOne.transform.localPosition = Vector3.zero;
			newOne.transform.localScale = Vector3.one;
			// Avator becomes null if the prefab has no CAvatorBehavior, and SetPartsPosistion then
			// moves nothing.
			Avator = newOne.GetComponent<CAvatorBehavior> ();

			SetPartsPosistion();
			sfLoadAsynOp = null;
		}
	}

	IEnumerator SetTitleCoroutine(string id)
	{
		CAvatorList.AvatorInfo info = CAvatorList.g_avatorList[id];
		if (info == null || info.type != CAvatorList.EAvatorType.TITLE) 
		{
			// Clearing lastTitleId lets a later SetTitle call with the same id try again instead
			// of being skipped.
			id = null;
			lastTitleId = null;
			Destroy(Title);
			Title = null;
			yield break;
		}

		if (spriteMtl == null) 
		{
			AssetBundleManagerUI.LoadClass<Material> spriteMtlload = CGlobalMgr.AssetBundleManagerUI.GetLoadClass<Material>();
			yield return CGlobalMgr.get().StartCoroutine(CGlobalMgr.AssetBundleManagerUI.LoadAync<Material>("common", "IxriTro_MinimumSprite",spriteMtlload));
			spriteMtl = spriteMtlload.obj;
		}

		CLoadPkgMgr.CLoadPkgAsynOp<GameObject> sfLoadAsynOp = new CLoadPkgMgr.CLoadPkgAsynOp<GameObject>();
		yield return StartCoroutine(sfLoadAsynOp.getAsyn(info.prefabId, true));
		if (sfLoadAsynOp.obj != null)
		{
			if (Title != null) 
			{
				Destroy(Title);
			}
			Title = Instantiate(sfLoadAsynOp.obj);
			Title.transform.parent = this.transform;
			Title.transform.localScale = Vector3.one;
			CAvatorParts parts = Title.GetComponent<CAvatorParts>();
			if(parts != null)
			{
				// The title receives the ids of all four pieces as they stand when its load
				// completes.
				parts.setAvatorParts(lastAvatorId, lastTitleId, lastFrontId, lastBackgroundId);
			}
			SetPartsPosistion();
			sfLoadAsynOp = null;
		}
	}

	IEnumerator SetBackgroundCoroutine(string id)
	{
		CAvatorList.AvatorInfo info = CAvatorList.g_avatorList[id];
		if (info == null || info.type != CAvatorList.EAvatorType.BACK) 
		{
			id = null;
			lastBackgroundId = null;
			Destroy(Background);
			Background = null;
			yield break;
		}

		if (spriteMtl == null) 
		{
			AssetBundleManagerUI.LoadClass<Material> spriteMtlload = CGlobalMgr.AssetBundleManagerUI.GetLoadClass<Material>();
			yield return CGlobalMgr.get().StartCoroutine(CGlobalMgr.AssetBundleManagerUI.LoadAync<Material>("common", "IxriTro_MinimumSprite",spriteMtlload));
			spriteMtl = spriteMtlload.obj;
		}

		CLoadPkgMgr.CLoadPkgAsynOp<GameObject> sfLoadAsynOp = new CLoadPkgMgr.CLoadPkgAsynOp<GameObject>();
		yield return StartCoroutine(sfLoadAsynOp.getAsyn(info.prefabId, true));
		if (sfLoadAsynOp.obj != null)
		{
			if (Background != null) 
			{
				Destroy(Background);
			}
			// The new background is parented without a local position of its own.
			// SetPartsPosistion sets it only when an avatar is present.
			Background = Instantiate(sfLoadAsynOp.obj);
			Background.transform.parent = this.transform;
			Background.transform.localScale = Vector3.one;

			SetPartsPosistion();
			sfLoadAsynOp = null;
		}
	}

	IEnumerator SetFrontCoroutine(string id)
	{
		CAvatorList.AvatorInfo info = CAvatorList.g_avatorList[id];
		if (info == null || info.type != CAvatorList.EAvatorType.FRONT) 
		{
			id = null;
			lastFrontId = null;
			Destroy(Front);
			Front = null;
			yield break;
		}

		if (spriteMtl == null) 
		{
			AssetBundleManagerUI.LoadClass<Material> spriteMtlload = CGlobalMgr.AssetBundleManagerUI.GetLoadClass<Material>();
			yield return CGlobalMgr.get().StartCoroutine(CGlobalMgr.AssetBundleManagerUI.LoadAync<Material>("common", "IxriTro_MinimumSprite",spriteMtlload));
			spriteMtl = spriteMtlload.obj;
		}

		CLoadPkgMgr.CLoadPkgAsynOp<GameObject> sfLoadAsynOp = new CLoadPkgMgr.CLoadPkgAsynOp<GameObject>();
		yield return StartCoroutine(sfLoadAsynOp.getAsyn(info.prefabId, true));
		if (sfLoadAsynOp.obj != null)
		{
			if (Front != null) 
			{
				Destroy(Front);
			}
			Front = Instantiate(sfLoadAsynOp.obj);
			Front.transform.parent = this.transform;
			Front.transform.localScale = Vector3.one;

			SetPartsPosistion();
			sfLoadAsynOp = null;
		}
	}
}
