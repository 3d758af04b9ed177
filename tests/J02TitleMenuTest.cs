// J02: the title menu from the start: camera and light at the menu, music, title animation, background colours.
using UnityEngine;
using Xunit;

public class J02TitleMenuTest
{
	[Fact]
	public void J02_TitleMenu()
	{
		var console = Play.Start("wait 0.3");
		Animation anim = Play.Get<Animation>("Menu");
		Assert.True(Play.CamAt("MenuCamPos"));
		Assert.True(Vector3.Distance(Play.Tr("MainLight").forward, Play.Tr("LightMenuDir").forward) < 0.001f);
		Play.Do("show Menu");
		Assert.Matches("Menu: .*, animation titreintro, sound playing", console.ToString());
		Assert.Contains("new titre routineloop: 93sec.", console.ToString());
		Material bg = Play.Get<Renderer>("MenuBackground").sharedMaterial;
		Assert.Equal(Color.red, bg.GetColor("_MainCol1"));

		// After the intro the loop plays; the first colour change brings the next pair of colours.
		Play.Do("wait 14.2");
		Assert.True(anim.IsPlaying("boucle") || anim.IsPlaying("freeze"));
		Assert.Contains("BGchanged when boucle =1", console.ToString());
		Assert.Equal(new[] { Color.blue, Color.green }, new[] { bg.GetColor("_MainCol1"), bg.GetColor("_MainCol2") });
		Assert.Equal(0, bg.GetFloat("_OffsetDiag"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
