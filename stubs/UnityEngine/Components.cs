// Stand-in for the Unity engine (not Unity's code): camera, screen, sprites, audio, particles and 2D physics; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine {
	public static class Screen {
		public static int width => 1280;
		public static int height => 720;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		public static Camera main => Player.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// For an orthographic camera; z is the depth from the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			return transform.position + new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
		}
	}

	public class SpriteRenderer : Behaviour {
		public Color color = new Color(1f, 1f, 1f, 1f);
		// No art: a placeholder sprite one unit across.
		public Bounds bounds => new Bounds { extents = transform.localScale * 0.5f };
	}

	public class LensFlare : Behaviour {
		public float brightness;
	}

	public class AudioSource : Behaviour {
		// There is no clip data: the scene sets how long a sound plays.
		public float length;
		float start;
		bool playing;

		public bool isPlaying => playing && Time.time < start + length;

		public void Play() {
			playing = true;
			start = Time.time;
		}
		public void Stop() {
			playing = false;
		}
	}

	public class ParticleSystem : Component {
		public int particleCount;
		float duration = 1f, lifetime = 1f, rate = 10f, start;
		MinMaxCurve size = new MinMaxCurve { constantMin = 1f, constantMax = 1f };
		bool playing;

		public MainModule main => new MainModule { system = this };
		public EmissionModule emission => new EmissionModule { system = this };

		public void Play() {
			playing = true;
			start = Time.time;
		}
		public void Stop() {
			playing = false;
		}
		// Alive from Play until its duration and the particles' lifetime have passed.
		public bool IsAlive() {
			return playing && Time.time < start + duration + lifetime;
		}
		public void Emit(int count) {
			particleCount += count;
		}

		public struct MinMaxCurve {
			public float constantMin, constantMax;
		}

		// The modules write through to their system.
		public struct MainModule {
			internal ParticleSystem system;

			public MinMaxCurve startSize {
				get => system.size;
				set => system.size = value;
			}
			public float startLifetimeMultiplier {
				get => system.lifetime;
				set => system.lifetime = value;
			}
		}

		public struct EmissionModule {
			internal ParticleSystem system;

			public float rateOverTimeMultiplier {
				get => system.rate;
				set => system.rate = value;
			}
		}
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1f;
		public bool isKinematic;

		// A force acts for one step of deltaTime; an impulse at once.
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			if (!isKinematic) {
				velocity += force * (mode == ForceMode2D.Force ? Time.deltaTime : 1f) / mass;
			}
		}
		public void AddTorque(float torque) {
			if (!isKinematic) {
				angularVelocity += torque * Time.deltaTime / mass;
			}
		}
	}

	// A circle, scaled by its transform's x scale.
	public class Collider2D : Behaviour {
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Collider2D otherCollider;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
