// Stand-in for Unity's engine: cameras, renderers, particle systems and UnityEngine.PostProcessing's profile. Not
// Unity: they keep the values the scripts give them; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public Color backgroundColor;

		/// <summary>
		/// With no camera tagged MainCamera, this stub builds a placeholder one and returns it,
		/// unlike Unity, where Camera.main is then null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera found = Engine.findAll<Camera>().Find(c => c.tag == "MainCamera");
				if (found) return found;
				GameObject camera = new GameObject("Main Camera") { placeholder = true, tag = "MainCamera" };
				return camera.AddComponent<Camera>();
			}
		}

		/// <summary>
		/// Maps pixels to world units at a fixed 100 per unit around the screen centre, offset from
		/// the camera position and ignoring its rotation and projection, unlike Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + new Vector3((p.x - Screen.width / 2f) / 100f, (p.y - Screen.height / 2f) / 100f, p.z); }
	}

	public abstract class Renderer : Component
	{
		public bool enabled = true;

		Material[] mats;

		public Material material
		{
			get { return materials[0]; }
			set { materials = new[] { value }; }
		}

		public Material[] materials
		{
			// With nothing assigned, this gives 64 fresh materials, unlike Unity, where the list
			// follows what the renderer holds.
			get { return mats ?? (mats = Array.ConvertAll(new Material[64], m => new Material())); }
			set { mats = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = new Color(1f, 1f, 1f);

		public Sprite sprite;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public int positionCount;

		public Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

		public void SetPosition(int index, Vector3 p) { positions[index] = p; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;

		public Dictionary<int, string> playing = new Dictionary<int, string>();

		public Dictionary<int, float> layerWeights = new Dictionary<int, float>();

		public void Play(string state) { Play(state, 0); }

		public void Play(string state, int layer) { playing[layer] = state; }

		public void StopPlayback() { playing.Clear(); }

		public void SetLayerWeight(int layer, float weight) { layerWeights[layer] = weight; }
	}

	public class TextMesh : Component
	{
		public string text = "";

		public Color color = new Color(1f, 1f, 1f);
	}

	public struct MinMaxCurve
	{
		public float constant;

		public static implicit operator MinMaxCurve(float f) { return new MinMaxCurve { constant = f }; }

		public static implicit operator MinMaxCurve(int i) { return new MinMaxCurve { constant = i }; }
	}

	public class ParticleSystem : Component
	{
		internal MinMaxCurve rate;

		internal Burst[] bursts = new Burst[0];

		public bool isPlaying;

		public struct Burst
		{
			public float time;

			public short count;

			public Burst(float time, short count)
			{
				this.time = time;
				this.count = count;
			}
		}

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public MinMaxCurve rateOverTime
			{
				get { return system.rate; }
				set { system.rate = value; }
			}

			public void SetBursts(Burst[] bursts) { system.bursts = bursts; }
		}

		public struct MainModule
		{
			public int maxParticles;
		}

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public MainModule main { get { return new MainModule { maxParticles = 1000 }; } }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void Clear()
		{
		}
	}

	public enum Space
	{
		World,
		Self
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public enum CursorMode
	{
		Auto,
		ForceSoftware
	}
}

namespace UnityEngine.Rendering
{
	internal static class Namespace
	{
	}
}

namespace UnityEngine.PostProcessing
{
	public class BloomModel
	{
		public struct BloomSettings
		{
			public float intensity;
		}

		public struct Settings
		{
			public BloomSettings bloom;
		}

		public Settings settings;
	}

	public class PostProcessingProfile : Object
	{
		public BloomModel bloom = new BloomModel();
	}
}
