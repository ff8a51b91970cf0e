using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each job through the example's scenes and the stand-in's frame step.</summary>
public class GameTests {

	/// <summary>
	/// Seed 5 fixes the deal, so the triples the tests look for exist. The one step lets every
	/// Start run.
	/// </summary>
	static void Load(string scene) {
		Random.seed = 5;
		Scenes.Register();
		Host.Load(scene);
		Host.Step(Scenes.Frame);
	}

	static Supremum[] Frames() { return (Supremum[]) Object.FindObjectsOfType(typeof(Supremum)); }

	/// <summary>Whether the triple's values of one trait (shape, colour, count) are all alike or all different.</summary>
	static bool Fits(Supremum[] t, int trait) {
		int sum = t.Sum(s => new[] { s.getShapeVal(), s.getColourVal(), s.getCountVal() }[trait]);
		return sum == 3 || sum == 6 || sum == 8 || sum == 15;
	}

	/// <summary>The first triple whose traits fit just where wanted says.</summary>
	static Supremum[] Triple(bool shape, bool colour, bool count) {
		Supremum[] f = Frames();
		IEnumerable<int> n = Enumerable.Range(0, f.Length);
		return (from i in n from j in n from k in n
			let t = new[] { f[i], f[j], f[k] }
			where i < j && j < k && Fits(t, 0) == shape && Fits(t, 1) == colour && Fits(t, 2) == count
			select t).First();
	}

	static void Click(Supremum s) {
		Host.mouseOver = s.frame.GetComponent<BoxCollider>();
		Host.Step(Scenes.Frame, null, 0);
	}

	static float[] Alphas(Supremum s) { return s.GetComponentsInChildren<Fader>().Select(f => f.renderer.material.color.a).ToArray(); }

	/// <summary>
	/// Subtracts the "stand" child each plate is built with.
	/// </summary>
	static int PlateCopies() { return ((SupSelector[]) Object.FindObjectsOfType(typeof(SupSelector)))[0].plates.Sum(p => p.GetChildCount() - 1); }

	[Fact]
	public void MenuAndInstructionsLeadToTheGame() {
		Load("menu");
		Assert.Contains("label: SUPREMA", Host.said);
		Host.Step(Scenes.Frame, "Jump");
		Assert.Contains("load: info", Host.said);
		Host.Step(Scenes.Frame);
		Assert.Contains(Host.said, s => s.StartsWith("label: Trawling the nets"));
		Host.Step(Scenes.Frame, "Jump");
		Assert.Contains("load: game", Host.said);
	}

	[Fact]
	public void GameStartsWithFourteenFramesOfOneShapeAndColourAndNoPoints() {
		// Set beforehand, so the assertion below shows the game resets the points.
		PlayerPrefs.SetInt("points", 3);
		Load("game");
		Assert.Equal(14, Frames().Length);
		foreach (Supremum s in Frames()) {
			Fader[] shapes = s.GetComponentsInChildren<Fader>();
			Assert.InRange(shapes.Length, 1, 3);
			Assert.Single(shapes.Select(f => f.gameObject.name + f.renderer.material.name).Distinct());
		}
		Assert.Equal(0, PlayerPrefs.GetInt("points"));
	}

	[Fact]
	public void ValidTripleScoresAddsTimeAndRemovesTheFrames() {
		Load("game");
		Supremum[] triple = Triple(true, true, true);
		foreach (Supremum s in triple) Click(s);
		Assert.Contains("sound: score", Host.said);
		Assert.Contains("label: Time: 64", Host.said);
		Assert.Equal(1, PlayerPrefs.GetInt("points"));
		Assert.All(triple, s => Assert.True(s == null));
		Assert.Equal(11, Frames().Length);
		Assert.Equal(0, PlateCopies());
	}

	[Fact]
	public void TripleSpoiledByAnyOneTraitStaysUntilARightClickClearsIt() {
		Load("game");
		for (int spoiled = 0; spoiled < 3; spoiled++) {
			Supremum[] triple = Triple(spoiled != 0, spoiled != 1, spoiled != 2);
			foreach (Supremum s in triple) Click(s);
			Assert.Contains("log: Not a match...", Host.said);
			Host.Step(Scenes.Frame);
			Assert.Equal(3, PlateCopies());
			Assert.All(triple, s => Assert.False(s.frame.renderer.enabled));

			// The mouse leaves the frames so the right click lands on none of them.
			Host.mouseOver = null;
			Host.Step(Scenes.Frame, null, 1);
			Assert.Contains("sound: return", Host.said);
			Assert.Equal(0, PlateCopies());
			Assert.All(triple, s => Assert.True(s.frame.renderer.enabled && s.frame.GetComponent<BoxCollider>().enabled));
		}
	}

	[Fact]
	public void ReloadCostsTenSecondsAndReplacesEveryFrame() {
		Load("game");
		Supremum[] old = Frames();
		Host.Step(Scenes.Frame, "R");
		Assert.Contains("sound: reload", Host.said);
		Assert.Contains("label: Time: 49", Host.said);
		Assert.All(old, s => Assert.True(s == null));
		Assert.Equal(14, Frames().Length);
	}

	[Fact]
	public void HoverFadesOnlyThatFrameUntilTheMouseLeaves() {
		Load("game");
		Supremum hovered = Frames()[0], other = Frames()[1];
		Host.mouseOver = hovered.frame.GetComponent<BoxCollider>();
		Host.Step(Scenes.Frame);
		Assert.All(Alphas(hovered), a => Assert.Equal(0.3f, a));
		Assert.All(Alphas(other), a => Assert.Equal(1f, a));
		Host.mouseOver = null;
		Host.Step(Scenes.Frame);
		Assert.All(Alphas(hovered), a => Assert.Equal(1f, a));
	}

	[Fact]
	public void CountdownEndsInGameOverWithThisRunsScoreEachRun() {
		for (int run = 0; run < 2; run++) {
			Load("game");
			foreach (Supremum s in Triple(true, true, true)) Click(s);
			Assert.Single(Host.said, "sound: score");
			// One long frame runs the clock out. The game-over load comes in the next frame.
			Host.Step(100);
			Host.Step(Scenes.Frame);
			Assert.Contains("load: over", Host.said);
			Host.Step(Scenes.Frame);
			Assert.Contains("label: Suprema extruded: 1", Host.said);
			Host.Step(Scenes.Frame, "Jump");
			Assert.Contains("load: menu", Host.said);
		}
	}

	[Fact]
	public void SounderPicksTheClipByNameAndReplaysTheLastForAnUnknownName() {
		Load("game");
		// The second broadcast replays the first clip because no clip is named "unknown".
		Messenger<string>.Broadcast("play sound", "time");
		Messenger<string>.Broadcast("play sound", "unknown");
		Assert.Equal(new[] { "sound: time", "sound: time" }, Host.said.Where(s => s.StartsWith("sound:")));
	}

	[Fact]
	public void HighlightAddsToGreenAndBlueOnceAndFalseRestores() {
		Load("game");
		Fader fader = Frames()[0].GetComponentInChildren<Fader>();
		Color original = fader.renderer.material.color;
		fader.highlight(true);
		// A second true must not add again.
		fader.highlight(true);
		Color high = fader.renderer.material.color;
		Assert.Equal(new[] { original.r, original.g + 0.3f, original.b + 0.3f, original.a }, new[] { high.r, high.g, high.b, high.a });
		fader.highlight(false);
		Assert.Equal(original, fader.renderer.material.color);
	}
}
