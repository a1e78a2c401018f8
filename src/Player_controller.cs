/*
 * Moves the player each frame from the on-screen joystick or the input axes, relative to the main
 * camera's right and forward vectors. It also drives the Animator's Correr and Velocidad
 * parameters and a looping footstep AudioSource. Update writes the grounded result into
 * AManager.isGrounded. Jump reads that flag, so a jump only works after Update has run at least
 * once. Start must run before Update, because it creates the footstep source and finds the
 * joystick.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Player_controller : MonoBehaviour
{
	private GUIText depurador;

	public string jump_name;

	private Animator animator;

	public AudioClip steps_clip;

	private AudioSource steps_source;

	private Joystick joystick;

	public virtual void Start()
	{
		depurador = ((GUIText)(GameObject.Find("Depurador").GetComponent("GUIText")));
		joystick = (Joystick)GameObject.Find("Single Joystick").GetComponent(typeof(Joystick));
		animator = (Animator)GetComponent(typeof(Animator));
		// The footstep source is created here rather than assigned. It loops, and it is started
		// and stopped only by the state checks in Update.
		steps_source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		steps_source.clip = steps_clip;
		steps_source.loop = true;
		steps_source.playOnAwake = false;
		steps_source.volume = 1f;
	}

	public virtual void Update()
	{
		AManager.isGrounded = IsGrounded(transform);
		float x = default(float);
		float y = default(float);
		if (AManager.nivel_completado || AManager.game_over)
		{
			x = 0;
			y = 0;
			animator.SetBool("Correr", false);
			if (steps_source.isPlaying)
			{
				steps_source.Stop();
			}
		}
		// This runs before the timeScale check, so footsteps also stop while paused whenever the
		// animator has left the running state.
		if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Correr") && steps_source.isPlaying)
		{
			steps_source.Stop();
		}
		// Only a time scale of exactly 1 moves the player. Pausing or slowing time skips all
		// movement and animator updates below.
		if (Time.timeScale == 1)
		{
			bool joystick_detected = Input.GetJoystickNames().Length > 0;
			// The on-screen joystick is read only on device with no physical joystick; editor or a
			// connected pad uses the input axes. After the level ends the input stays zeroed.
			if (!(AManager.nivel_completado || AManager.game_over))
			{
				x = (!(AManager.TestingInEditor() || joystick_detected)) ? joystick.position.x : Input.GetAxis("Horizontal");
				y = (!(AManager.TestingInEditor() || joystick_detected)) ? joystick.position.y : Input.GetAxis("Vertical");
			}
			Vector3 velocity = default(Vector3);
			// Example: with x = 1, y = 0 and deltaTime 0.016, the step is camera right × 0.16.
			velocity += Camera.main.GetComponent<Camera>().transform.right * x * Time.deltaTime * 10;
			velocity += Camera.main.GetComponent<Camera>().transform.forward * y * Time.deltaTime * 10;
			velocity = AManager.GetLimitedVectorXZ(velocity, 1);
			// While airborne, a small fixed downward step of 0.1 per frame is added to the
			// horizontal step.
			velocity.y = ((!AManager.isGrounded) ? (-0.1f) : 0);
			if (!(AManager.en_nave || AManager.cinematica))
			{
				if (x != 0 || y != 0)
				{
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Correr"))
					{
						if (!steps_source.isPlaying)
						{
							if (AManager.isGrounded)
							{
								steps_source.Play();
							}
						}
						else if (!AManager.isGrounded)
						{
							steps_source.Stop();
						}
					}
					else if (steps_source.isPlaying)
					{
						steps_source.Stop();
					}
					// Blend speed is the mean of the absolute inputs plus 0.3, capped at 1. For
					// example, 0.5 and 0.5 give 0.8, while 1 and 1 give 1.3, clamped to 1.
					float v = (Mathf.Abs(x) + Mathf.Abs(y)) / 2 + 0.3f;
					if (!(v <= 1))
					{
						v = 1;
					}
					animator.SetFloat("Velocidad", v);
					// In the ball state the body is pushed by rigidbody force instead of by moving
					// the transform, and it does not turn to face the motion.
					if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola"))
					{
						if (GetComponent<Rigidbody>())
						{
							GetComponent<Rigidbody>().AddForce(velocity * 800);
						}
					}
					else
					{
						animator.SetBool("Correr", true);
						if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Salto_adelante"))
						{
							// During the forward jump state, the downward step is halved to 0.05.
							velocity.y = -0.05f;
						}
						transform.position = transform.position + velocity;
						// Faces the horizontal movement direction and ignores the vertical
						// component.
						transform.LookAt(transform.position + new Vector3(velocity.x, 0, velocity.z));
					}
				}
				else
				{
					animator.SetBool("Correr", false);
					animator.SetFloat("Velocidad", 0);
					if (steps_source.isPlaying)
					{
						steps_source.Stop();
					}
				}
			}
		}
	}

	public virtual bool IsGrounded(Transform target)
	{
		Vector3[] raysGroundedDirections = new Vector3[5];
		raysGroundedDirections[0] = transform.position + transform.forward / 3.5f;
		raysGroundedDirections[1] = transform.position - transform.forward / 3.5f;
		raysGroundedDirections[2] = transform.position - transform.right / 2;
		raysGroundedDirections[3] = transform.position + transform.right / 2;
		raysGroundedDirections[4] = transform.position;
		int i = 0;
		while (i < raysGroundedDirections.Length)
		{
			// Each probe ray points straight down, with a length of the target collider's
			// half-height plus 0.2. The first hit returns true.
			if (Physics.Raycast(raysGroundedDirections[i], -Vector3.up, target.GetComponent<Collider>().bounds.extents.y + 0.2f))
			{
				return true;
			}
			i++;
		}
		return false;
	}

	public virtual void Jump()
	{
		// The jump is refused when airborne, in the ball state or during a cinematic. The spin-hit
		// state skips the jump animation but still receives the impulse.
		if (AManager.isGrounded && !animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Bola") && !AManager.cinematica)
		{
			if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Golpe_giro"))
			{
				animator.SetBool(jump_name, true);
				animator.Play(0);
			}
			if (GetComponent<Rigidbody>())
			{
				GetComponent<Rigidbody>().AddForce(transform.up * AManager.jumpSpeed, ForceMode.Impulse);
			}
		}
	}
}
