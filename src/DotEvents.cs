/*
 * Forwards pointer events from one dot to the DotsController on its parent, passing the dot's
 * GameObject name as its id. Entering a dot also tints it red.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
[Serializable]
public class DotEvents : MonoBehaviour
{
    private DotsController controller;

    public virtual void Awake()
    {
        // The controller is found through the parent in Awake, so the dot must already sit under
        // the controller when it wakes.
        controller = (DotsController)transform.parent.gameObject.GetComponent("DotsController");
    }
    public virtual void OnPointerUp(UnityEngine.EventSystems.BaseEventData data)
    {
        controller.DotTouchUp(gameObject.name);
    }
    public virtual void OnPointerEnter(UnityEngine.EventSystems.BaseEventData data)
    {
        UnityEngine.UI.Image image = gameObject.GetComponent("Image") as UnityEngine.UI.Image;
        image.color = Color.red;
        controller.DotTouched(gameObject.name);
    }
}
