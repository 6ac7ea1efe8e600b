/*
 * Drives the level selection screen: it pages through four groups of level buttons and, for each
 * level up to the furthest one reached, shows a star sprite for its best rating. Progress and
 * ratings live in PlayerPrefs under "CurrentLevel" and "LevelStar_" plus the level number. Start
 * reads them once, so updateButtonLevel must be called again to show later saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {
	public Image levelGroup1,levelGroup2,levelGroup3,levelGroup4, levelIn,levelOut;
	public Button[] levelButtons;
	public Image[] levelStar;
	private Vector3 pos;
	private int currentLevelPlay,currentGroupLevelShow;
	// Use this for initialization
	void Start () {
		
		currentGroupLevelShow = 1;
		showLevelGroup ();
		// GetInt yields 0 for a missing key, so a first run starts at level 1 and stores it.
		currentLevelPlay = PlayerPrefs.GetInt ("CurrentLevel");
		if (currentLevelPlay == 0) {
			currentLevelPlay = 1;
			saveCurrentLevelPlay (1);
		}
		updateButtonLevel ();
		Debug.Log ("Current level play " + currentLevelPlay);
	}
		
	public void nextGroupLevel()
	{
		
		// The page index stays within 1 to 4 on both forward and back steps.
		currentGroupLevelShow = currentGroupLevelShow + 1;
		if (currentGroupLevelShow > 4) {
			currentGroupLevelShow = 4;
		}
		showLevelGroup ();
	}
	public void backGroupLevel()
	{
		currentGroupLevelShow = currentGroupLevelShow - 1;
		if (currentGroupLevelShow < 1) {
			currentGroupLevelShow = 1;
		}
		showLevelGroup ();
	}
	/// <summary>
	/// Exactly one group sits at the levelIn position and the rest at levelOut; any index outside 1
	/// to 3 shows group 4.
	/// </summary>
	public void showLevelGroup()
	{
		Debug.Log ("Show level group " + currentGroupLevelShow);
		if (currentGroupLevelShow == 1) {
			levelGroup1.rectTransform.position = levelIn.rectTransform.position;
			levelGroup2.rectTransform.position = levelOut.rectTransform.position;
			levelGroup3.rectTransform.position = levelOut.rectTransform.position;
			levelGroup4.rectTransform.position = levelOut.rectTransform.position;
		} else if (currentGroupLevelShow == 2) {
			levelGroup1.rectTransform.position = levelOut.rectTransform.position;
			levelGroup2.rectTransform.position = levelIn.rectTransform.position;
			levelGroup3.rectTransform.position = levelOut.rectTransform.position;
			levelGroup4.rectTransform.position = levelOut.rectTransform.position;
		} else if (currentGroupLevelShow == 3) {
			levelGroup1.rectTransform.position = levelOut.rectTransform.position;
			levelGroup2.rectTransform.position = levelOut.rectTransform.position;
			levelGroup3.rectTransform.position = levelIn.rectTransform.position;
			levelGroup4.rectTransform.position = levelOut.rectTransform.position;
		}else {
			levelGroup1.rectTransform.position = levelOut.rectTransform.position;
			levelGroup2.rectTransform.position = levelOut.rectTransform.position;
			levelGroup3.rectTransform.position = levelOut.rectTransform.position;
			levelGroup4.rectTransform.position = levelIn.rectTransform.position;
		}
	}

	public void saveCurrentLevelPlay(int levelget)
	{
		// Progress only moves forward: with 5 stored, saving 3 changes nothing, while saving 7
		// stores 7.
		if (levelget >= currentLevelPlay) {
			currentLevelPlay = levelget;
			string key = "CurrentLevel";
			PlayerPrefs.SetInt (key, currentLevelPlay);
			PlayerPrefs.Save ();
		}
	}
	public void updateStarToLevel(int level, int star)
	{
		string key = "LevelStar_" + level;
		int currentStat = PlayerPrefs.GetInt (key);
		// A stored 4 counts as no rating. For example, stored 1 with new 4 is not saved, because
		// the level already has a rating; stored 0 with new 2 saves 2.
		if (currentStat == 4) {
			currentStat = 0;
		}
		// Only a better rating is saved; a fail (4) marks only a level with no rating yet.
		if (star > currentStat && (star < 4 || currentStat == 0)) {
			PlayerPrefs.SetInt (key, star);
			PlayerPrefs.Save ();
		}
	}
	public void updateButtonLevel()
	{
		Sprite star3 = Resources.Load<Sprite>("Sprites/star3");
		Sprite star2 = Resources.Load<Sprite>("Sprites/star2");
		Sprite star1 = Resources.Load<Sprite>("Sprites/star1");
		Sprite star0 = Resources.Load<Sprite>("Sprites/star0");

		
		// Both arrays must hold at least 36 entries, one per level in order. With currentLevelPlay
		// 3, indices 0 to 2 show stars and every later star is made fully transparent.
		for (int i = 0; i < 36; i++) {
			
			Button button = levelButtons [i];
			Image s = levelStar [i];
			if (i + 1 > currentLevelPlay) {
				s.GetComponent<Image> ().color = new Color (1, 1, 1, 0);
			} else {
				s.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				button.enabled = true;
				int level = i + 1;
				string key = "LevelStar_" + level;
				int levelStarGet = PlayerPrefs.GetInt (key);
				if (levelStarGet == 0) {
					s.GetComponent<Image> ().sprite = star0;
				} else if (levelStarGet ==  1) {
					s.GetComponent<Image> ().sprite = star1;
				} else if (levelStarGet == 2) {
					s.GetComponent<Image> ().sprite = star2;
				} else if (levelStarGet == 3) {
					s.GetComponent<Image> ().sprite = star3;
				}else if(levelStarGet == 4)
				{
					s.GetComponent<Image> ().sprite = star0;
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
