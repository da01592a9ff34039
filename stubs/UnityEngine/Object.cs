// Stand-in for the Unity engine: objects, their components and the scene they live in.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {

		public string name;

		/// <summary>
		/// Copies only the source's own components, not its children, unlike Unity, which clones
		/// the whole hierarchy. The copies are shallow.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Object result = copy;
			foreach (Component part in source.components.Where(part => !(part is Transform))) {
				Component clone = part.CopyTo(copy);
				if (part == original)
					result = clone;
			}
			return result;
		}

		/// <summary>
		/// Takes effect at once, where Unity defers destruction to the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component part)
				part.gameObject.components.Remove(part);
			else if (obj is GameObject thing)
				Engine.scene.Remove(thing);
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(part => part != null);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name) {
			return Engine.scene.Find(thing => thing.name == name);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return gameObject.camera; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return gameObject.GetComponentInChildren<T>();
		}

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			owner.components.Add(copy);
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {

		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		private Transform up;
		private Vector3 offset;

		public Vector3 position {
			// Adds the parent's position only, ignoring the parent's rotation and scale, which
			// Unity applies.
			get { return up == null ? offset : up.position + offset; }
			set { offset = up == null ? value : value - up.position; }
		}

		public Transform parent {
			get { return up; }
			set {
				Vector3 at = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = at;
			}
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}
	}
}
