/*
 * A horizontal slider that snaps to NumberOfNode evenly spaced stops across width. SetWidth lays
 * out the end buttons, clones or hides the middle buttons and links, and wires each button to its
 * stop. A dragged handle moves freely along x and snaps to the nearest stop on release. Update
 * eases it toward its target whenever it is not being dragged.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CSlider : MonoBehaviour {
	public Action<int> OnChanged;

	[SerializeField]
	RectTransform ButtonNode;

	[SerializeField]
	RectTransform LeftNode;

	[SerializeField]
	RectTransform RightNode;

	[Space(10)]
	public float width = 400;
	public int NumberOfNode = 2;

	public Camera RenderingCamera;
	public GameObject[] CaptionList;

	[SerializeField]
	List<RectTransform> MidNode = new List<RectTransform>();
	[SerializeField]
	List<RectTransform> MidLink = new List<RectTransform>();

	private int lastIndex = -1;

	bool InControl = false;
	Vector3 originMousePos;
	Vector3 originButtonPos;
	Vector3 ButtonTargetPos;

	// Use this for initialization
	void Start () {
		SetWidth(width, NumberOfNode);
	}
	
	public void ButtonNodeOnMouseDown () {
		originMousePos = RenderingCamera.ScreenToWorldPoint(Input.mousePosition);
		originButtonPos = ButtonNode.transform.localPosition;
		InControl = true;
	}

	public void ButtonNodeOnMouseUp() {
		InControl = false;
		float avgPadding = width / (NumberOfNode - 1);
		// Rounds to the nearest stop. Width 400 with 5 nodes gives a spacing of 100, so a handle
		// at x 160 yields (160 + 50) / 100 = 2.1, which is index 2.
		int index = (int) ((ButtonNode.transform.localPosition.x + avgPadding / 2) / avgPadding);
		ButtonHit(index);
	}

	public void ButtonNodeOnMouseMove() {
		if(InControl) {
			// The handle moves only along x, by the pointer's world-space offset since mouse down,
			// and is then clamped to the track.
			Vector3 offset = RenderingCamera.ScreenToWorldPoint(Input.mousePosition) - originMousePos;
			offset.y = 0;
			ButtonNode.transform.localPosition = originButtonPos + offset;
			ButtonNode.transform.localPosition = new Vector3(Mathf.Clamp(ButtonNode.transform.localPosition.x, 0, width), 0, 0);
		}
	}

	void Update() {
		if(!InControl) {
			// Covers 10 * deltaTime of the remaining distance each frame, so the handle slows as
			// it nears the target.
			ButtonNode.transform.localPosition = Vector3.Lerp(ButtonNode.transform.localPosition, ButtonTargetPos, 10 * Time.deltaTime);
		}
	}

	void ButtonHit(int index) {
		index = Mathf.Clamp(index, 0, NumberOfNode - 1);
		// SetIndex records the new index, so repeated hits on the same stop do not raise OnChanged
		// again.
		if(lastIndex != index) {
			SetIndex(index);
			if(OnChanged != null) {
				OnChanged.Invoke(index);
			}
		}
	}

	public void SetIndex(int index) {
		lastIndex = index;
		ButtonTargetPos = new Vector3(width / (NumberOfNode - 1) * index, 0, 0);

		for(int i = 0; i < CaptionList.Length; i ++) {
			CaptionList[i].SetActive(false);
		}
		if(index < CaptionList.Length) {
			CaptionList[index].SetActive(true);
		}
	}

	public void SetWidth(float width, int numberOfNode) {
		// Resetting lastIndex makes the next hit raise OnChanged even for the same stop. The node
		// count is kept at 2 or more so the spacing never divides by less than 1.
		lastIndex = -1;
		this.width = width;
		NumberOfNode = Mathf.Max(numberOfNode, 2);

		LeftNode.localPosition = new Vector3((LeftNode.sizeDelta.x / 2) - 47, 0, 0);
		Button lButton = LeftNode.GetComponent<Button>();
		lButton.onClick.RemoveAllListeners();
		lButton.onClick.AddListener(delegate {
			ButtonHit(0);
		});

		RightNode.localPosition = new Vector3(this.width - ((RightNode.sizeDelta.x / 2) - 47), 0, 0);
		Button rButton = RightNode.GetComponent<Button>();
		rButton.onClick.RemoveAllListeners();
		rButton.onClick.AddListener(delegate {
			ButtonHit(NumberOfNode - 1);
		});

		int _countMid = Mathf.Max(0, NumberOfNode - 2);
		for(int i = 0; i < _countMid; i ++) {
			if(i < MidNode.Count) {
				MidNode[i].gameObject.SetActive(true);
			} else {
				// Extra stops are cloned from MidNode[0], which the link sizing below also reads.
				GameObject go = GameObject.Instantiate(MidNode[0].gameObject);
				RectTransform _rt = go.GetComponent<RectTransform>();
				_rt.SetParent(this.transform, false);
				MidNode.Add(_rt);
			}

			MidNode[i].localPosition = new Vector3(width / (NumberOfNode - 1) * (i + 1), 0, 0);

			Button _button = MidNode[i].GetComponent<Button>();
			_button.onClick.RemoveAllListeners();
			// Copied into a local so each listener keeps its own stop index rather than sharing
			// the loop variable.
			int index = i + 1;
			_button.onClick.AddListener(delegate {
				ButtonHit(index);
			});
		}
		for(int i = _countMid; i < MidNode.Count; i ++) {
			MidNode[i].gameObject.SetActive(false);
		}

		int _countLink = Mathf.Max(0, NumberOfNode - 1);
		for(int i = 0; i < _countLink; i ++) {
			if(i < MidLink.Count) {
				MidLink[i].gameObject.SetActive(true);
			} else {
				GameObject go = GameObject.Instantiate(MidLink[0].gameObject);
				RectTransform _rt = go.GetComponent<RectTransform>();
				_rt.SetParent(this.transform, false);
				MidLink.Add(_rt);
			}

			Vector3 _delta = MidLink[i].sizeDelta;
			// Each link sits halfway between stops i and i + 1 and spans the spacing minus one
			// node's width. With width 400 and 3 nodes, link 0 is centered at x 100 and is 200
			// minus the node width wide.
			if(i == 0 || i == _countLink - 1) {
				_delta.x = width / (NumberOfNode - 1) - MidNode[0].sizeDelta.x;
				MidLink[i].localPosition = new Vector3(width / (NumberOfNode - 1) * (i + 0.5f), 0, 0);
			} else {
				_delta.x = width / (NumberOfNode - 1) - MidNode[0].sizeDelta.x;
				MidLink[i].localPosition = new Vector3(width / (NumberOfNode - 1) * (i + 0.5f), 0, 0);
			}
			MidLink[i].sizeDelta = _delta;
		}
		for(int i = _countLink; i < MidLink.Count; i ++) {
			MidLink[i].gameObject.SetActive(false);
		}

		ButtonNode.SetParent(this.transform);
	}
}
