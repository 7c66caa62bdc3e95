// A stand-in for the Unity engine, which is the scripts' host and is not rebuilt here. It holds only
// what the scripts in src/ and the example call; the host (example/) sets the screen, time and platform,
// sets the input each frame, and reads what GUI drew and whether Quit was called.
using System;
using System.Collections.Generic;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static implicit operator bool(Object exists) => exists != null;
	}

	public class GameObject : Object
	{
		public Transform transform;
		List<Component> components = new List<Component>();
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main;
	}

	public class Texture : Object
	{
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		// Unity's order: z, then x, then y; each angle in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = rotation * Vector3.forward, r = rotation * new Vector3(1, 0, 0), u = rotation * new Vector3(0, 1, 0);
				return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1, 1))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
			}
		}
		static float Degrees(double radians) => (float) ((radians * 180 / Math.PI % 360 + 360) % 360);
	}

	public enum CollisionFlags { None }

	public class CharacterController : Component
	{
		// No physics: the transform moves by the whole motion.
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 down => new Vector3(0, -1, 0);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => sqrMagnitude > 1e-10f ? this * (1 / (float) Math.Sqrt(sqrMagnitude)) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
	}

	public struct Quaternion
	{
		Numerics.Quaternion value;
		// Turns about z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
		// Keeps the world's up: a heading and a pitch, no roll.
		public static Quaternion LookRotation(Vector3 forward) => Euler((float) (-Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * 180 / Math.PI), (float) (Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { value = a.value * b.value };
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var turned = Numerics.Vector3.Transform(new Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public static class Mathf
	{
		// A critically damped spring over Time.deltaTime that settles in about smoothTime, never passes
		// the target and moves no faster than maxSpeed.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed = float.PositiveInfinity)
		{
			float dt = Time.deltaTime, omega = 2 / smoothTime, offset = current - target, push = (currentVelocity + omega * offset) * dt, decay = MathF.Exp(-omega * dt);
			float next = (offset + push) * decay;
			if (next * offset <= 0)
				next = currentVelocity = 0;
			else
				currentVelocity = (currentVelocity - omega * push) * decay;
			float step = Math.Clamp(next - offset, -maxSpeed * dt, maxSpeed * dt);
			if (step != next - offset)
				currentVelocity = step / dt;
			return current + step;
		}
		public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed) => SmoothDamp(current, current + ((target - current) % 360 + 540) % 360 - 180, ref currentVelocity, smoothTime, maxSpeed);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum ScaleMode { StretchToFill }

	public static class GUI
	{
		// Nothing is drawn: each call is recorded as name@x,y,w,h for the host to print.
		public static List<string> drawn = new List<string>();
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) => drawn.Add($"{image.name}@{position.x},{position.y},{position.width},{position.height}");
	}

	public static class Input
	{
		// Set by the host each frame: the buttons and keys held (and held before), the axes' raw values, the pointer.
		public static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static bool GetButton(string buttonName) => held.Contains(buttonName);
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
		// Down on the first frame that it is held.
		public static bool GetKeyDown(string name) => held.Contains(name) && !before.Contains(name);
		public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;
		// Set by Quit, for the host.
		public static bool quit;
		public static void Quit() => quit = true;
	}
}
