/*
 * Builds scene 0 in code: each object comes from Make, gets its components, and the references
 * between scripts are wired here in place of what the editor would store. Player.Frame calls Build
 * through Player.scenes whenever a load is pending, right after destroying every object, and then
 * sends Awake to whatever is active, so each load starts a fresh set of scripts. Every new
 * GameObject joins Player.objects in creation order, which is also the order in which the player
 * later sends Start and Update. The smaller helpers each set up one kind of component and return
 * it for wiring.
 */
using UnityEngine;
using UnityEngine.UI;

// Scene 0's objects as the editor would have saved them, with placeholder sizes. The prefab
// templates sit under one inactive root, so only their clones run.
public static class Scene {

	public static void Build() {
		GameObject camera = Make("Main Camera", null, 0f, 0f);
		camera.transform.position = new Vector3(0f, 0f, -10f);
		// A half height of 5.5 gives a view 11 units tall and, on the 1280 by 720 screen, about
		// 19.6 units wide.
		camera.AddComponent<Camera>().orthographicSize = 5.5f;
		// Made before the ship, so its Update comes first.
		GameObject game = Make("GameCode", null, 0f, 0f);

		GameObject planet = Make("Planet", null, 0f, 0f);
		planet.AddComponent<SpriteRenderer>();
		planet.AddComponent<Planet>();

		Transform prefabs = Make("Prefabs", null, 0f, 0f).transform;
		// The templates themselves stay active; this root alone keeps them out of every live list,
		// and a clone made with no parent runs.
		prefabs.gameObject.SetActive(false);
		GameObject signal = Make("Signal", prefabs, 0f, 0f);
		signal.AddComponent<SpriteRenderer>();
		// At full size the wave has grown 2 units a second.
		Circle(signal, 10f).isTrigger = true;
		signal.AddComponent<Signal>();

		GameObject antenna = Make("Antenna", null, 0f, -4.5f);
		Antenna transmitter = antenna.AddComponent<Antenna>();
		transmitter.signalAudio = antenna.AddComponent<AudioSource>();
		transmitter.signalGraphic = signal;

		GameObject projectile = Make("Projectile", prefabs, 0f, 0f);
		projectile.AddComponent<Rigidbody2D>().mass = 0.1f;
		Circle(projectile, 0.1f);
		projectile.AddComponent<Projectile>();

		// The small template comes first so the big one can hold it in asteroidSmall.
		GameObject small = Asteroid("Asteroid small", prefabs, 0, null, 0.3f);
		GameObject big = Asteroid("Asteroid", prefabs, 1, small, 0.6f);

		GameObject explosion = Make("Explosion", prefabs, 0f, 0f);
		explosion.AddComponent<LensFlare>();
		explosion.AddComponent<ParticleSystem>();
		explosion.AddComponent<Explosion>();

		GameObject shipObject = Make("Ship", null, 0f, 0f);
		shipObject.AddComponent<Rigidbody2D>().mass = 0.1f;
		shipObject.AddComponent<SpriteRenderer>();
		Circle(shipObject, 0.25f);
		Ship ship = shipObject.AddComponent<Ship>();
		ship.projectile = projectile;
		// All four are on the ship's own object, so GetComponent<ParticleSystem> finds only pLeft;
		// the fields are what tell them apart.
		ship.pLeft = shipObject.AddComponent<ParticleSystem>();
		ship.pRight = shipObject.AddComponent<ParticleSystem>();
		ship.pFront = shipObject.AddComponent<ParticleSystem>();
		ship.pBack = shipObject.AddComponent<ParticleSystem>();
		ship.particlesBroken = Make("Broken", shipObject.transform, 0f, 0f);
		ship.particlesBroken.SetActive(false);
		// Index 8 is the receive sound.
		ship.audios = Audios(shipObject, 9);

		// The ship's column is clear up to the goal line; the one straight above it lies past it.
		GameObject asteroids = Make("Asteroids", null, 0f, 0f);
		foreach (Vector2 at in new[] { new Vector2(0f, 6.1f), new Vector2(-2.2f, -1.5f), new Vector2(2.5f, 1f), new Vector2(-3.5f, 3f) }) {
			GameObject clone = Object.Instantiate(big, at, Quaternion.identity);
			// Instantiate appends (Clone); restoring the name makes the start's sprite count group
			// these under Asteroid and not Asteroid(Clone).
			clone.name = big.name;
			clone.transform.parent = asteroids.transform;
		}

		GameCode code = game.AddComponent<GameCode>();
		code.planet = planet;
		code.asteroids = asteroids;
		code.ship = ship;
		code.explosion = explosion;
		code.textStartMenu = Label("Start menu", "Press any key to start").gameObject;
		code.textElapsed = Label("Completed", "");
		// textCompleted is textElapsed's own object, so showing or hiding one does the same to the
		// other.
		code.textCompleted = code.textElapsed.gameObject;
		code.textGameOver = Label("Game over", "Game over").gameObject;
		code.textGameOver.SetActive(false);
		code.textDelay = Label("Signal delay", "").gameObject;
		CalculateDelay calculate = code.textDelay.AddComponent<CalculateDelay>();
		calculate.ship = shipObject.transform;
		calculate.antenna = antenna.transform;
		// The three icons sit at x 7, 7.5 and 8, on the root's y of 5.
		code.ammoIconsRoot = Make("Ammo", null, 7f, 5f);
		for (int i = 0; i < 3; i++) {
			Make("Ammo icon", code.ammoIconsRoot.transform, i * 0.5f, 0f).AddComponent<SpriteRenderer>();
		}
		code.goalLine = Make("Goal line", null, 0f, 5f);
		code.goalLine.AddComponent<SpriteRenderer>();
		code.goalLine.AddComponent<ScaleEffect>();
		// 0 to 2 explosions, 3 game over.
		code.audios = Audios(game, 4);
		code.music = game.AddComponent<AudioSource>();
		// isPlaying stays true until 600 s after Play for the music and 3 s after Play for the
		// fanfare.
		code.music.length = 600f;
		code.music.Play();
		code.endFanfare = game.AddComponent<AudioSource>();
		code.endFanfare.length = 3f;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y);
		return g;
	}

	static Collider2D Circle(GameObject g, float radius) {
		Collider2D c = g.AddComponent<Collider2D>();
		c.radius = radius;
		return c;
	}

	static AudioSource[] Audios(GameObject g, int count) {
		AudioSource[] audios = new AudioSource[count];
		for (int i = 0; i < count; i++) {
			audios[i] = g.AddComponent<AudioSource>();
		}
		return audios;
	}

	static GameObject Asteroid(string name, Transform parent, int hitsLeft, GameObject smaller, float radius) {
		GameObject g = Make(name, parent, 0f, 0f);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<SpriteRenderer>();
		Circle(g, radius);
		Asteroid asteroid = g.AddComponent<Asteroid>();
		asteroid.hitsLeft = hitsLeft;
		asteroid.asteroidSmall = smaller;
		return g;
	}

	static Text Label(string name, string text) {
		Text t = Make(name, null, 0f, 0f).AddComponent<Text>();
		t.text = text;
		return t;
	}
}
