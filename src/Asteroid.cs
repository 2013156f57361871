/*
 * Drives an asteroid that starts with a random push, spin and rotation. Split breaks it into three
 * smaller pieces while it has hits left, and otherwise just explodes it. Ship and projectile
 * collisions call Split, and the end-of-game sweep calls SplitHard.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Asteroid : MonoBehaviour {

 	public GameObject asteroidSmall;
	
	private float separationForce = 6f;
	private float startVelocity = 3f;
	public int hitsLeft = 1;
	private float boundsValue;
	
	private void Start() {
		// Half the sprite width, used as the sideways offset for the pieces spawned in Split.
		boundsValue = GetComponentInChildren<SpriteRenderer>().bounds.extents.x;
		// A start force of -1.5 to 1.5 on each axis.
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.value - 0.5f, UnityEngine.Random.value - 0.5f) * startVelocity);
		// Random torque between -1 and 1.
		GetComponent<Rigidbody2D>().AddTorque((UnityEngine.Random.value - 0.5f) * 2f);
		transform.Rotate(Vector3.forward, UnityEngine.Random.value * 360f);
	}
	
	private void Update() {
	}
	
	
	public void Split() {
		// With hitsLeft 1 this branch runs and drops it to 0 before the pieces spawn, so callers
		// reading hitsLeft afterwards see the new value.
		if (hitsLeft > 0) {
			hitsLeft--;
			GameCode.instance.Explosion(transform.position, 0.5f);
			// Left asteroid
			GameObject piece = Instantiate(asteroidSmall);
			// The left and right pieces start one half-width from the centre and are pushed apart
			// with a force of 6 each way; the middle piece gets no push.
			piece.transform.position = transform.position + new Vector3(-boundsValue, 0f);
			piece.GetComponent<Rigidbody2D>().AddForce(new Vector2(-separationForce, 0f));
			piece.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.value - 0.5f);
			piece.transform.Rotate(Vector3.forward, UnityEngine.Random.value * 360f);
			// The pieces take the original's parent, so they stay grouped with the other asteroids
			// under it.
			piece.transform.parent = transform.parent;
			// Right asteroid
			piece = Instantiate(asteroidSmall);
			piece.transform.position = transform.position + new Vector3(boundsValue, 0f);
			piece.GetComponent<Rigidbody2D>().AddForce(new Vector2(separationForce, 0f));
			piece.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.value - 0.5f);
			piece.transform.Rotate(Vector3.forward, UnityEngine.Random.value * 360f);
			piece.transform.parent = transform.parent;
			// Middle asteroid
			piece = Instantiate(asteroidSmall);
			piece.transform.position = transform.position;
			piece.GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.value - 0.5f);
			piece.transform.Rotate(Vector3.forward, UnityEngine.Random.value * 360f);
			piece.transform.parent = transform.parent;
			Destroy(gameObject);
		} else {
			hitsLeft--;
			GameCode.instance.Explosion(transform.position, 0.25f);
			Destroy(gameObject);
		}
	}
	
	public void SplitHard() {
		hitsLeft = 0;
		GameCode.instance.Explosion(transform.position, 0.25f);
		Destroy(gameObject);
	}
}
