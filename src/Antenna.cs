/*
 * Reads one key per frame and spawns a signal at the antenna's position. A and D send a sideways
 * push of 0.1, W and S send a vertical one, and Space sends a fire signal. Each signal carries its
 * force or fire flag to the ship it reaches.
 */
using UnityEngine;

public class Antenna : MonoBehaviour {

	public GameObject signalGraphic;
	public AudioSource signalAudio;
	
	private float impulsePower = 0.1f;
	
	private void Update() {
		
		// The else-if chain handles only the first matching key, so pressing two keys in the same
		// frame sends one signal.
		if (Input.GetKeyDown(KeyCode.A)) {
			TransmitHorizontal(-impulsePower);
		} else if (Input.GetKeyDown(KeyCode.D)) {
			TransmitHorizontal(impulsePower);
		} else if (Input.GetKeyDown(KeyCode.W)) {
			TransmitVertical(impulsePower);
		} else if (Input.GetKeyDown(KeyCode.S)) {
			TransmitVertical(-impulsePower);
		} else if (Input.GetKeyDown(KeyCode.Space)) {
			FireProjectile();
		}
	}
	
	private void TransmitVertical(float power) {
		signalAudio.Play();
		GameObject signal = Instantiate(signalGraphic);
		signal.transform.position = transform.position;
		signal.GetComponent<Signal>().force = new Vector2(0f, power);
	}
	private void TransmitHorizontal(float power) {
		signalAudio.Play();
		GameObject signal = Instantiate(signalGraphic);
		signal.transform.position = transform.position;
		signal.GetComponent<Signal>().force = new Vector2(power, 0f);
	}
	private void FireProjectile() {
		signalAudio.Play();
		GameObject signal = Instantiate(signalGraphic);
		signal.transform.position = transform.position;
		signal.GetComponent<Signal>().fire = true;
	}
}
