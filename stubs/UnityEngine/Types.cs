// Stand-in for the Unity engine's value types, components and static services: only the members
// that the game's scripts call. Rendering, audio and animation only keep their state.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public Vector3 normalized
		{
			get { return magnitude > 1e-5f ? this / magnitude : new Vector3(0, 0, 0); }
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x / d, a.y / d, a.z / d);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	// A rotation kept as its forward and up axes (left-handed, as in the engine).
	public struct Quaternion
	{
		internal Vector3 forward, up;

		public static Quaternion identity
		{
			get { return new Quaternion { forward = new Vector3(0, 0, 1), up = new Vector3(0, 1, 0) }; }
		}

		internal static Quaternion LookRotation(Vector3 forward)
		{
			forward = forward.normalized;
			Vector3 worldUp = new Vector3(0, 1, 0);
			return new Quaternion { forward = forward, up = (worldUp - forward * Vector3.Dot(worldUp, forward)).normalized };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum PrimitiveType
	{
		Cube
	}

	public enum ForceMode
	{
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>
		/// The mode is ignored, and angular velocity is never applied to the transform, so bodies
		/// never turn, unlike in Unity.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity += torque;
		}
	}

	public class Collider : Component
	{
	}

	// A unit box scaled by the transform, axis-aligned.
	public class BoxCollider : Collider
	{
		internal bool Contains(Vector3 point)
		{
			Vector3 offset = point - transform.position;
			Vector3 half = transform.localScale / 2;
			return Math.Abs(offset.x) <= half.x && Math.Abs(offset.y) <= half.y && Math.Abs(offset.z) <= half.z;
		}
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		/// <summary>
		/// Always 0.02 s here, so every step has the same length; in Unity, deltaTime is the
		/// measured frame time.
		/// </summary>
		public static float deltaTime
		{
			get { return 0.02f; }
		}
	}

	public struct LayerMask
	{
		// The project's layers, as its tag manager would list them.
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Block" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(layers, layerName);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed)
		{
			generator = new System.Random(seed);
		}

		// Excludes max; returns min when the range is empty, as the engine does.
		public static int Range(int min, int max)
		{
			return max > min ? generator.Next(min, max) : min;
		}

		/// <summary>
		/// Can return min but never max, whereas Unity's float Range can also return max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)generator.NextDouble() * (max - min);
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 point;
				do
					point = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (point.magnitude > 1);
				return point;
			}
		}
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Goes to standard output just as Log does, with no error level, whereas Unity marks the
		/// message as an error.
		/// </summary>
		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Resources
	{
		// The child named path of a root object named "Resources"; else a blank placeholder for the
		// missing asset, kept under such a root so that the next load finds it.
		public static Object Load(string path)
		{
			GameObject root = null;
			foreach (GameObject obj in Simulation.objects)
			{
				if (obj.name != "Resources" || obj.transform.parent is not null)
					continue;
				root = obj;
				foreach (Transform child in obj.transform.children)
				{
					if (child.gameObject.name == path)
						return child.gameObject;
				}
			}
			if (root is null)
			{
				root = new GameObject("Resources");
				root.SetActive(false);
				root.keep = true;
			}
			GameObject placeholder = new GameObject(path);
			placeholder.transform.parent = root.transform;
			return placeholder;
		}
	}
}
