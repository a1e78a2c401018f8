// Stand-in for the Standard Assets on-screen Joystick: position follows a held touch that began inside its screen area.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	Rect? areaSet;

	// Screen area in pixels, y up from the bottom (as touches are); host-set, the lower left by default.
	public Rect area
	{
		get { return areaSet ?? new Rect(0, 0, Screen.width * 0.25f, Screen.height * 0.4f); }
		set { areaSet = value; }
	}

	// The touch's offset from the area's centre over half the area's size, clamped to -1..1; zero with no such touch.
	public Vector2 position
	{
		get
		{
			Rect a = area;
			if (!enabled || !gameObject.activeInHierarchy || !Input.HeldTouchBeganIn(a, out Vector2 p)) return Vector2.zero;
			return new Vector2(Clamp((p.x - a.center.x) / (a.width / 2)), Clamp((p.y - a.center.y) / (a.height / 2)));
		}
	}

	static float Clamp(float v) { return v < -1 ? -1 : v > 1 ? 1 : v; }
}
