/*
 * Tests of the dot-tracing letter game, each building the dots screen and driving it with host
 * commands (enter, up, run, press), then checking the letter shown, the Tries and Timer texts, the
 * panels, the stars and the printed sounds and scenes. Letter reads the name of AlphaPanel's first
 * child, which is alpha_ followed by the letter's number; DotColor reads a dot's Image colour.
 * TraceLetter and WinDotsLevel from GameTest play a whole letter or level. Prefs are emptied only
 * when a test starts, so a second Build in one test keeps the level and pro flag set before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DotsTests : GameTest
{
	static string Letter => Find("AlphaPanel").transform.GetChild(0).name;
	static Color DotColor(int k) => Find("dot_" + k).GetComponent<Image>().color;

	[Fact]
	public void TracingTheLinesInOrderCompletesTheLetterAndOpensTheNext()
	{
		Build("dots");
		Assert.Equal("quiz_1", Find("QuizImage").GetComponent<Image>().sprite.name);
		Assert.Equal("alpha_3", Letter);
		// Empties the captured output, so the next Printed holds only what tracing the letter
		// played.
		Printed();
		TraceLetter();
		Assert.Equal(new[] { "[sound] alpha_3" }, Printed());
		Assert.All(Enumerable.Range(1, 5), k => Assert.Equal(1, Find("dot_" + k).transform.childCount));
		Type("run 1");
		// One second after the letter is done, dot_2 has a Rigidbody2D; two more seconds bring
		// letter 1 and the answer C.
		Assert.NotNull(Find("dot_2").GetComponent<Rigidbody2D>());
		Type("run 2");
		Assert.Equal("alpha_1", Letter);
		Assert.Equal("C", TextOf("Answer"));
	}

	[Fact]
	public void AFinishedLineLoadsTheNextAndOnlyItsDotsCount()
	{
		Build("dots");
		TraceLetter();
		// Three seconds let the next letter load; these five entries leave Tries at 3, while dot_8
		// two seconds later takes it to 2.
		Type("run 3", "enter dot_1", "enter dot_2", "enter dot_3", "enter dot_4", "enter dot_5");
		Assert.Equal("3", TextOf("Tries"));
		Type("run 2", "enter dot_8");
		Assert.Equal("2", TextOf("Tries"));
	}

	[Fact]
	public void AWrongDotCountsOncePerSecondAndDotAndReplaysTheLetter()
	{
		Build("dots");
		Printed();
		Type("enter dot_3");
		Assert.Equal("2", TextOf("Tries"));
		Assert.Equal(new[] { "[sound] effect_4" }, Printed());
		// A second wrong dot within the same second does not count; after two seconds, dot_3 again
		// is not counted, but dot_4 is, so Tries goes 2 then 1.
		Type("enter dot_4");
		Assert.Equal("2", TextOf("Tries"));
		Type("run 0.25");
		Assert.Equal(new Color(0.64f, 1f, 0.57f, 1f), DotColor(1));
		Type("run 2", "enter dot_3");
		Assert.Equal("2", TextOf("Tries"));
		Type("enter dot_4");
		Assert.Equal("1", TextOf("Tries"));
	}

	[Fact]
	public void LiftingOffBeforeTheLineIsDoneCountsWrong()
	{
		Build("dots");
		Type("enter dot_1", "up dot_1");
		Assert.Equal("2", TextOf("Tries"));
	}

	[Fact]
	public void TooManyWrongsDropTheDotsAndShowTheLostPanel()
	{
		Build("dots");
		// Three wrong dots two seconds apart; after the third the pause button is gone, and 1.5 s
		// later the lost panel shows with the dots fallen and time stopped.
		Type("enter dot_2", "run 2", "enter dot_3", "run 2", "enter dot_4");
		Assert.Null(Find("PauseButton"));
		Printed();
		Type("run 1.5");
		Assert.NotNull(Find("LostPanel"));
		Assert.Contains("[sound] effect_11", Printed());
		Assert.True(Find("dot_1").transform.position.y < 300);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RunningOutOfTimeLoses()
	{
		Build("dots");
		// Just past the 60 seconds the timer starts from.
		Type("run 61.5");
		Assert.NotNull(Find("LostPanel"));
	}

	[Fact]
	public void TheLastLetterWinsUnlocksTheNextLevelAndKeepsTheStars()
	{
		Build("dots");
		Printed();
		WinDotsLevel();
		Assert.Equal("Cat", TextOf("Answer"));
		Assert.NotNull(Find("WonPanel"));
		Assert.NotNull(Find("Star_3"));
		Assert.Contains("[sound] word_1", Printed());
		var prefs = OnCamera<PrefScript>();
		Assert.Equal(2, prefs.GetMaxLevel());
		Assert.Equal(3, prefs.GetTotalStars());
	}

	[Fact]
	public void AWrongAnswerAndASlowFinishCostAStarEach()
	{
		Build("dots");
		// One wrong dot and a 35 s wait leave one star of three, and the total stars follow it.
		Type("enter dot_2", "run 35");
		WinDotsLevel();
		Assert.NotNull(Find("Star_1"));
		Assert.Null(Find("Star_2"));
		Assert.Equal(1, OnCamera<PrefScript>().GetTotalStars());
	}

	[Fact]
	public void PauseHoldsTheGameAndContinueRestartAndExitWork()
	{
		Build("dots");
		Type("run 1", "press DotsPlayScript PauseGame", "run 5");
		Assert.NotNull(Find("StopPanel"));
		Assert.Null(Find("alpha_3"));
		Assert.Null(Find("Timer"));
		Type("press DotsPlayScript ContinueGame", "run 1");
		Assert.Null(Find("StopPanel"));
		// One second before the pause and one after take 60 to 58; the five paused seconds do not
		// count.
		Assert.Equal("58", TextOf("Timer"));
		Type("enter dot_3", "press DotsPlayScript RestartGameLevel");
		Assert.Equal("3", TextOf("Tries"));
		Assert.Equal("60", TextOf("Timer"));
		Printed();
		Type("press DotsPlayScript ExitGameLevel");
		Assert.Equal(new[] { "[scene] DotsMenuScene" }, Printed());
	}

	[Fact]
	public void NextLevelNeedsTheFullVersion()
	{
		Build("dots");
		WinDotsLevel();
		Printed();
		Type("press DotsPlayScript NextLevel");
		Assert.Equal(new[] { "[scene] BuyScene" }, Printed());

		Build("dots");
		WinDotsLevel();
		// The flag is set after the win, before NextLevel reads it; without it the same press
		// asked for BuyScene.
		PlayerPrefs.SetInt("proVersion", 1);
		Type("press DotsPlayScript NextLevel", "run 0.1");
		Assert.Equal("quiz_2", Find("QuizImage").GetComponent<Image>().sprite.name);
		Assert.Equal("alpha_4", Letter);
		Assert.Null(Find("WonPanel"));
		Assert.Equal(2, OnCamera<PrefScript>().GetCurrentLevel());
	}

	[Fact]
	public void TheHelpHandShowsOnLevelOneOnlyAndGoes()
	{
		Build("dots");
		Type("run 1.1");
		Assert.NotNull(Find("HelpHand"));
		Type("run 4");
		Assert.Null(Find("HelpHand"));

		// The level set here survives the rebuild, since prefs are cleared only in the
		// constructor.
		OnCamera<PrefScript>().SetCurrentLevel(2);
		Build("dots");
		Type("run 1.1");
		Assert.Null(Find("HelpHand"));
	}
}
