/*
 * Collects camera-turning input in Update and turns it into a follow-camera placement in
 * LateUpdate. Awake picks the input source: the right stick in the editor, otherwise the
 * accelerometer on the listed mobile platforms. Touch or mouse input applies when rotateByScreen
 * is set. Every source writes current_pos, and writes pos_touch_camera only while rotate is true.
 * LateUpdate reads pos_touch_camera as yaw and height input, eases distance, position and height
 * toward the target, then aims at it, so Update's values are always one step ahead of placement.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class RotateRelativePivot : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float height;

	public float heightDamping;

	public float rotationDamping;

	private Vector3 velocity;

	private float smooth_distance;

	private bool cerca_pared;

	private bool chocando_pared_izquierda;

	private bool chocando_pared_derecha;

	public float z_pos_ini_camera;

	private Quaternion desiredRotation;

	private Vector3 desiredPosition;

	private bool rotateByTrigger;

	private bool limitYrotation;

	private bool rotate;

	private bool rotatingByJoystick;

	private Vector2 pos_joystick;

	private Rect limit_zone_camera;

	public Texture textura_zona_camara;

	private Vector2 pos_touch_camera;

	private Vector2 max_zone_camera;

	private GUIText depurador;

	private GUITexture zona;

	private Vector3 offsetX;

	private Vector3 offsetY;

	private float manual_height;

	private bool controllable_height;

	private float alpha_square;

	private float rotationSpeedManually;

	private bool rotateByScreen;

	private bool rotateByJoystick;

	private bool rotateByAccelerometer;

	public Texture camera_off;

	private float alpha_camera_off;

	private float desired_camera_alpha_color;

	private Vector2 current_pos;

	public RotateRelativePivot()
	{
		distance = 10f;
		height = 5f;
		heightDamping = 2f;
		rotationDamping = 3f;
		velocity = Vector3.zero;
		z_pos_ini_camera = -8;
		// rotate starts true, so input reaches pos_touch_camera from the first frame.
		rotate = true;
	}

	public virtual void Awake()
	{
		// Full input deflection of 1 maps to 20 degrees of yaw in LateUpdate.
		rotationSpeedManually = 20;
		max_zone_camera = new Vector2(50, 20);
		depurador = ((GUIText)(GameObject.Find("Depurador").GetComponent("GUIText")));
		if (AManager.TestingInEditor())
		{
			rotateByJoystick = true;
		}
		else
		{
			// Outside the editor rotateByJoystick stays false, and on other platforms neither
			// input source is enabled here.
			rotateByAccelerometer = ((AManager.IsIPhone() || AManager.IsWp8()) || AManager.IsAndroid());
		}
	}

	public virtual void Update()
	{
		if (rotateByScreen)
		{
			// The touch area is centred and half the screen wide, 220 pixels shorter than the
			// screen.
			limit_zone_camera = new Rect(Screen.width / 2 - (Screen.width - Screen.width / 2) / 2, Screen.height / 2 - (Screen.height - 220) / 2, Screen.width / 2, Screen.height - 220);
			// For a 1920×1080 screen the rect is x 480, y 110, 960 wide and 860 high; each touch
			// is tested against it every frame.
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch position_touch = Input.GetTouch(i);
				Vector2 real_position = position_touch.position;
				// Touch y starts at the bottom; flip it to match the top-down rect.
				real_position.y = Screen.height - real_position.y;
				if (limit_zone_camera.Contains(real_position))
				{
					if (position_touch.phase == TouchPhase.Stationary || position_touch.phase == TouchPhase.Moved)
					{
						// Offset from screen centre scaled by the rect's far edge; the +70 moves
						// the vertical zero point down.
						current_pos = new Vector2((real_position.x - Screen.width / 2) / limit_zone_camera.max.x, (real_position.y - Screen.height / 2 + 70) / limit_zone_camera.max.y);
						// When rotate is false, current_pos still tracks input for the overlay
						// fade but the camera input is left unchanged.
						if (rotate)
						{
							pos_touch_camera.x = current_pos.x;
							pos_touch_camera.y = current_pos.y;
						}
						// alpha_square grows by deltaTime until it reaches at least 0.1 while a
						// touch is held, and shrinks on release.
						if (!(alpha_square >= 0.1f))
						{
							alpha_square += Time.deltaTime * 1;
						}
					}
					else if (position_touch.phase == TouchPhase.Ended)
					{
						pos_touch_camera = Vector2.zero;
						if (!(alpha_square <= 0))
						{
							alpha_square -= Time.deltaTime * 1;
						}
					}
				}
			}
			// With no touches the rotation input resets, so the camera stops turning.
			if (rotate && Input.touchCount < 1)
			{
				pos_touch_camera = Vector2.zero;
				rotatingByJoystick = false;
			}
			if (AManager.TestingInEditor())
			{
				if (limit_zone_camera.Contains(Input.mousePosition))
				{
					if (Input.GetMouseButton(0))
					{
						// The mouse path uses Input.mousePosition without the y flip applied to
						// touches.
						current_pos = new Vector2(GetLocalAxis(Input.mousePosition, limit_zone_camera).x, GetLocalAxis(Input.mousePosition, limit_zone_camera).y);
						if (rotate)
						{
							pos_touch_camera.x = current_pos.x;
							pos_touch_camera.y = current_pos.y;
						}
					}
					else
					{
						current_pos = Vector2.zero;
					}
					if (!(alpha_square >= 0.1f))
					{
						alpha_square += Time.deltaTime * 1;
					}
				}
				else
				{
					if (rotate)
					{
						current_pos = Vector2.zero;
						pos_touch_camera = Vector2.zero;
					}
					if (!(alpha_square <= 0))
					{
						alpha_square -= Time.deltaTime * 1;
					}
				}
			}
		}
		// Read after touch and mouse, so a connected stick overwrites their values for this frame.
		if (rotateByJoystick && Input.GetJoystickNames().Length > 0)
		{
			Vector2 joystick_axis = new Vector2(Input.GetAxis("HorizontalRight"), Input.GetAxis("VerticalRight"));
			current_pos = joystick_axis;
			if (rotate)
			{
				pos_touch_camera = joystick_axis;
			}
		}
		if (rotateByAccelerometer)
		{
			Vector3 accelerometerDir = Vector3.zero;
			// Device y tilt maps to x and device x to z; only z is used below.
			accelerometerDir.x = -Input.acceleration.y;
			accelerometerDir.z = Input.acceleration.x;
			// Tilts under 0.2 squared magnitude stay unnormalised, giving a soft dead zone around
			// flat.
			if (!(accelerometerDir.sqrMagnitude <= 0.2f))
			{
				accelerometerDir.Normalize();
			}
			accelerometerDir *= Time.deltaTime;
			// Tilt becomes a horizontal rotation input limited to ±1; vertical is always 0.
			current_pos = new Vector2(AManager.LimitValue(accelerometerDir.z * 10 * rotationSpeedManually, 1), 0);
			if (rotate)
			{
				pos_touch_camera.x = current_pos.x;
			}
		}
		// The "camera off" overlay fades toward 0.5 alpha only when rotation is disabled or
		// Y-limited while input goes past 0.15.
		desired_camera_alpha_color = (!((!rotate || limitYrotation) && (Mathf.Abs(current_pos.x) > 0.15f || !(Mathf.Abs(current_pos.y) <= 0.15f))) ? 0 : 0.5f);
		// Color.Lerp only serves to ease the alpha toward its target at rate 5 per second.
		alpha_camera_off = Color.Lerp(new Color(0, 0, 0, alpha_camera_off), new Color(0, 0, 0, desired_camera_alpha_color), Time.deltaTime * 5).a;
	}

	/// <summary>
	/// Rotates point about pivot by the Euler angles, by turning the offset and adding the pivot
	/// back.
	/// </summary>
	public virtual Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles)
	{
		Vector3 dir = point - pivot;
		dir = Quaternion.Euler(angles) * dir;
		point = dir + pivot;
		return point;
	}

	public virtual Vector2 GetLocalAxis(Vector2 posGlobal, Rect rect)
	{
		// Maps a screen point to about -1..1 across the rect, measured from the screen centre.
		return new Vector2((posGlobal.x - Screen.width / 2) / (rect.width / 2), (posGlobal.y - Screen.height / 2) / (rect.height / 2));
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		float wantedRotationAngle = target.eulerAngles.y;
		// manual_height is used only when the obstacle flag, controllable_height and non-zero
		// vertical input all hold; otherwise the fixed height offset is used.
		float wantedHeight = target.position.y + ((!AManager.subir_camara_obstaculo || !controllable_height || pos_touch_camera.y == 0) ? height : manual_height);
		float currentRotationAngle = this.transform.eulerAngles.y;
		// Input replaces the current yaw: full deflection 1 gives 20 degrees before damping toward
		// the target's yaw.
		currentRotationAngle = pos_touch_camera.x * rotationSpeedManually;
		float currentHeight = this.transform.position.y;
		// LerpAngle takes the short way across 0/360, so yaw never spins the long way round.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		if (controllable_height)
		{
			// manual_height eases from the current height toward vertical input × 5, e.g. y = 1
			// aims at 5.
			manual_height = Mathf.Lerp(currentHeight, pos_touch_camera.y * 5, heightDamping * Time.deltaTime);
		}
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		// Camera distance eases toward `distance` each frame, starting from 0.
		smooth_distance = Vector3.Slerp(new Vector3(smooth_distance, smooth_distance, smooth_distance), new Vector3(distance, distance, distance), heightDamping * Time.deltaTime).x;
		Vector3 targetPos = target.transform.position;
		if (rotate)
		{
			if (limitYrotation)
			{
				// With Y limited, the rotation quaternion's y component is eased toward zero and
				// the camera sits behind the target along world -Z, ignoring input yaw.
				float rotY = Quaternion.Slerp(this.transform.rotation, Quaternion.Euler(this.transform.rotation.x, 0, this.transform.rotation.z), Time.deltaTime * 5).y;
				Quaternion clonedRotation = this.transform.rotation;
				clonedRotation.y = rotY;
				this.transform.rotation = clonedRotation;
				this.transform.position = Vector3.Slerp(this.transform.position, targetPos - Vector3.forward * smooth_distance, 5 * Time.deltaTime);
			}
			else
			{
				// Otherwise the camera slides toward a point smooth_distance behind the target
				// along the damped yaw.
				this.transform.position = Vector3.Slerp(this.transform.position, targetPos - currentRotation * Vector3.forward * smooth_distance, 5 * Time.deltaTime);
			}
		}
		float hig;
		// Manual height, offset by 0.5, applies only while vertical input is non-zero.
		if (controllable_height && pos_touch_camera.y != 0)
		{
			hig = manual_height + 0.5f;
		}
		else
		{
			hig = currentHeight;
		}
		// Height is written after the horizontal slerp, so it replaces whatever y the slerp
		// produced.
		Vector3 cloned = this.transform.position;
		cloned.y = hig;
		this.transform.position = cloned;
		if (controllable_height && pos_touch_camera.y != 0)
		{
			hig = manual_height + 0.5f;
			cloned = this.transform.position;
			cloned.y = hig;
			this.transform.position = cloned;
		}
		else
		{
			hig = currentHeight;
			cloned = this.transform.position;
			cloned.y = hig;
			this.transform.position = cloned;
		}
		// LookAt runs last, so the final orientation always faces the target whatever rotation was
		// set above.
		this.transform.LookAt(target);
	}
}
