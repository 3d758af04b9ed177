// J20: the game music's marks and the speaker, through the main scene: the speaker jams in the music's first window
// (samples 4,600,000 to 4,850,000, about 104 s to 110 s into the music) and stops outside it; a reset plays the capsule.
using UnityEngine;
using Xunit;

public class J20MusicAndSpeakerTest
{
	[Fact]
	public void J20_MusicAndSpeaker()
	{
		var console = Table.Start();
		AudioSource music = Play.Get<AudioSource>("GameMNGR");
		Animation speaker = Play.Get<Animation>("Speaker"), capsule = Play.Get<Animation>("Capsule");
		Assert.True(music.isPlaying);

		// Silent before the window, jamming in it, silent again after it.
		Host.Run((4550000 - music.timeSamples) / 44100f);
		Assert.Equal(new[] { false }, Table.Seen(1, () => speaker.IsPlaying("hpjam")));
		Assert.Equal(new[] { true, true }, Table.Seen(5.5f, () => speaker.IsPlaying("hpjam"), () => capsule.IsPlaying("Capsulemove")));
		Host.Run((4850000 - music.timeSamples) / 44100f + 1.4f);
		Assert.Equal(new[] { false }, Table.Seen(2, () => speaker.IsPlaying("hpjam")));

		// The reset (reset poster, reset button) plays the capsule with its sound.
		Play.Do("click ResetPoster", "wait 1", "click ResetButton", "wait 0.6");
		Assert.True(capsule.IsPlaying("Capsulemove") && capsule["Capsulemove"].normalizedTime < 1);
		Assert.True(Play.Get<AudioSource>("Sono").isPlaying);
		Assert.True(speaker.IsPlaying("hpjam"));
		Assert.DoesNotContain("Error", console.ToString());
	}
}
