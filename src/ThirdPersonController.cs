/*
 * Drives a character with a follow camera, a cycle of fixed cameras and a timed screen overlay.
 * Each Update quits on Escape, caches the screen size, runs the camera-switch countdown and reads
 * the switch key, then calls _F_TPS, which moves the character and places the follow camera.
 * Pressing c (or menu on Android) arms a one-frame countdown, so the next Update moves on to the
 * next of Camera_01 to Camera_26. Any movement input hands the view back to Camera_00. OnGUI draws
 * textures timed by a frame counter and, on Android, the touch buttons whose screen areas _F_TPS
 * tests.
 */
using System;
using UnityEngine;


[Serializable]
public class ThirdPersonController : MonoBehaviour
{
	public int _Screen_Size_X;
	public int _Screen_Size_Y;
	public Texture _Texture_IHM_01;
	public Texture _Texture_IHM_02;
	public int _V_TimeOut_IHM;
	public Texture _Texture_IHM_06;
	public Texture _Texture_IHM_07;
	public Texture _Texture_IHM_08;
	public Texture _Texture_IHM_09;
	public Texture _Texture_IHM_10;
	public Transform cameraTransform;
	public Camera Camera_00;
	public Camera Camera_01;
	public Camera Camera_02;
	public Camera Camera_03;
	public Camera Camera_04;
	public Camera Camera_05;
	public Camera Camera_06;
	public Camera Camera_07;
	public Camera Camera_08;
	public Camera Camera_09;
	public Camera Camera_10;
	public Camera Camera_11;
	public Camera Camera_12;
	public Camera Camera_13;
	public Camera Camera_14;
	public Camera Camera_15;
	public Camera Camera_16;
	public Camera Camera_17;
	public Camera Camera_18;
	public Camera Camera_19;
	public Camera Camera_20;
	public Camera Camera_21;
	public Camera Camera_22;
	public Camera Camera_23;
	public Camera Camera_24;
	public Camera Camera_25;
	public Camera Camera_26;
	/// <summary>
	/// 0 means the view has not left Camera_00 yet; 1 to 26 is the last fixed camera shown. The
	/// value is kept when movement switches back to Camera_00, so the next switch continues the
	/// cycle.
	/// </summary>
	public int _V_Camera_Active;
	/// <summary>
	/// Frames left before a camera switch; 0 means no switch is pending.
	/// </summary>
	public int _V_TimeOut_Camera;
	public int _New_X;
	public int _New_Y;
	public int _Old_X;
	public int _Old_Y;
	private Vector3 moveDirection = Vector3.zero;
	private CollisionFlags collisionFlags;
	/// <summary>
	/// Height the character is pinned to; 0 means it has not been captured yet, so _F_TPS takes the
	/// current y.
	/// </summary>
	public float _Ypos;
	private ThirdPersonController controller;
	private Transform _target;
	public float distance = 7;
	public float height = 3;
	public float heightSmoothLag = 0.3f;
	public float snapSmoothLag = 0.2f;
	public float snapMaxSpeed = 720;
	private Vector3 centerOffset = Vector3.zero;
	private float heightVelocity;
	private float angleVelocity;
	public float _V_Position_X;
	public float _V_Position_Z;
	
	public virtual void _F_Reset_Camera()
	{
		Camera_00.enabled = false;
		Camera_01.enabled = false;
		Camera_02.enabled = false;
		Camera_03.enabled = false;
		Camera_04.enabled = false;
		Camera_05.enabled = false;
		Camera_06.enabled = false;
		Camera_07.enabled = false;
		Camera_08.enabled = false;
		Camera_09.enabled = false;
		Camera_10.enabled = false;
		Camera_11.enabled = false;
		Camera_12.enabled = false;
		Camera_13.enabled = false;
		Camera_14.enabled = false;
		Camera_15.enabled = false;
		Camera_16.enabled = false;
		Camera_17.enabled = false;
		Camera_18.enabled = false;
		Camera_19.enabled = false;
		Camera_20.enabled = false;
		Camera_21.enabled = false;
		Camera_22.enabled = false;
		Camera_23.enabled = false;
		Camera_24.enabled = false;
		Camera_25.enabled = false;
		Camera_26.enabled = false;
	}
	
