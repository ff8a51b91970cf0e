// Does the engine's part: builds the scenes with the stand-in of stubs/UnityEngine, as Unity would
// load them, and runs one frame for each command typed on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene from code the way Unity would load it, so the scripts can run without the
/// engine.
/// </summary>
public static class Scenes {
	/// <summary>How long a plain frame lasts, in seconds.</summary>
	public const float Frame = 0.02f;

	/// <summary>
	/// Each entry runs on Host.Load. It must build every object that scene's scripts look up by
	/// type or name.
	/// </summary>
	public static void Register() {
		Host.scenes["menu"] = () => new GameObject("menu").AddComponent<MenuGUI>();
		Host.scenes["info"] = () => {
			QuoteGUI quote = new GameObject("info").AddComponent<QuoteGUI>();
			// The empty first line leaves QuoteGUI to supply its own text; the tests find
			// "Trawling the nets" on this screen.
			quote.text1 = "";
			quote.text3 = "- space -";
			quote.nextLevel = "game";
		};
		Host.scenes["game"] = Game;
		Host.scenes["over"] = () => {
			GameOverGUI over = new GameObject("over").AddComponent<GameOverGUI>();
			over.text1 = "GAME OVER";
			over.text3 = "- space -";
			over.nextLevel = "menu";
		};
	}

	static void Game() {
		Gameflow flow = new GameObject("Gameflow").AddComponent<Gameflow>();
		flow.supremaCount = 7;
		flow.supremaCircleRadius = 30;
		flow.supremaCircleHeight = 10;
		// Built as a template, the prefab stays out of the scene, so FindObjectsOfType never
		// counts it as one of the frames.
		flow.supremumPrefab = Host.Template(SupremumPrefab);

		SupSelector selector = new GameObject("SupSelector").AddComponent<SupSelector>();
		selector.plates = new Transform[3];
		for (int i = 0; i < 3; i++) {
			Transform plate = new GameObject("plate " + (i + 1)).transform;
			// Gives x of -2, 0 and 2 for the three plates.
			plate.position = new Vector3(2 * i - 2, -1, 3);
			// Each plate starts with one child, so copies laid on a plate are its child count less
			// one.
			new GameObject("stand").transform.parent = plate;
			selector.plates[i] = plate;
		}

		GUIscript gui = new GameObject("GUI").AddComponent<GUIscript>();
		gui.startTime = 60;
		gui.crosshair = new Texture { name = "crosshair", width = 16, height = 16 };

		Sounder sounder = new GameObject("Sounder").AddComponent<Sounder>();
		sounder.source = sounder.gameObject.AddComponent<AudioSource>();
		sounder.selecting = new AudioClip { name = "select" };
		sounder.returning = new AudioClip { name = "return" };
		sounder.time = new AudioClip { name = "time" };
		sounder.score = new AudioClip { name = "score" };
		sounder.reload = new AudioClip { name = "reload" };
	}

	/// <summary>A frame that can be picked, three hinges for shapes, three colours and three shapes.</summary>
	static GameObject SupremumPrefab() {
		GameObject root = new GameObject("Supremum");
		Supremum supremum = root.AddComponent<Supremum>();
		GameObject frame = new GameObject("frame");
		frame.transform.parent = root.transform;
		frame.AddComponent<MeshRenderer>();
		frame.AddComponent<BoxCollider>();
		frame.AddComponent<Selectable>();
		supremum.frame = frame.transform;
		supremum.hinges = new Transform[3];
		for (int i = 0; i < 3; i++) {
			supremum.hinges[i] = new GameObject("hinge " + i).transform;
			supremum.hinges[i].parent = root.transform;
			supremum.hinges[i].position = new Vector3(2 * i - 2, 0, 0);
		}
		supremum.colors = new[] {
			new Material { name = "red", color = new Color(1, 0, 0) },
			new Material { name = "green", color = new Color(0, 1, 0) },
			new Material { name = "blue", color = new Color(0, 0, 1) },
		};
		// Shape objects keep these bare names; their clones gain "(Clone)", which Look strips.
		supremum.shapes = new[] { "cube", "sphere", "cylinder" }.Select(name => {
			GameObject shape = new GameObject(name);
			shape.AddComponent<MeshRenderer>();
			shape.AddComponent<Fader>();
			return shape;
		}).ToArray();
		return root;
	}
}

