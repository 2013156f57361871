/*
 * Controls the player ship. Antenna signals call Thrust and Fire, asteroid collisions cost hit
 * points, and crossing y 5 completes the game. Fire draws ammo from GameCode and then blocks
 * further shots for 0.75 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class Ship : MonoBehaviour {

	public GameObject projectile;
	
	public ParticleSystem pLeft;
	public ParticleSystem pRight;
	public ParticleSystem pFront;
	public ParticleSystem pBack;
	
	private int hitPoints = 2;
	
	public GameObject particlesBroken;
	
	public AudioSource[] audios;
	
	private bool reloading = false;
	
	private void Awake() {
		// The ship starts 100 pixels above the bottom centre of the screen, 10 units in front of
		// the camera.
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 100f, 10f));
	}
	
	private void Start() {
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 5f));
	}
	
	private void Update() {
		// Completed
		if (transform.position.y > 5f && !GameCode.instance.gameIsOver) {
			GetComponent<Rigidbody2D>().isKinematic = true;
			GetComponentInChildren<Collider2D>().enabled = false;
			GameCode.instance.CompleteGame();
		}
		
		if (Input.GetKeyDown(KeyCode.Delete)) {
			Analytics.CustomEvent("gameSkipped", new Dictionary<string, object>() {{"skippedToEnd", true}, {"ammoLeft", GameCode.instance.ammo}});
			transform.position = new Vector3(-9f, 4.75f, 0f);
		}
	}
	
	public void Thrust(Vector2 force) {
		GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Impulse);
		GameCode.instance.PlayRandomFromRange(audios, 2, 4);
		// Particles come from the side opposite the push: a rightward push emits from pLeft, a
		// downward one from pFront and an upward one from pBack.
		if (force.y == 0f) {
			if (force.x > 0) {
				pLeft.Emit(50);
			} else {
				pRight.Emit(50);
			}
		} else if (force.y < 0) {
			pFront.Emit(50);
		} else {
			pBack.Emit(50);
		}
	}
	
	public void Fire() {
		if (reloading) {
			return;
		}
		// A negative result means the ammo was already 0, so neither a projectile nor a reload
		// starts.
		if (GameCode.instance.UseAmmo() < 0) {
			return;
		}
		GameCode.instance.PlayRandomFromRange(audios, 4, 6);
		GameObject clone = Instantiate(projectile);
		clone.transform.position = transform.position;
		clone.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 50f));
		StartCoroutine(Reload());
	}
	
	private IEnumerator Reload() {
		reloading = true;
		yield return new WaitForSeconds(0.75f);
		reloading = false;
	}
	
	private void OnCollisionEnter2D(Collision2D coll) {
		Debug.Log(coll.gameObject.name);
		Asteroid ast = coll.gameObject.GetComponent<Asteroid>();
		if (ast != null) {
			ast.Split();
			GameCode.instance.PlayRandomFromRange(audios, 0, 1);
			// hitsLeft is read after Split has decremented it, so 0 here means the asteroid held 1
			// before this collision.
			if (ast.hitsLeft == 0) {
				Debug.Log("Ship collided with big asteroid");
				hitPoints--;
				ast.Split();
				// Slow down the ship after collision
				GetComponent<Rigidbody2D>().angularVelocity = 0f;
				GetComponent<Rigidbody2D>().velocity /= 2f;
			} else {
				Debug.Log("Ship collided with small asteroid");
				GetComponent<Rigidbody2D>().angularVelocity = 0f;
				particlesBroken.SetActive(true);
				hitPoints--;
			}
			// With hitPoints starting at 2, the second asteroid contact explodes the ship and ends
			// the game.
			if (hitPoints <= 0) {
				Debug.Log("Ship collided with an asteroid the second time");
				Explode();
				GameCode.instance.GameOver();
			}
		}
	}

	private void Explode() {
		GameCode.instance.Explosion(transform.position , 1f);
		Destroy(gameObject);
	}
}