	public virtual void _F_Change_Camera()
	{
		_F_Reset_Camera();
		// Cycles through 1 to 26: 0 or 26 gives 1, and 5 gives 6. The array is 0-based, so the
		// index used is one less; Camera_00 is not in the array.
		_V_Camera_Active = _V_Camera_Active % 26 + 1;
		Camera[] cameras = { Camera_01, Camera_02, Camera_03, Camera_04, Camera_05, Camera_06, Camera_07, Camera_08, Camera_09,
			Camera_10, Camera_11, Camera_12, Camera_13, Camera_14, Camera_15, Camera_16, Camera_17, Camera_18,
			Camera_19, Camera_20, Camera_21, Camera_22, Camera_23, Camera_24, Camera_25, Camera_26 };
		cameras[_V_Camera_Active - 1].enabled = true;
	}
	
	/// <summary>
	/// Takes the width before y, unlike Rect; y is in GUI space and counts down from the top.
	/// </summary>
	public virtual void _F_Display_Texture_IHM(int _x, int _W, int _y, int _H, Texture _GFX)
	{
		GUI.DrawTexture(new Rect(_x, _y, _W, _H), _GFX, ScaleMode.StretchToFill, true, 0);
	}
	
	public virtual void _F_Read_Key()
	{
		if (Input.GetKeyDown("c"))
			_V_TimeOut_Camera = 1;
	}
	
	public virtual void _F_Read_Key_Android()
	{
		if (Input.GetKeyDown("menu"))
			_V_TimeOut_Camera = 1;
	}
	
	public virtual void _F_Display_Button_Android()
	{
		// Each lower button sits 16 px above the bottom edge (y = height - 80 with a height of
		// 64); the third is raised by one more button height.
		_F_Display_Texture_IHM(32, 64, _Screen_Size_Y - 80, 64, _Texture_IHM_06);
		_F_Display_Texture_IHM(128, 64, _Screen_Size_Y - 80, 64, _Texture_IHM_07);
		_F_Display_Texture_IHM(80, 64, _Screen_Size_Y - 80 - 64, 64, _Texture_IHM_08);
	}
	
