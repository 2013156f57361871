/*
 * When the projectile hits an asteroid it splits the asteroid and destroys itself; other
 * collisions leave it in flight.
 */
using System;
using UnityEngine;

public class Projectile : MonoBehaviour {
	private void OnCollisionEnter2D(Collision2D coll) {
		Asteroid ast = coll.gameObject.GetComponent<Asteroid>();
		if (ast != null) {
			Debug.Log("split from projectile " + coll.otherCollider.transform.position);
			ast.Split();
			Destroy(gameObject);
		}
	}
}
