/*
 * A signal grows from near zero to full size and then destroys itself. The first ship it touches
 * receives its thrust or fire command, after which the signal fades. A fire signal is tinted red
 * and any other signal blue.
 */
using System.Collections;
using UnityEngine;

public class Signal : MonoBehaviour {

	public Vector2 force;
	public bool fire = false;
	private bool signalReceived = false;
	
	private float fadeOut;
	
	private void Awake() {
		transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
	}
	
	private void Start() {
		StartCoroutine(StartTransmit());
	}
	
    private IEnumerator StartTransmit() {
    	Vector3 scale = transform.localScale;
    	// In x seconds
    	while (transform.localScale.x < 1f) {
    		// Scale grows by a fifth of deltaTime per frame, so going from 0.001 to 1 takes about
    		// 5 seconds.
    		float scaleStep = Time.deltaTime / 5f;
			scale.x += scaleStep;
    		scale.y += scaleStep;
    		scale.z += scaleStep;
			transform.localScale = scale;
			Color c = GetComponent<SpriteRenderer>().color;
			
			if (signalReceived) {
				fadeOut += Time.deltaTime / 100f;
			} else if (GameCode.instance.gameIsOver) {
				fadeOut += Time.deltaTime / 100f;
			}
			
			if (fire) {
				// Alpha is read back from the renderer each frame, so fadeOut is subtracted again
				// every frame and the fade speeds up.
				c = new Color(1f, 0.2f, 0.2f, c.a - fadeOut);
			} else {
				c = new Color(0.2f, 0.2f, 1f, c.a - fadeOut);
			}
			
			GetComponent<SpriteRenderer>().color = c;
			yield return null;
		}
		Destroy(gameObject);
    }
    
	private void OnTriggerEnter2D(Collider2D other) {
		if (signalReceived) {
			return;
		}
		Ship ship = other.GetComponentInParent<Ship>();
		if (ship != null) {
			signalReceived = true;
			ship.audios[8].Play();
			if (fire) {
				ship.Fire();
			} else {
				ship.Thrust(force);
			}
		}
	}
}
