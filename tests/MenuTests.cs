/*
 * Tests of the main menu: the star total and intro music on start, the sound toggle and its kept
 * setting, the scene each button asks for, and the parents' gate, which needs answers 2, 5 and 8
 * in that order. Interactable reads the Button on Answer_ and the number, which turns off once
 * that answer is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	Image SoundButton => Find("SoundButton").GetComponent<Image>();
	bool Interactable(int answer) => Find("Answer_" + answer).GetComponent<Button>().interactable;

	[Fact]
	public void StartShowsTotalStarsPlaysIntroAndShowsSoundSprite()
	{
		// The score is stored through a PrefScript on a bare object before the menu exists, and
		// the menu then shows it as the star total.
		new GameObject("prefs", typeof(PrefScript)).GetComponent<PrefScript>().SetScore(2);
		Build("menu");
		Assert.Equal("2", TextOf("TotalStars"));
		Assert.Equal(new[] { "[sound] intro" }, Printed());
		Assert.Equal("sound_on", SoundButton.sprite.name);
	}

	[Fact]
	public void SoundToggleSwapsSpriteStopsMusicAndIsKept()
	{
		Build("menu");
		Printed();
		// Sound off: the toggle itself stops the music and the effect that follows plays nothing.
		Type("press mainScript ToggleSound", "press SoundEngine PlaySoundEffects 4");
		Assert.Equal(new[] { "[sound] stop" }, Printed());
		Assert.Equal("sound_off", SoundButton.sprite.name);

		// The rebuilt menu keeps the off setting, so no intro plays; toggling back lets effect_4
		// play.
		Build("menu");
		Assert.Empty(Printed());
		Assert.Equal("sound_off", SoundButton.sprite.name);
		Type("press mainScript ToggleSound", "press SoundEngine PlaySoundEffects 4");
		Assert.Equal(new[] { "[sound] effect_4" }, Printed());
		Assert.Equal("sound_on", SoundButton.sprite.name);
	}

	[Fact]
	public void NavigationAsksForScenesAndQuits()
	{
		Build("menu");
		Printed();
		Type("press mainScript OpenSectionsLevel", "press mainScript OpenBuyScene", "press mainScript OpenLeaderScene", "press mainScript OpenParents", "press mainScript ExitApp");
		Assert.Equal(new[] { "[scene] GamesSelectScene", "[scene] BuyScene", "[scene] ScoreScene", "[scene] ParentsScene", "[quit]" }, Printed());
	}

	[Fact]
	public void ParentsGateOpensDemoOnTheThreeRightAnswers()
	{
		Build("menu");
		// The first two right answers turn their buttons off and leave 8 open; the third opens the
		// link and closes the panel.
		Type("press mainScript parentTest", "press mainScript openLink 2", "press mainScript openLink 5");
		Assert.False(Interactable(2));
		Assert.False(Interactable(5));
		Assert.True(Interactable(8));
		Printed();
		Type("press mainScript openLink 8");
		Assert.Equal(new[] { "[link] https://www.youtube.com/watch?v=DEMO_VIDEO_ID/" }, Printed());
		Assert.Null(Find("ParentPanel"));
	}

	[Fact]
	public void ParentsGateWrongAnswerOrCloseStartsOver()
	{
		Build("menu");
		// A wrong answer (3) closes the panel, and so does closing it midway.
		Type("press mainScript parentTest", "press mainScript openLink 2", "press mainScript openLink 3");
		Assert.Null(Find("ParentPanel"));

		Type("press mainScript parentTest", "press mainScript openLink 2", "press mainScript closeParentPanel");
		Assert.Null(Find("ParentPanel"));

		// Reopening starts over: 2 is pressable again, and 5 then 8 without 2 open nothing and
		// keep the panel.
		Type("press mainScript parentTest");
		Assert.True(Interactable(2));
		Printed();
		Type("press mainScript openLink 5", "press mainScript openLink 8");
		Assert.Empty(Printed());
		Assert.NotNull(Find("ParentPanel"));
	}
}
