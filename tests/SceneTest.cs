using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh scene with its own PlayerPrefs file and a seeded Random.</summary>
public abstract class SceneTest : IDisposable {
	protected GameScene scene;
	protected GameController game;
	protected readonly string prefs = Path.GetTempFileName();
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest() {
		Console.SetOut(output);
		Restart();
	}
	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	/// <summary>Starts the program again on the same saved preferences.</summary>
	protected void Restart() {
		scene = new GameScene(prefs, 7);
		game = scene.game;
	}

	protected void Click(params string[] names) {
		foreach (string name in names) Assert.Null(scene.Click(name));
	}

	protected void StartLevel(int level) => Click("play", "level" + level, "start", "OK");

	protected void Tap(Component c) {
		Vector3 p = GameScene.ScreenOf(c.gameObject);
		scene.Tap(p.x, p.y);
	}

	/// <summary>Waits, a frame at a time, for up to the given game time.</summary>
	protected void WaitFor(Func<bool> done, float seconds = 40) {
		for (float t = 0; !done(); t += GameScene.FrameTime) {
			Assert.True(t < seconds, "timed out");
			scene.Frame();
		}
	}

	/// <summary>Taps every zombie that comes on screen until done.</summary>
	protected void Defend(Func<bool> done) => WaitFor(() => {
		ZombieController z = scene.Zombies().FirstOrDefault(z => GameScene.ScreenOf(z.gameObject).y < 1800);
		if (z != null) Tap(z);
		return done();
	});

	/// <summary>The next zombie of the type to be fully on screen.</summary>
	protected ZombieController Arrived(int type) {
		ZombieController z = null;
		WaitFor(() => (z = scene.Zombies().FirstOrDefault(z => z.zombieType == type && GameScene.ScreenOf(z.gameObject).y < 1800)) != null);
		return z;
	}

	/// <summary>A zombie set up from the scene's prefab as ZombieCreatorController does, at world x, y.</summary>
	protected ZombieController Spawn(int type, float x, float y) {
		GameObject box = UnityEngine.Object.Instantiate(scene.zombieBoxPrefab, new Vector3(x, y, 0), Quaternion.identity);
		ZombieController z = box.GetComponent<ZombieBoxController>().zombie.GetComponent<ZombieController>();
		z.gamecontrol = scene.creator.gameControl;
		z.playAnimationWithType(type);
		return z;
	}

	/// <summary>The canvases shown, in the order the screen prints them.</summary>
	protected string[] Shown() => Regex.Matches(scene.Display(), "^== (\\w+) ==", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
	protected static string[] Sprites(string tag) => Tagged(tag).Select(o => o.GetComponent<SpriteRenderer>().sprite.name).ToArray();
	protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	protected string Saved => File.ReadAllText(prefs);
}
