// Stand-in for the Unity engine (UnityEngine): values, statics and the plain components the
// scripts use. Sprites are blank boxes of a given size; there is no physics simulation.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	public struct Vector4 {
		public float x, y, z, w;
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}
	}

	public enum TextAnchor { UpperCenter, LowerCenter }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		internal float resumeAt;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// max is excluded; a range with max at or below min gives min.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : random.Next(min, max);
		}

		/// <summary>
		/// Both ends are included.
		/// </summary>
		public static float Range(float min, float max) {
			return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);
		}
	}

	public static class Screen {
		public static int width = 640;
		public static int height = 1136;
		public static int sleepTimeout;
	}

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName;

		/// <summary>
		/// Removes all that DontDestroyOnLoad did not keep, then has the host build the level.
		/// </summary>
		public static void LoadLevel(string name) {
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			Engine.Unload();
			if(Engine.sceneBuilder != null) Engine.sceneBuilder(name);
		}
	}

	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main { get { return (Camera)FindObjectOfType(typeof(Camera)); } }

		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public class Sprite : Object {
		private readonly Vector3 size;

		public Sprite(float width, float height) {
			size = new Vector3(width, height, 0);
		}

		public Bounds bounds { get { return new Bounds(new Vector3(0, 0, 0), size); } }
	}

	/// <summary>
	/// Bounds: the sprite's size times the object's own scale, centred on the object.
	/// </summary>
	public class SpriteRenderer : Component {
		public Sprite sprite;

		public Bounds bounds {
			get {
				Vector3 size = sprite.bounds.size;
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
			}
		}
	}

	/// <summary>
	/// The box of its object's SpriteRenderer.
	/// </summary>
	public class Collider2D : Component {
	}

	public static class Physics2D {
		/// <summary>
		/// Returns an active collider whose box overlaps the rectangle between the two corners.
		/// </summary>
		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB) {
			float minX = Math.Min(pointA.x, pointB.x), maxX = Math.Max(pointA.x, pointB.x);
			float minY = Math.Min(pointA.y, pointB.y), maxY = Math.Max(pointA.y, pointB.y);
			return Object.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>().FirstOrDefault(c => {
				Bounds box = c.GetComponent<SpriteRenderer>().bounds;
				return box.center.x - box.size.x / 2 < maxX && box.center.x + box.size.x / 2 > minX
					&& box.center.y - box.size.y / 2 < maxY && box.center.y + box.size.y / 2 > minY;
			});
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Animator : Component {
		public float speed = 1;
	}

	public class AudioClip : Object {
	}
}
