// Stand-in for Unity's engine: Input and KeyCode. Not Unity: the host sets keys, mouse buttons and position for
// the next frame; a press lasts one frame and is released on the next, a held key until it is released.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Backslash = 92,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>();

		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		static HashSet<KeyCode> up = new HashSet<KeyCode>();

		static List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();

		public static Vector3 mousePosition;

		static Vector3 lastMousePosition;

		static Vector3 mouseDelta;

		/// <summary>Host: press a key (or KeyCode.Mouse0..2) on the next frame and release it on the one after.</summary>
		public static void press(KeyCode k)
		{
			queued.Add(new KeyValuePair<KeyCode, bool>(k, true));
			queued.Add(new KeyValuePair<KeyCode, bool>(k, false));
		}

		/// <summary>Host: hold a key down from the next frame, or release it.</summary>
		public static void hold(KeyCode k, bool isdown) { queued.Add(new KeyValuePair<KeyCode, bool>(k, isdown)); }

		internal static void reset()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			queued.Clear();
			mousePosition = lastMousePosition = mouseDelta = Vector3.zero;
		}

		internal static void beginFrame()
		{
			down.Clear();
			up.Clear();
			mouseDelta = mousePosition - lastMousePosition;
			lastMousePosition = mousePosition;
			HashSet<KeyCode> changed = new HashSet<KeyCode>();
			while (queued.Count > 0 && !changed.Contains(queued[0].Key))
			{
				KeyValuePair<KeyCode, bool> q = queued[0];
				queued.RemoveAt(0);
				changed.Add(q.Key);
				if (q.Value && held.Add(q.Key)) down.Add(q.Key);
				else if (!q.Value && held.Remove(q.Key)) up.Add(q.Key);
			}
		}

		public static bool GetKey(KeyCode k) { return held.Contains(k); }

		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }

		public static bool GetMouseButton(int button) { return held.Contains(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

		public static bool anyKey { get { return held.Count > 0; } }

		/// <summary>"Mouse X" and "Mouse Y": the pointer's movement since the last frame, in pixels times 0.1 (the axes' default sensitivity).</summary>
		public static float GetAxis(string axis) { return axis == "Mouse X" ? mouseDelta.x * 0.1f : axis == "Mouse Y" ? mouseDelta.y * 0.1f : 0f; }
	}
}
