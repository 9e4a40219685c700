/*
 * Tests of dragging puzzle tiles, where a drag command names a tile, the target it is dropped on
 * and optionally the screen point. A tile dropped in an empty box is parented to it and centred,
 * one dropped on a filled box swaps with the tile there, one left on Floor stays near its drop
 * point, and the win panel appears once every tile is in its own box.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests : GameTest
{
	static string Parent(string tile) => Find(tile).transform.parent.name;
	static string Position(string tile) => Find(tile).transform.position.ToString();

	[Fact]
	public void EveryTileHomeSolvesThePuzzle()
	{
		Build("puzzle");
		Type("drag tile_1 box_1", "drag tile_2 box_2", "drag tile_3 box_3");
		Assert.Null(Find("WonPanel"));
		Printed();
		Type("drag tile_4 box_4");
		Assert.NotNull(Find("WonPanel"));
		Assert.Equal(new[] { "[sound] effect_6" }, Printed());
	}

	[Fact]
	public void ATileDroppedOnAnEmptyBoxSitsCentredInIt()
	{
		Build("puzzle");
		// The drop point 330, 410 is ignored: the tile takes box_2's position.
		Type("drag tile_1 box_2 330 410");
		Assert.Equal("box_2", Parent("tile_1"));
		Assert.Equal(Find("box_2").transform.position.ToString(), Position("tile_1"));
	}

	[Fact]
	public void OnAFilledBoxTheTwoTilesSwap()
	{
		Build("puzzle");
		var start = Position("tile_2");
		// tile_1 in box_1 goes back to Floor at the spot tile_2 started from.
		Type("drag tile_1 box_1", "drag tile_2 tile_1");
		Assert.Equal("box_1", Parent("tile_2"));
		Assert.Equal("Floor", Parent("tile_1"));
		Assert.Equal(start, Position("tile_1"));

		// Both tiles are in boxes here, so they trade boxes.
		Type("drag tile_3 box_3", "drag tile_2 tile_3");
		Assert.Equal("box_3", Parent("tile_2"));
		Assert.Equal("box_1", Parent("tile_3"));
		Assert.Equal(Find("box_1").transform.position.ToString(), Position("tile_3"));
	}

	[Fact]
	public void OnTheFloorATileStaysInTheMiddleOfTheView()
	{
		Build("puzzle");
		Type("drag tile_1 Floor 300 250");
		Assert.Equal("(300, 250, 0)", Position("tile_1"));
		// 790, 10 is pulled in to 720, 60: 80 from the right edge of 800 and 60 from the bottom.
		Type("drag tile_1 Floor 790 10");
		Assert.Equal("Floor", Parent("tile_1"));
		Assert.Equal("(720, 60, 0)", Position("tile_1"));
	}

	[Fact]
	public void TheStartPositionIsKeptUntilResetFirstDrag()
	{
		Build("puzzle");
		var engine = Find("tile_1").GetComponent<PuzzleDragEngine>();
		var start = engine.transform.localPosition.ToString();
		Type("drag tile_1 box_1", "drag tile_1 box_2");
		Assert.Equal(start, engine.GetStartLocalPosition().ToString());
		// Until ResetFirstDrag the first start is kept; the drag after it records the tile's local
		// position then, expected as zero inside box_2.
		Type("press tile_1/PuzzleDragEngine ResetFirstDrag", "drag tile_1 box_3");
		Assert.Equal(new Vector3(0, 0, 0).ToString(), engine.GetStartLocalPosition().ToString());
	}
}
