/*
 * Runs the game flow of one scene. It switches between the home, level, info, upgrade, in-game
 * menu, play and result canvases, and it holds the run's state: gameStat, score, life, coin,
 * combo, the chosen level and the armed tool. A level begins with levelPlayClick or playLevel,
 * which clear leftovers, reset the counters through initStartGame and show the in-game menu;
 * startPlay then passes the level number to the zombie creator and moves gameStat to play. During
 * play, kills arrive through createZombieBody and escapes through zombieOut, which update coin,
 * score and life and, once the last wave is flagged, check whether any zombie box is left. An
 * armed tool is dropped at the next touch by Update and applyTool, and gameOver freezes time,
 * awards stars, saves level progress and shows the result canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start fetches the DataManager from this same GameObject, so that component must sit beside this
/// one.
/// </summary>
public class GameController : MonoBehaviour
{
	public GameObject adManager;
	public GameObject zombieDiePrefab;
	public GameObject zombieOutPrefab;
	public GameObject coinPrefab;
	public GameObject comboPrefab;
	public GameObject bannerPrefab;
	public GameObject zombieCreator;
	public GameObject itemBrainPrefab;
	public GameObject itemBombPrefab;
	public GameObject itemLightningPrefab;
	public GameObject itemOilPrefab;


	public Canvas gameMenuCanvas;
	public Canvas gameResultCanvas;
	public Canvas homeMenuCanvas;
	public Canvas levelCanvas;
	public Canvas gamePlayCanvas;
	public Canvas AlertCanvas;
	public Canvas itemInfoCanvas;
	public DataManager dataManager;
	public Canvas zombieInfoCanvas;
	public Canvas upgradeItemCanvas;

	/// <summary>
	/// Loaded from Resources in Start; the click clip is put on audioSource there, so every
	/// buttonSoundClick replays it.
	/// </summary>
	private AudioClip btnclicksound, succesSound, failSound;

	//important
	public int gameStat = Constants.GAME_START_BEGIN;
	/// <summary>
	/// Each kill adds a flat 30, whatever the zombie type; initStartGame sets it back to 0.
	/// </summary>
	public int score = 0;
	/// <summary>
	/// Set to Constants.LIFE_START at each start, lowered by zombieOut, and read by gameOver to
	/// pick the star count.
	/// </summary>
	public int life;
	public int coin = 0;
	public int levelPlay;
	/// <summary>
	/// While this is not TOOL_TYPE_NONE during play, Update spends the next touch on applyTool;
	/// startPlay and applyTool put it back to NONE.
	/// </summary>
	public int toolUse = Constants.TOOL_TYPE_NONE;
	public bool soundEnable;
	/// <summary>
	/// While true, every kill and every counted escape calls checkLastZombie; initStartGame clears
	/// it at each start.
	/// </summary>
	public bool lastWaveIsSpawn;
	/// <summary>
	/// Length of the current kill chain, raised by showCombo and set back to 0 by the delayed
	/// resetCombo.
	/// </summary>
	public int combovalue;

	public Text scorelb, lifeLb, levelLb, coinLb;
	public Text toolTipLb, levelResultLb, scoreResultLb;
	public Button resultPlayNext;
	public Image resultStar;
	public Button toolBomb, toolOil, toolLighting, toolBrain;
	public Button soundOnBtn;

	/// <summary>
	/// Start first fills this with the full height of the zombie box sprite, which yStartPos uses,
	/// then overwrites it with half the height of zombieOutPrefab, which zombieOut uses to place
	/// its marker.
	/// </summary>
	private float prefabSizeY;
	/// <summary>
	/// The negative orthographic size, which is the bottom edge of the view when the camera sits at
	/// y 0.
	/// </summary>
	private float yzombieOut;
	/// <summary>
	/// xMaxPos is the half-width of the view and yStartPos sits one box height above the top; with
	/// orthographicSize 5, aspect 0.5625 and a box 1 high, they come to 2.8125 and 6.
	/// </summary>
	public float xMaxPos, yStartPos;
	public AudioSource audioSource;
	public AudioSource audioSuccesSource, bgMusicAudioSource;
	public Vector3 cameraPos;
	/// <summary>
	/// Records which confirmation the alert box is showing, so alertYes knows whether to go home or
	/// to the level list.
	/// </summary>
	int alerttag;
	/// <summary>
	/// Frame number and count of the zombies already removed in that frame, used by checkLastZombie
	/// to leave out boxes whose Destroy has not yet taken effect.
	/// </summary>
	int zombieGoneFrame, zombieGoneInFrame;

	void Start() {
		Camera cameraRef = Camera.main;

		cameraPos = cameraRef.transform.position;
		// This read must come before the overwrite below, because yStartPos is meant to use the
		// box height, not the escape marker's half height.
		prefabSizeY = zombieCreator.GetComponent<ZombieCreatorController>().zombieBoxPrefab.GetComponent<Renderer>().bounds.size.y;
		xMaxPos = cameraRef.aspect * cameraRef.orthographicSize;
		yStartPos = cameraRef.orthographicSize + prefabSizeY;
		soundEnable = true;
		btnclicksound = Resources.Load<AudioClip>("Audio/buttonclick");
		succesSound = Resources.Load<AudioClip>("Audio/succes2");
		failSound = Resources.Load<AudioClip>("Audio/lost");
		audioSource.clip = btnclicksound;
		dataManager = this.gameObject.GetComponent<DataManager>();
		prefabSizeY = zombieOutPrefab.GetComponent<Renderer>().bounds.size.y / 2;
		// The scene always opens on the home menu; soundEnable is set true here, whatever value
		// homeSoundClick last saved.
		gameStat = Constants.GAME_START_HOME;
		showHomeMenuCanvas ();
		AlertCanvas.enabled = false;
		levelLb.material.color = Color.white;
		yzombieOut = -cameraRef.orthographicSize;
		adManager.GetComponent<AdManager>().showBanner();
	}

	// Update is called once per frame
	void Update() {
		// Only the first touch's Began phase counts, so holding or dragging a finger drops one
		// item. ScreenToWorldPoint returns a point on the camera's z plane, and applyTool replaces
		// z with each prefab's own depth.
		if (gameStat == Constants.GAME_START_PLAY && toolUse != Constants.TOOL_TYPE_NONE) {

			if (Input.touchCount > 0) {
				print ("Touch");
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					Vector3 worldposition = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
					applyTool (toolUse, worldposition);
				}
			}
		}
	}

	//start ingame button event

	//home
	public void buttonSoundClick() {
		// All button sounds pass through here, so turning sound off silences clicks as well as
		// music.
		if (soundEnable) {
			audioSource.Play ();
		}
	}

	public void homePlayClick() {

		buttonSoundClick ();
		showLevelCanvas ();
	}

	public void homeInfoClick() {
		
		buttonSoundClick ();
		showInfoCanvas ();
	}

	public void homeHowToPlayClick() {

		buttonSoundClick ();
		showUpgradeCanvas ();
	}

	/// <summary>
	/// Toggles sound, writing the choice to PlayerPrefs under SOUND_ON_KEY; setting
	/// AudioListener.volume mutes every AudioSource, not only the music.
	/// </summary>
	public void homeSoundClick() {
		if (!soundEnable) {
			PlayerPrefs.SetInt (Constants.SOUND_ON_KEY, 1);
			soundEnable = true;
			bgMusicAudioSource.Play ();
			AudioListener.volume = 1f;
			soundOnBtn.image.sprite = Resources.Load<Sprite> ("Button/soundon");
		} else {
			PlayerPrefs.SetInt (Constants.SOUND_ON_KEY, 0);
			soundEnable = false;
			AudioListener.volume = 0f;
			bgMusicAudioSource.Stop ();
			soundOnBtn.image.sprite = Resources.Load<Sprite> ("Button/soundoff");
		}

		PlayerPrefs.Save ();

	}

	public void homeRateClick() {
		// On platforms other than Android and iPhone the button does nothing.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("itms-apps://itunes.apple.com/app/idYOUR_APP_ID");
		}
	}

	public void backToHome() {
		adManager.GetComponent<AdManager> ().showBanner ();
		showHomeMenuCanvas ();
		buttonSoundClick ();
	}

	/// <summary>
	/// The button's name must be the zombie id as digits; int.Parse throws a FormatException on any
	/// other name.
	/// </summary>
	public void showZombieDetail(Button button) {
		buttonSoundClick ();
		int zombieId = int.Parse (button.name);
		ItemInfo info = dataManager.getItemById (true, zombieId, 0);
		var itemInfoController = itemInfoCanvas.GetComponent<GameObjectInfoController> ();
		itemInfoController.getAndShowInfo (info);
		homeMenuCanvas.enabled = false;
		itemInfoCanvas.enabled = true;
	}

	/// <summary>
	/// Used by startPlay for tutorial levels; setting timeScale to 0 freezes the level that has
	/// just started until hideZombieDetail is called with true.
	/// </summary>
	public void showZombieDetailInGame(int zombieId) {
		ItemInfo info = dataManager.getItemById (true, zombieId, 0);
		var itemInfoController = itemInfoCanvas.GetComponent<GameObjectInfoController> ();
		itemInfoController.getAndShowInfo (info);
		itemInfoController.InGamePlay = true;
		homeMenuCanvas.enabled = false;
		itemInfoCanvas.enabled = true;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Time is restored only for the in-game case, so closing the info view from the home menu
	/// leaves timeScale alone.
	/// </summary>
	public void hideZombieDetail(bool inGamePlay) {
		buttonSoundClick ();
		homeMenuCanvas.enabled = false;
		itemInfoCanvas.enabled = false;
		if(inGamePlay)
			Time.timeScale = 1f;
	}

	public void showToolDetail(Button button) {
		int toolId = int.Parse (button.name);
		ItemInfo info = dataManager.getItemById (false, toolId, 0);
		var itemInfoController = itemInfoCanvas.GetComponent<GameObjectInfoController> ();
		itemInfoController.getAndShowInfo (info);
		homeMenuCanvas.enabled = false;
		itemInfoCanvas.enabled = true;	
		buttonSoundClick ();
	}

	//level

	public void levelPlayClick(Button button) {
		buttonSoundClick ();
		levelPlay = int.Parse (button.GetComponentInChildren<Text> ().text);
		if (levelLb != null) {
			levelLb.text = "Level " + levelPlay.ToString ();
		}
		clearZombie ();
		gameStat = Constants.GAME_START_BEGIN;
		showGameMenuCanvas ();
		gamePlayCanvas.enabled = true;
		initStartGame ();
		adManager.GetComponent<AdManager> ().loadNewBigBanner ();
	}

	public void levelBackToHomeClick() {
		buttonSoundClick ();
		showHomeMenuCanvas ();
	}

	//Handle GamePLay button
	public void updateCoin() {
		// Refreshing the label also re-evaluates which tools the player can afford.
		coinLb.text = coin.ToString ();
		updateItemButton ();
	}


	/// <summary>
	/// Each threshold equals the cost that applyTool takes for that tool: bomb 10, lightning 7,
	/// brain 3, oil 2. With 5 coins, for example, brain and oil are enabled and bomb and lightning
	/// are not. The sprite is swapped by hand because the Image keeps whichever spriteState sprite
	/// was set last.
	/// </summary>
	public void updateItemButton() {
		Debug.Log("Update button tool");
		if (coin < 10) {
			toolBomb.enabled = false;
			toolBomb.GetComponent<Image>().sprite = toolBomb.spriteState.disabledSprite;
		} else {
			toolBomb.enabled = true;
			toolBomb.GetComponent<Image>().sprite = toolBomb.spriteState.pressedSprite;
		}

		if (coin < 7) {
			toolLighting.enabled = false;
			toolLighting.GetComponent<Image>().sprite = toolLighting.spriteState.disabledSprite;
		} else {
			toolLighting.enabled = true;
			toolLighting.GetComponent<Image>().sprite = toolLighting.spriteState.pressedSprite;
		}

		if (coin < 3) {
			toolBrain.enabled = false;
			toolBrain.GetComponent<Image>().sprite = toolBrain.spriteState.disabledSprite;
		} else {
			toolBrain.enabled = true;
			toolBrain.GetComponent<Image>().sprite = toolBrain.spriteState.pressedSprite;
		}

		if (coin < 2) {
			toolOil.enabled = false;
			toolOil.GetComponent<Image>().sprite = toolOil.spriteState.disabledSprite;
		} else {
			toolOil.enabled = true;
			toolOil.GetComponent<Image>().sprite = toolOil.spriteState.pressedSprite;
		}
	}

	public void updateScore() {
		scorelb.text = "Score: " + score.ToString ();
	}

	public void updateLife() {
		lifeLb.text = life.ToString ();
	}

	/// <summary>
	/// While paused, leaving the run needs a confirmation through the alert box; in every other
	/// state the button navigates at once. Names other than gohome and golevel do nothing.
	/// </summary>
	public void showAlertCanvas(Button button) {
		if (gameStat == Constants.GAME_START_PAUSE) {
			if (button.name == "gohome") {
				alerttag = (int) AlertBoxOption.go_home_selected;
			} else if (button.name == "golevel") {
				alerttag = (int) AlertBoxOption.go_level_selected;
			}
			AlertCanvas.enabled = true;
			gameMenuCanvas.enabled = false;
		} else {
			if (button.name == "gohome") {
				showHomeMenuCanvas ();
			} else if (button.name == "golevel") {
				showLevelCanvas ();
			}
		}
	}

	/// <summary>
	/// Acts on the choice recorded by the last showAlertCanvas.
	/// </summary>
	public void alertYes() {
		buttonSoundClick ();
		AlertCanvas.enabled = false;
		if (alerttag == (int) AlertBoxOption.go_home_selected) {
			goHome ();
		} else if (alerttag == (int) AlertBoxOption.go_level_selected) {
			goLevel ();
		}
	}

	public void alertNo() {
		buttonSoundClick ();
		AlertCanvas.enabled = false;
		gameMenuCanvas.enabled = true;
	}

	/// <summary>
	/// Puts the run counters back to their starting values and pushes them to the labels;
	/// updateCoin also disables the tools, since every cost is above 0 coins.
	/// </summary>
	public void initStartGame() {
		coin = 0;
		score = 0;
		combovalue = 0;
		lastWaveIsSpawn = false;
		life = Constants.LIFE_START;
		toolTipLb.enabled = false;
		updateScore ();
		updateLife ();
		updateCoin ();
	}

	/// <summary>
	/// gameOver labels this button NEXT after a win and PLAY AGAIN after a loss, so only a win
	/// moves on a level. timeScale is restored because gameOver left it at 0.
	/// </summary>
	public void playLevel(Button playNext) {
		buttonSoundClick ();
		if (playNext.GetComponentInChildren<Text> ().text == "NEXT") {
			levelPlay += 1;
		}
		if (levelLb != null) {
			levelLb.text = "Level " + levelPlay.ToString ();
		}
		clearZombie ();
		Time.timeScale = 1f;
		gameStat = Constants.GAME_START_BEGIN;
		showGameMenuCanvas ();
		gamePlayCanvas.enabled = true;
		gameResultCanvas.enabled = false;
		initStartGame ();
		adManager.GetComponent<AdManager> ().loadNewBigBanner ();
	}

	/// <summary>
	/// Tutorial levels open the info view for the zombie type they introduce (level 4 shows the
	/// hard zombie, for example) and freeze time, while spawning below still starts.
	/// </summary>
	public void startPlay() {
		int infoZombieId = 0;
		//interactive tutorial
		if (levelPlay == 1) {
			infoZombieId = Constants.ZOMBIE_TYPE_NORMAL;
		}
		if (levelPlay == 2) {
			infoZombieId = Constants.ZOMBIE_TYPE_HUMAN;
		}
		if (levelPlay == 4) {
			infoZombieId = Constants.ZOMBIE_TYPE_HARD;
		}
		if (levelPlay == 6) {
			infoZombieId = Constants.ZOMBIE_TYPE_QUICK;
		}
		if (levelPlay == 9) {
			infoZombieId = Constants.ZOMBIE_TYPE_GIANT;
		}
		if (levelPlay == 13) {
			infoZombieId = Constants.ZOMBIE_TYPE_CAPTAIN;
		}
		if (levelPlay == 17) {
			infoZombieId = Constants.ZOMBIE_TYPE_WOLF;
		}
		if (levelPlay == 22) {
			infoZombieId = Constants.ZOMBIE_TYPE_IRON;
		}
		if (levelPlay == 27) {
			infoZombieId = Constants.ZOMBIE_TYPE_SUPER;
		}
		if (levelPlay == 32) {
			infoZombieId = Constants.ZOMBIE_TYPE_DARK;
		}

		if (infoZombieId != 0) {
			showZombieDetailInGame (infoZombieId);
		}
		bgMusicAudioSource.Stop ();
		buttonSoundClick ();
		toolUse = Constants.TOOL_TYPE_NONE;
		// Spawning starts only from the GAME_START_BEGIN state, so a second press while in game
		// cannot start a second spawner.
		if (zombieCreator != null && gameStat == Constants.GAME_START_BEGIN) {

			ZombieCreatorController controller = zombieCreator.GetComponent<ZombieCreatorController> ();
			controller.StartCreateZombie (levelPlay);
			gameStat = Constants.GAME_START_PLAY;
			hideGameMenuCanvas ();
			showBanner ((int) BannerType.normal_wave);
		
		}

		//control button
		if (zombieCreator != null && gameStat == Constants.GAME_START_PAUSE) {
			pause ();
		}
	}

	/// <summary>
	/// Music starts again only when sound is on and it is not already playing.
	/// </summary>
	public void goHome() {
		if (soundEnable && !bgMusicAudioSource.isPlaying) {
			bgMusicAudioSource.Play ();
		}
		buttonSoundClick ();
		clearZombie ();
		Time.timeScale = 1f;
		gameStat = Constants.GAME_START_HOME;
		showHomeMenuCanvas ();
	}

	public void goLevel() {
		buttonSoundClick ();
		clearZombie ();
		Time.timeScale = 1f;
		gameStat = Constants.GAME_START_LEVEL;
		showLevelCanvas ();
	}

	/// <summary>
	/// A corpse object is always created first, for the human as well as for zombies, and told its
	/// type.
	/// </summary>
	public void createZombieBody(Vector3 pos, int zombieType, int coinGet) {
		GameObject obj = Instantiate (zombieDiePrefab, pos, Quaternion.identity);
		ZombieDieController controller = obj.GetComponent<ZombieDieController> ();
		controller.getType (zombieType);
		// Killing the boy ends the run as a failure: no coin, score or combo is awarded, spawning
		// stops and the fail result appears after 1.5 seconds.
		if (zombieType == Constants.ZOMBIE_TYPE_HUMAN) {
			gameStat = Constants.GAME_START_OVER;
			ZombieCreatorController cController = zombieCreator.GetComponent<ZombieCreatorController> ();
			cController.StopCreateZombie ();
			showBanner ((int) BannerType.game_over);
			StartCoroutine (gameOverAfterDelay (false, 1.5f));
		} else {
			//fx
			Instantiate (coinPrefab, pos, Quaternion.identity);
			coin += coinGet;
			updateCoin ();
			showCombo (pos);
			// Coins depend on the caller's coinGet, while the score is the same for every kill.
			score += 30;
			updateScore ();
			if (lastWaveIsSpawn) {
				checkLastZombie ();
			}

		}
	}

	/// <summary>
	/// Escapes outside the PLAY state are ignored, so zombies leaving after a game over or during a
	/// pause cost nothing.
	/// </summary>
	public void zombieOut(int zombieType, float xPos) {
		if (gameStat != Constants.GAME_START_PLAY)
			return;
		// The boy never costs a life when it leaves the screen; only ordinary zombies do, and
		// only while lives remain, so life never goes below zero here.
		if (life > 0 && zombieType != Constants.ZOMBIE_TYPE_HUMAN) {
			// The marker goes at the escape x, 2.5 marker half-heights above yzombieOut; with
			// orthographicSize 5 and a half height of 0.4, y is -5 + 1 = -4.
			Vector3 pos = new Vector3 (xPos, yzombieOut + prefabSizeY * 2.5f, zombieOutPrefab.transform.position.z);
			Instantiate (zombieOutPrefab, pos, Quaternion.identity);
			Handheld.Vibrate ();
			life = life - 1;
			updateLife ();

			// The return keeps a run that has just hit zero lives from also reaching the win check
			// below.
			if (life == 0) {
				gameStat = Constants.GAME_START_OVER;
				ZombieCreatorController cController = zombieCreator.GetComponent<ZombieCreatorController> ();
				cController.StopCreateZombie ();
				showBanner ((int) BannerType.game_over);
				StartCoroutine (gameOverAfterDelay (false, 1.5f));
				return;
			}
		}
		if (lastWaveIsSpawn) {
			checkLastZombie ();
		}

	}

	/// <summary>
	/// WaitForSeconds runs on scaled time, so this delay does not advance while timeScale is 0.
	/// </summary>
	IEnumerator gameOverAfterDelay(bool succes, float delayTime) {
		yield return new WaitForSeconds (delayTime);
		gameOver(succes);
	}

	/// <summary>
	/// Example: the last two boxes are killed in the same frame while both are still tagged. The
	/// first call counts 1 against 2 boxes and does nothing; the second counts 2 against 2 and
	/// schedules the win.
	/// </summary>
	public void checkLastZombie() {
		var allBoxes = GameObject.FindGameObjectsWithTag("zombiebox");
		Debug.Log ("Check Last Zombie " + allBoxes.Length);
		// A zombie that has just died or escaped is still tagged until Destroy completes at the end
		// of the frame, so the count leaves out every box that went in this frame. The life check
		// keeps a run that has just reached zero lives from also being scored as a win.
		if (zombieGoneFrame != Time.frameCount) {
			zombieGoneFrame = Time.frameCount;
			zombieGoneInFrame = 0;
		}
		zombieGoneInFrame += 1;
		if (allBoxes.Length <= zombieGoneInFrame && life > 0) {
			StartCoroutine(gameOverAfterDelay(true, 1f));
		}
	}

	/// <summary>
	/// Time stays frozen until playLevel, goHome or goLevel sets it back to 1.
	/// </summary>
	public void gameOver(bool succes) {
		Time.timeScale = 0f;
		var level = levelCanvas.GetComponent<LevelController> ();
		if (succes) {
			// Stars follow remaining life: at least LIFE_START gives 3, exactly 3 gives 2, and 1
			// or 2 gives 1; for example, a win with 2 lives left gets one star.
			int stars = 1;
			if (life >= Constants.LIFE_START){
				var img = Resources.Load<Sprite> ("Sprites/star3");
				resultStar.GetComponent<Image> ().sprite = img;
				stars = 3;
			} else if (life == 3 ){
				var img = Resources.Load<Sprite> ("Sprites/star2");
				resultStar.GetComponent<Image> ().sprite = img;
				stars = 2;
			} else if (life < 3 && life > 0){
				var img = Resources.Load<Sprite> ("Sprites/star1");
				resultStar.GetComponent<Image> ().sprite = img;
				stars = 1;
			}
			// A win saves the next level number through LevelController, and updateButtonLevel
			// below refreshes the level buttons from that.
			level.saveCurrentLevelPlay (levelPlay+1);
			level.updateStarToLevel (levelPlay, stars);
			audioSuccesSource.clip = succesSound;
			audioSuccesSource.Play ();
			levelResultLb.text = "Level Succes";
			levelResultLb.color = Color.green;
			resultPlayNext.GetComponentInChildren<Text> ().text = "NEXT";
		} else {
			level.updateStarToLevel (levelPlay, 4);
			var img = Resources.Load<Sprite> ("Sprites/star0");
			resultStar.GetComponent<Image> ().sprite = img;
			audioSuccesSource.clip = failSound;
			audioSuccesSource.Play ();
			levelResultLb.text = "Level Fail";
			levelResultLb.color = Color.red;
			resultPlayNext.GetComponentInChildren<Text> ().text = "PLAY AGAIN";
		}
		level.updateButtonLevel ();
		scoreResultLb.text = "Score: " + score;
		showGameResultCanvas ();
		adManager.GetComponent<AdManager> ().showBigbanner ();
	}

	/// <summary>
	/// The click sounds in every case, but only PLAY and PAUSE change anything; BEGIN returns
	/// early, and other states fall through both branches.
	/// </summary>
	public void pause() {
		buttonSoundClick ();
		if (gameStat == Constants.GAME_START_BEGIN)
			return;
		
		if (gameStat == Constants.GAME_START_PLAY) {
			Time.timeScale = 0;
			gameStat = Constants.GAME_START_PAUSE;
			showGameMenuCanvas ();
		} else if (gameStat == Constants.GAME_START_PAUSE) {
			Time.timeScale = 1f;
			gameStat = Constants.GAME_START_PLAY;
			hideGameMenuCanvas ();
		}
	}

	public void showCombo(Vector3 pos) {
		combovalue += 1;
		// Only the 2nd to 10th kills in a chain show a combo popup. The first kill starts, and each
		// shown combo restarts, a 1.5 second timer that resets the chain, so kills spaced further
		// apart start over at 1.
		if (combovalue == 1)
			Invoke ("resetCombo", 1.5f);
		// From the 11th kill on no popup appears and the timer is not restarted, so the reset
		// scheduled by the 10th kill still ends the chain.
		if (combovalue > 1 && combovalue < 11) {
			CancelInvoke ("resetCombo");
			GameObject comboGameObject = Instantiate (comboPrefab, pos, Quaternion.identity);
			ComboController comboController = comboGameObject.GetComponent<ComboController> ();
			comboController.comboWithValue (combovalue);
			Invoke ("resetCombo", 1.5f);
		}
	}

	public void resetCombo() {
		combovalue = 0;
	}

	/// <summary>
	/// Spawning is stopped first so that no new box appears while the others are destroyed. Destroy
	/// takes effect at the end of the frame, so the objects can still be found until then.
	/// </summary>
	public void clearZombie() {
		ZombieCreatorController cController = zombieCreator.GetComponent<ZombieCreatorController> ();
		cController.StopCreateZombie ();
		GameObject[] allzb = GameObject.FindGameObjectsWithTag ("zombiebox");
		foreach (GameObject zb in allzb) {
			Destroy (zb);
		}
		GameObject[] allZombieDie = GameObject.FindGameObjectsWithTag ("zombiedie");
		foreach (GameObject zbdie in allZombieDie) {
			Destroy (zbdie);
		}
		GameObject[] allZombieOut = GameObject.FindGameObjectsWithTag ("zombieout");
		foreach (GameObject zbout in allZombieOut) {
			Destroy (zbout);
		}
		GameObject[] ltn = GameObject.FindGameObjectsWithTag ("itemlightning");
		foreach (GameObject l in ltn) {
			Destroy (l);
		}
		GameObject[] explose = GameObject.FindGameObjectsWithTag ("itemexplose");
		foreach (GameObject ex in explose) {
			Destroy (ex);
		}
		GameObject[] oil = GameObject.FindGameObjectsWithTag ("itemoil");
		foreach (GameObject o in oil) {
			Destroy (o);
		}
		GameObject[] brain = GameObject.FindGameObjectsWithTag ("itembrain");
		foreach (GameObject b in brain) {
			Destroy (b);
		}
		// This local array named coin hides the coin field inside this method; the player's coin
		// count is not changed.
		GameObject[] coin = GameObject.FindGameObjectsWithTag ("coin");
		foreach (GameObject c in coin) {
			Destroy (c);
		}
	}

	//tool
	public void selectTool(Button button) {
		toolTipLb.enabled = true;
		Debug.Log("Tool select " + button.name);
		if (button.name == "Brain") {
			toolBrain.GetComponent<Image>().sprite = toolBrain.spriteState.highlightedSprite;
			toolUse = Constants.TOOL_TYPE_BRAIN;
		} else if (button.name == "Bomb") {
			toolBomb.GetComponent<Image>().sprite = toolBomb.spriteState.highlightedSprite;
			toolUse = Constants.TOOL_TYPE_BOMB;
		} else if (button.name == "Lightning") {
			toolLighting.GetComponent<Image>().sprite = toolLighting.spriteState.highlightedSprite;
			toolUse = Constants.TOOL_TYPE_LIGHTNING;
		} else if (button.name == "Oil") {
			toolOil.GetComponent<Image>().sprite = toolOil.spriteState.highlightedSprite;
			toolUse = Constants.TOOL_TYPE_OIL;
		} 
	}

	/// <summary>
	/// The branch follows the toolUse field. Each branch takes that tool's cost, puts the button
	/// back to its pressed sprite and drops the prefab at the touch point at the prefab's own
	/// depth.
	/// </summary>
	public void applyTool(int toolType, Vector3 position) {
		toolTipLb.enabled = false;
		Debug.Log ("Apply Tool " + position.x + " " + position.y);

		if (toolUse == Constants.TOOL_TYPE_BRAIN) {
			coin -= 3;
			toolBrain.GetComponent<Image>().sprite = toolBrain.spriteState.pressedSprite;
			Vector3 brainPosition = new Vector3 (position.x, position.y, itemBrainPrefab.transform.position.z);
			Instantiate(itemBrainPrefab, brainPosition, Quaternion.identity);
		}
		else if (toolUse == Constants.TOOL_TYPE_BOMB) {
			coin -= 10;
			toolBomb.GetComponent<Image>().sprite = toolBomb.spriteState.pressedSprite;
			Vector3 explosePosition = new Vector3 (position.x, position.y, itemBombPrefab.transform.position.z);
			Instantiate(itemBombPrefab, explosePosition, Quaternion.identity);
		}
		else if (toolUse == Constants.TOOL_TYPE_LIGHTNING) {
			coin -= 7;
			toolLighting.GetComponent<Image>().sprite = toolLighting.spriteState.pressedSprite;
			// Lightning keeps only the touch's y and is always placed at x 0.
			Vector3 lightningPosition = new Vector3 (0, position.y, itemLightningPrefab.transform.position.z);
			Instantiate(itemLightningPrefab, lightningPosition, Quaternion.identity);
		}
		else if (toolUse == Constants.TOOL_TYPE_OIL) {
			coin -= 2;
			toolOil.GetComponent<Image>().sprite = toolOil.spriteState.pressedSprite;
			Vector3 oilPosition = new Vector3 (position.x, position.y, itemOilPrefab.transform.position.z);
			Instantiate(itemOilPrefab, oilPosition, Quaternion.identity);
		}
		// Disarming and refreshing the buttons come after the spend, so the enabled state reflects
		// the new total.
		toolUse = Constants.TOOL_TYPE_NONE;
		updateCoin ();
	}

	//banner message with animation
	public void showBanner(int type) {
		
		// Banners always appear at the world origin; for normal_wave, and any type without a
		// branch here, the prefab's own sprite is kept.
		Vector3 pos = new Vector3 (0, 0, 0);
		GameObject banner = Instantiate (bannerPrefab, pos, Quaternion.identity);
		if (type == (int) BannerType.final_wave) {
			var img = Resources.Load<Sprite> ("Sprites/finalwave");
			banner.GetComponent<SpriteRenderer> ().sprite = img;
		} else if (type == (int) BannerType.game_over) {
			var img = Resources.Load<Sprite> ("Sprites/gameover");
			banner.GetComponent<SpriteRenderer> ().sprite = img;
		}
	}

	/// <summary>
	/// Each show helper enables its own canvas and disables a set list of others; gamePlayCanvas is
	/// switched on by the callers that start a level, not here.
	/// </summary>
	private void showGameResultCanvas() {
		gameResultCanvas.enabled = true;
		homeMenuCanvas.enabled = false;
		levelCanvas.enabled = false;
		gameMenuCanvas.enabled = false;
	}

	private void hideGameResultCanvas() {
		gameResultCanvas.enabled = false;
	}

	private void showGameMenuCanvas() {
		gameMenuCanvas.enabled = true;
		homeMenuCanvas.enabled = false;
		levelCanvas.enabled = false;
		gameResultCanvas.enabled = false;
	}

	private void hideGameMenuCanvas() {
		gameMenuCanvas.enabled = false;
	}

	private void showHomeMenuCanvas() {
		homeMenuCanvas.enabled = true;
		gameMenuCanvas.enabled = false;
		levelCanvas.enabled = false;
		gamePlayCanvas.enabled = false;
		zombieInfoCanvas.enabled = false;
		upgradeItemCanvas.enabled = false;
		itemInfoCanvas.enabled = false;
		hideGameResultCanvas ();
	}

	private void hideHomeMenuCanvas() {
		homeMenuCanvas.enabled = false;
	}

	private void showLevelCanvas() {
		levelCanvas.enabled = true;
		gameMenuCanvas.enabled = false;
		homeMenuCanvas.enabled = false;
		gamePlayCanvas.enabled = false;
		hideGameResultCanvas ();
	}

	private void hideLevelCanvas() {
		levelCanvas.enabled = false;
	}

	private void showInfoCanvas() {
		zombieInfoCanvas.enabled = true;
		gameMenuCanvas.enabled = false;
		homeMenuCanvas.enabled = false;
		gamePlayCanvas.enabled = false;
		hideGameResultCanvas ();
	}

	private void hideInfoCanvas() {
		zombieInfoCanvas.enabled = false;
	}

	private void showUpgradeCanvas() {
		upgradeItemCanvas.enabled = true;
		gameMenuCanvas.enabled = false;
		homeMenuCanvas.enabled = false;
		gamePlayCanvas.enabled = false;
		hideGameResultCanvas ();
	}

	private void hideUpgradeCanvas() {
		upgradeItemCanvas.enabled = false;
	}

}
