/*
 * Plays a one-off explosion whose flare, particle size, lifetime and emission all scale with
 * brightness. It shakes the camera for a second and removes itself once its particles die.
 * brightness must be set before Start runs, as GameCode.Explosion does right after Instantiate.
 */
using System;
using System.Collections;
using UnityEngine;

public class Explosion : MonoBehaviour {

	private LensFlare flare;
	public float brightness = 1f;
	
	private ParticleSystem ps;
	
	private void Awake() {
		flare = GetComponent<LensFlare>();
		ps = GetComponent<ParticleSystem>();
	}
	
	private void Start() {
		flare.brightness = brightness * 2f;
		ParticleSystem.MainModule ma = ps.main;
		ps.Stop();
		ParticleSystem.MinMaxCurve size = ma.startSize;
		size.constantMin *= brightness;
		size.constantMax *= brightness;
		ma.startSize = size;
		// For brightness 0.5 this gives a flare of 1, a lifetime multiplier of 2 and an emission
		// of 75 per second.
		ma.startLifetimeMultiplier = brightness * 4f;
		ParticleSystem.EmissionModule em = ps.emission;
		em.rateOverTimeMultiplier = brightness * 150f;
		ps.Play();
		StartCoroutine(CamShake());
	}
	
	private void Update() {
		flare.brightness -= Time.deltaTime;		
		if (!ps.IsAlive()) {
			Destroy(gameObject);
		}
	}
	
	IEnumerator CamShake(){
    	float duration = 1f;
    	float intensity = 0.2f;
    	// Screenshake
    	while (duration > 0) {
	    	duration -= Time.deltaTime;
			// Each axis offset starts at up to ±0.1 and shrinks to 0 as duration runs out.
			Camera.main.transform.position = GameCode.instance.originalCameraPosition + new Vector3((UnityEngine.Random.value - 0.5f) * duration * intensity, (UnityEngine.Random.value - 0.5f) * duration * intensity, (UnityEngine.Random.value - 0.5f) * duration * intensity);
			yield return null;
		}
		Camera.main.transform.position = GameCode.instance.originalCameraPosition;
	}
}
