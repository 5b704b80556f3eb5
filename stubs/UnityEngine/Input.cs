// Stand-in for Unity's Input: the mouse, keys and touches that a host sets between frames. Down and
// Up hold for the one frame after the state changed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Mouse0, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Stationary }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
		static Touch[] touchList = new Touch[0];
		static string typed = "", typedNow = "";

		public static Vector3 mousePosition;

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key) && !before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !now.Contains(key) && before.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Key(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }

		static KeyCode Key(string name)
		{
			KeyCode key;
			return Enum.TryParse(name.Replace(" ", ""), true, out key) ? key : KeyCode.None;
		}

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		/// <summary>What was typed this frame; set, it is the text typed before the next frame.</summary>
		public static string inputString { get { return typedNow; } set { typed = value ?? ""; } }

		/// <summary>Stand-in only.</summary>
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }

		/// <summary>Stand-in only.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			if (down) held.Add(key);
			else held.Remove(key);
		}

		/// <summary>Stand-in only: the touches held from now on, begun in the next frame; none, no touch.</summary>
		public static void SetTouches(params Vector2[] positions)
		{
			touchList = Array.ConvertAll(positions, p => new Touch { position = p });
		}

		internal static void BeginFrame()
		{
			now = new HashSet<KeyCode>(held);
			typedNow = typed;
			typed = "";
		}

		internal static void EndFrame()
		{
			before = now;
			typedNow = "";
			for (int i = 0; i < touchList.Length; i++) touchList[i].phase = TouchPhase.Stationary;
		}

		internal static void Clear()
		{
			held.Clear();
			now.Clear();
			before.Clear();
			touchList = new Touch[0];
			typed = typedNow = "";
			mousePosition = Vector3.zero;
		}
	}
}
