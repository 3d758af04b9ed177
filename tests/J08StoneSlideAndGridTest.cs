// J08: stones slide and fill the grid, through the main scene (red, blue and green human; each launch through the pad).
using UnityEngine;
using Xunit;

public class J08StoneSlideAndGridTest
{
	[Fact]
	public void J08_StoneSlideAndGrid()
	{
		var console = Table.Start(1, 1, 0, 1);
		Color white = Color.white;

		// Red, lane 2, power 3.5: slides, stops at z 2.0 (column 5), snaps and fills its cell with red.
		Transform red = Table.Stone("Red");
		Table.Launch(2, 3.5f);
		Play.Do("wait 0.5");
		Assert.InRange(red.position.z, -1.4f, 1.9f);
		Play.Do("wait 1.5");
		Assert.Equal(2.0f, red.position.z, 3);
		Assert.Equal(2.25f + 0.002f, Table.Cell(2 * 9 + 5), 4);
		Assert.Equal(Table.Colour(2), Table.Tile(2 * 9 + 5));

		// Blue, same lane, power 3.5: stops against red (z 1.69, column 4) and passes the rest of its slide on.
		Assert.True(Table.Turn(console, 2));
		Transform blue = Table.Stone("Blue");
		Table.Launch(2, 3.5f);
		Play.Do("wait 2");
		Assert.Equal(1.69f, blue.position.z, 2);
		Assert.Equal(2.31f, red.position.z, 2);
		Assert.Equal(white, Table.Tile(2 * 9 + 5));
		Assert.Equal(Table.Colour(3), Table.Tile(2 * 9 + 4));
		Assert.Equal(Table.Colour(2), Table.Tile(2 * 9 + 6));

		// Green, lane 6, power 7.5: the wall at z 4.1 sends it back to z 2.2 (column 6).
		Assert.True(Table.Turn(console, 3));
		Transform green = Table.Stone("Green");
		Table.Launch(6, 7.5f);
		float far = 0;
		for (int i = 0; i < 180; i++) { Host.Frame(Player.FrameLength); far = Mathf.Max(far, green.position.z); }
		Assert.InRange(far, 3.9f, 4.3f);
		Play.Do("wait 0.5");
		Assert.Equal(2.2f, green.position.z, 3);
		Assert.Equal(Table.Colour(5), Table.Tile(6 * 9 + 6));

		// Red, lane 7, power 1.625: stops in column 0 (z 0.12), which keeps the decimals only.
		Assert.True(Table.Turn(console, 4));
		Table.Launch(7, 1.625f);
		Play.Do("wait 1.5");
		Assert.Equal(0.12f, Table.Newest("Red").position.z, 3);
		Assert.InRange(Table.Cell(7 * 9), 0.1f, 0.13f);
		Assert.Equal(white, Table.Tile(7 * 9));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
