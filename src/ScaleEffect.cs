/*
 * Grows the object's x scale from 0 to 1 over one second with smooth easing, and leaves y and z at
 * 1.
 */
using System.Collections;
using UnityEngine;

public class ScaleEffect : MonoBehaviour {

	private void Start() {
		StartCoroutine(SqueezeOut());
	}

    private IEnumerator SqueezeOut() {
    	Debug.Log("scaling starts");
		float t = Time.time;
		// In 1 second
		while (Time.time - t < 1f) {
			// Scale
			transform.localScale = new Vector3(Mathf.SmoothStep(0f, 1f, Time.time - t), 1f, 1f);
			yield return null;
		}
    	Debug.Log("scaling ended");
    }
}
