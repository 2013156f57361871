/*
 * Places the planet at the bottom centre of the screen, raised by half its sprite height.
 */
using UnityEngine;

public class Planet : MonoBehaviour {

	private void Start() {
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2f, 0f, 10f)) + new Vector3(0f, GetComponentInChildren<SpriteRenderer>().bounds.extents.y);
	}
}
