// Stand-in for Unity's engine: UnityEngine.Video. Not Unity: a player keeps its settings and is prepared when asked;
// nothing is shown.
namespace UnityEngine.Video
{
	public enum VideoSource
	{
		VideoClip,
		Url
	}

	public enum VideoAudioOutputMode
	{
		None,
		AudioSource
	}

	public class VideoPlayer : Behaviour
	{
		public string url = "";

		public bool playOnAwake = true;

		public VideoSource source;

		public VideoAudioOutputMode audioOutputMode;

		public bool isPrepared;

		public bool isPlaying;

		public void Prepare() { isPrepared = true; }

		public void Play() { isPlaying = true; }
	}
}
