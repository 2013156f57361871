// Stand-in for the Unity engine (not Unity's code): the player loop, its messages, coroutines, circle physics, input and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		// The scenes of the build, by index; the start fills it.
		public static List<Action> scenes = new List<Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static int frame, levelFrame, pending = -1;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void LoadScene(int index) {
			pending = index;
		}

		public static void Frame(params KeyCode[] down) {
			if (pending >= 0) {
				foreach (GameObject o in objects.ToArray()) {
					Object.Destroy(o);
				}
				levelFrame = frame;
				scenes[pending]();
				pending = -1;
			}
			frame++;
			keys = new HashSet<KeyCode>(down);
			Wake(Live<MonoBehaviour>());
			foreach (MonoBehaviour m in Live<MonoBehaviour>()) {
				if (m.awoken && !m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.started = true;
					Send(m, "Start");
				}
			}
			foreach (MonoBehaviour m in Live<MonoBehaviour>()) {
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) {
					Send(m, "Update");
				}
			}
			var waiting = routines;
			routines = new List<(MonoBehaviour, IEnumerator, float)>();
			foreach (var r in waiting) {
				if (r.owner.destroyed) {
					continue;
				}
				if (Time.time >= r.at) {
					Resume(r.owner, r.routine);
				} else {
					routines.Add(r);
				}
			}
			Physics();
		}

		internal static void Wake(IEnumerable<MonoBehaviour> scripts) {
			foreach (MonoBehaviour m in scripts) {
				if (!m.awoken && m.gameObject.activeInHierarchy) {
					m.awoken = true;
					Send(m, "Awake");
				}
			}
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its time.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2f;
				routines.Add((owner, routine, Time.time + wait - 0.001f));
			}
		}

		static T[] Live<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		// Scripts get their messages by name, private ones too.
		static void Send(MonoBehaviour m, string message, object arg = null) {
			MethodInfo method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { arg });
		}

		// Bodies move by their velocity; circles that begin to overlap are told so.
		static void Physics() {
			// Bodies move once a frame, after Update and coroutines, and nothing here adds gravity
			// or pushes overlapping bodies apart, whereas Unity steps physics on its own fixed
			// timestep, applies gravity by default and resolves contacts.
			foreach (Rigidbody2D b in Live<Rigidbody2D>()) {
				b.transform.position += (Vector3)(b.velocity * Time.deltaTime);
			}
			Collider2D[] cs = Live<Collider2D>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < cs.Length; i++) {
				for (int j = i + 1; j < cs.Length; j++) {
					Collider2D a = cs[i], b = cs[j];
					Rigidbody2D ba = a.GetComponentInParent<Rigidbody2D>(), bb = b.GetComponentInParent<Rigidbody2D>();
					if (ba == bb || a.destroyed || b.destroyed || Vector3.Distance((Vector2)a.transform.position, (Vector2)b.transform.position) >= a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x) {
						continue;
					}
					now.Add((a, b));
					if (touching.Contains((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						Tell(a, ba, "OnTriggerEnter2D", b);
						Tell(b, bb, "OnTriggerEnter2D", a);
					} else {
						Tell(a, ba, "OnCollisionEnter2D", new Collision2D { gameObject = bb.gameObject, otherCollider = a });
						Tell(b, bb, "OnCollisionEnter2D", new Collision2D { gameObject = ba.gameObject, otherCollider = b });
					}
				}
			}
			touching = now;
		}

		// To the scripts on the collider's object and on its body's.
		static void Tell(Collider2D c, Rigidbody2D body, string message, object arg) {
			List<Component> targets = c.gameObject.components.ToList();
			if (body != null && body.gameObject != c.gameObject) {
				targets.AddRange(body.gameObject.components);
			}
			foreach (MonoBehaviour m in targets.OfType<MonoBehaviour>()) {
				Send(m, message, arg);
			}
		}
	}

	public static class Time {
		/// <summary>
		/// A fixed 0.02 s per frame, so time is the frame count times 0.02; Unity measures each
		/// frame's real length.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => Player.frame * deltaTime;
		public static float timeSinceLevelLoad => (Player.frame - Player.levelFrame) * deltaTime;
	}

	public enum KeyCode { A, D, W, S, Space, Escape, Backspace, Delete }

	// A key is down only in the frame it is pressed.
	public static class Input {
		public static bool anyKeyDown => Player.keys.Count > 0;

		public static bool GetKeyDown(KeyCode key) {
			return Player.keys.Contains(key);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static void Quit() {
			Player.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Mathf {
		public static float SmoothStep(float from, float to, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return from + (to - from) * t * t * (3f - 2f * t);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scene is built again at the start of the next frame.
		public static void LoadScene(int sceneBuildIndex) {
			Player.LoadScene(sceneBuildIndex);
		}
	}
}

namespace UnityEngine.Analytics {
	// Stand-in for the analytics service: prints each event as one line.
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Console.WriteLine("analytics " + customEventName + ": " + string.Join(", ", eventData.Select(e => e.Key + " " + e.Value)));
		}
	}
}
