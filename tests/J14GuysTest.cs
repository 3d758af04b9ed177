// J14: the guys, through the main scene: their idle routines (timed shorter through GuysMGMT's fields), then debugAnim clicks.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class J14GuysTest
{
	[Fact]
	public void J14_Guys()
	{
		var console = new System.IO.StringWriter();
		Player.Start(console);
		Play.Do("wait 16");
		GuysMGMT guys = Play.Get<GuysMGMT>("Guys");
		guys.drinkfreq = guys.grattefreq = 1;
		guys.eatfreq = guys.avionfreq = 2;
		guys.drinkvar = guys.grattevar = guys.eatvar = guys.avionvar = 0.5f;
		Animation guy1 = Play.Get<Animation>("Guy1"), guy2 = Play.Get<Animation>("Guy2"), guy3 = Play.Get<Animation>("Guy3");
		GameObject planeBoom = Host.Find("PlaneExplosion");

		// From the game's start: guy 3 drinks, guy 2 scratches, guy 1 eats or honks, guy 2 flies the plane and the croc chomps it.
		Play.Do("click PlayButton");
		bool[] seen = Table.Seen(7, () => guy3.IsPlaying("drink"), () => guy2.IsPlaying("Gratte"), () => guy1.IsPlaying("eat") || guy1.IsPlaying("klaxonne"),
			() => guy2.IsPlaying("Avion"), () => planeBoom.activeSelf);
		Assert.Equal(new[] { true, true, true, true, true }, seen);

		// At the table, with debugAnim: each click plays the guy's next pose.
		Play.Do("click Flipchart", "wait 2", "click Flipchart", "wait 2");
		Play.Get<Guy1Player>("Guy1").debugAnim = Play.Get<Guy2Player>("Guy2").debugAnim = Play.Get<Guy3Player>("Guy3").debugAnim = true;
		int from = console.ToString().Length;
		Play.Do("click Guy1", "click Guy2", "click Guy3");
		Assert.True(guy1.IsPlaying("eat") && guy2.IsPlaying("Gratte") && guy3.IsPlaying("showsign"));
		Play.Do("wait 0.6", "click Guy1");
		Assert.True(guy1.IsPlaying("ShowSign"));
		Assert.Equal(new[] { "0", "2", "0", "1" }, Regex.Matches(console.ToString().Substring(from), @"played anim (\d)").Select(m => m.Groups[1].Value));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
