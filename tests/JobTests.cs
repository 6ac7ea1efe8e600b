/*
 * Plays whole sessions through the SceneTest helpers, then checks what the screen shows, the game
 * controller's fields, the saved preferences file and the captured console output. Clicks go by
 * button name through scene.Click, which must return null for a click to count. Taps go to screen
 * pixels and reach whichever collider lies on top there. Waits advance game time a frame at a
 * time, and each run starts from the same seed, so the spawns that later assertions depend on
 * repeat.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Each job played as the player does: clicks by button name, taps at screen pixels, waits.</summary>
public class JobTests : SceneTest {
	/// <summary>
	/// Read fresh on each use from the item info canvas, so it shows whichever card was opened
	/// last.
	/// </summary>
	GameObjectInfoController Card => game.itemInfoCanvas.GetComponent<GameObjectInfoController>();
	/// <summary>
	/// Sprite name first, then the five labels in card order, so one array compare checks a whole
	/// card.
	/// </summary>
	string[] CardTexts => new[] { Card.image.sprite.name, Card.itemName.text, Card.itemHpOrDamage.text, Card.itemSpeedOrDuration.text, Card.itemGold.text, Card.itemDescription.text };

	/// <summary>
	/// Sets the purse directly, then calls updateCoin so the game refreshes from the new amount
	/// before a tool button is clicked.
	/// </summary>
	void Coins(int coins) {
		game.coin = coins;
		game.updateCoin();
	}

	[Fact]
	public void StartsOnTheHomeMenuWithABanner() {
		Assert.Equal(new[] { "home" }, Shown());
		Assert.Contains("Ad: banner", output.ToString());
	}

	[Fact]
	public void SoundTurnsOffAndOnAgain() {
		Click("sound");
		Assert.Equal(("soundoff", false, 0f), (game.soundOnBtn.image.sprite.name, game.bgMusicAudioSource.isPlaying, AudioListener.volume));
		Assert.Contains("soundon=0", Saved);
		Click("sound");
		Assert.Equal(("soundon", true, 1f), (game.soundOnBtn.image.sprite.name, game.bgMusicAudioSource.isPlaying, AudioListener.volume));
		Assert.Contains("soundon=1", Saved);
	}

	[Fact]
	public void ZombieGuideShowsEachCardWithItsSpeedBand() {
		Click("info", "2");
		Assert.Equal(new[] { "zombiewarimage", "WAR ZOMBIE", "HP: 3", "Speed: Fast", "Gold raise: 2", "This zombie is stronger" }, CardTexts);
		// Each pass must go back through OK to the zombies list before the next id can be clicked.
		foreach ((string id, string band) in new[] { ("4", "Slow"), ("1", "Normal"), ("3", "Very fast") }) {
			Click("OK");
			Assert.Equal(new[] { "zombies" }, Shown());
			Click(id);
			Assert.Equal("Speed: " + band, Card.itemSpeedOrDuration.text);
		}
		Click("OK", "home");
		Assert.Equal(new[] { "home" }, Shown());
	}

	[Fact]
	public void ToolGuideShowsToolCards() {
		Click("howtoplay", "201");
		Assert.Equal(new[] { "itembombbtn", "BOMB", "Damage: 3", "Duration:1", "Gold spent: 10", "Damage all zombies inside." }, CardTexts);
		Click("OK");
		Assert.Equal(new[] { "howtoplay" }, Shown());
		Click("home");
		Assert.Equal(new[] { "home" }, Shown());
	}

	[Fact]
	public void RateOpensTheStorePage() {
		Click("rate");
		Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void LevelScreenLocksLevelsAndPagesThroughGroups() {
		Click("play");
		// Display marks a locked button as off, and scene.Click returns a refusal message instead
		// of null for it.
		Assert.Contains("[level1] \"1\" <star0> [level2 off] \"2\"", scene.Display());
		Assert.Equal("level2 does not take the click", scene.Click("level2"));
		// The page reached after four forward moves and one back must show level19 locked.
		Click("next", "next", "next", "next", "back");
		Assert.Contains("[level19 off]", scene.Display());
		Click("back", "back", "back", "back", "next");
		Assert.Contains("[level10 off]", scene.Display());
		// After paging back and then forward, level1 refuses the click even though it is unlocked.
		Assert.Equal("level1 does not take the click", scene.Click("level1"));
		Click("home");
		Assert.Equal(new[] { "home" }, Shown());
	}

	[Fact]
	public void ChosenLevelWaitsForStartAndTheNewZombieCardHoldsTheGame() {
		Click("play", "level1");
		// Picking a level shows the game menu over gameplay with 4 lives, no coins and all four
		// tools disabled.
		Assert.Equal(new[] { "gameplay", "gamemenu" }, Shown());
		Assert.Equal(("Level 1", "4", "0"), (game.levelLb.text, game.lifeLb.text, game.coinLb.text));
		Assert.All(new[] { game.toolBrain, game.toolBomb, game.toolLighting, game.toolOil }, tool => Assert.False(tool.enabled));
		Click("start");
		Assert.Equal("NORMAL ZOMBIE", Card.itemName.text);
		// Nothing spawns for 5 s while the new zombie card is up; once it is closed, zombies come
		// within 3 s.
		scene.Wait(5);
		Assert.Empty(scene.Zombies());
		Click("OK");
		scene.Wait(3);
		Assert.NotEmpty(scene.Zombies());
	}

	[Fact]
	public void TappedZombiesDieAndPayWithCombos() {
		StartLevel(1);
		Tap(Arrived(1));
		// One type 1 kill pays 1 coin and 30 score, and leaves a body sprite and a single coin
		// object.
		Assert.Equal((1, "1", "Score: 30"), (game.coin, game.coinLb.text, game.scorelb.text));
		Assert.Equal(new[] { "body" }, Sprites("zombiedie"));
		Assert.Single(Tagged("coin"));
		Tap(Arrived(1));
		Assert.Equal(new[] { "combo2" }, Sprites("combo"));
	}

	[Fact]
	public void AnEscapedZombieCostsALifeButTheBoyDoesNot() {
		StartLevel(1);
		// Type 10 is placed low on screen and is gone one frame later, with life unchanged.
		Spawn(10, 0, -4.5f);
		scene.Frame();
		Assert.Empty(scene.Zombies());
		Assert.Equal(4, game.life);
		// Left alone, a zombie gets through; that loss lowers life to 3, vibrates and leaves a
		// single zombieout object.
		WaitFor(() => game.life == 3);
		Assert.Equal("3", game.lifeLb.text);
		Assert.Contains("Vibrate", output.ToString());
		Assert.Single(Tagged("zombieout"));
	}

	[Fact]
	public void TappingTheBoyFailsTheRun() {
		// Unlocks level 2 in the saved file before the restart reads it, since type 10 comes in
		// level 2.
		File.WriteAllText(prefs, "CurrentLevel=2");
		Restart();
		StartLevel(2);
		// Near its top, which no zombie drawn in front of it covers.
		Vector3 p = GameScene.ScreenOf(Arrived(10).gameObject);
		scene.Tap(p.x, p.y + 100);
		Assert.Contains("gameover", Sprites("banner"));
		WaitFor(() => game.gameResultCanvas.enabled, 2);
		Assert.Equal("Level Fail", game.levelResultLb.text);
	}

	[Fact]
	public void BrainStopsZombiesUntilItIsEaten() {
		StartLevel(1);
		ZombieController z = Arrived(1);
		Coins(3);
		Click("Brain");
		Vector3 p = GameScene.ScreenOf(z.gameObject);
		// 200 pixels below the zombie, in the path it walks down.
		scene.Tap(p.x, p.y - 200);
		Assert.Equal((0, false), (game.coin, game.toolBrain.enabled));
		GameObject brain = Tagged("itembrain").Single();
		// The zombie stops within 2 s and stays stopped 2 s more; then the brain is gone and the
		// speed is back to 1.5.
		WaitFor(() => z.moveSpeed == 0, 2);
		scene.Wait(2);
		Assert.Equal(0, z.moveSpeed);
		WaitFor(() => brain == null && z.moveSpeed == 1.5f, 2);
	}

	[Fact]
	public void BombTakesThreeHpFromZombiesInsideIt() {
		StartLevel(1);
		ZombieController giant = Spawn(4, 0, 0), away = Spawn(4, 0, -3);
		Coins(10);
		Click("Bomb");
		Vector3 p = GameScene.ScreenOf(giant.gameObject);
		// 150 pixels to the right of the giant, so the bomb covers it but not the zombie 3 units
		// lower.
		scene.Tap(p.x + 150, p.y);
		// 15 HP becomes 12, and the bar scales to 12 / 15 = 0.8.
		Assert.Equal((12, 15, 0.8f), (giant.zombieCurrentHP, away.zombieCurrentHP, giant.HPBar.GetComponent<HeathBarController>().currentHPbar.transform.localScale.x));
		Assert.Equal((0, false), (game.coin, game.toolBomb.enabled));
	}

	[Fact]
	public void ABombThatKillsTheLastTwoZombiesAtOnceWinsTheLevel() {
		StartLevel(1);
		// Spawning is stopped and the last wave is flagged, so the two zombies placed here are the
		// last ones.
		scene.creator.StopCreateZombie();
		game.lastWaveIsSpawn = true;
		Spawn(1, -0.3f, 0);
		Spawn(1, 0.3f, 0);
		Coins(10);
		Click("Bomb");
		// The screen centre; a single bomb there must kill both zombies at once.
		scene.Tap(540, 960);
		Assert.Empty(scene.Zombies());
		WaitFor(() => game.gameResultCanvas.enabled, 2);
		Assert.Equal("Level Succes", game.levelResultLb.text);
	}

	[Fact]
	public void LightningSpansTheScreenAndStrikesThoseBelowIt() {
		StartLevel(1);
		ZombieController below = Spawn(4, -2, 0), above = Spawn(4, 2, 1.5f);
		Coins(7);
		Click("Lightning");
		// 100 pixels is 100 / 1920 × 10 ≈ 0.52 world units, so the bolt lands between the zombie
		// at y 0 and the one at y 1.5.
		scene.Tap(540, GameScene.ScreenOf(below.gameObject).y + 100);
		scene.Wait(0.1f);
		// The bolt is as wide as the camera view: 2 × 5 × 1080 / 1920 = 5.625 units.
		Assert.Equal(2 * 5 * 1080 / 1920f, Tagged("itemlightning").Single().GetComponent<Renderer>().bounds.size.x, 3);
		Assert.Equal((13, 15), (below.zombieCurrentHP, above.zombieCurrentHP));
	}

	[Fact]
	public void OilHalvesSpeedUntilZombiesLeaveIt() {
		StartLevel(1);
		ZombieController z = Spawn(1, 0, 0);
		Coins(2);
		Click("Oil");
		Vector3 p = GameScene.ScreenOf(z.gameObject);
		scene.Tap(p.x + 150, p.y);
		// Type 1 walks at 1.5, and the oil halves that to 0.75; once the zombie walks out, full
		// speed returns and the oil stays.
		Assert.Equal(0.75f, z.moveSpeed);
		WaitFor(() => z.moveSpeed == 1.5f, 3);
		Assert.Single(Tagged("itemoil"));
	}

	[Fact]
	public void PauseFreezesTheRunAndStartResumesIt() {
		StartLevel(1);
		ZombieController z = Arrived(1);
		Click("pause");
		Assert.Equal(new[] { "gameplay", "gamemenu" }, Shown());
		Vector3 at = z.transform.position;
		scene.Wait(2);
		// Nothing moves while paused, across 2 s of frames.
		Assert.Equal(at, z.transform.position);
		Click("start");
		scene.Wait(0.5f);
		Assert.NotEqual(at.y, z.transform.position.y);
	}

	[Fact]
	public void LeavingFromPauseAsksFirst() {
		StartLevel(1);
		scene.Wait(3);
		Click("pause", "gohome");
		// Leaving goes through the alert: no returns to the game menu, yes after golevel ends the
		// run, and no zombies come after that.
		Assert.Equal(new[] { "gameplay", "alert" }, Shown());
		Click("no");
		Assert.Equal(new[] { "gameplay", "gamemenu" }, Shown());
		Click("golevel", "yes");
		Assert.Equal(new[] { "level" }, Shown());
		scene.Wait(5);
		Assert.Empty(scene.Zombies());
	}

	[Fact]
	public void WinningGivesStarsAndUnlocksTheNextLevelForGood() {
		StartLevel(1);
		// Defend taps each zombie once it is on screen, so no life is lost and the result is three
		// stars.
		Defend(() => game.gameResultCanvas.enabled);
		Assert.Equal(("Level Succes", "star3", "NEXT"), (game.levelResultLb.text, game.resultStar.sprite.name, game.resultPlayNext.GetComponentInChildren<Text>().text));
		Click("play");
		Assert.Equal("Level 2", game.levelLb.text);
		// Restart reloads from the same file, so the unlock and the stars must already have been
		// saved.
		Restart();
		Click("play");
		Assert.Contains("[level1] \"1\" <star3> [level2] \"2\" <star0> [level3 off]", scene.Display());
	}

	[Fact]
	public void LosingFailsTheLevelAndPlayAgainReplaysIt() {
		StartLevel(1);
		// With no taps, zombies get through until the run fails within the default 40 s.
		WaitFor(() => game.gameResultCanvas.enabled);
		Assert.Equal(("Level Fail", "star0", "PLAY AGAIN"), (game.levelResultLb.text, game.resultStar.sprite.name, game.resultPlayNext.GetComponentInChildren<Text>().text));
		Click("play");
		Assert.Equal(new[] { "gameplay", "gamemenu" }, Shown());
		Assert.Equal(("Level 1", "4"), (game.levelLb.text, game.lifeLb.text));
	}

	[Fact]
	public void FinalWaveBannerShowsWhenTheLastWaveStarts() {
		StartLevel(1);
		// Taps zombies until the creator reaches its last wave, then checks for the banner.
		Defend(() => scene.creator.currentWave == scene.creator.waveMax);
		Assert.Contains("finalwave", Sprites("banner"));
	}
}
