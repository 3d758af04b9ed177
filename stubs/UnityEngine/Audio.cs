// Stand-in for the Unity engine: AudioClip and AudioSource, kept as data (no sound is made).
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		AudioClip() { }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return (float)samples / frequency; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	// Plays by the game clock: a clip started at Time.time t is at Time.time - t seconds.
	public class AudioSource : Behaviour
	{
		bool started;
		float start, shotsEnd;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;

		public void Play() { PlayDelayed(0); }
		public void PlayDelayed(float delay)
		{
			started = clip != null;
			start = Time.time + delay;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) shotsEnd = Math.Max(shotsEnd, Time.time + clip.length);
		}
		public void Stop() { started = false; shotsEnd = 0; }

		bool ClipPlaying { get { return started && clip != null && Time.time - start < clip.length; } }
		// One-shots count too, until the longest of them has played its length.
		public bool isPlaying { get { return ClipPlaying || Time.time < shotsEnd; } }
		public int timeSamples { get { return ClipPlaying ? (int)(Math.Max(0, Time.time - start) * clip.frequency) : 0; } }
	}
}
