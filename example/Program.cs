// The start: does the host's part that Unity would, with the game's scripts and the engine
// stand-in in stubs/. It builds the prefabs and the round scene, feeds the keys and clicks read
// from standard input ("<seconds> <name>" a line) and runs the fixed steps.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	static readonly string[] buttons = { "Start", "Reload", "End" };

	public static void Main () {
		var events = Console.In.ReadToEnd ().Split ('\n', StringSplitOptions.RemoveEmptyEntries)
			.Select (l => l.Split (' ', StringSplitOptions.RemoveEmptyEntries))
			.Select (p => (time: float.Parse (p[0], CultureInfo.InvariantCulture), name: p[1])).ToList ();
		Round ();
		// 40 s is well past the last prompt and its miss.
		while (!Engine.quit && Time.time < 40) {
			// Half a step of slack, as an event's time seldom falls on a step exactly.
			float now = Time.time + Time.deltaTime / 2;
			Engine.held.Clear ();
			foreach (var e in events.Where (e => e.time <= now && !buttons.Contains (e.name) && now < e.time + 0.1f)) {
				Engine.held.Add (e.name);
			}
			foreach (var e in events.Where (e => e.time <= now && buttons.Contains (e.name)).ToList ()) {
				events.Remove (e);
				GameObject.Find (e.name).SendMessage ("OnMouseDown");
			}
			if (!Engine.quit) {
				Engine.Step ();
			}
		}
	}

	/// <summary>
	/// Starts afresh at time 0: registers the prompt prefabs, makes the round build scenes 0 and 1
	/// and loads scene 0.
	/// </summary>
	public static void Round () {
		Engine.Reset ();
		foreach (string name in new[] { "Down", "Left", "Right", "s", "a", "d" }) {
			GameObject prefab = new GameObject (name);
			prefab.tag = "Pattern";
			prefab.AddComponent<Rigidbody2D> ().mass = 100;
			prefab.AddComponent<BoxCollider2D> ();
			prefab.AddComponent<Movement> ();
			Engine.scene.Remove (prefab);
			Engine.prefabs[name] = prefab;
		}
		Engine.buildScenes.Add (Scene);
		Engine.buildScenes.Add (Scene);
		Application.LoadLevel (0);
	}

	static void Scene () {
		Player player = Animated ("Player").AddComponent<Player> ();
		GameObject zoneObject = Animated ("Zone");
		zoneObject.transform.position = new Vector3 (-4, 4, 0);
		zoneObject.AddComponent<BoxCollider2D> ();
		AcceptState zone = zoneObject.AddComponent<AcceptState> ();
		zone.play = player;
		Animated ("Generate").AddComponent<Generate> ().accpt = zone;
		hearth hearts = new GameObject ("Hearts").AddComponent<hearth> ();
		hearts.hearth1 = Animated ("Heart1").AddComponent<hearthitem> ();
		hearts.hearth2 = Animated ("Heart2").AddComponent<hearthitem> ();
		hearts.hearth3 = Animated ("Heart3").AddComponent<hearthitem> ();
		hearts.acptSt = zone;
		player.HearthRef = hearts;
		new GameObject ("Music").AddComponent<Music> ();
		new GameObject ("Start").AddComponent<StartBtn> ();
		new GameObject ("Reload").AddComponent<ReloadGame> ();
		new GameObject ("End").AddComponent<EndBtn> ();
	}

	static GameObject Animated (string name) {
		GameObject g = new GameObject (name);
		g.AddComponent<Animator> ();
		return g;
	}
}
