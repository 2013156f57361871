using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: the key names on a line are pressed together in one frame, then an optional number
// plays on that many seconds; an empty line plays one frame. Each line prints what the screen shows.
Player.scenes.Add(Scene.Build);
Player.LoadScene(0);
string line;
while (!Player.quit && (line = Console.ReadLine()) != null) {
	List<KeyCode> keys = new List<KeyCode>();
	float seconds = 0f;
	string unknown = null;
	foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
		if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) {
			seconds = s;
		} else if (Enum.TryParse(word, true, out KeyCode key)) {
			keys.Add(key);
		} else {
			unknown = word;
		}
	}
	if (unknown != null) {
		Console.WriteLine("neither a key nor a number: " + unknown);
		continue;
	}
	if (keys.Count > 0 || seconds <= 0f) {
		Player.Frame(keys.ToArray());
	}
	for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Player.quit; i++) {
		Player.Frame();
	}
	GameObject[] shown = Player.objects.Where(o => o.activeInHierarchy).ToArray();
	Ship ship = shown.Select(o => o.GetComponent<Ship>()).FirstOrDefault(c => c != null);
	IEnumerable<string> texts = shown.Select(o => o.GetComponent<Text>()).Where(t => t != null).Select(t => t.text.Replace("\n", " "));
	IEnumerable<string> sprites = shown.Where(o => o.GetComponent<SpriteRenderer>() != null).GroupBy(o => o.name).Select(g => g.Key + " " + g.Count());
	Console.WriteLine($"{Time.timeSinceLevelLoad:F2} s | ship {(ship == null ? "-" : ship.transform.position)} | {string.Join(" | ", texts)} | {string.Join(", ", sprites)}");
}
