// The start: it does the engine's part for the game's screens. It builds a screen's objects and
// components (the engine would load them from a scene), registers the prefabs and the blank
// placeholder art that the scripts load, runs the frames, and hands typed input on to the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Host
{
	// A power of two, so that frame times add up exactly.
	const float Step = 1 / 32f;

	public static void Main(string[] args)
	{
		Build(args.Length > 0 ? args[0] : "menu");
		Console.WriteLine(string.Join("\n", Snapshot()));
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	// The screen's objects, then its first frame, in which Start runs. The same input gives the same
	// run.
	public static void Build(string screen)
	{
		Engine.Clear();
		UnityEngine.Random.InitState(1);
		screens[screen]();
		Engine.Frame(0);
	}

	// One command a line; it prints the lines of the screen that it changed.
	public static void Command(string line)
	{
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var before = Snapshot();
		switch (a.FirstOrDefault())
		{
			case null:
				return;
			case "run":
				for (int n = (int)Math.Round(F(a[1]) / Step); n > 0; n--)
					Engine.Frame(Step);
				break;
			case "press":
				Engine.Frame(0, () => Press(a[1], a[2], a.Skip(3).ToArray()));
				break;
			case "enter":
			case "up":
				var dot = Find(a[1]);
				Engine.Frame(0, () => Handle(dot, a[0] == "up" ? "OnPointerUp" : "OnPointerEnter", new PointerEventData { pointerEnter = dot, position = dot.transform.position }));
				break;
			case "drag":
				Engine.Frame(0, () => Drag(Find(a[1]), Find(a[2]), a.Length > 4 ? new Vector2(F(a[3]), F(a[4])) : (Vector2)Find(a[2]).transform.position));
				break;
			case "touch":
				var phase = Input.fingers.Count == 0 ? TouchPhase.Began : TouchPhase.Moved;
				Input.fingers.Clear();
				Input.fingers.Add(new Touch { position = new Vector2(F(a[1]), F(a[2])), phase = phase });
				Engine.Frame(0);
				break;
			case "lift":
				Input.fingers.Clear();
				Engine.Frame(0);
				break;
			case "load":
				if (!screens.ContainsKey(a[1]))
					throw new ArgumentException("unknown screen " + a[1]);
				Build(a[1]);
				break;
			case "show":
				Console.WriteLine(string.Join("\n", Snapshot()));
				return;
			default:
				throw new ArgumentException("unknown command " + a[0]);
		}
		var after = Snapshot();
		foreach (var s in before.Except(after))
			Console.WriteLine("- " + s);
		foreach (var s in after.Except(before))
			Console.WriteLine("+ " + s);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

	// A button's On Click: a public method of a component ("Component" on the first active object
	// that has it, or "object/Component"), with its arguments; a value it returns is printed.
	static void Press(string component, string method, string[] words)
	{
		int cut = component.LastIndexOf('/');
		var target = cut < 0
			? Engine.Objects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(component)).First(c => c != null)
			: Find(component[..cut]).GetComponent(component[(cut + 1)..]);
		var m = target.GetType().GetMethod(method);
		var args = new List<object>();
		int i = 0;
		foreach (var p in m.GetParameters())
		{
			var t = p.ParameterType;
			if (t == typeof(Vector3))
				args.Add(new Vector3(F(words[i++]), F(words[i++]), F(words[i++])));
			else if (t == typeof(int[]))
				args.Add(words.Skip(i).Select(int.Parse).ToArray());
			else if (t == typeof(Sprite[]))
				args.Add(words.Skip(i).Select(w => new Sprite { name = "number_" + w }).ToArray());
			else
				args.Add(Convert.ChangeType(words[i++], t, CultureInfo.InvariantCulture));
		}
		var result = Invoke(m, target, args.ToArray());
		if (m.ReturnType != typeof(void))
			Console.WriteLine("= " + (result ?? "null"));
	}

	// The engine's event system: the pointer or drag event goes to the handlers on the object.
	static void Handle(GameObject target, string handler, BaseEventData data)
	{
		foreach (var c in target.GetComponents(typeof(MonoBehaviour)))
			foreach (var m in c.GetType().GetMethods().Where(m => m.Name.EndsWith(handler) && m.GetParameters().Length == 1))
				Invoke(m, c, data);
	}

	// Begin, drag to the point, the target's drop handler, end.
	static void Drag(GameObject dragged, GameObject target, Vector2 at)
	{
		var data = new PointerEventData { pointerDrag = dragged, pointerEnter = target, position = at };
		Handle(dragged, "OnBeginDrag", data);
		Handle(dragged, "OnDrag", data);
		Handle(target, "Drop", data);
		Handle(dragged, "OnEndDrag", data);
	}

	static object Invoke(MethodInfo m, object target, params object[] args)
	{
		try
		{
			return m.Invoke(target, args);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			return null;
		}
	}

	// The active objects, one a line: path, position, rotation, scale, text, colour, art, state.
	public static List<string> Snapshot() => Engine.Objects().Where(g => g.activeInHierarchy).Select(g =>
	{
		var t = g.transform;
		var s = Path(t) + " at " + (Vector2)t.position;
		if (t.eulerAngles.ToString() != "(0, 0, 0)")
			s += " rot " + t.eulerAngles;
		if (t.localScale.ToString() != "(1, 1, 1)")
			s += " scale " + t.localScale;
		if (g.GetComponent<Text>() is Text text)
			s += " \"" + text.text + "\"";
		var color = g.GetComponent<Graphic>()?.color ?? g.GetComponent<SpriteRenderer>()?.color;
		if (color.HasValue && color.ToString() != Color.white.ToString())
			s += " " + color;
		var art = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
		if (art != null)
			s += " [" + art + "]";
		if (g.GetComponent<Button>()?.interactable == false)
			s += " disabled";
		return s;
	}).ToList();

	static string Path(Transform t) => (t.parent is null ? "" : Path(t.parent) + "/") + t.name;
}
