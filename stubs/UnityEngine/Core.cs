// Stand-in for Unity's engine: Time, Debug, Application, Screen, QualitySettings, Cursor, Input and the plain assets.
// Not Unity: display settings are stored, nothing is drawn; the host sets the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal const float fixedStep = 1f / 60f;

		public static float time;

		public static float deltaTime = fixedStep;

		public static float timeScale = 1f;

		public static int frameCount;

		internal static void advance()
		{
			frameCount++;
			// In this stub each frame lasts exactly 1/60 s times timeScale. Unity measures
			// deltaTime from the real time the frame took.
			deltaTime = fixedStep * timeScale;
			time += deltaTime;
		}

		internal static void reset()
		{
			time = 0f;
			frameCount = 0;
			timeScale = 1f;
			deltaTime = fixedStep;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.log(message == null ? "Null" : message.ToString()); }

		public static void LogWarning(object message) { Engine.log("Warning: " + message); }

		public static void LogError(object message) { Engine.log("Error: " + message); }

		public static void LogException(Exception e) { Engine.logException(e); }
	}

	public static class Application
	{
		static string folder(string variable, string fallback)
		{
			string path = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(path)) path = fallback;
			Directory.CreateDirectory(path);
			return path;
		}

		public static string persistentDataPath { get { return folder("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Directory.GetCurrentDirectory(), "persistent")); } }

		public static string streamingAssetsPath { get { return folder("UNITY_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets")); } }

		public static bool runInBackground;

		public static int targetFrameRate = -1;

		public static string version = "1.0";

		public static void Quit() { Engine.quitRequested = true; }
	}

	public enum FullScreenMode
	{
		ExclusiveFullScreen,
		FullScreenWindow,
		MaximizedWindow,
		Windowed
	}

	public struct Resolution
	{
		public int width;

		public int height;

		public override string ToString() { return width + " x " + height; }
	}

	public static class Screen
	{
		public static int width = 1920;

		public static int height = 1080;

		public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;

		public static Resolution[] resolutions
		{
			// A fixed list of three sizes here, where Unity lists the modes the monitor supports.
			get { return new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } }; }
		}

		public static void SetResolution(int w, int h, FullScreenMode mode)
		{
			width = w;
			height = h;
			fullScreenMode = mode;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;

		public static int antiAliasing;
	}

	public static class Cursor
	{
		public static bool visible = true;

		public static Texture2D texture;

		public static CursorLockMode lockState;

		/// <summary>
		/// Only the texture is kept here. The hotspot and mode are ignored and nothing on screen
		/// changes, unlike Unity's SetCursor.
		/// </summary>
		public static void SetCursor(Texture2D t, Vector2 hotspot, CursorMode mode) { texture = t; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone = true;
	}

	public class Material : Object
	{
		public Color color = new Color(1f, 1f, 1f);

		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetFloat(string property, float value) { floats[property] = value; }

		public void SetTexture(string property, Texture t) { textures[property] = t; }

		public Texture GetTexture(string property) { return textures.TryGetValue(property, out Texture t) ? t : null; }

	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}
}
