/*
 * Handles a drop on a dock by comparing the dragged object's name with the text of the dock's
 * first child. On a match, the dock becomes the drag's originalTransform and SetDragged(0) is
 * called; on a mismatch SetDragged(1) is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
[Serializable]
public class DockScript : MonoBehaviour
{
    public virtual void OnAlphaDrop(UnityEngine.EventSystems.BaseEventData dataEvent)
    {
        UnityEngine.EventSystems.PointerEventData data = dataEvent as UnityEngine.EventSystems.PointerEventData;
        if (data.pointerDrag != null)
        {

            DragEngine dragEngine = (DragEngine)data.pointerDrag.GetComponent("DragEngine");

            if (dragEngine != null)
            {
                Debug.Log("Yeah");
                // Needs a first child that carries a Text component.
                var txt = (Text)transform.GetChild(0).GetComponent("Text");
                if (txt.text == data.pointerDrag.name)
                {
                    dragEngine.originalTransform = transform;
                    dragEngine.SetDragged(0);
                }
                else
                {
                    dragEngine.SetDragged(1);
                }

            }

        }
    }
}
