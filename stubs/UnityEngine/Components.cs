// A stand-in for the Unity engine (not Unity itself): the built-in components and assets that the game
// uses. Physics is not simulated: a rigidbody keeps its velocity, and contacts are the host's input
// (Engine.Touch). No sound is made and nothing is rendered.
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public float mass = 1;

		// The force acts for one 0.02 s physics step.
		public void AddForce(Vector3 force) {
			if (!isKinematic) velocity += force / mass * 0.02f;
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) {
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius) AddForce(away.normalized * explosionForce);
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public Collider collider;
	}

	public class AudioSource : Behaviour {
		public bool mute, loop;
		public float volume = 1;
		// How long a Play lasts, in seconds.
		public float length = 1;
		float end = -1;

		public void Play() { end = loop ? float.MaxValue : Time.time + length; }
		public bool isPlaying { get { return Time.time < end; } }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Camera : Behaviour {
		// The enabled camera of an active scene object tagged "MainCamera".
		public static Camera mainCamera {
			get {
				return Engine.objects.Where(g => g.active && g.tag == "MainCamera" && !Engine.doomed.Contains(g))
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height) { }
	}

	public class Font : Object {
	}
}
