/*
 * When a dragged object carrying a PuzzleDragEngine is dropped here, this records where it landed:
 * dragged state 0 if this dock is tagged "dropbox", 1 for any other dock. In both cases this
 * transform becomes the parent the tile returns to when its drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class PuzzleDockScript :MonoBehaviour {
	
	public void OnSpriteDrop (BaseEventData dataEvent){
		PointerEventData eventData = dataEvent as PointerEventData;
		if (eventData.pointerDrag != null) {
			PuzzleDragEngine dragEngine = (PuzzleDragEngine)eventData.pointerDrag.GetComponent ("PuzzleDragEngine");

				if (dragEngine != null) {
					if (this.transform.tag == "dropbox") {
						dragEngine.SetDragged (0);
						dragEngine.originalTransform = this.transform;
					} else {
						dragEngine.SetDragged (1);
						dragEngine.originalTransform = this.transform;
					}
				}
		}
	}
}
