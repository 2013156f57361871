/*
 * Holds the central game state, reached through the static instance. It shows the menu or starts
 * play depending on the static started flag, tracks elapsed time and ammo, and handles completion,
 * game over and restart. Restart reloads scene 0, which rebuilds every non-static field, while
 * started survives the reload so the next Start skips the menu. Other scripts call Explosion,
 * UseAmmo and PlayRandomFromRange through instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameCode : MonoBehaviour {

	public static GameCode instance;
	
	public GameObject planet;
	
	public GameObject asteroids;
	
	public Ship ship;
	
	public GameObject explosion;
	
	public GameObject textStartMenu;
	public GameObject textCompleted;
	public Text textElapsed;
	public GameObject textGameOver;
	public GameObject textDelay;
	
	public GameObject ammoIconsRoot;
	private SpriteRenderer[] ammoIcons;
	
	public GameObject goalLine;
	
	public AudioSource[] audios;
	public AudioSource music;
	
	public AudioSource endFanfare;
	
	public static bool started = false;
	
	private float elapsedTime = 0f;
	public bool gameIsOver = false;
	public bool keysAreLocked = false;
	
	public Vector3 originalCameraPosition;

	public int ammo;
	
	private void Awake() {
		instance = this;
		originalCameraPosition = Camera.main.transform.position;
	}

	private void Start() {
		if (started) {
			textStartMenu.SetActive(false);
			textCompleted.SetActive(false);
			asteroids.SetActive(true);
			ship.gameObject.SetActive(true);
		} else {
			textStartMenu.SetActive(true);
			asteroids.SetActive(false);
			textCompleted.SetActive(false);
			ship.gameObject.SetActive(false);
			// Setting gameIsOver while the menu shows stops the timer and lets any key press start
			// the game through Update.
			gameIsOver = true;
		}
		ammoIcons = ammoIconsRoot.GetComponentsInChildren<SpriteRenderer>();
		// Ammo equals the number of icon sprites under ammoIconsRoot, and UseAmmo hides them from
		// the last one backward.
		ammo = ammoIcons.Length;
	}
	
	/// <summary>
	/// Returns the count after decrementing; a negative result means no shot was available, and the
	/// count stays 0. The icon index stays in range only while it is non-negative.
	/// </summary>
	public int UseAmmo() {
		ammo--;
		if (ammo >= 0) {
			ammoIcons[ammo].gameObject.SetActive(false);
		} else {
			ammo = 0;
			return -1;
		}
		return ammo;
	}
	
	public void NewGame() {
		started = true;
    	SceneManager.LoadScene(0);
    }
	
	public void CompleteGame() {
		Analytics.CustomEvent("gameCompleted", new Dictionary<string, object>() {{"elapsedTime", elapsedTime}, {"ammoLeft", ammo}});
		endFanfare.Play();
		music.Stop();
		gameIsOver = true;
		textCompleted.SetActive(true);
		ammoIconsRoot.SetActive(false);
		textDelay.SetActive(false);
		goalLine.SetActive(false);
		StartCoroutine(DestroyAllAsteroids());
		StartCoroutine(LockKeys());
		textElapsed.text = "Completed in\n" + elapsedTime.ToString("F2") + " seconds!\nOutstanding work\ncommander!";
	}
	
	IEnumerator DestroyAllAsteroids() {
		// Asteroids are cleared only after the fanfare ends, one every 0.05 seconds, and the sweep
		// finishes with a brightness-3 explosion at the planet.
		while (endFanfare.isPlaying) {
			yield return null;
		}
		Asteroid[] asts = asteroids.GetComponentsInChildren<Asteroid>();
		foreach (Asteroid ast in asts) {
			ast.SplitHard();
			yield return new WaitForSeconds(0.05f);
		}
		Explosion(planet.transform.position, 3f);
		planet.SetActive(false);
	}
	
	public void GameOver() {
		Analytics.CustomEvent("gameOver", new Dictionary<string, object>() {{"elapsedTime", elapsedTime}, {"ammoLeft", ammo}});
		audios[3].Play();
		music.Stop();
		gameIsOver = true;
		StartCoroutine(LockKeys());
		textGameOver.SetActive(true);
	}
	
	IEnumerator LockKeys() {
		keysAreLocked = true;
		// For one second after the game ends, key presses do not trigger the restart in Update.
		yield return new WaitForSeconds(1f);
		keysAreLocked = false;
	}
	
	private void Update() {
		if (!gameIsOver) {
			// The time freezes at its last value once gameIsOver is set, and that frozen value is
			// what the analytics events and the completion text report.
			elapsedTime = Time.timeSinceLevelLoad;
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
		if (Input.GetKeyDown(KeyCode.Backspace)) {
			NewGame();
		}
		if (gameIsOver && !keysAreLocked && Input.anyKeyDown) {
			NewGame();
		}
	}
	
	public void Explosion(Vector2 position, float brightness) {
		PlayRandomFromRange(audios, 0, 2);
		GameObject exp = Instantiate(explosion, position, Quaternion.identity);
		exp.GetComponent<Explosion>().brightness = brightness;
	}
	
	public void PlayRandomFromRange(AudioSource[] audios, int first, int last) {
		// last inclusive
		int k = UnityEngine.Random.Range(first, last+1);
		audios[k].Play();
	}
}
