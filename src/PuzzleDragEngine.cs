/*
 * Drags a UI tile and then places it. OnBeginDrag saves the tile's parent and pose, lifts it out
 * of a "dropbox", and stops it blocking raycasts. Unity sends the drop before the end of the drag,
 * so a dock's OnSpriteDrop can set dragged and originalTransform first. OnEndDrag then reparents
 * the tile, raycasts at the pointer, and places it on a filled box, an empty box or the floor.
 * Finally it asks the PuzzlePlayScript on the main camera to check the score.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;


[System.Serializable]
public class PuzzleDragEngine :MonoBehaviour {


	public Transform originalTransform;
	Vector2 oAnchoredPosition;
	Quaternion oRotation;
	Vector3 oLocalPosition;

	/// <summary>
	/// Start positions are captured only on the first drag, until ResetFirstDrag sets this back.
	/// </summary>
	bool firstDrag = true;

	Vector3 startLocalPosition;
	Vector3 startAnchoredPosition;
	RectTransform m_DraggingPlane;
	/// <summary>
	/// The value is 2 while no dock has taken the drop, 0 after a drop on a "dropbox" dock, and 1
	/// after a drop on any other dock.
	/// </summary>
	int dragged = 2 ;

	public void OnBeginDrag(BaseEventData data) {
		if (firstDrag) {
			firstDrag = false;
			var rectTransform = this.gameObject.GetComponent ("RectTransform") as RectTransform;

			startAnchoredPosition = new Vector2 (rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y);
			startLocalPosition = new Vector3 (rectTransform.localPosition.x, rectTransform.localPosition.y, rectTransform.localPosition.z);

		}

		originalTransform = this.transform.parent;
		RectTransform dragTransform = this.gameObject.GetComponent("RectTransform") as RectTransform;
		oAnchoredPosition = new Vector2 (dragTransform.anchoredPosition.x, dragTransform.anchoredPosition.y);
		oRotation = new Quaternion (dragTransform.localRotation.x, dragTransform.localRotation.y, dragTransform.localRotation.z, dragTransform.localRotation.w);
		oLocalPosition = new Vector3 (dragTransform.localPosition.x, dragTransform.localPosition.y, dragTransform.localPosition.z);


		// The tile moves up to the box's parent, so it no longer sits inside the box while it is
		// dragged.
		if (this.transform.parent.tag == "dropbox")
			this.transform.SetParent (this.transform.parent.parent);

		CanvasGroup cg = this.GetComponent("CanvasGroup") as CanvasGroup;
		// This lets raycasts pass through the tile to the dock or tile under the pointer.
		cg.blocksRaycasts = false;

		dragged = 2 ;
	}

	public void OnDrag(BaseEventData data) {
		PointerEventData eventData = data as PointerEventData;
		SetDraggedPosition (eventData);
	}

	public void SetDraggedPosition(PointerEventData data) {

		if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;

		var rt = this.gameObject.GetComponent("RectTransform") as RectTransform;
		Vector3 globalMousePos;

		// If the pointer can't be projected onto the plane, the tile keeps its last position.
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle (m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos)) {
			rt.position = globalMousePos;
			rt.rotation = m_DraggingPlane.rotation;
		}

	}

	public void OnEndDrag(BaseEventData data){
		PointerEventData eventData = data as PointerEventData;
		this.transform.SetParent (originalTransform);
		CanvasGroup cg = this.GetComponent("CanvasGroup") as CanvasGroup;
		cg.blocksRaycasts = true;
		var rectTransform = this.gameObject.GetComponent("RectTransform") as RectTransform;

		List<RaycastResult> raycastResults = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (eventData, raycastResults);

		// More than three hits means a box that already holds a tile. If a dock took the drop,
		// dragged is 0 or 1; 0 means an empty dropbox, anything else sends the tile to the floor.
		if (raycastResults.Count > 3) {
			DragOnFilledBox (raycastResults, rectTransform);
		} else if (dragged == 0) 
			DragOnEmptyBox (rectTransform);
		else {
			DragOnFloor ();
		}
			
		PuzzlePlayScript  playScript = (PuzzlePlayScript) Camera.main.GetComponent ("PuzzlePlayScript");
		playScript.CheckScore ();

	}

	public void SetDragged(int dragState){
		dragged = dragState;
	}
	public void DragOnFilledBox(List<RaycastResult> raycastResults,RectTransform rt){

		for (int n = 0; n < raycastResults.Count; n++) {
			if (raycastResults [n].gameObject.tag == "dropbox") {
				this.transform.SetParent (raycastResults [n].gameObject.transform);
				rt.anchoredPosition = new Vector2 (0, 0);
			}
			// The tile that was hit is swapped back into the dragged tile's old parent and pose.
			if (raycastResults [n].gameObject.tag == "tile" && raycastResults [n].gameObject != this.gameObject) {
				raycastResults [n].gameObject.transform.SetParent (originalTransform);
				RectTransform tileTransform = raycastResults [n].gameObject.GetComponent ("RectTransform") as RectTransform;
				tileTransform.anchoredPosition = oAnchoredPosition;
				tileTransform.localPosition = oLocalPosition;
				tileTransform.localRotation = oRotation;
			}

		}
	}

	public void DragOnEmptyBox(RectTransform rt){
		// From OnEndDrag, dragged is always 0 here, so the tile is simply centred in its box.
		if (dragged == 0)
			rt.anchoredPosition = new Vector2 (0, 0);
		else {
			this.transform.SetParent (originalTransform);
			rt.anchoredPosition = oAnchoredPosition;
			rt.localPosition = oLocalPosition;
			rt.localRotation = oRotation;
		}
	}

	public void DragOnFloor(){

		// This keeps the tile inside 10%–90% of the view; for example, a viewport x of 0.95
		// becomes 0.9.
		Vector3 vLocalPos = Camera.main.WorldToViewportPoint(this.transform.position);
		vLocalPos.x = Mathf.Clamp (vLocalPos.x, 0.1f, 0.9f);
		vLocalPos.y = Mathf.Clamp (vLocalPos.y, 0.1f, 0.9f);
		this.transform.position =  Camera.main.ViewportToWorldPoint (vLocalPos);

	}

	/// <summary>
	/// These return the pose saved at the start of the latest drag.
	/// </summary>
	public Vector2 GetAnchoredPosition(){
		return oAnchoredPosition;
	}
	public Quaternion GetRotation(){
		return oRotation;
	}
	public Vector3 GetLocalPosition(){
		return oLocalPosition;
	}

	public Vector3 GetStartAnchoredPosition(){
		return startAnchoredPosition;
	}
	public Vector3 GetStartLocalPosition(){
		return startLocalPosition;
	}
	/// <summary>
	/// The next drag will record its start positions again.
	/// </summary>
	public void ResetFirstDrag(){
		firstDrag = true;
	}







}
