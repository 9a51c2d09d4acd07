// Stand-in for Unity's engine: AudioSource, AudioClip, AudioSettings and UnityEngine.Audio's AudioMixer. Not Unity:
// nothing is heard; a source keeps its clip, volume, pitch and loop, and its time runs with the frames.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float cliplength;

		public float length { get { return cliplength; } }
	}

	public class AudioSource : Behaviour
	{
		static List<AudioSource> playing = new List<AudioSource>();

		public AudioClip clip;

		public float volume = 1f;

		public float pitch = 1f;

		public bool loop;

		public float panStereo;

		public float time;

		float delay;

		public bool isPlaying { get { return playing.Contains(this); } }

		public void Play()
		{
			time = 0f;
			delay = 0f;
			if (!playing.Contains(this)) playing.Add(this);
		}

		public void PlayDelayed(float d)
		{
			Play();
			delay = d;
		}

		public void Stop() { playing.Remove(this); }

		internal static void advance(float dt)
		{
			playing.RemoveAll(s => !s);
			foreach (AudioSource s in playing.ToArray())
			{
				if (!s.enabled || !s.gameObject.activeInHierarchy) continue;
				if (s.delay > 0f)
				{
					s.delay -= dt;
					continue;
				}
				s.time += dt * s.pitch;
				float len = s.clip ? s.clip.length : 0f;
				if (s.time < len) continue;
				if (s.loop) s.time = len > 0f ? s.time % len : 0f;
				else playing.Remove(s);
			}
		}
	}

	public struct AudioConfiguration
	{
		public int dspBufferSize;
	}

	public static class AudioSettings
	{
		static AudioConfiguration config = new AudioConfiguration { dspBufferSize = 1024 };

		public static AudioConfiguration GetConfiguration() { return config; }

		public static bool Reset(AudioConfiguration c)
		{
			config = c;
			return true;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			floats[name] = value;
			return true;
		}

		/// <summary>
		/// Here a name gives false until SetFloat has stored it. Unity returns true for any exposed
		/// parameter, with its current value.
		/// </summary>
		public bool GetFloat(string name, out float value) { return floats.TryGetValue(name, out value); }
	}
}
