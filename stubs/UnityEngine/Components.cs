// A plain stand-in for the Unity engine: the built-in components that the game's scripts use. Sound
// and particles only keep whether they play; GUI elements only keep their text and whether they show.
using System;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	// A box centred on the object's position, as big as its world scale.
	public class Collider : Behaviour {
	}

	public class Renderer : Behaviour {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Play(ulong delay) {
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying = true;

		public void Stop() {
			isPlaying = false;
		}
	}

	// Looks along +z with a 60° vertical field of view.
	public class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			float h = (float)Math.Tan(Math.PI / 6);
			Vector3 d = new Vector3((2 * position.x / Screen.width - 1) * h * Screen.width / Screen.height,
				(2 * position.y / Screen.height - 1) * h, 1);
			d.Normalize();
			return new Ray(transform.position, d);
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public class GUITexture : Behaviour {
	}

	public static class GUI {
		public static void Box(Rect position, string text) {
			Engine.boxes.Add(text);
		}
	}
}
