// J10: the cuckoo, through the main scene (red, blue and green human): space while a stone slides rings it out of its lane.
using UnityEngine;
using Xunit;

public class J10CuckooTest
{
	[Fact]
	public void J10_Cuckoo()
	{
		var console = Table.Start(1, 1, 0, 1);
		Animation cuckoo = Play.Get<Animation>("Coucou");

		// Red slides with power 9 in lane 3; space: the cuckoo sings, the stone is pushed out of its lane and destroyed, the turn ends.
		Transform red = Table.Stone("Red");
		Table.Launch(3, 9);
		Play.Do("wait 0.5", "key space");
		Assert.True(cuckoo.IsPlaying("coucou"));
		Assert.True(Play.Get<AudioSource>("Coucou").isPlaying);
		Play.Do("wait 0.4");
		Assert.True(red.position.x > 4.5f);
		Play.Do("wait 1");
		Assert.True(red == null);
		Assert.Contains("endpushed", console.ToString());
		Assert.True(Table.Turn(console, 2, 3));

		// Blue stops short of the grid (z -0.5): at the end of its turn it is pushed away and destroyed.
		Transform blue = Table.Stone("Blue");
		Table.Launch(3, 1);
		Play.Do("wait 0.5");
		Assert.Equal(-0.5f, blue.position.z, 3);
		Assert.Equal(Table.X(3), blue.position.x, 3);
		bool[] seen = Table.Seen(2, () => blue != null && blue.position.x > 4.5f, () => blue == null);
		Assert.Equal(new[] { true, true }, seen);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
