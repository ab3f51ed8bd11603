using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does (prompts, hits, misses, hearts, keys, music, buttons),
/// each from the example's freshly loaded round at time 0, then the rules that they rest on.
/// </summary>
public class GameTests {
	public GameTests () {
		// Every test needs a fresh round, because the static engine carries the scene, the frame
		// count and the held keys over from the previous test.
		Program.Round ();
	}

	static void Run (float until, params string[] keys) {
		Engine.held = new HashSet<string> (keys);
		// Time.time is a float built from frame * 0.02, so it can land a hair over the target. The
		// 0.001 of slack stops the loop from taking one step too many.
		while (Time.time < until - 0.001f) {
			Engine.Step ();
		}
	}

	static bool Shows (string name, string parameter) {
		return GameObject.Find (name).GetComponent<Animator> ().GetBool (parameter);
	}

	static AcceptState Zone => GameObject.Find ("Zone").GetComponent<AcceptState> ();

	[Fact]
	public void PromptsSpawnMoveLeftCoastAndGoOutOfView () {
		Run (0.1f);
		Assert.Null (GameObject.Find ("s(Clone)"));
		Run (0.12f);
		GameObject prompt = GameObject.Find ("s(Clone)");
		Assert.Equal ("Pattern", prompt.tag);
		Assert.Equal (8f, prompt.transform.position.x);
		Assert.Equal (4f, prompt.transform.position.y);
		Run (0.5f);
		Assert.Equal (-5f, prompt.GetComponent<Rigidbody2D> ().velocity.x, 3);
		float x = prompt.transform.position.x;
		Run (0.6f);
		Assert.Equal (x - 0.5f, prompt.transform.position.x, 3);
		Assert.Equal (-5f, prompt.GetComponent<Rigidbody2D> ().velocity.x, 3);
		prompt.transform.position = new Vector3 (4, 9, 0);
		Run (0.62f);
		Assert.DoesNotContain (prompt, Engine.scene);
		// A reloaded round keeps to its schedule from the load.
		GameObject.Find ("Reload").SendMessage ("OnMouseDown");
		// Reload at 0.62 sets loadFrame to frame 31. The prompt is then due 0.12 s after the load,
		// which is at 0.74, not at 0.12 on the global clock.
		Run (0.72f);
		Assert.Null (GameObject.Find ("s(Clone)"));
		Run (0.74f);
		Assert.NotNull (GameObject.Find ("s(Clone)"));
	}

	[Fact]
	public void HeldKeyHitsThePromptInTheZone () {
		Run (2.4f);
		GameObject prompt = GameObject.Find ("s(Clone)");
		Run (2.44f, "s");
		Assert.DoesNotContain (prompt, Engine.scene);
		Assert.True (Shows ("Zone", "Green"));
		Assert.True (Shows ("Generate", "Okay"));
		Run (2.62f);
		Assert.True (Shows ("Zone", "Green"));
		Run (2.64f);
		Assert.False (Shows ("Zone", "Green"));
		Assert.False (Shows ("Generate", "Okay"));
	}

	[Fact]
	public void PromptLeavingTheZoneUnhitIsAMiss () {
		Run (2.74f);
		GameObject prompt = GameObject.Find ("s(Clone)");
		Assert.False (Zone.angry);
		Run (2.78f);
		Assert.DoesNotContain (prompt, Engine.scene);
		Assert.True (Zone.angry);
		Assert.True (Shows ("Zone", "Damage"));
		Assert.True (Shows ("Generate", "Angry"));
	}

	[Fact]
	public void ArrowKeyWithTheZoneEmptyIsDamageALetterKeyIsNot () {
		Run (1f);
		Run (1.1f, "s");
		Assert.False (Zone.damage);
		Run (1.2f);
		Run (1.3f, "left");
		Assert.True (Zone.damage);
		Assert.True (Shows ("Zone", "Damage"));
	}

