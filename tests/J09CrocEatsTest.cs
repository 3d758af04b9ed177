// J09: the croc eats the stones that land past the grid, through the main scene (red, blue and green human).
using UnityEngine;
using Xunit;

public class J09CrocEatsTest
{
	static readonly Vector3 rest = new Vector3(-0.7f, 0, 4.9f);

	/// <summary>Guy 3 raises his sign (its clip plays forward; lowering plays it backward).</summary>
	static bool Signs(Animation guy3) { return guy3.IsPlaying("showsign") && guy3["showsign"].speed > 0; }

	[Fact]
	public void J09_CrocEats()
	{
		var console = Table.Start(1, 1, 0, 1);
		Transform body = Host.Find("CrocoBody").transform;
		Animator croc = body.GetComponent<Animator>();
		Animation guy3 = Play.Get<Animation>("Guy3");

		// Red lands at z 3.5 in lane 2: the croc walks there (never slides), chomps it in a red explosion, guy 3 signs, it goes back to rest.
		Transform red = Table.Stone("Red");
		Table.Launch(2, 5);
		GameObject redBoom = Host.Find("RedExplosion");
		bool[] seen = Table.Seen(7, () => croc.GetInteger("myanim") == 1 && Vector3.Distance(body.position, rest) > 1,
			() => croc.GetInteger("myanim") == 2, () => croc.GetInteger("chompstate") == 2,
			() => redBoom.activeSelf && Mathf.Abs(redBoom.transform.position.x - Table.X(2)) < 0.01f, () => Signs(guy3));
		Assert.Equal(new[] { true, false, true, true, true }, seen);
		Assert.True(red == null);
		Rig.Near(rest, body.position);

		// Blue lands at z 3.5 in lane 6: the croc slides there and chomps it in a blue explosion.
		Assert.True(Table.Turn(console, 2));
		Transform blue = Table.Stone("Blue");
		Table.Launch(6, 5);
		GameObject blueBoom = Host.Find("BlueExplosion");
		seen = Table.Seen(7, () => croc.GetInteger("myanim") == 2, () => croc.GetInteger("chompstate") == 2, () => blueBoom.activeSelf, () => Signs(guy3));
		Assert.Equal(new[] { true, true, true, true }, seen);
		Assert.True(blue == null);
		Rig.Near(rest, body.position);

		// Green lands at z 2.62, just short of the zone: the croc comes and goes back without eating; guy 3 signs.
		Assert.True(Table.Turn(console, 3));
		Transform green = Table.Stone("Green");
		Table.Launch(6, 4.125f);
		seen = Table.Seen(7, () => Vector3.Distance(body.position, rest) > 1, () => croc.GetInteger("chompstate") == 2,
			() => Host.Find("GreenExplosion").activeSelf, () => Signs(guy3));
		Assert.Equal(new[] { true, false, false, true }, seen);
		Assert.Equal(2.62f, green.position.z, 3);
		Rig.Near(rest, body.position);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
