// J15: the posters: the overlay pops, follows the mouse, wiggles on hover; its button acts and the overlay closes.
using UnityEngine;
using Xunit;

public class J15PostersTest
{
	[Fact]
	public void J15_Posters()
	{
		var console = Play.FirstTurn();
		Transform overlay = Play.Tr("SpeedPosterOverlay"), pivot = Play.Tr("SpeedPosterPivot");
		Material back = Play.Get<Renderer>("PosterBack").sharedMaterial;
		Assert.Equal(-1, overlay.localPosition.z);
		Play.Do("click SpeedPoster", "wait 0.2");
		Assert.True(Vector3.Angle(overlay.up, Play.Tr("SpeedPoster").up) > 0.5f); // the hover wiggle
		Play.Do("wait 1");
		Assert.Equal(0.5f, overlay.localPosition.z, 3);
		Assert.Equal(0.5f, back.color.a, 3);
		Vector3 facing = pivot.forward;
		Play.Do("point DogPoster");
		Assert.True(Vector3.Angle(facing, pivot.forward) > 1);

		// The speed button: the pad slows down, the display shows the next speed, the overlay closes.
		Play.Do("click SpeedButton", "wait 0.5");
		Assert.Contains("Changed Slower speed", console.ToString());
		Assert.Equal(1.125f, Play.Get<LpadMGMT>("LaunchPad").speed, 3);
		Assert.Equal(1, Play.Pose("SpeedDisplay"));
		Assert.Equal(-1, overlay.localPosition.z);
		Assert.Equal(0, back.color.a);

		// The dog poster's button rips the paper.
		Assert.Equal(0, Play.Pose("DogPoster"));
		Play.Do("click DogPoster", "wait 1", "click DogButton", "wait 0.5");
		Assert.Contains("Ripped Dog paper", console.ToString());
		Assert.Equal(1, Play.Pose("DogPoster"));
		Assert.Equal(-1, Play.Tr("DogPosterOverlay").localPosition.z);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
