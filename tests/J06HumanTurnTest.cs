// J06: red's human turn, through the main scene: the stone waits, pointing the pad picks a lane, the launch button launches.
using UnityEngine;
using Xunit;

public class J06HumanTurnTest
{
	[Fact]
	public void J06_HumanTurn()
	{
		var console = Table.Start();
		Transform stone = Table.Stone("Red");
		Rig.Near(new Vector3(1.575f, 0.002f, -1.5f), stone.position);
		Assert.Equal(Color.red, stone.GetComponent<Renderer>().sharedMaterial.color);
		Material pad = Table.Pad.GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(Table.Colour(2), pad.GetColor("_ColorI"));

		// The launch button blinks in red.
		Material button = Play.Get<Renderer>("LaunchButton").sharedMaterial;
		float alpha = button.color.a;
		Play.Do("wait 0.2");
		Assert.NotEqual(alpha, button.color.a);
		Assert.Equal(Table.Colour(2), new Color(button.color.r, button.color.g, button.color.b));

		// Lanes 2..8 (1-based) follow the mouse; lanes 1 and 9 leave the stone where it is.
		Play.Do("point LaunchPad -1.075 0 0");
		Assert.Equal(0.525f, stone.position.x, 3);
		Play.Do("point LaunchPad -1.475 0 0");
		Assert.Equal(0.525f, stone.position.x, 3);
		Play.Do("point LaunchPad 1.125 0 0");
		Assert.Equal(2.625f, stone.position.x, 3);
		Play.Do("point LaunchPad 1.6 0 0");
		Assert.Equal(2.625f, stone.position.x, 3);
		Rig.Near(new Vector3(2.625f, 0.002f, -1.5f), stone.position);

		// Click when the gauge is low: the stone leaves with the gauge's power (gauge * 8 + 1).
		Play.Do("point LaunchPad");
		Assert.Equal(1.575f, stone.position.x, 3);
		Play.Do("point LaunchButton");
		while (pad.GetFloat("_Gauge") - 0.2f is var g && (g < 0.2f || g > 0.3f)) Host.Frame(Player.FrameLength);
		float power = (pad.GetFloat("_Gauge") - 0.2f) * 8 + 1;
		Host.PressMouse(); // the second half of "click LaunchButton": the button goes down over it
		Play.Do("wait 0.1");
		Assert.Equal(0, button.color.a);
		Assert.True(stone.position.z > -1.5f);
		Play.Do("wait 1.5");
		Assert.InRange(stone.position.z + 1.5f, power - 0.25f, power + 0.25f);
		Assert.Equal(1.575f, stone.position.x, 3);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
