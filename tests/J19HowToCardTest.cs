// J19: the how-to card: a mask transition, the card in front of the camera, and away again.
using UnityEngine;
using Xunit;

/// <summary>
/// Opens and closes the how-to card from its poster; each change is checked mid-transition at 0.6 s
/// and again 0.8 s later.
/// </summary>
public class J19HowToCardTest
{
	[Fact]
	public void J19_HowToCard()
	{
		var console = Play.FirstTurn();
		Transform card = Play.Tr("HowToCard");
		Material mask = Play.Get<Renderer>("CircleMask").material;
		Play.Do("click HowToPoster", "wait 1", "click HowToButton", "wait 0.6");
		// Mid-transition the mask is fully closed (_Fade 0) and the card has not moved; 0.8 s
		// later the card is at z 1.8 and the mask open at 1.2.
		Assert.Equal(0, mask.GetFloat("_Fade"));
		Assert.Equal(-5, card.localPosition.z);
		Play.Do("wait 0.8");
		Assert.Equal(1.8f, card.localPosition.z, 3);
		Assert.Equal(1.2f, mask.GetFloat("_Fade"), 3);
		Assert.Equal(-1, Play.Tr("HowToPosterOverlay").localPosition.z);

		// Going back repeats the dip of _Fade to 0 before the card returns to z -5.
		Play.Do("click HowToBackButton", "wait 0.6");
		Assert.Equal(0, mask.GetFloat("_Fade"));
		Play.Do("wait 0.8");
		Assert.Equal(-5, card.localPosition.z);
		Assert.Equal(1.2f, mask.GetFloat("_Fade"), 3);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
