// The start: does the Unity player's part with the stand-in engine. It registers the scenes in build
// order, loads scene 0 and carries out the typed commands, one a line, until the input ends.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each simulated frame advances 1/60 s, so "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames.
/// </summary>
public static class Host {
	const float Frame = 1 / 60f;

	public static void Main() {
		Engine.Boot(Scenes.All);
		string line;
		while ((line = Console.ReadLine()) != null) Do(line, Console.Out);
	}

	public static void Do(string line, TextWriter output) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word after the first is parsed with the invariant culture, and a word that does
		// not parse becomes NaN so that the guards reject it: "click 10 x" gives [10, NaN], so
		// point is false.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		bool point = numbers.Length == 2 && !numbers.Any(float.IsNaN);
		switch (words.FirstOrDefault()) {
			case null:
				return;
			case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
				// Math.Round rounds halves to even by default; a zero or negative wait runs no
				// frame.
				for (int i = 0; i < Math.Round(numbers[0] * 60); i++) Engine.Frame(Frame);
				return;
			// down and move both hold Fire1, so moving while the button is down keeps it held.
			case "down" when point:
			case "move" when point:
				Mouse(numbers, true);
				return;
			case "up" when point:
				Mouse(numbers, false);
				return;
			// Press and release take one frame each, so a button reacts on the second frame, the
			// release.
			case "click" when point:
				Mouse(numbers, true);
				Mouse(numbers, false);
				return;
			case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
				// The key is added before the frame runs, and Engine clears the list at the end of
				// the frame, so it counts as pressed for that one frame.
				Engine.keys.Add(key);
				Engine.Frame(Frame);
				return;
			case "hit" when words.Length == 2:
				Hit(words[1], output);
				return;
			case "show":
				Show(output);
				return;
		}
		// A known command with the wrong arguments fails its guard and ends up here as well.
		output.WriteLine("not a command: " + line);
	}

	// The point is in pixels from the top-left, as show prints rects.
	static void Mouse(float[] point, bool fire1) {
		// Flips y: row 100 on the 480-pixel screen becomes y 380.
		Input.mousePosition = new Vector3(point[0], Screen.height - point[1], 0);
		Engine.fire1 = fire1;
		Engine.Frame(Frame);
	}

	static void Hit(string name, TextWriter output) {
		// The prefab's ball is taken out of Engine.objects, so only a spawned copy can match.
		GameObject ball = Engine.objects.FirstOrDefault(g => g.active && g.name == "top" && g.rigidbody != null);
		GameObject other = GameObject.Find(name);
		if (ball == null || ball.rigidbody.velocity.magnitude == 0) {
			output.WriteLine("refused: the ball is not moving");
		} else if (other == null || other.GetComponent<Collider>() == null) {
			output.WriteLine("refused: no active object named " + name + " to hit");
		} else {
			// A trigger on either side sends OnTriggerEnter, as with "kale"; two solids such as
			// "kaleci" get OnCollisionEnter.
			Engine.Touch(ball, other);
			// One frame lets destroys and level loads queued by the handlers take effect before
			// the next command.
			Engine.Frame(Frame);
		}
	}

	static void Show(TextWriter output) {
		output.WriteLine("scene " + Engine.sceneName);
		Camera camera = Camera.mainCamera;
		if (camera != null) output.WriteLine("camera " + camera.transform.position + " angles " + camera.transform.rotation.eulerAngles);
		foreach (GameObject g in Engine.objects.Where(g => g.active && g.renderer != null && g.renderer.enabled)) {
			output.WriteLine("object " + g.name + " " + g.transform.position);
		}
		foreach (string draw in Engine.picture) output.WriteLine("draw " + draw);
		foreach (GameObject g in Engine.objects.Where(g => g.audio != null && g.audio.isPlaying)) {
			output.WriteLine("sound " + g.name + " volume " + g.audio.volume.ToString(CultureInfo.InvariantCulture) + (g.audio.mute ? " muted" : ""));
		}
	}
}
