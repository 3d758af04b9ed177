// J13: the score counters: a click scrolls the units by one, every tenth the tens; back at the menu they reset.
using UnityEngine;
using Xunit;

public class J13ScoreCountersTest
{
	[Fact]
	public void J13_ScoreCounters()
	{
		var console = Play.FirstTurn();
		Play.Do("click RedCounter");
		Assert.True(Play.Get<Animation>("RedCounter").IsPlaying("button-updown"));
		Play.Do("wait 0.4");
		Assert.Equal(0.2f, Play.Offset("RedUnits").y, 3);
		Assert.Equal(0.1f, Play.Offset("RedTens").y, 3);
		for (int i = 0; i < 9; i++) Play.Do("click RedCounter", "wait 0.35");
		Assert.Equal(1.1f, Play.Offset("RedUnits").y, 3);
		Assert.Equal(0.2f, Play.Offset("RedTens").y, 3);
		Assert.Equal(0.1f, Play.Offset("BlueUnits").y, 3);

		Play.Do("click MenuPoster", "wait 1", "click BackToMenuButton", "wait 1.5");
		Assert.Contains("resetted game to menu", console.ToString());
		Assert.Equal(0.1f, Play.Offset("RedUnits").y, 3);
		Assert.Equal(0.1f, Play.Offset("RedTens").y, 3);
		Assert.DoesNotContain("Error", console.ToString());
	}
}
