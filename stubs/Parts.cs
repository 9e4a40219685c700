// Stand-in for the engine (Unity), which these machines lack: time, input, the camera, 2D physics,
// particles, sound, art, assets, settings and the application, with the members that src/ calls.
// What the engine would show or do outside the scripts (a scene load, a sound, a link, quitting) is
// printed; Debug.Log goes to standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 800;
		public static int height => 600;
	}

	public enum TouchPhase { Began, Moved, Stationary }
	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the fingers, keys and buttons for the next frame; Began and Moved turn
	// Stationary, and key-up and button events clear, after it.
	public static class Input
	{
		public static readonly List<Touch> fingers = new List<Touch>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
		public static Vector3 mousePosition;
		public static int touchCount => fingers.Count;
		public static Touch GetTouch(int index) => fingers[index];
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
	}

	// The main camera is the active one tagged MainCamera. It looks straight at the screen with one
	// world unit to a pixel, as the example lays out every screen.
	public class Camera : Component
	{
		public static Camera main => Engine.Objects().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		public Vector3 ViewportToWorldPoint(Vector3 position) => new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point) => Engine.Objects().Where(g => g.activeInHierarchy)
			.SelectMany(g => g.GetComponents(typeof(Collider2D)).Cast<Collider2D>()).FirstOrDefault(c => c.OverlapPoint(point));
	}

	public abstract class Collider2D : Component
	{
		public abstract bool OverlapPoint(Vector2 point);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public override bool OverlapPoint(Vector2 point)
		{
			Vector2 centre = transform.position;
			float dx = point.x - centre.x, dy = point.y - centre.y;
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	// A body of mass 1: a force acts over one physics step of 0.02 s, gravity pulls it down.
	public class Rigidbody2D : MonoBehaviour
	{
		public float gravityScale = 1;
		public Vector2 velocity;

		public void AddForce(Vector2 force) => velocity += force * 0.02f;

		void Update()
		{
			velocity.y -= 9.81f * gravityScale * Time.deltaTime;
			transform.position += (Vector3)(velocity * Time.deltaTime);
		}
	}

	// Plays when it wakes, as the engine's default, and is alive for its duration after Play.
	public class ParticleSystem : MonoBehaviour
	{
		public float duration = 2;
		float left;

		void Awake() => Play();
		public void Play() => left = duration;
		public bool IsAlive() => left > 0;
		void Update() => left -= Time.deltaTime;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => Console.WriteLine("[sound] " + clip);
		public void PlayOneShot(AudioClip sound) => Console.WriteLine("[sound] " + sound);
		public void Stop() => Console.WriteLine("[sound] stop");
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) => this.name = name;
	}

	public class Animator : Component
	{
		// The animation would only be seen; the text it moves is the script's.
		public void Play(string stateName) { }
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { name = texture.name };
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) => (this.width, this.height) = (width, height);
	}

	public class Canvas : Component { }

	public class CanvasGroup : Component
	{
		public bool blocksRaycasts = true;
	}

	public static class RectTransformUtility
	{
		// With the camera of this stand-in a screen point is a world point, on the rectangle's plane.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect is null ? 0 : rect.position.z);
			return !(rect is null);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;

		// The host's assets; an object registered here is a prefab, out of the scene.
		public static void Register(string path, Object asset)
		{
			assets[path] = asset;
			if (asset is GameObject prefab)
				Engine.roots.Remove(prefab.transform);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("[scene] " + name);
			Engine.levelToLoad = name;
		}

		public static void Quit() => Console.WriteLine("[quit]");
		public static void OpenURL(string url) => Console.WriteLine("[link] " + url);
	}

	// Kept for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}
}
