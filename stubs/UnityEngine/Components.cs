// Stand-in for the Unity engine: the components the scripts use, holding state for the frame loop.
using System.Collections.Generic;

namespace UnityEngine {

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour {
		/// <summary>
		/// Every collider here is a circle of this radius, where in Unity only CircleCollider2D has
		/// a radius.
		/// </summary>
		public float radius = 0.5f;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Rigidbody : Component {
	}

	public class Animator : Behaviour {

		private Dictionary<string, int> integers = new Dictionary<string, int>();
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger(string name, int value) {
			integers[name] = value;
		}

		public int GetInteger(string name) {
			return integers.GetValueOrDefault(name);
		}

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.GetValueOrDefault(name);
		}
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		private float endTime;

		public bool isPlaying { get { return clip != null && Time.time < endTime; } }

		public void Play() {
			if (clip == null)
				return;
			endTime = Time.time + clip.length;
			Engine.played.Add(clip);
		}
	}

	public class GUIText : Behaviour {
		public string text = string.Empty;
	}

	public class Camera : Behaviour {

		public float orthographicSize = 5;

		/// <summary>
		/// Treats every camera as orthographic and unrotated, where Unity applies the camera's
		/// projection and rotation.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 point) {
			Vector3 from = transform.position;
			float height = 2 * orthographicSize;
			float width = height * Screen.width / Screen.height;
			return new Vector3((point.x - from.x) / width + 0.5f, (point.y - from.y) / height + 0.5f, point.z - from.z);
		}
	}
}
