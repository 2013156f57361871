using UnityEngine;
using UnityEngine.UI;

public class CalculateDelay : MonoBehaviour {
	
	public Transform ship;
	public Transform antenna;
	
	private void Update() {
		// Update text for delay if the ship is in the scene
		if (ship != null) {
			// Half the ship-to-antenna distance, matching the signal's growth rate; e.g. a
			// distance of 7 units shows "3.50".
			GetComponent<Text>().text = "Signal delay: " + (Vector3.Distance(ship.position, antenna.position) / 2f).ToString("F2");
		}
	}
}
