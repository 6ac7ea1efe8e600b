/*
 * Checks single game rules by placing zombies directly with Spawn, and for tools by instantiating
 * the tool prefabs at chosen world points instead of buying them. Each test runs on a fresh scene
 * with the same seed, so rules that draw random numbers give the same outcome every run. Results
 * are read from zombie fields, renderer sorting orders, tagged objects and the preferences file.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, on zombies set up from the scene's prefab during play.</summary>
public class RuleTests : SceneTest {
	/// <summary>
	/// Marks the game as playing without the menu clicks, so zombies spawned here react to taps and
	/// tools.
	/// </summary>
	public RuleTests() => game.gameStat = Constants.GAME_START_PLAY;

	[Fact]
	public void DarkZombieLosesZeroOrOneHpATap() {
		ZombieController dark = Spawn(9, 0, 3);
		var losses = new List<int>();
		for (int i = 0; i < 5; i++) {
			int hp = dark.zombieCurrentHP;
			Tap(dark);
			losses.Add(hp - dark.zombieCurrentHP);
		}
		// Over five taps, the losses must include both 0 and 1 and nothing else.
		Assert.Equal(new[] { 0, 1 }, losses.Distinct().OrderBy(l => l));
	}

	[Fact]
	public void WolfHealsOnceWhenATapLeavesItAtOneHp() {
		ZombieController wolf = Spawn(6, 0, 3);
		// Four taps end at 5 HP; four more reach 1 with no second heal, and the ninth tap destroys
		// it.
		for (int i = 0; i < 4; i++) Tap(wolf);
		Assert.Equal(5, wolf.zombieCurrentHP);
		for (int i = 0; i < 4; i++) Tap(wolf);
		Assert.Equal(1, wolf.zombieCurrentHP);
		Tap(wolf);
		Assert.True(wolf == null);
	}

	[Fact]
	public void CaptainsShieldTakesTapsUntilHePutsItDown() {
		ZombieController captain = Spawn(5, 0, 4);
		Tap(captain);
		// While the shield is up, a tap leaves HP at 6 with the shield shown; once hasShield goes
		// false within 3.5 s, a tap costs 1 HP.
		Assert.Equal((6, true), (captain.zombieCurrentHP, captain.shield.GetComponent<Renderer>().enabled));
		WaitFor(() => !captain.hasShield, 3.5f);
		Assert.False(captain.shield.GetComponent<Renderer>().enabled);
		Tap(captain);
		Assert.Equal(5, captain.zombieCurrentHP);
	}

	[Fact]
	public void BombAndLightningSpareResistantTypes() {
		// type: HP left after a bomb, and after a lightning strike
		var expected = new Dictionary<int, (int, int)> { [4] = (12, 13), [7] = (7, 5), [8] = (10, 10), [10] = (1, 1), [5] = (6, 6) };
		foreach ((int type, (int, int) hp) in expected) {
			ZombieController bombed = Spawn(type, 0, 0);
			// A bomb at the origin acts in one frame; the lightning is placed 0.5 above the zombie
			// and given 0.1 s.
			Object.Instantiate(game.itemBombPrefab, Vector3.zero, Quaternion.identity);
			scene.Frame();
			// Clearing between the two tools keeps the bomb's damage apart from the strike's.
			game.clearZombie();
			ZombieController struck = Spawn(type, 0, 0);
			Object.Instantiate(game.itemLightningPrefab, new Vector3(0, 0.5f, 0), Quaternion.identity);
			scene.Wait(0.1f);
			Assert.Equal(hp, (bombed.zombieCurrentHP, struck.zombieCurrentHP));
			game.clearZombie();
		}
	}

	[Fact]
	public void OilDoesNotSlowSteelAndSZombies() {
		ZombieController steel = Spawn(7, -1.5f, 0), s = Spawn(8, 1.5f, 0);
		Object.Instantiate(game.itemOilPrefab, new Vector3(-1.5f, 0, 0), Quaternion.identity);
		Object.Instantiate(game.itemOilPrefab, new Vector3(1.5f, 0, 0), Quaternion.identity);
		scene.Frame();
		// After a frame on oil, both keep speed 2.
		Assert.Equal((2f, 2f), (steel.moveSpeed, s.moveSpeed));
	}

	[Fact]
	public void TouchingZombiesDrawTheLowerJustInFront() {
		// A quick zombie comes down past a walker, over a giant and past a second walker.
		ZombieController[] zombies = { Spawn(3, 0.73f, 3.77f), Spawn(1, 0.4f, 3.39f), Spawn(4, 0.17f, 2.61f), Spawn(1, 0.68f, 2.53f) };
		int[] Orders() => zombies.Select(z => z.GetComponent<Renderer>().sortingOrder).ToArray();
		scene.Wait(0.1f);
		// After 0.1 s the orders follow spawn order; the quick zombie's order then climbs to 12
		// and then 16 as it moves down past the others.
		Assert.Equal(new[] { 10, 11, 12, 13 }, Orders());
		scene.Wait(0.3f);
		Assert.Equal(new[] { 12, 11, 13, 14 }, Orders());
		scene.Wait(1.6f);
		Assert.Equal(new[] { 16, 11, 13, 15 }, Orders());
	}

	[Fact]
	public void ATapKillsOnlyTheFrontZombieOfAStack() {
		ZombieController front = Spawn(1, 0.2f, 2), back = Spawn(1, 0, 2.3f);
		scene.Frame();
		Vector3 p = GameScene.ScreenOf(front.gameObject);
		// The raycast returns only the collider with the highest sorting order at the point, so
		// the zombie behind survives.
		scene.Tap(p.x, p.y + 40);
		Assert.True(front == null);
		Assert.False(back == null);
	}

	[Fact]
	public void StarsFollowLivesLeft() {
		game.levelPlay = 1;
		// Lives left after a win: 4 gives three stars, 3 gives two, and both 2 and 1 give one.
		foreach ((int life, string star) in new[] { (4, "star3"), (3, "star2"), (2, "star1"), (1, "star1") }) {
			game.life = life;
			game.gameOver(true);
			Assert.Equal(star, game.resultStar.sprite.name);
		}
	}

	[Fact]
	public void ProgressAndStarsOnlyRiseAndAreKept() {
		LevelController levels = game.levelCanvas.GetComponent<LevelController>();
		levels.saveCurrentLevelPlay(5);
		// A lower level saved after 5 must not lower the saved progress.
		levels.saveCurrentLevelPlay(3);
		levels.updateStarToLevel(2, 4);
		Assert.Contains("LevelStar_2=4", Saved);
		levels.updateStarToLevel(2, 1);
		levels.updateStarToLevel(1, 3);
		levels.updateStarToLevel(1, 2);
		levels.updateStarToLevel(1, 4);
		// After Restart, the level screen shows only what reached the preferences file.
		Restart();
		Click("play");
		Assert.Contains("[level1] \"1\" <star3> [level2] \"2\" <star1> [level3] \"3\" <star0> [level4] \"4\" <star0> [level5] \"5\" <star0> [level6 off]", scene.Display());
	}

	[Fact]
	public void CombosChainKillsWithinOneAndAHalfSeconds() {
		ZombieController[] zombies = { Spawn(1, -2, 2), Spawn(1, 0, 2), Spawn(1, 2, 2), Spawn(1, 0, 4) };
		Tap(zombies[0]);
		Tap(zombies[1]);
		Tap(zombies[2]);
		// Three kills in quick succession show combo2 and then combo3.
		Assert.Equal(new[] { "combo2", "combo3" }, Sprites("combo"));
		scene.Wait(1.6f);
		// After 1.6 s, past the 1.5 s window, the chain resets: combovalue is 1 and no combo
		// sprite shows.
		Tap(zombies[3]);
		Assert.Equal(1, game.combovalue);
		Assert.Empty(Tagged("combo"));
	}
}
