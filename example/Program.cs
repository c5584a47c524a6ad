/*
 * Runs the game headless from the console: it registers the scenes, opens the level named by the
 * first argument (Game by default), then reads one command per line and turns it into one or more
 * engine frames with the matching input. After each accepted command it prints one line of what is
 * shown; a line that does not parse prints the usage instead. The loop ends at the end of input,
 * or once the game asks to quit.
 */
using System;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The engine's part: loads a scene, runs frames on typed commands and prints what a player sees.
static class Program {
	const string Usage = "commands: wait N [S] | click | hold X Y N | esc | slide V";

	static void Main(string[] args) {
		// Set before Open, because Open reads the prefs from this file.
		Engine.prefsFile = "PlayerPrefs.txt";
		Scenes.Register();
		Engine.Open(args.Length > 0 ? args[0] : "Game");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			// Splitting drops empty entries, so repeated spaces between words do no harm.
			if (!Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) {
				Console.WriteLine(Usage);
				continue;
			}
			Console.WriteLine(Shown());
		}
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	static bool Run(string[] w) {
		float[] n = new float[w.Length];
		for (int i = 1; i < w.Length; i++) {
			// n[0] stays 0; every word after the command must be a number, so "wait x" prints the
			// usage.
			if (!float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]))
				return false;
		}
		string command = w.Length > 0 ? w[0] : "";
		if (command == "wait" && (w.Length == 2 || w.Length == 3)) {
			// "wait 30 0.1" runs 30 frames of 0.1 s each; without S a frame is 1/60 s. The step
			// stays set for later commands.
			Time.deltaTime = w.Length == 3 ? n[2] : 1f / 60;
			for (int i = 0; i < n[1] && !Engine.quit; i++)
				Engine.Frame();
		}
		else if (command == "click" && w.Length == 1) {
			Engine.Frame(true, true);
		}
		else if (command == "hold" && w.Length == 4) {
			Input.mousePosition = new Vector3(n[1], n[2], 0);
			// The button is held in all N frames but pressed only in the first one.
			for (int i = 0; i < n[3] && !Engine.quit; i++)
				Engine.Frame(true, i == 0);
		}
		else if (command == "esc" && w.Length == 1) {
			Engine.Frame(escape: true);
		}
		else if (command == "slide" && w.Length == 2) {
			// Every live slider takes the value; a slider only calls its listeners when the value
			// differs.
			foreach (UnityEngine.UI.Slider slider in Object.FindObjectsOfType<UnityEngine.UI.Slider>())
				slider.value = n[1];
			Engine.Frame();
		}
		else {
			return false;
		}
		return true;
	}

	// The frame, the shown texts and pictures, the GUI boxes and the visible objects of each tag.
	static string Shown() {
		List<string> parts = new List<string> { "frame " + Time.frameCount };
		parts.AddRange(Object.FindObjectsOfType<GUIText>().Where(t => t.enabled).Select(t => t.text));
		parts.AddRange(Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.enabled).Select(t => t.text));
		parts.AddRange(Object.FindObjectsOfType<GUITexture>().Where(t => t.enabled).Select(t => t.name));
		if (Engine.boxes.Count > 0)
			parts.Add(string.Join(" ", Engine.boxes));
		IEnumerable<string> tags = Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && r.tag != "Untagged")
			.GroupBy(r => r.tag).Select(g => g.Key + " " + g.Count());
		if (tags.Any())
			parts.Add(string.Join(" ", tags));
		return string.Join(" | ", parts);
	}
}
