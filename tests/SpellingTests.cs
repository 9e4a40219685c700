/*
 * Drives the spelling scene through typed commands and checks letter drags, the win and loss
 * panels, pausing, restarting and the help hand. Tiles gathers the tile objects from
 * FoodPlayScript's alphaSprites. TileNot supplies a wrong tile for the first box. Start builds the
 * scene and presses StartGameLevel, so each test begins in a running level.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpellingTests : GameTest
{
	static GameObject[] Tiles => OnCamera<FoodPlayScript>().alphaSprites.Select(i => i.gameObject).ToArray();
	/// <summary>
	/// Requiring a parent named slot skips tiles already dropped into a box, so repeated calls in a
	/// loop still find a tile that has not been placed.
	/// </summary>
	static GameObject TileNot(string name) => Tiles.First(t => t.name != name && t.transform.parent.name.StartsWith("slot"));

	static void Start()
	{
		Build("spelling");
		Type("press FoodPlayScript StartGameLevel");
	}

	[Fact]
	public void TheRightLetterStaysAndOpensTheNextBoxAWrongOneGoesBack()
	{
		Build("spelling");
		Assert.Equal("quiz_1", Find("QuizPanel/QuizButton").GetComponent<Image>().sprite.name);
		Type("press FoodPlayScript StartGameLevel");
		Assert.Null(Find("QuizPanel"));
		Assert.Equal(new[] { "A", "C", "T" }, Tiles.Where(t => new[] { "alpha_0", "alpha_2", "alpha_19" }.Contains(t.name))
			.Select(t => t.GetComponent<Image>().sprite.name).Distinct().OrderBy(s => s));
		Assert.Null(Find("box_2"));

		var wrong = TileNot("alpha_2");
		var slot = wrong.transform.parent;
		// This call clears earlier output, so the check below sees only what the drag prints.
		Printed();
		Type($"drag {slot.name}/{wrong.name} box_1");
		Assert.Equal(slot, wrong.transform.parent);
		Assert.Equal(new Vector3(0, 0, 0).ToString(), wrong.transform.localPosition.ToString());
		Assert.Equal(new[] { "[sound] effect_4" }, Printed());
		Assert.Equal("2", TextOf("Tries"));

		// The run step lets time pass after the correct drop, giving the next box time to appear
		// before the assertions.
		Type("drag alpha_2 box_1", "run 0.1");
		Assert.NotNull(Find("box_1/alpha_2"));
		Assert.NotNull(Find("box_2"));
		Assert.Equal(1, OnCamera<ScoreEngine>().CheckAnswerCount());
	}

	[Fact]
	public void FillingEveryBoxWins()
	{
		Start();
		Type("drag alpha_2 box_1", "run 0.1", "drag alpha_0 box_2", "run 0.1", "drag alpha_19 box_3", "run 0.1");
		Assert.NotNull(Find("WonPanel"));
		Assert.Equal("Cat", TextOf("Word"));
		Assert.NotNull(Find("shine11(Clone)"));
		Assert.Equal(2, OnCamera<PrefScript>().GetMaxLevel());
		Assert.Equal(3, OnCamera<PrefScript>().GetTotalStars());
	}

	[Fact]
	public void TooManyWrongsOrTheTimeRunningOutLoses()
	{
		Start();
		// Three wrong drags reach the limit; the following run lets the loss take effect, and the
		// loss sound must be printed exactly once.
		for (int n = 0; n < 3; n++)
			Type($"drag {TileNot("alpha_2").transform.parent.name}/{TileNot("alpha_2").name} box_1");
		Type("run 1");
		Assert.NotNull(Find("LostPanel"));
		Assert.Null(Find("box_1"));
		Assert.Single(Printed(), "[sound] effect_11");

		Start();
		// At 59.5 seconds there is no loss yet; the next 0.5 seconds reaches 60 and shows
		// LostPanel, and the extra second checks that the loss sound is not repeated.
		Type("run 59.5");
		Assert.Null(Find("LostPanel"));
		Type("run 0.5");
		Assert.NotNull(Find("LostPanel"));
		Type("run 1");
		Assert.Single(Printed(), "[sound] effect_11");
	}

	[Fact]
	public void PauseContinueRestartExitAndNextLevel()
	{
		Start();
		Type("drag alpha_2 box_1", "run 0.1", "press FoodPlayScript PauseGame", "run 0.1");
		Assert.NotNull(Find("StopPanel"));
		Assert.Null(Find("slot_1"));
		Assert.Null(Find("box_1"));
		Type("press FoodPlayScript ContinueGame");
		Assert.NotNull(Find("slot_1"));
		Type("press FoodPlayScript RestartGameLevel");
		Assert.Null(Find("box_1/alpha_2"));
		Assert.Equal(0, OnCamera<ScoreEngine>().CheckAnswerCount());
		Printed();
		Type("press FoodPlayScript PauseGame", "press FoodPlayScript PauseGame", "press FoodPlayScript NextLevel");
		Assert.Equal(new[] { "[scene] FoodMenuScene", "[scene] BuyScene" }, Printed());
	}

	[Fact]
	public void TheHelpHandShowsOnLevelOneWhileTheGameRuns()
	{
		Build("spelling");
		// Five seconds before the level starts show no hand. The hand appears only after 4.1
		// seconds of play.
		Type("run 5");
		Assert.Null(Find("HelpHand"));
		Type("press FoodPlayScript StartGameLevel", "run 4.1");
		Assert.NotNull(Find("HelpHand"));
	}
}
