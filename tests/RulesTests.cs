/*
 * Checks level unlocking, per-level star totals and the wrong-answer limit, on objects built
 * directly or from the "dots" scene. Make adds a PrefScript beside the component under test, so
 * each test can seed and read preferences on that same object.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	static T Make<T>() where T : Component => new GameObject("rules", typeof(PrefScript), typeof(T)).GetComponent<T>();

	[Fact]
	public void LevelsUnlockOneAtATimeAndNotPastTheLast()
	{
		var levels = Make<GameLevelsScript>();
		var prefs = levels.GetComponent<PrefScript>();
		prefs.SetMaxLevel(5);
		prefs.SetCurrentLevel(2);
		levels.Init();
		levels.ActivateNextLevel();
		Assert.Equal(5, prefs.GetMaxLevel());
		Assert.Equal(new[] { 3, 14, 6 }, levels.GetLevel());

		// Starting from the last word index checks the upper end: NextLevel must leave the level
		// id at words.Length and not go past it.
		prefs.SetCurrentLevel(GameLevelsScript.words.Length);
		levels.Init();
		levels.ActivateNextLevel();
		levels.NextLevel();
		Assert.Equal(5, prefs.GetMaxLevel());
		Assert.Equal(GameLevelsScript.words.Length, levels.GetLevelId());
	}

	[Fact]
	public void ALevelKeepsItsBestStarsInTheTotal()
	{
		var prefs = Make<PrefScript>();
		prefs.SetScore(2);
		prefs.SetScore(1);
		// A lower score for a level keeps its earlier best of 2; then 3 on level one plus 1 on
		// level two gives a total of 4.
		Assert.Equal(2, prefs.GetTotalStars());
		prefs.SetScore(3);
		prefs.SetCurrentLevel(2);
		prefs.SetScore(1);
		Assert.Equal(4, prefs.GetTotalStars());
	}

	[Fact]
	public void TheGameIsOverAtTheWrongAnswerLimit()
	{
		Build("dots");
		var score = OnCamera<ScoreEngine>();
		score.AddWrongClick();
		score.AddWrongClick();
		Assert.False(score.CheckGameOver());
		score.AddWrongClick();
		Assert.True(score.CheckGameOver());
		Assert.Equal(1, score.SetScore(59));
		score.ResetScore();
		Assert.False(score.CheckGameOver());
		Assert.Equal(2, score.SetScore(29));
	}
}
