// Stand-in for Unity's Input (keys, axes, mouse, touches, gamepad, accelerometer): a device stand-in that the host sets before each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The numeric values differ from Unity's, where letters and digits take their ASCII codes, so
	/// casting between KeyCode and int won't match Unity.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Menu,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3,
		Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 start, pos, lastFramePos;
			public bool fresh, ended;
		}

		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Finger> fingers = new List<Finger>();
		static bool mouseDown, mouseHeld, mouseUp, gamepad;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		internal static void Reset()
		{
			keysDown.Clear(); axes.Clear(); fingers.Clear();
			mouseDown = mouseHeld = mouseUp = gamepad = false;
			mousePosition = acceleration = Vector3.zero;
		}

		// Host side: set before a frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void Click(float x, float yFromTop)
		{
			mousePosition = new Vector3(x, Screen.height - yFromTop, 0);
			mouseDown = mouseHeld = true;
		}
		public static void SetTouch(int id, float x, float yFromTop)
		{
			Vector2 p = new Vector2(x, Screen.height - yFromTop);
			Finger f = fingers.FirstOrDefault(k => k.id == id && !k.ended);
			if (f == null) fingers.Add(new Finger { id = id, start = p, pos = p, lastFramePos = p, fresh = true });
			else f.pos = p;
		}
		public static void ReleaseTouch(int id)
		{
			Finger f = fingers.FirstOrDefault(k => k.id == id && !k.ended);
			if (f != null) f.ended = true;
		}
		public static void SetGamepad(bool connected) { gamepad = connected; }
		public static void SetAcceleration(Vector3 value) { acceleration = value; }

		// Called by the frame loop at its very end: one-frame flags clear, a click's button comes up next frame.
		internal static void EndFrame()
		{
			keysDown.Clear();
			mouseUp = false;
			if (mouseDown) { mouseDown = mouseHeld = false; mouseUp = true; }
			fingers.RemoveAll(f => f.ended);
			foreach (Finger f in fingers) { f.fresh = false; f.lastFramePos = f.pos; }
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An axis that was never set reads 0 in this stub, unlike Unity, which throws for an axis
		/// not defined in its Input Manager.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		/// <summary>
		/// Only button 0 is tracked here, so any other button reads false, while Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static string[] GetJoystickNames() { return gamepad ? new[] { "Gamepad" } : new string[0]; }

		public static int touchCount { get { return fingers.Count; } }
		public static Touch GetTouch(int index)
		{
			Finger f = fingers[index];
			TouchPhase phase = f.ended ? TouchPhase.Ended : f.fresh ? TouchPhase.Began : f.pos != f.lastFramePos ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { fingerId = f.id, position = f.pos, phase = phase };
		}

		// For the Joystick stand-in: the first held touch that began inside the area.
		internal static bool HeldTouchBeganIn(Rect area, out Vector2 position)
		{
			Finger f = fingers.FirstOrDefault(k => !k.ended && area.Contains(k.start));
			position = f == null ? Vector2.zero : f.pos;
			return f != null;
		}
	}
}
