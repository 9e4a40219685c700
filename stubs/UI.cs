// Stand-in for the engine (Unity), which these machines lack: its UI, its event system and its
// scene namespace, with the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public GameObject pointerDrag, pointerEnter;
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}

	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		// The UI graphics under the point, the one drawn on top (later in the hierarchy) first,
		// leaving out those below a CanvasGroup that blocks no raycasts.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			raycastResults.AddRange(Engine.Objects()
				.Where(g => g.activeInHierarchy && g.GetComponent<Graphic>() != null && Hit(g.transform as RectTransform, eventData.position) && !Blocked(g.transform))
				.Reverse().Select(g => new RaycastResult { gameObject = g }));
		}

		static bool Hit(RectTransform rect, Vector2 point) => !(rect is null)
			&& Math.Abs(point.x - rect.position.x) <= rect.sizeDelta.x / 2 && Math.Abs(point.y - rect.position.y) <= rect.sizeDelta.y / 2;

		static bool Blocked(Transform t) => !(t is null) && (t.GetComponent<CanvasGroup>()?.blocksRaycasts == false || Blocked(t.parent));
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and call nothing in it.
	public static class SceneManager { }
}
