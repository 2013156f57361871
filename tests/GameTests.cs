/*
 * Every test begins with Load, which sets GameCode.started, queues scene 0 and runs one frame, so
 * the previous test's objects are destroyed and a fresh scene is built, woken and updated. Play
 * then presses its keys in the first of its frames and runs the rest of the given time with no
 * keys; Until runs frames until a condition holds. Live collects components only from objects
 * active in the hierarchy, so prefab templates and hidden objects never count.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the real scene 0 through the real scripts. One class, as the scripts' statics are shared.
public class GameTests {

	/// <summary>
	/// A static constructor runs once, so Scene.Build is added a single time and stays at index 0.
	/// </summary>
	static GameTests() {
		Player.scenes.Add(Scene.Build);
	}

	static GameCode Game => GameCode.instance;

	static void Load(bool started = true) {
		// Set before the load so the new scene's GameCode reads it; false leaves the start menu
		// up, as the first test shows.
		GameCode.started = started;
		Player.LoadScene(0);
		Player.Frame();
	}

	static void Play(float seconds, params KeyCode[] keys) {
		Player.Frame(keys);
		// Counts from 1 because the keyed frame is one of them: 0.1 s gives Round(5) = 5 frames in
		// all, and 0.02 s gives just the keyed one.
		for (int i = 1; i < Math.Round(seconds / Time.deltaTime); i++) {
			Player.Frame();
		}
	}

	static bool Until(Func<bool> done) {
		// At most 500 frames, which is 10 s at 0.02 s each; the last check is returned so the
		// caller can assert it.
		for (int i = 0; i < 500 && !done(); i++) {
			Player.Frame();
		}
		return done();
	}

	static T[] Live<T>() {
		// Only the first component of type T on each object counts.
		return Player.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	[Fact]
	public void StartMenuHidesTheGameUntilAnyKey() {
		Load(false);
		Assert.True(Game.textStartMenu.activeSelf);
		Assert.False(Game.ship.gameObject.activeSelf || Game.asteroids.activeSelf);
		Play(0.04f, KeyCode.S);
		Assert.False(Game.textStartMenu.activeSelf);
		Assert.True(Game.ship.gameObject.activeSelf && Game.asteroids.activeSelf);
		// A start force of at most 1.5 on each axis, for one step.
		Assert.All(Game.asteroids.GetComponentsInChildren<Rigidbody2D>(), a => Assert.True(Math.Max(Math.Abs(a.velocity.x), Math.Abs(a.velocity.y)) <= 1.5f * Time.deltaTime));
	}

	[Fact]
	public void PushActsOnceWhenTheSignalReachesTheShip() {
		Load();
		Rigidbody2D body = Game.ship.GetComponent<Rigidbody2D>();
		Play(0.1f, KeyCode.W);
		Assert.Equal(1f, body.velocity.y, 3);
		Play(0.4f);
		Assert.Equal(2f, body.velocity.y, 3);
		Assert.Equal(50, Game.ship.pBack.particleCount);
		Play(1f);
		Assert.Equal(2f, body.velocity.y, 3);
		Assert.Equal(50, Game.ship.pBack.particleCount);
	}

	[Fact]
	public void ShotFiresOncePerReloadAndOnlyWithAmmo() {
		Load();
		Play(0.02f, KeyCode.Space);
		Assert.Equal(new Vector3(0f, -4.5f), Live<Signal>().Single().transform.position);
		Play(0.02f, KeyCode.Space);
		Assert.True(Until(() => Game.ammo < 3));
		Play(0.2f);
		Assert.Equal(2, Game.ammo);
		Assert.Equal(2, Game.ammoIconsRoot.GetComponentsInChildren<SpriteRenderer>().Length);
		Projectile[] fired = Live<Projectile>();
		Assert.Single(fired);
		Play(0.6f);
		// Ammo is emptied by hand so that the next shot shows what happens with none left.
		Game.ammo = 0;
		Play(0.02f, KeyCode.Space);
		Assert.True(Until(() => Live<Signal>().Length == 0));
		Assert.Equal(0, Game.ammo);
		Assert.Empty(Live<Projectile>().Except(fired));
	}

	[Fact]
	public void ProjectileSplitsABigAsteroidAndASmallOneGoesWhole() {
		Load();
		Func<int> small = () => Game.asteroids.GetComponentsInChildren<Asteroid>().Count(a => a.hitsLeft == 0);
		Play(0.02f, KeyCode.Space);
		Assert.True(Until(() => small() == 3));
		Assert.Equal(6, Game.asteroids.GetComponentsInChildren<Asteroid>().Length);
		Play(0.02f, KeyCode.Space);
		Assert.True(Until(() => small() == 2));
		Play(0.5f);
		Assert.Equal(5, Game.asteroids.GetComponentsInChildren<Asteroid>().Length);
	}

	[Fact]
	public void TwoHitsEndTheGameAndLockKeysForASecond() {
		Load();
		Play(0.02f, KeyCode.A);
		Assert.Equal(new Vector3(0f, -4.5f), Live<Signal>().Single().transform.position);
		Assert.True(Until(() => Game.textGameOver.activeSelf));
		// A destroyed ship compares equal to null, because the stub's == treats destroyed objects
		// as null.
		Assert.True(Game.ship == null);
		GameCode game = Game;
		Play(0.5f, KeyCode.W);
		Assert.Same(game, Game);
		Play(0.6f);
		Play(0.04f, KeyCode.W);
		Assert.NotSame(game, Game);
	}

	[Fact]
	public void DeleteSkipsToTheEnd() {
		Load();
		Play(0.02f, KeyCode.Delete);
		Assert.Equal(-9f, Game.ship.transform.position.x);
		Assert.InRange(Game.ship.transform.position.y, 4.75f, 4.8f);
		Assert.True(Until(() => Game.textCompleted.activeSelf));
		Assert.Equal("Completed in\n" + Time.timeSinceLevelLoad.ToString("F2") + " seconds!\nOutstanding work\ncommander!", Game.textElapsed.text);
		Assert.False(Game.ammoIconsRoot.activeSelf || Game.textDelay.activeSelf || Game.goalLine.activeSelf);
		Assert.True(Until(() => !Game.planet.activeSelf));
		Assert.Empty(Game.asteroids.GetComponentsInChildren<Asteroid>());
	}

	[Fact]
	public void DelayTextIsHalfTheDistanceToTheAntenna() {
		Load();
		Game.ship.GetComponent<Rigidbody2D>().velocity = new Vector2();
		// Seven units above the antenna at (0, -4.5); half of 7 is the 3.50 expected.
		Game.ship.transform.position = new Vector3(0f, 2.5f);
		Play(0.02f);
		Assert.Equal("Signal delay: 3.50", Game.textDelay.GetComponent<Text>().text);
	}

	[Fact]
	public void ExplosionScalesByBrightnessShakesTheCameraAndGoes() {
		Load();
		Game.Explosion(new Vector2(1f, 1f), 0.5f);
		Play(0.02f);
		Explosion explosion = Live<Explosion>().Single();
		ParticleSystem particles = explosion.GetComponent<ParticleSystem>();
		Assert.Equal(0.5f, particles.main.startSize.constantMax);
		Assert.Equal(2f, particles.main.startLifetimeMultiplier);
		Assert.Equal(75f, particles.emission.rateOverTimeMultiplier);
		Assert.Equal(0.98f, explosion.GetComponent<LensFlare>().brightness, 3);
		Assert.NotEqual(Game.originalCameraPosition, Camera.main.transform.position);
		Play(1.1f);
		Assert.Equal(Game.originalCameraPosition, Camera.main.transform.position);
		// By now 1.12 s have passed since the call, and by the next check 3.12 s; both checks read
		// the destroyed state through the stub's ==.
		Assert.True(explosion != null);
		Play(2f);
		Assert.True(explosion == null);
	}

	[Fact]
	public void BackspaceStartsANewGameAtAnyTime() {
		Load();
		GameCode game = Game;
		Play(0.04f, KeyCode.Backspace);
		Assert.NotSame(game, Game);
		Assert.True(Game.ship.gameObject.activeSelf);
	}
}