public static class Program {
	/// <summary>Frames by the number that hover and click take, kept until the next level load.</summary>
	static readonly List<Supremum> numbered = new List<Supremum>();

	public static void Main(string[] args) {
		// A seed makes the dealt frames the same on every run.
		if (args.Length > 0) UnityEngine.Random.seed = int.Parse(args[0]);
		Scenes.Register();
		Host.Load("menu");
		// Shows the first load before any frame has stepped.
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			string command = words.Length > 0 ? words[0] : "";
			Supremum target = null;
			if (words.Length > 1 && (command == "hover" || command == "click")) {
				int n;
				// Numbers start at 1. A destroyed frame keeps its place in the list but compares
				// equal to null, so its number reports "no frame".
				target = int.TryParse(words[1], out n) && n >= 1 && n <= numbered.Count ? numbered[n - 1] : null;
				if (target == null) {
					Console.WriteLine("no frame " + words[1]);
					continue;
				}
			}
			switch (command) {
			case "": Host.Step(Scenes.Frame); break;
			case "space": Host.Step(Scenes.Frame, "Jump"); break;
			case "r": Host.Step(Scenes.Frame, "R"); break;
			case "right": Host.Step(Scenes.Frame, null, 1); break;
			case "wait": Host.Step(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
			// Look does not step a frame, so nothing new is printed.
			case "look": Look(); continue;
			case "hover":
			case "click":
				// A bare "hover" or "click", with no number, clears the mouse.
				Host.mouseOver = target == null ? null : target.frame.GetComponent<BoxCollider>();
				// -1 means no button comes up, so a hover only moves the mouse.
				Host.Step(Scenes.Frame, null, command == "click" ? 0 : -1);
				break;
			// An unknown command steps no frame.
			default: Console.WriteLine("commands: space, r, hover N, click N, right, wait S, look, or an empty line"); continue;
			}
			Print();
		}
	}

	/// <summary>What the frame drew and said; a level load starts the numbers again.</summary>
	static void Print() {
		foreach (string said in Host.said) Console.WriteLine(said);
		// After a load, the old frames are gone, so numbering starts again from 1.
		if (Host.said.Any(s => s.StartsWith("load: "))) numbered.Clear();
		// Frames already listed keep their numbers, and new ones are added at the end in creation
		// order.
		numbered.AddRange(((Supremum[]) UnityEngine.Object.FindObjectsOfType(typeof(Supremum))).Where(s => !numbered.Contains(s)));
	}

	/// <summary>The stand-in renderer's view: each frame in the scene with the shapes that show on it.</summary>
	static void Look() {
		for (int i = 0; i < numbered.Count; i++) {
			Supremum s = numbered[i];
			// Skipping a destroyed frame leaves the numbers of the others as they were.
			if (s == null) continue;
			IEnumerable<string> shapes = s.GetComponentsInChildren<Fader>().Select(f =>
				f.gameObject.name.Replace("(Clone)", "") + " " + f.renderer.sharedMaterial.name + " " +
				f.renderer.sharedMaterial.color.a.ToString("0.##", CultureInfo.InvariantCulture));
			string where = s.transform.parent == null ? "" : " (on " + s.transform.parent.gameObject.name + ")";
			string hidden = s.frame.renderer.enabled ? "" : " (hidden)";
			Console.WriteLine("frame " + (i + 1) + ": " + string.Join(", ", shapes) + where + hidden);
		}
	}
}
