// A plain stand-in for the Unity engine: objects, components and transforms, with only the members
// that the game's scripts and the start call. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object reads as null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			return ReferenceEquals(Alive(a) ? a : null, Alive(b) ? b : null);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		static bool Alive(Object o) {
			return !(o is null) && !o.destroyed;
		}

		// Copies a GameObject with its children and components, field values kept; a component
		// gives the copy's component of the same type.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject)
				return copy;
			return copy.components.Find(c => c.GetType() == original.GetType());
		}

		static GameObject Copy(GameObject source, Transform parent) {
			// MemberwiseClone is shallow: a script field that points at another object keeps
			// pointing at the original, while Unity redirects references into the copied
			// hierarchy.
			GameObject go = (GameObject)source.MemberwiseClone();
			// The copy is always active, unlike Unity, where a copy of an inactive object stays
			// inactive; this is why the inactive prefabs give live copies.
			go.active = true;
			go.born = Time.frameCount;
			go.components = new List<Component>();
			Engine.objects.Add(go);
			foreach (Component c in source.components) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = go;
				go.components.Add(copy);
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).started = false;
				if (copy is Transform) {
					go.transform = (Transform)copy;
					go.transform.children = new List<Transform>();
					go.transform.parentTransform = null;
					go.transform.parent = parent;
				}
			}
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform);
			return go;
		}

		public static void Destroy(Object obj, float t = 0) {
			// Only a GameObject can be destroyed here, and a component fails the cast, while Unity
			// removes just that component.
			Engine.dying.Add(new KeyValuePair<GameObject, float>((GameObject)obj, t));
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.Live<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal int born;

		public GameObject(string name) {
			this.name = name;
			born = Time.frameCount;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// Active, not destroyed, and under active parents: what the scene holds.
		internal bool live {
			get { return !destroyed && active && (transform.parentTransform is null || transform.parentTransform.gameObject.live); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			// Only sets the flag; Unity also sends OnEnable or OnDisable.
			active = value;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.live && o.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(o => o.live && o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.FindAll(o => o.live && o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public static void print(object message) {
			// Writes to standard error, while Unity logs through Debug.Log.
			Console.Error.WriteLine(message);
		}
	}

	// A child's position and scale follow its parent's; rotation is kept but not applied.
	public class Transform : Component {
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (!(parentTransform is null))
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (!(parentTransform is null))
					parentTransform.children.Add(this);
			}
		}

		public Vector3 lossyScale {
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set {
				if (parentTransform is null) {
					localPosition = value;
				}
				else {
					Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
					localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public void Translate(float x, float y, float z) {
			position += new Vector3(x, y, z);
		}
	}
}
