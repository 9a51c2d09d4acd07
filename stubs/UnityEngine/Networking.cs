// Stand-in for Unity's engine: UnityEngine.Networking's requests for local files. Not Unity: a request reads the file
// when it is sent; an .ogg clip gets its real length (read with NVorbis), a texture is a blank one.
using System;
using System.IO;

namespace UnityEngine
{
	public enum AudioType
	{
		OGGVORBIS
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		internal string path;

		internal Func<string, Object> read;

		internal Object content;

		public string error;

		internal UnityWebRequest(string uri, Func<string, Object> read)
		{
			path = uri.StartsWith("file://") ? new Uri(uri).LocalPath : uri;
			this.read = read;
		}

		public AsyncOperation SendWebRequest()
		{
			if (!File.Exists(path)) error = "Cannot connect to destination host";
			else
			{
				try
				{
					content = read(path);
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			}
			return new AsyncOperation();
		}

		public void Dispose()
		{
		}
	}

	public static class UnityWebRequestMultimedia
	{
		public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
		{
			return new UnityWebRequest(uri, path =>
			{
				using (NVorbis.VorbisReader reader = new NVorbis.VorbisReader(path))
				{
					return new AudioClip { name = Path.GetFileNameWithoutExtension(path), cliplength = (float)reader.TotalTime.TotalSeconds };
				}
			});
		}
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri, bool nonReadable)
		{
			return new UnityWebRequest(uri, path => new Texture2D { name = Path.GetFileNameWithoutExtension(path) });
		}
	}

	public static class DownloadHandlerAudioClip
	{
		public static AudioClip GetContent(UnityWebRequest www) { return (AudioClip)www.content; }
	}

	public static class DownloadHandlerTexture
	{
		public static Texture2D GetContent(UnityWebRequest www) { return (Texture2D)www.content; }
	}
}