	public virtual void _F_TPS()
	{
		if (!cameraTransform && Camera.main)
			cameraTransform = Camera.main.transform;
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// Horizontal vector at right angles to forward in the ground plane, on its right side.
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		_V_Position_X = transform.position.x;
		_V_Position_Z = transform.position.z;
		bool moveForward = Input.GetButton("Fire2");
		float moveDir = Input.GetAxisRaw("Horizontal");
		// Movement input while a fixed camera shows returns the view to Camera_00 and cancels a
		// pending switch.
		if (_V_Camera_Active != 0)
			if (moveForward || moveDir != 0)
			{
				_V_TimeOut_Camera = 0;
				_F_Reset_Camera();
				Camera_00.enabled = true;
			}
		float speed = 0;
		if (moveForward)
			speed = 4.0f;
		if (moveDir != 0)
			speed = 4.0f;
		// The pointer keeps the last touch after the finger lifts, so the zones count only while it is down.
		if (Application.platform == RuntimePlatform.Android && Input.GetMouseButton(0))
		{
			_New_X = (int) Input.mousePosition.x;
			_New_Y = (int) Input.mousePosition.y;
			// Input.mousePosition counts y up from the bottom, so 16 to 80 matches buttons drawn
			// at GUI y = height - 80 with a height of 64. Here x 32 to 94 is the left button, and
			// moveDir -2 steers harder than the keyboard's ±1.
			if (_New_X > 32 && _New_X < 94 && _New_Y < 80 && _New_Y > 16)
			{
				speed = 4.0f;
				moveDir = -2;
			}
			if (_New_X > 128 && _New_X < 192 && _New_Y < 80 && _New_Y > 16)
			{
				speed = 4.0f;
				moveDir = 2;
			}
			// The forward button counts as "Fire2" for this frame.
			if (_New_X > 96 && _New_X < 128 && _New_Y < 144 && _New_Y > 80)
			{
				speed = 4.0f;
				moveForward = true;
			}
		}
		// Forward dominates: with moveDir 1 the direction is (right + 15 forward) normalized,
		// about 3.8° off forward, and with 2 it is about 7.6°. Speed is 4 units per second, scaled
		// by deltaTime.
		moveDirection = (moveDir * right + 15 * forward).normalized;
		var movement = moveDirection * speed;
		movement *= Time.deltaTime;
		collisionFlags = GetComponent<CharacterController>().Move(movement);
		var horizontalMovement = movement;
		horizontalMovement.y = 0;
		// Skips tiny moves so LookRotation is not given a near-zero vector.
		if (horizontalMovement.sqrMagnitude > 0.001f)
			transform.rotation = Quaternion.LookRotation(horizontalMovement);
		var position = transform.position;
		if (_Ypos == 0)
			_Ypos = position.y;
		position.y = _Ypos;
		transform.position = position;
		_target = transform;
		var targetCenter = _target.position + centerOffset;
		var cameraAngle = cameraTransform.eulerAngles.y;
		var targetAngle = _target.eulerAngles.y;
		// Yaw eases toward the character's facing, capped at snapMaxSpeed degrees per second, and
		// height eases separately. Both keep their smoothing velocity in fields between frames.
		var currentAngle = Mathf.SmoothDampAngle(cameraAngle, targetAngle, ref angleVelocity, snapSmoothLag, snapMaxSpeed);
		var targetHeight = targetCenter.y + height;
		var currentHeight = Mathf.SmoothDamp(cameraTransform.position.y, targetHeight, ref heightVelocity, heightSmoothLag);
		var currentRotation = Quaternion.Euler(0, currentAngle, 0);
		cameraTransform.position = targetCenter;
		// Places the camera distance units behind the target along the smoothed yaw, then gives it
		// the smoothed height.
		cameraTransform.position += currentRotation * Vector3.back * distance;
		var cameraPosition = cameraTransform.position;
		cameraPosition.y = currentHeight;
		cameraTransform.position = cameraPosition;
		var lookAtTarget = targetCenter - cameraTransform.position;
		var rotation = Quaternion.LookRotation(new Vector3(lookAtTarget.x, 0, lookAtTarget.z));
		// Adds a downward pitch set by distance and height: with the defaults, atan(3 / 7) is
		// about 23°.
		var tilt = Vector3.forward * distance + Vector3.down * height;
		cameraTransform.rotation = rotation * Quaternion.LookRotation(tilt);
		// Without "Fire2" or the forward button, the position saved before Move is put back, so the
		// character turns in place but does not travel.
		if (!moveForward)
		{
			position.x = _V_Position_X;
			position.z = _V_Position_Z;
			transform.position = position;
		}
	}
	
	public virtual void Start()
	{
		_V_TimeOut_IHM = 0;
		_V_Camera_Active = 0;
		_V_TimeOut_Camera = 0;
	}
	
	public virtual void Update()
	{
		if (Input.GetKey("escape"))
			Application.Quit();
		// Cached for OnGUI, which places its textures from these sizes.
		_Screen_Size_Y = Screen.height;
		_Screen_Size_X = Screen.width;
		_V_TimeOut_IHM++;
		// A countdown of 1 set by a key press fires on the following Update, because the keys are
		// read after this check.
		if (_V_TimeOut_Camera > 0)
		{
			_V_TimeOut_Camera--;
			if (_V_TimeOut_Camera == 0)
				_F_Change_Camera();
		}
		_F_Read_Key();
		if (Application.platform == RuntimePlatform.Android)
			_F_Read_Key_Android();
		_F_TPS();
	}
	
	public virtual void OnGUI()
	{
		// Draws full-screen _Texture_IHM_02 while the counter is below 100 and nothing from 100 to
		// 249. From 250 on it draws _Texture_IHM_01 in the bottom-right corner with a 16 px
		// margin.
		if (_V_TimeOut_IHM < 100)
			GUI.DrawTexture(new Rect(0, 0, _Screen_Size_X, _Screen_Size_Y), _Texture_IHM_02, ScaleMode.StretchToFill, true, 0);
		if (_V_TimeOut_IHM > 249)
			GUI.DrawTexture(new Rect(_Screen_Size_X - 256 - 16, _Screen_Size_Y - 64 - 16, 256, 64), _Texture_IHM_01, ScaleMode.StretchToFill, true, 0);
		if (Application.platform == RuntimePlatform.Android)
			_F_Display_Button_Android();
	}
}