	[Fact]
	public void DamageTurnsTheHeartsBlueAndTheThirdIsDeath () {
		Run (2.8f);
		Assert.True (Shows ("Heart1", "blue"));
		Assert.False (Shows ("Heart2", "blue"));
		Assert.False (Shows ("Player", "die"));
		Run (4f);
		Assert.True (Shows ("Heart2", "blue"));
		Assert.True (Shows ("Heart3", "blue"));
		Assert.True (GameObject.Find ("Hearts").GetComponent<hearth> ().die);
		Assert.True (Shows ("Player", "die"));
	}

	[Fact]
	public void HeldKeySetsItsFieldFromTheStepAfterItGoesDown () {
		Player player = GameObject.Find ("Player").GetComponent<Player> ();
		// The assertions expect the key to be read a step late: key3 is still 0 after the first
		// step with d held and is 1 after the second.
		Run (0.02f, "d");
		Assert.Equal (0, player.key3);
		Run (0.04f, "d");
		Assert.Equal (1, player.key3);
		Assert.True (Shows ("Player", "d"));
		Run (0.06f);
		Assert.Equal (0, player.key3);
		Assert.False (Shows ("Player", "d"));
		Run (0.1f, "down");
		Assert.Equal (1, player.Key5);
		Assert.True (Shows ("Player", "down"));
	}

	[Fact]
	public void SpheresRiseTo32TimesTheirBandsPeak () {
		// Bin i holds i/100. For example, the band of bins 3 to 6 peaks at bin 6, which holds
		// 0.06, so its sphere should reach a height of 32 * 0.06 = 1.92.
		Engine.spectrum = Enumerable.Range (0, 64).Select (i => i / 100f).ToArray ();
		Run (0.2f);
		List<GameObject> spheres = Engine.scene.Where (g => g.name == "Sphere").ToList ();
		Assert.Equal (7, spheres.Count);
		// Bands as check forms them: bins 1-2, 3-6, 7-14, 15-30, 31-62 and 63.
		int[] peaks = { 0, 2, 6, 14, 30, 62, 63 };
		for (int k = 1; k < 7; k++) {
			Assert.Equal (32 * peaks[k] / 100f, spheres[k].transform.position.y, 3);
		}
	}

	[Fact]
	public void ButtonsLoadTheirScenesAndQuit () {
		var loaded = new List<int> ();
		for (int i = 0; i < 2; i++) {
			// The for loop shares one i across its iterations, so each closure needs its own copy.
			// Without it, both wrappers would see i as 2.
			int n = i;
			// Keeps the old builder before the slot is overwritten, so the wrapper calls it rather
			// than calling itself.
			System.Action build = Engine.buildScenes[n];
			Engine.buildScenes[n] = () => { loaded.Add (n); build (); };
		}
		Run (0.1f);
		GameObject zone = GameObject.Find ("Zone");
		GameObject.Find ("Start").SendMessage ("OnMouseDown");
		Assert.DoesNotContain (zone, Engine.scene);
		GameObject.Find ("Reload").SendMessage ("OnMouseDown");
		Assert.Equal (new[] { 0, 1 }, loaded);
		Assert.False (Engine.quit);
		GameObject.Find ("End").SendMessage ("OnMouseDown");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void LeftArrowHitsTheLowercaseLeftPrompt () {
		Run (16.6f);
		GameObject prompt = GameObject.Find ("Left(Clone)");
		Run (18.9f);
		Run (19.1f, "left");
		Assert.DoesNotContain (prompt, Engine.scene);
		Assert.True (Zone.green);
	}

	[Fact]
	public void ArrowKeyAfterAHitWithTheZoneEmptyIsDamage () {
		Run (2.4f);
		Run (2.5f, "s");
		Run (2.7f);
		Assert.False (Zone.damage);
		Run (2.8f, "left");
		Assert.True (Zone.damage);
	}
}
