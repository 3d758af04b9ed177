// J05: choosing the players on the flipchart: a panel cycles human, cpu, none; the game state, the clock light and the turns follow.
using UnityEngine;
using Xunit;

public class J05ChoosePlayersTest
{
	[Fact]
	public void J05_ChoosePlayers()
	{
		var console = Play.Start("wait 1", "click PlayButton", "wait 2", "click Flipchart", "wait 1.6");
		GameMGMT game = Play.Get<GameMGMT>("GameMNGR");
		Assert.Equal(2, game.player2State);
		Assert.Equal(new Vector2(0.75f, 0), Play.Offset("BlueLight"));

		// Blue: cpu -> none (light off) -> human (light on) -> cpu.
		Play.Do("click Player2Panel");
		Assert.Equal(0, game.player2State);
		Assert.Equal(Vector2.zero, Play.Offset("BlueLight"));
		Assert.Equal(Vector2.zero, Play.Offset("Player2Panel"));
		Play.Do("click Player2Panel");
		Assert.Equal(1, game.player2State);
		Assert.Equal(new Vector2(0.75f, 0), Play.Offset("BlueLight"));
		Assert.Equal(new Vector2(0.5f, 0), Play.Offset("Player2Panel"));
		Play.Do("click Player2Panel");
		Assert.Equal(2, game.player2State);
		Assert.Equal(new Vector2(0.75f, 0), Play.Offset("BlueLight"));
		Play.Do("click Player2Panel", "click Player2Panel");

		// Red and green to none: the first turn is blue's, a human stone at the pad.
		Play.Do("click Player1Panel", "click Player1Panel", "click Player4Panel");
		Assert.Equal(new[] { 0, 1, 0, 0 }, new[] { game.player1State, game.player2State, game.player3State, game.player4State });
		Assert.Equal(Vector2.zero, Play.Offset("RedLight"));
		Play.Do("click Flipchart", "wait 1.5");
		Assert.Null(Host.Find("RedStone(Clone)"));
		Assert.Equal(-1.5f, Play.Tr("BlueStone(Clone)").position.z, 3);
		Assert.Contains("launcher asked to loadstone", console.ToString());
		Assert.DoesNotContain("Error", console.ToString());
	}
}
