// Stand-in for the Unity engine: vectors, colours and the small maths the scripts call.
namespace UnityEngine {

	public struct Vector2 {

		public float x;
		public float y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public Vector2 normalized {
			get {
				float length = (float)System.Math.Sqrt(x * x + y * y);
				return length > 1e-5f ? new Vector2(x / length, y / length) : zero;
			}
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}
	}

	public struct Quaternion {

		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(axis, v) * 2;
			return v + t * q.w + Cross(axis, t);
		}

		private static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect {

		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {

		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Ceil(float f) { return (float)System.Math.Ceiling(f); }

		public static float Lerp(float a, float b, float t) {
			t = System.Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}
	}

	public static class Random {

		private static System.Random source = new System.Random();

		public static int Range(int min, int max) {
			return source.Next(min, max);
		}
	}

	/// <summary>
	/// Only these two keys exist here, unlike Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { Return, X }
}
