/*
 * Passes pointer entry on this paper element to the DotsController on its parent; pointer up only
 * writes a log line.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class PaperEvents : MonoBehaviour
{
	DotsController controller;

	public void Awake()
	{
		// The controller is looked up once, from the parent.
		controller = (DotsController)transform.parent.gameObject.GetComponent("DotsController");
	}

	public void OnPointerUp(BaseEventData data)
    {
		Debug.Log("Pointer up");
    }

    public void OnPointerEnter(BaseEventData data)
    {
       controller.PaperTouch();
    }
}
