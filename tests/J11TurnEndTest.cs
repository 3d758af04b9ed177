// J11: the turn's end and the next turn, through the main scene (red human, blue cpu, yellow none, green cpu).
using UnityEngine;
using Xunit;

public class J11TurnEndTest
{
	static Vector2 Page(string name) { return Play.Get<Renderer>(name).sharedMaterial.mainTextureOffset; }

	[Fact]
	public void J11_TurnEndAndNextTurn()
	{
		var console = Table.Start();
		Assert.True(Play.CamAt("PlayCamPos"));
		Transform first = Table.Stone("Red");

		// The flipchart during red's turn: there, and back; the stone is taken back and red's turn loads a new one.
		Play.Do("click Flipchart", "wait 2");
		Assert.True(Play.CamAt("FlipchartCamPos"));
		Play.Do("click Flipchart", "wait 2");
		Assert.True(Play.CamAt("PlayCamPos"));
		Assert.Contains("Lpad received reboot request", console.ToString());
		Assert.True(first == null);
		Assert.True(Table.Turn(console, 2));
		Rig.Near(new Vector3(Table.X(4), 0.002f, -1.5f), Table.Stone("Red").position);

		// Red's stone stops in the grid: the six systems are done, blue's cpu turn starts and the flipchart turns to blue cpu's page (cell 5 of 3 x 3).
		Table.Launch(4, 3);
		Assert.True(Table.Turn(console, 3, 4));
		Assert.Contains("launcher asked to loadstoneCPU", console.ToString());
		Assert.True(Play.Get<Animation>("FlipchartPage").IsPlaying("pageturn"));
		Assert.Equal(new Vector2(2 / 3f, 1 / 3f), Page("FlipchartPage"));
		Play.Do("wait 1");
		Assert.Equal(new Vector2(2 / 3f, 1 / 3f), Page("FlipchartPageHold"));
		Assert.NotNull(Table.Stone("Blue"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
