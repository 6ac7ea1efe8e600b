/*
 * Builds in code a playable scene for the game's scripts and drives it in fixed frames. The
 * constructor clears the engine, creates the camera, controllers and prefabs, then the UI
 * canvases, and runs one frame so every Start method has run before the first command. Prefabs are
 * taken out of the scene, so only copies made from them update or are found by tag. Click, Tap and
 * Wait each advance the clock in 0.02-second frames. Display reads the enabled canvases recorded
 * by MakeCanvas, plus the tagged field objects, into text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the scene and prefabs that Unity would load, wired as the
/// scripts expect, and runs it a frame at a time with the player's clicks, taps and waits.
/// </summary>
public class GameScene {
	/// <summary>
	/// Unscaled length of one frame; Engine.Frame multiplies it by Time.timeScale, so Wait(1) runs
	/// 50 frames whatever the time scale.
	/// </summary>
	public const float FrameTime = 0.02f;
	public readonly GameController game;
	public readonly ZombieCreatorController creator;
	public readonly GameObject zombieBoxPrefab;
	/// <summary>
	/// Filled only by MakeCanvas, in creation order; Click searches the enabled ones and Display
	/// prints them in this order.
	/// </summary>
	readonly List<Canvas> canvases = new List<Canvas>();

	/// <param name="prefsFile">where PlayerPrefs live (null: beside the program)</param>
	/// <param name="seed">seeds Random (null: unseeded)</param>
	public GameScene(string prefsFile = null, int? seed = null) {
		// Must come first: it empties the object list, timers, contacts, input, time scale and
		// volume, so anything created before it would be lost.
		Engine.Reset();
		// Open drops the cached values, so the next read loads the given file.
		if (prefsFile != null) PlayerPrefs.Open(prefsFile);
		if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);

		// The MainCamera tag lets Camera.main, used by ScreenOf, find it; z of -10 puts it in
		// front of the sprites at z 0.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
		GameObject ads = new GameObject("AdManager");
		ads.AddComponent<AdManager>();
		GameObject control = new GameObject("GameController");
		game = control.AddComponent<GameController>();
		control.AddComponent<DataManager>();
		game.audioSource = control.AddComponent<AudioSource>();
		game.audioSuccesSource = control.AddComponent<AudioSource>();
		game.bgMusicAudioSource = control.AddComponent<AudioSource>();
		// Playing from the start, so Display reports the music as playing until a script stops it.
		game.bgMusicAudioSource.Play();
		game.adManager = ads;

		zombieBoxPrefab = ZombieBoxPrefab();
		game.zombieCreator = new GameObject("ZombieCreator");
		creator = game.zombieCreator.AddComponent<ZombieCreatorController>();
		creator.zombieBoxPrefab = zombieBoxPrefab;
		creator.gameControl = control;
		// Not made a prefab, so it stays in the scene and its 20 by 1 collider, placed below the
		// field, takes part in the trigger checks every frame.
		GameObject outDetect = WorldObject(null, "ZombieOutDetect", "zombieoutDetect", null, 0, -5.5f);
		outDetect.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);

		// Each copy's Animator schedules the "remove" message in Start, so it arrives 1 second of
		// scaled time after the copy's first frame.
		GameObject body = Prefab("ZombieBody", "zombiedie", "body", 1, 1, endEvent: "remove", clipLength: 1f);
		ZombieDieController die = body.AddComponent<ZombieDieController>();
		die.het = body.AddComponent<AudioSource>();
		die.crush = body.AddComponent<AudioSource>();
		game.zombieDiePrefab = body;
		game.zombieOutPrefab = Prefab("ZombieOut", "zombieout", "escaped", 1, 0.8f, endEvent: "remove", clipLength: 1f);
		game.zombieOutPrefab.AddComponent<ZombieOutController>();
		game.coinPrefab = Prefab("Coin", "coin", "coin", 0.5f, 0.5f);
		game.coinPrefab.AddComponent<CoinBoxController>();
		game.comboPrefab = Prefab("Combo", "combo", "combo", 1, 0.5f);
		game.comboPrefab.AddComponent<ComboController>();
		game.bannerPrefab = Prefab("Banner", "banner", "wave", 4, 1, endEvent: "remove", clipLength: 2f);
		game.bannerPrefab.AddComponent<BannerController>();
		// With no box collider height given, Prefab adds no box collider, so the brain gets a
		// circle collider instead.
		game.itemBrainPrefab = Prefab("Brain", "itembrain", "brain", 0.8f, 0.8f, order: 5);
		game.itemBrainPrefab.AddComponent<BrainController>();
		game.itemBrainPrefab.AddComponent<CircleCollider2D>().radius = 0.4f;
		// The third size gives a collider as large as the 2.4 by 2.4 sprite; the explosion removes
		// itself after 0.5 s.
		game.itemBombPrefab = Prefab("Bomb", "itemexplose", "explosion", 2.4f, 2.4f, 2.4f, endEvent: "remove", clipLength: 0.5f);
		game.itemBombPrefab.AddComponent<ExploseController>();
		game.itemLightningPrefab = Prefab("Lightning", "itemlightning", "lightning", 2.5f, 1.5f, 1.5f, order: 5);
		game.itemLightningPrefab.AddComponent<LightningController>();
		game.itemOilPrefab = Prefab("Oil", "itemoil", "oil", 2, 1.2f, 1.2f, order: 1);
		game.itemOilPrefab.AddComponent<OilController>();

		BuildCanvases(control);
		Frame();
	}

	/// <summary>
	/// Without a sprite no SpriteRenderer is added; the HPBar holder relies on this. Sizes are in
	/// world units, and the local position is kept relative to the parent.
	/// </summary>
	static GameObject WorldObject(GameObject parent, string name, string tag, string sprite, float x, float y, float w = 1, float h = 1) {
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (sprite != null) go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite, new Vector2(w, h));
		return go;
	}

	/// <summary>A prefab with its sprite, a box collider of the given height, and an animation that may end in an event.</summary>
	static GameObject Prefab(string name, string tag, string sprite, float w, float h, float colliderH = 0, int order = 0, string endEvent = null, float clipLength = 0) {
		// Every prefab has a sprite, which the GetComponent call on the next line needs.
		GameObject go = WorldObject(null, name, tag, sprite, 0, 0, w, h);
		go.GetComponent<SpriteRenderer>().sortingOrder = order;
		// A height of 0 means no box collider; the width always follows the sprite, e.g. Lightning
		// gets 2.5 by 1.5.
		if (colliderH > 0) go.AddComponent<BoxCollider2D>().size = new Vector2(w, colliderH);
		Animator animator = go.AddComponent<Animator>();
		animator.endEvent = endEvent;
		animator.clipLength = clipLength;
		// Removes the tree from the scene list, so it gets no Start or Update and is not found by
		// tag; it still serves as the original for Instantiate.
		Engine.Prefab(go);
		return go;
	}

	/// <summary>
	/// Cross-references are set before Engine.Prefab so that Instantiate redirects them to each
	/// copy's own zombie, shadow, shield and bar.
	/// </summary>
	static GameObject ZombieBoxPrefab() {
		GameObject box = WorldObject(null, "ZombieBox", "zombiebox", "zombiebox", 0, 0, 1, 1.2f);
		GameObject zombie = WorldObject(box, "Zombie", "zombie", "zombie", 0, 0, 1, 1.2f);
		zombie.GetComponent<SpriteRenderer>().sortingOrder = 10;
		zombie.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.2f);
		zombie.AddComponent<Animator>();
		ZombieController z = zombie.AddComponent<ZombieController>();
		box.AddComponent<ZombieBoxController>().zombie = zombie;
		z.zombieBox = box;
		z.shadow = WorldObject(box, "Shadow", "Untagged", "shadow", 0, -0.6f, 1, 0.3f);
		z.shield = WorldObject(box, "Shield", "Untagged", "shield", 0, 0, 1, 1);
		z.HPBar = WorldObject(box, "HPBar", "Untagged", null, 0, 0.8f);
		// The hp sprite is 1 by 0.1 under a holder with no sprite; Display reads this child's
		// localScale.x as the bar fill.
		z.HPBar.AddComponent<HeathBarController>().currentHPbar = WorldObject(z.HPBar, "CurrentHP", "Untagged", "hp", 0, 0, 1, 0.1f);
		Engine.Prefab(box);
		return box;
	}

	// The UI: screen pixels, each canvas centred on the screen.
	Canvas MakeCanvas(string name) {
		// Placing the canvas at the screen centre makes child offsets pixel offsets: on a 1080 by
		// 1920 screen, a button at 0, 300 lands at pixel 540, 1260.
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Canvas canvas = go.AddComponent<Canvas>();
		canvases.Add(canvas);
		return canvas;
	}

	static GameObject Ui(Component parent, string name, float x, float y) {
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static Text Label(Component parent, string name, string text, float x = 0, float y = 0) {
		Text label = Ui(parent, name, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(Component parent, string name, float x = 0, float y = 0) => Ui(parent, name, x, y).AddComponent<Image>();

	/// <summary>A button with its image; the handler may take the button itself.</summary>
	static Button MakeButton(Component parent, string name, float x, float y, Action<Button> handler, string label = null) {
		// The button's own Image comes first, so button.image has something to show the sprite on.
		GameObject go = Ui(parent, name, x, y);
		go.AddComponent<Image>();
		Button button = go.AddComponent<Button>();
		// The listener closes over the button so the handler receives it; handlers such as
		// levelPlayClick can then tell from the name which button was pressed.
		button.onClick.AddListener(() => handler(button));
		if (label != null) Label(button, "label", label);
		return button;
	}

	/// <summary>
	/// Only a named 1 by 1 sprite; unlike Resources.Load it never reads a file.
	/// </summary>
	static Sprite Art(string name) => new Sprite(name, Vector2.one);

	void BuildCanvases(GameObject control) {
		GameController g = game;
		g.homeMenuCanvas = MakeCanvas("home");
		MakeButton(g.homeMenuCanvas, "play", 0, 300, b => g.homePlayClick());
		MakeButton(g.homeMenuCanvas, "info", 0, 100, b => g.homeInfoClick());
		MakeButton(g.homeMenuCanvas, "howtoplay", 0, -100, b => g.homeHowToPlayClick());
		g.soundOnBtn = MakeButton(g.homeMenuCanvas, "sound", -200, -400, b => g.homeSoundClick());
		// Resources.Load gives null when the png is missing, and Describe then shows the button
		// without a sprite name.
		g.soundOnBtn.image.sprite = Resources.Load<Sprite>("Button/soundon");
		MakeButton(g.homeMenuCanvas, "rate", 200, -400, b => g.homeRateClick());

		g.levelCanvas = MakeCanvas("level");
		LevelController levels = g.levelCanvas.gameObject.AddComponent<LevelController>();
		levels.levelIn = Picture(g.levelCanvas, "levelIn");
		// At x 2500 the picture lies far right of any 1080-pixel screen, so Display's OnScreen
		// check leaves it out; the groups below start there too.
		levels.levelOut = Picture(g.levelCanvas, "levelOut", 2500);
		levels.levelButtons = new Button[36];
		levels.levelStar = new Image[36];
		var groups = new Image[4];
		// 4 groups of 9 fill the 36 slots; slot n is group * 9 + i and the button is named and
		// labelled n + 1.
		for (int group = 0; group < 4; group++) {
			groups[group] = Picture(g.levelCanvas, "group" + (group + 1), 2500);
			for (int i = 0; i < 9; i++) {
				int n = group * 9 + i;
				// A 3 by 3 grid: i 0 sits at -300, 300, i 4 at 0, 0 and i 8 at 300, -300.
				Button button = MakeButton(groups[group], "level" + (n + 1), (i % 3 - 1) * 300, (1 - i / 3) * 300, b => g.levelPlayClick(b), (n + 1).ToString());
				// Starts disabled, so Describe shows it as "off" until a script enables it.
				button.enabled = false;
				levels.levelButtons[n] = button;
				levels.levelStar[n] = Picture(button, "star", 0, -80);
			}
		}
		(levels.levelGroup1, levels.levelGroup2, levels.levelGroup3, levels.levelGroup4) = (groups[0], groups[1], groups[2], groups[3]);
		MakeButton(g.levelCanvas, "back", -300, -700, b => levels.backGroupLevel());
		MakeButton(g.levelCanvas, "next", 300, -700, b => levels.nextGroupLevel());
		MakeButton(g.levelCanvas, "home", 0, -850, b => g.levelBackToHomeClick());

		g.zombieInfoCanvas = MakeCanvas("zombies");
		// Odd ids go to x 200 and even ids to -200, while y falls 140 per id, from 660 for id 1 to
		// -600 for id 10; each button is named by its id.
		for (int id = 1; id <= 10; id++) MakeButton(g.zombieInfoCanvas, id.ToString(), (id % 2) * 400 - 200, 800 - id * 140, b => g.showZombieDetail(b));
		MakeButton(g.zombieInfoCanvas, "home", 0, -850, b => g.backToHome());

		g.upgradeItemCanvas = MakeCanvas("howtoplay");
		// Here y is 700 minus the id, so 101 sits at 599 and 401 at 299.
		foreach (int id in new[] { 101, 201, 301, 401 }) MakeButton(g.upgradeItemCanvas, id.ToString(), 0, 700 - id, b => g.showToolDetail(b));
		MakeButton(g.upgradeItemCanvas, "home", 0, -850, b => g.backToHome());

		g.gamePlayCanvas = MakeCanvas("gameplay");
		g.levelLb = Label(g.gamePlayCanvas, "level", "", -400, 900);
		g.scorelb = Label(g.gamePlayCanvas, "score", "", -100, 900);
		g.lifeLb = Label(g.gamePlayCanvas, "life", "", 150, 900);
		g.coinLb = Label(g.gamePlayCanvas, "coin", "", 300, 900);
		g.toolTipLb = Label(g.gamePlayCanvas, "tooltip", "Tap the field to use the tool", 0, -600);
		// Art names come from the lower-cased name, e.g. Bomb gives bomb-selected, bomb and
		// bomb-off.
		Button Tool(string name, float x) {
			Button tool = MakeButton(g.gamePlayCanvas, name, x, -850, b => g.selectTool(b));
			string art = name.ToLower();
			tool.spriteState = new SpriteState { highlightedSprite = Art(art + "-selected"), pressedSprite = Art(art), disabledSprite = Art(art + "-off") };
			return tool;
		}
		(g.toolBrain, g.toolBomb, g.toolLighting, g.toolOil) = (Tool("Brain", -400), Tool("Bomb", -200), Tool("Lightning", 0), Tool("Oil", 200));
		MakeButton(g.gamePlayCanvas, "pause", 450, 900, b => g.pause());

		g.gameMenuCanvas = MakeCanvas("gamemenu");
		MakeButton(g.gameMenuCanvas, "start", 0, 200, b => g.startPlay());
		// Both buttons call the same handler, which receives the pressed button.
		MakeButton(g.gameMenuCanvas, "gohome", 0, 0, b => g.showAlertCanvas(b));
		MakeButton(g.gameMenuCanvas, "golevel", 0, -200, b => g.showAlertCanvas(b));

		g.itemInfoCanvas = MakeCanvas("iteminfo");
		GameObjectInfoController card = g.itemInfoCanvas.gameObject.AddComponent<GameObjectInfoController>();
		card.gameControl = control;
		card.image = Picture(g.itemInfoCanvas, "image", 0, 400);
		card.itemName = Label(g.itemInfoCanvas, "name", "", 0, 200);
		card.itemHpOrDamage = Label(g.itemInfoCanvas, "hp", "", 0, 100);
		card.itemSpeedOrDuration = Label(g.itemInfoCanvas, "speed", "", 0, 0);
		card.itemGold = Label(g.itemInfoCanvas, "gold", "", 0, -100);
		card.itemDescription = Label(g.itemInfoCanvas, "description", "", 0, -200);
		MakeButton(g.itemInfoCanvas, "OK", 0, -400, b => card.buttonOkClick());

		g.AlertCanvas = MakeCanvas("alert");
		Label(g.AlertCanvas, "question", "Leave this game?", 0, 100);
		MakeButton(g.AlertCanvas, "yes", -200, -100, b => g.alertYes());
		MakeButton(g.AlertCanvas, "no", 200, -100, b => g.alertNo());

		g.gameResultCanvas = MakeCanvas("result");
		g.levelResultLb = Label(g.gameResultCanvas, "result", "", 0, 400);
		g.scoreResultLb = Label(g.gameResultCanvas, "score", "", 0, 250);
		g.resultStar = Picture(g.gameResultCanvas, "star", 0, 100);
		g.resultPlayNext = MakeButton(g.gameResultCanvas, "play", 0, -150, b => g.playLevel(b), "NEXT");
		MakeButton(g.gameResultCanvas, "home", -200, -350, b => g.goHome());
		MakeButton(g.gameResultCanvas, "level", 200, -350, b => g.goLevel());
	}

	public void Frame() => Engine.Frame(FrameTime);

	/// <summary>Presses a shown button, then runs a frame; says why when it can't.</summary>
	public string Click(string name) {
		// Matches by object name across the whole subtree of every enabled canvas; unlike Display
		// it does not apply OnScreen. Names such as "home" recur on several canvases, which is why
		// several buttons may match.
		List<Button> named = canvases.Where(c => c.enabled).SelectMany(c => Tree(c.transform))
			.Select(t => t.GetComponent<Button>()).Where(b => b != null && b.name == name).ToList();
		// Null means some matching button took the click; Any stops at the first that does.
		string result = named.Count == 0 ? "no button " + name + " on screen"
			: named.Any(b => b.Click()) ? null : name + " does not take the click";
		// The frame runs whether or not the click was taken, so each command advances the game by
		// one frame.
		Frame();
		return result;
	}

	/// <summary>Touches the screen at a pixel (origin bottom left) for the next frame.</summary>
	public void Tap(float x, float y) {
		// The touch is queued and becomes the input of exactly the frame that follows.
		Engine.Touch(new Vector2(x, y));
		Frame();
	}

	public void Wait(float seconds) {
		// Rounded to the nearest whole frame, with halves going to even: 1 s gives 50 frames, 0.01
		// s gives 0.5 and so no frame, and zero or negative gives none.
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
	}

	/// <summary>
	/// Yields the transform itself, then its children depth first; each Transform enumerates a copy
	/// of its child list.
	/// </summary>
	static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Tree));

	/// <summary>
	/// Tests the world position in screen pixels, which for canvas children already includes the
	/// centred canvas and any off-screen parent.
	/// </summary>
	static bool OnScreen(Transform t) => t.position.x >= 0 && t.position.x <= Screen.width && t.position.y >= 0 && t.position.y <= Screen.height;

	/// <summary>The zombies on the field, as the spawner made them.</summary>
	public IEnumerable<ZombieController> Zombies() => GameObject.FindGameObjectsWithTag("zombiebox")
		.Select(box => box.GetComponent<ZombieBoxController>().zombie.GetComponent<ZombieController>());

	/// <summary>
	/// World position to screen pixels through the main camera, used by At for the field objects.
	/// </summary>
	public static Vector3 ScreenOf(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

	static string At(GameObject go) {
		Vector3 p = ScreenOf(go);
		return $"at {Math.Round(p.x)} {Math.Round(p.y)}";
	}

	/// <summary>What the player sees: shown canvases with their texts, images and buttons, then the field.</summary>
	public string Display() {
		// One line per direct child of each enabled canvas, listing its on-screen subtree; then
		// the zombies, then field objects in a fixed tag order, then the music state.
		var s = new StringBuilder();
		foreach (Canvas canvas in canvases.Where(c => c.enabled)) {
			s.AppendLine("== " + canvas.name + " ==");
			foreach (Transform part in canvas.transform) {
				string line = string.Join(" ", Tree(part).Where(OnScreen).Select(Describe).Where(x => x != null));
				if (line.Length > 0) s.AppendLine("  " + line);
			}
		}
		foreach (ZombieController z in Zombies()) {
			// Formatted with two decimals, e.g. a bar scaled to 0.5 prints as 0.50.
			float bar = z.HPBar.GetComponent<HeathBarController>().currentHPbar.transform.localScale.x;
			string kind = game.dataManager.getItemById(true, z.zombieType, 0).itemName;
			s.AppendLine($"zombie {z.zombieType} {kind} HP {z.zombieCurrentHP}/{z.zombieMaxHP} bar {bar:0.00}{(z.hasShield ? " shield" : "")} {At(z.gameObject)}");
		}
		foreach (string tag in new[] { "zombiedie", "zombieout", "coin", "combo", "banner", "itembrain", "itemexplose", "itemlightning", "itemoil" }) {
			// A missing sprite prints an empty name rather than failing.
			foreach (GameObject o in GameObject.FindGameObjectsWithTag(tag)) s.AppendLine($"{o.name} {o.GetComponent<SpriteRenderer>().sprite?.name} {At(o)}");
		}
		s.Append($"music {(game.bgMusicAudioSource.isPlaying ? "playing" : "stopped")}, volume {AudioListener.volume}");
		return s.ToString();
	}

	/// <summary>
	/// Checked in order: a button gives its bracketed name, sprite and "off"; enabled non-empty
	/// text is quoted, and prefixed with its name unless it belongs to a button; a visible image
	/// gives its sprite name in angle brackets; anything else gives null and is dropped. A button's
	/// own image is not listed twice, because the button check returns first.
	/// </summary>
	static string Describe(Transform t) {
		Button button = t.GetComponent<Button>();
		if (button != null) {
			return "[" + t.name + (button.image.sprite != null ? " " + button.image.sprite.name : "") + (button.enabled ? "" : " off") + "]";
		}
		Text text = t.GetComponent<Text>();
		if (text != null && text.enabled && text.text.Length > 0) return t.parent.GetComponent<Button>() != null ? "\"" + text.text + "\"" : t.name + "=\"" + text.text + "\"";
		Image image = t.GetComponent<Image>();
		// Images with no sprite or fully transparent colour are treated as unseen.
		if (image != null && image.sprite != null && image.color.a > 0) return "<" + image.sprite.name + ">";
		return null;
	}
}
