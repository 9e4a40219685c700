/*
 * Tests of the number reel turned by a finger, with its value, colours, win spin, time-over freeze
 * and number sprites. Sweep starts a touch 200 to the right of the screen centre (400, 300) and
 * moves it round that centre to the given angle, e.g. 90 degrees gives the point 400, 500. Z reads
 * the reel's angle, which the test expects to snap to a slot a second after the lift.
 */
using UnityEngine;
using Xunit;

public class ReelTests : GameTest
{
	static MathReel1Script Reel => OnCamera<MathReel1Script>();
	static float Z => Find("Reel").transform.eulerAngles.z;

	// A finger down on the reel, swept round the screen centre to the angle, and lifted.
	static void Sweep(float degrees)
	{
		var to = Quaternion.Euler(0, 0, degrees) * new Vector3(200, 0);
		Type("touch 600 300", $"touch {400 + to.x} {300 + to.y}", "lift");
	}

	[Fact]
	public void TheReelFollowsTheFingerThenSnapsToASlot()
	{
		Build("reel");
		Sweep(90);
		// The reel follows to 90 with no value, then snaps to 80, slot 2, which turns black while
		// slot 3 is red.
		Assert.Equal(90, Z, 2);
		Assert.Equal(-1, Reel.GetValue());
		Type("run 1");
		Assert.Equal(80, Z, 2);
		Assert.Equal(2, Reel.GetValue());
		Assert.Equal(Color.black, Find("number_2").GetComponent<SpriteRenderer>().color);
		Assert.Equal(new Color(1, 0, 0), Find("number_3").GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void BetweenTheBandsTheReelEasesBackToSlotZero()
	{
		Build("reel");
		// 20 degrees eases back to slot 0; -40 lands in slot 8.
		Sweep(20);
		Type("run 2");
		Assert.Equal(0, Reel.GetValue());
		Sweep(-40);
		Type("run 1");
		Assert.Equal(8, Reel.GetValue());
	}

	[Fact]
	public void AFingerOffTheReelDoesNotTurnIt()
	{
		Build("reel");
		// A touch at 790, 590 misses the reel, so the sweep leaves it at 0.
		Type("touch 790 590", "touch 10 590", "lift");
		Assert.Equal(0, Z, 2);
	}

	[Fact]
	public void WinSpinsTimeOverFreezesResetClearsBoth()
	{
		Build("reel");
		Type("press MathReel1Script StartWinEffect", "run 0.25");
		Assert.Equal(90, Z, 2);
		// With time over, a sweep does not move the reel from 90; a reset lets it snap to 80.
		Type("press MathReel1Script Reset", "press MathReel1Script setTimeOver true");
		Sweep(40);
		Type("run 1");
		Assert.Equal(90, Z, 2);
		Type("press MathReel1Script Reset", "run 1");
		Assert.Equal(80, Z, 2);
	}

	[Fact]
	public void SetNumbersSetsSpritesAndTheScaleByDigits()
	{
		Build("reel");
		Type("press MathReel1Script SetNumbers 1 2 3 4 5 6 7 8 12");
		var number = Find("number_8").transform;
		Assert.Equal("number_12", number.GetComponent<SpriteRenderer>().sprite.name);
		// The ninth value, 12, goes to number_8 and its two digits give 0.65; number_0, showing 1,
		// is at 0.2.
		Assert.Equal("(0.65, 0.65, 1)", number.localScale.ToString());
		Assert.Equal("(0.2, 0.2, 1)", Find("number_0").transform.localScale.ToString());
	}
}
