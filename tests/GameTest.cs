using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no prefs, builds a screen as the example does and types its commands.
public abstract class GameTest : IDisposable
{
	readonly StringWriter printed = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(printed);
	}

	public void Dispose() => Console.SetOut(console);

	protected static void Build(string screen) => Host.Build(screen);

	protected static void Type(params string[] commands)
	{
		foreach (var c in commands)
			Host.Command(c);
	}

	// What the engine printed (sounds, scenes, links) and the values pressed methods returned,
	// since the last call.
	protected string[] Printed()
	{
		var lines = printed.ToString().Split('\n').Where(l => l.StartsWith("[") || l.StartsWith("=")).ToArray();
		printed.GetStringBuilder().Clear();
		return lines;
	}

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
	protected static T OnCamera<T>() => UnityEngine.Camera.main.GetComponent<T>();

	// Enters every dot of the letter shown, line by line, in order.
	protected static void TraceLetter()
	{
		var letter = Find("AlphaPanel").transform.GetChild(0);
		int alpha = int.Parse(letter.name.Substring("alpha_".Length));
		var lines = letter.GetComponent<DotsLevels>();
		for (int line = 1; line <= lines.GetNumberOfLines(alpha); line++)
			foreach (var dot in lines.GetDotsLine(alpha, line))
				Type("enter dot_" + dot);
	}

	protected static void WinDotsLevel()
	{
		for (int n = OnCamera<GameLevelsScript>().GetSize(); n > 0; n--)
		{
			TraceLetter();
			Type("run 3");
		}
	}
}
