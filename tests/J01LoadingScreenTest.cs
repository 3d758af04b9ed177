/*
 * Starts the player, checks that a single frame widens the loading bar, and checks that after 0.2
 * seconds the CCMain scene has replaced the bar with GameMNGR.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class J01LoadingScreenTest
{
	[Fact]
	public void J01_LoadingScreen()
	{
		Player.Start(new StringWriter());
		Transform bar = Host.Find("LoadingBar").transform;
		float first = bar.localScale.x;
		Host.Frame(Player.FrameLength);
		Assert.True(bar.localScale.x > first);
		Player.Execute("wait 0.2");
		Assert.Equal("CCMain", Host.SceneName);
		Assert.Null(Host.Find("LoadingBar"));
		Assert.NotNull(Host.Find("GameMNGR"));
	}
}
