// Stand-in for the engine (Unity), which these machines lack: objects, components, the frame loop
// and coroutines, with the members that src/ calls. Engine is the host's handle on it: the example
// and the tests build a screen's objects, then run frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

#pragma warning disable 660, 661

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null and is false, as in the engine.
		static bool Dead(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override string ToString() => name;

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var made = new List<Component>();
			var copy = ((GameObject)original).Copy(null, made);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in made)
				Engine.Send(c, "Awake");
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) => Engine.doomed.Add(obj);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		bool active = true;
		public Transform transform { get; private set; }

		GameObject() { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			Engine.roots.Add(transform);
			foreach (var type in types.Where(t => t != typeof(RectTransform)))
				AddComponent(type);
		}

		internal GameObject Copy(Transform parent, List<Component> made)
		{
			var copy = new GameObject { name = name, tag = tag, active = active };
			foreach (var c in components)
			{
				var k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				made.Add(k);
			}
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parentTransform = parent;
			Engine.Siblings(parent).Add(copy.transform);
			foreach (var child in transform.children)
				child.gameObject.Copy(copy.transform, made);
			return copy;
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is sent, unlike Unity, which sends
		/// them to the object's scripts.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public Component AddComponent(Type type)
		{
			// The engine keeps one body to an object: a second is refused with null.
			if (type == typeof(Rigidbody2D) && GetComponent(type) != null)
				return null;
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// Awake is sent here, and in Instantiate, even when the object or a parent is
			// inactive, whereas Unity holds Awake back until the object is first active.
			Engine.Send(c, "Awake");
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				for (var t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type)
						return c;
			return null;
		}

		// The first active object of that name; "a/b" names b below a.
		public static GameObject Find(string path)
		{
			var names = path.Split('/', 2);
			var found = Engine.Objects().FirstOrDefault(g => g.activeInHierarchy && g.name == names[0]);
			return found is null || names.Length == 1 ? found : found.transform.Find(names[1])?.gameObject;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal List<Coroutine> routines = new List<Coroutine>();

		// Runs at once up to its first yield, then on from frame to frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(routine);
			if (c.Step(0))
				routines.Add(c);
			return c;
		}


		internal override Component Copy()
		{
			var c = (MonoBehaviour)base.Copy();
			c.started = false;
			c.routines = new List<Coroutine>();
			return c;
		}
	}

	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		float wait;

		internal Coroutine(IEnumerator routine) => this.routine = routine;

		internal bool Step(float deltaTime)
		{
			if (wait > 0 && (wait -= deltaTime) > 0)
				return true;
			if (!routine.MoveNext())
				return false;
			// Any yield other than WaitForSeconds, including a nested coroutine, waits just one
			// frame here, whereas Unity waits for a yielded coroutine to finish.
			wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}
	}

	// Counted in scaled time, so a time scale of 0 holds it.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var n in path.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == n)) is null)
					return null;
			return t;
		}

		// The world position and rotation stay.
		public void SetParent(Transform parent)
		{
			var (p, r) = (position, rotation);
			Engine.Siblings(parentTransform).Remove(this);
			parentTransform = parent;
			Engine.Siblings(parent).Add(this);
			(position, rotation) = (p, r);
		}

		Vector3 lossyScale => parent is null ? localScale : Scale(parent.lossyScale, localScale, false);

		static Vector3 Scale(Vector3 a, Vector3 b, bool divide) =>
			divide ? new Vector3(b.x / a.x, b.y / a.y, b.z / a.z) : new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public Vector3 position
		{
			get => parent is null ? localPosition : parent.position + parent.rotation * Scale(parent.lossyScale, localPosition, false);
			set => localPosition = parent is null ? value : Scale(parent.lossyScale, Quaternion.Inverse(parent.rotation) * (value - parent.position), true);
		}

		public Quaternion rotation
		{
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

		internal override Component Copy()
		{
			var t = (Transform)base.Copy();
			t.children = new List<Transform>();
			return t;
		}
	}

	// Anchored at its parent's centre, so the anchored position is the local x and y; sizeDelta is
	// its size for hit tests.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition { get => localPosition; set => (localPosition.x, localPosition.y) = (value.x, value.y); }
	}

	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static string levelToLoad;
		// Called at the end of a frame in which the scripts asked for a scene.
		public static Action<string> sceneLoader;

		internal static List<Transform> Siblings(Transform parent) => parent is null ? roots : parent.children;

		// Every object of the scene, parents before their children, earlier siblings first.
		public static IEnumerable<GameObject> Objects() => Tree(roots);

		static IEnumerable<GameObject> Tree(IEnumerable<Transform> level)
		{
			foreach (var t in level.ToList())
			{
				yield return t.gameObject;
				foreach (var g in Tree(t.children))
					yield return g;
			}
		}

		// An empty scene at time 0.
		public static void Clear()
		{
			foreach (var t in roots.ToList())
				Kill(t.gameObject);
			doomed.Clear();
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
			Input.fingers.Clear();
		}

		// One frame: Start where it has not run, the host's input, Update, coroutines, then the
		// destroyed objects go and an asked-for scene loads.
		public static void Frame(float seconds, Action input = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var b in Behaviours())
				StartOnce(b);
			input?.Invoke();
			foreach (var b in Behaviours().Where(Live))
			{
				StartOnce(b);
				Send(b, "Update");
			}
			foreach (var b in Behaviours())
				foreach (var r in b.routines.ToList())
					if (Live(b) && !r.Step(Time.deltaTime))
						b.routines.Remove(r);
			foreach (var o in doomed.ToList())
				Kill(o);
			doomed.Clear();
			for (int i = 0; i < Input.fingers.Count; i++)
				Input.fingers[i] = new Touch { position = Input.fingers[i].position, phase = TouchPhase.Stationary };
			Input.keysUp.Clear();
			Input.buttonsDown.Clear();
			Input.buttonsUp.Clear();
			var level = levelToLoad;
			levelToLoad = null;
			if (level != null)
				sceneLoader?.Invoke(level);
		}

		static List<MonoBehaviour> Behaviours() =>
			Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

		static void StartOnce(MonoBehaviour b)
		{
			if (!b.started)
			{
				b.started = true;
				Send(b, "Start");
			}
		}

		internal static void Send(Component c, string message)
		{
			var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try
			{
				m?.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// No OnDestroy is sent to the scripts removed here, unlike Unity, which sends it to a
		/// destroyed script whose object had been active.
		/// </summary>
		static void Kill(Object o)
		{
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			var g = (GameObject)o;
			Siblings(g.transform.parent).Remove(g.transform);
			foreach (var x in Tree(new[] { g.transform }))
			{
				x.destroyed = true;
				x.components.ForEach(k => k.destroyed = true);
			}
		}
	}
}
