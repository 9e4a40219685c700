/*
 * Makes a UI element draggable. OnBeginDrag saves its parent and pose, lifts it to the grandparent
 * and stops it blocking raycasts; OnDrag makes it follow the pointer on the plane under it.
 * OnEndDrag puts it back under the saved parent and then acts on the state given to SetDragged
 * during the drag: it snaps the element in place, or restores it and reports a wrong drop to the
 * score and sound components on the main camera.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class DragEngine : MonoBehaviour
{
	public Transform originalTransform;
	Vector2 oAnchoredPosition;
	Quaternion oRotation;
	Vector3 oLocalPosition;

	RectTransform m_DraggingPlane;
	/// <summary>
	/// Reset to 2 at each drag start, so a drop that never calls SetDragged counts as no drop.
	/// </summary>
	int dragged = 2; // 0 = Correct, 1 = Wrong, 2 = Not dropped

	public void OnBeginDrag(BaseEventData data)
	{
		originalTransform = transform.parent;

		RectTransform dragTransform = (RectTransform)gameObject.GetComponent("RectTransform");
		if(dragTransform == null)
			Debug.Log("Null");

		// Copies of the starting pose, restored after a wrong drop or a missed drop.
		oAnchoredPosition = new Vector2(dragTransform.anchoredPosition.x, dragTransform.anchoredPosition.y);
		oRotation = new Quaternion(dragTransform.localRotation.x, dragTransform.localRotation.y, dragTransform.localRotation.z, dragTransform.localRotation.w);
		oLocalPosition = new Vector3(dragTransform.localPosition.x, dragTransform.localPosition.y, dragTransform.localPosition.z);

		// Moves the element out of its parent to the grandparent for the length of the drag.
		transform.SetParent(transform.parent.parent);
		var canvasGroup = (CanvasGroup)GetComponent("CanvasGroup");
		// Letting raycasts pass through means pointer events reach the targets under the dragged
		// element.
		canvasGroup.blocksRaycasts = false;

		dragged = 2;
	}

	public void OnDrag(BaseEventData data)
	{
		PointerEventData eventData = data as PointerEventData;
		SetDraggedPosition(eventData);
	}

	public void SetDraggedPosition(PointerEventData data)
	{
		// The plane is the last RectTransform the pointer entered. The screen point is projected
		// onto it, and the element takes the plane's rotation.
		if (data.pointerEnter != null && (data.pointerEnter.transform as RectTransform) != null)
			m_DraggingPlane = data.pointerEnter.transform as RectTransform;

		var rt = (RectTransform)gameObject.GetComponent("RectTransform");

		var globalMousePos = new Vector3();
		if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
		{
			rt.position = globalMousePos;
			rt.rotation = m_DraggingPlane.rotation;
		}
	}

	public void OnEndDrag(BaseEventData data)
	{
		// The parent is restored before branching, so every outcome starts under the original
		// parent.
		transform.SetParent(originalTransform);
		var canvasGroup = (CanvasGroup)GetComponent("CanvasGroup");
        canvasGroup.blocksRaycasts = true;

		var dragTransform = (RectTransform)gameObject.GetComponent("RectTransform");

		if(dragged == 1)
		{
			transform.SetParent(originalTransform);
			dragTransform.anchoredPosition = oAnchoredPosition;
			dragTransform.localPosition = oLocalPosition;
			dragTransform.localRotation = oRotation;
			WrongDrag();
		}
		else if(dragged == 0)
		{
			// A correct drop centres the element on its parent's anchor and keeps its current
			// rotation.
			dragTransform.anchoredPosition = new Vector2(0, 0);
			CorrectDrag();
		}
		else
		{
			transform.SetParent(originalTransform);
			dragTransform.anchoredPosition = oAnchoredPosition;
			dragTransform.localPosition = oLocalPosition;
			dragTransform.localRotation = oRotation;
		}
	}

	public void SetDragged(int dragState)
	{
		dragged = dragState;
	}

	public void WrongDrag()
	{
		// The sound and score components are looked up on the main camera's GameObject on every
		// call.
		SoundEngine soundScript = (SoundEngine)Camera.main.gameObject.GetComponent("SoundEngine");
		soundScript.PlaySoundEffects(4);

		ScoreEngine scoreScript = (ScoreEngine)Camera.main.gameObject.GetComponent("ScoreEngine");
		scoreScript.AddWrongClick();
	}

	public void CorrectDrag()
	{
		ScoreEngine scoreScript = (ScoreEngine)Camera.main.gameObject.GetComponent("ScoreEngine");
		scoreScript.AddCorrectClick();
	}
	
	public Vector2 GetAnchoredPosition()
	{
		return oAnchoredPosition;
	}

	public Quaternion GetRotation()
	{
		return oRotation;
	}

	public Vector3 GetLocalPosition()
	{
		return oLocalPosition;
	}
}
