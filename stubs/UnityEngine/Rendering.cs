// Stand-in for Unity's engine: cameras, renderers, particle systems and UnityEngine.PostProcessing's profile. Not
// Unity: they keep the values the scripts give them; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public abstract class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;

		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";

		public Color color = Color.white;
	}

	public struct MinMaxCurve
	{
		public float constant;

		public static implicit operator MinMaxCurve(float f) { return new MinMaxCurve { constant = f }; }
	}

	public class ParticleSystem : Component
	{
		internal MinMaxCurve rate;

		public struct EmissionModule
		{
			internal ParticleSystem system;

			public MinMaxCurve rateOverTime
			{
				get { return system.rate; }
				set { system.rate = value; }
			}
		}

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
	}

	public enum CursorMode
	{
		Auto,
		ForceSoftware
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
