/*
 * Tests of the effect scripts on the reel screen's main camera: Bombing makes one named object per
 * effect type, PlayBoom plays a sound and a burst whose object goes once its particles finish or
 * on DestoryBooms, and GetColor picks among nine colours.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
	[Fact]
	public void BombingMakesEachNamedEffectAndNullForATypeWithNone()
	{
		Build("reel");
		var boom = OnCamera<BoomScript>();
		Assert.Equal("shine11(Clone)", boom.Bombing(6, new Vector3(1, 2, 0)).name);
		Assert.Equal("(1, 2, 0)", Find("shine11(Clone)").transform.position.ToString());
		// Types 0 to 29 other than 3 each give an object; 3, 30 and -1 give null.
		Assert.All(Enumerable.Range(0, 30).Where(t => t != 3), t => Assert.NotNull(boom.Bombing(t, new Vector3(0, 0, 0))));
		Assert.Null(boom.Bombing(3, new Vector3(0, 0, 0)));
		Assert.Null(boom.Bombing(30, new Vector3(0, 0, 0)));
		Assert.Null(boom.Bombing(-1, new Vector3(0, 0, 0)));
	}

	[Fact]
	public void BurstsPlayPerSlotAndGoWhenFinishedOrDestroyed()
	{
		Build("reel");
		Printed();
		Type("press BoomScript Init 2", "press BoomScript PlayBoom 100 100 0 0");
		Assert.Equal(new[] { "[sound] effect_1" }, Printed());
		// The burst's object is the last one made, so it is taken from the end of Engine.Objects.
		var first = Engine.Objects().Last();
		Type("run 1", "press BoomScript PlayBoom 200 100 0 1");
		var second = Engine.Objects().Last();
		Assert.True(first);
		Assert.True(first.GetComponent<ParticleSystem>().IsAlive());
		// At 2.5 s the first burst is gone while the second, 1.5 s old, is alive.
		Type("run 1.5");
		Assert.False(first);
		Assert.True(second);
		Type("press BoomScript DestoryBooms");
		Assert.False(second);
	}

	[Fact]
	public void GetColorGivesOneOfItsNineColours()
	{
		Build("reel");
		// Two hundred draws are expected to hit all nine colours.
		var colours = Enumerable.Range(0, 200).Select(n => OnCamera<ColorScript>().GetColor()).Distinct().ToList();
		Assert.Equal(9, colours.Count);
		Assert.Contains(Color.blue, colours);
		Assert.Contains(new Color(140.0f / 255, 125.0f / 255, 215.0f / 255), colours);
	}
}
