/*
 * Schedules zombie spawning for a level with Invoke. StartCreateZombie sets the level's tuning and
 * queues the first wave. Each wave queues its zombies 0.4 seconds apart and the next wave 3.5
 * seconds after its last zombie, while the final wave notifies GameController instead. SpawnZombie
 * picks a position and a type, and hands the new zombie its GameController before configuring it.
 */
using UnityEngine;

public class ZombieCreatorController : MonoBehaviour {
	public float roundNumber;
	public float roundRelaxTime = 4.0f;
	public float minSpawnTime = 1.2f;
	public float maxSpawnTime = 2.4f;
	public GameObject zombieBoxPrefab,gameControl;
	public int waveMax, currentWave;
	public int minZombieInWave, maxZombieInWave;
	public int zombieLimite;
	public int mylevel,hasNewZombie;
	public bool showNew;
	
	// Use this for initialization
	void Start () {
	}
	public void StartCreateZombie(int level)
	{
		hasNewZombie = 0;
		showNew = false;
		mylevel = level;
		int hasNewZombieInLevel = 0;
		// Levels 1, 2, 4, 6, 9, 13, 17, 22, 27 and 32 introduce a new zombie; later code only
		// checks whether the value is above 0.
		if (level == 1) {
			hasNewZombieInLevel = 1;
		}
		if (level == 2) {
			hasNewZombieInLevel = 10;
		}
		if (level == 4) {
			hasNewZombieInLevel = 2;
		}
		if (level == 6) {
			hasNewZombieInLevel = 3;
		}
		if (level == 9) {
			hasNewZombieInLevel = 4;
		}
		if (level == 13) {
			hasNewZombieInLevel = 5;
		}
		if (level == 17) {
			hasNewZombieInLevel = 6;
		}
		if (level == 22) {
			hasNewZombieInLevel = 7;
		}
		if (level == 27) {
			hasNewZombieInLevel = 8;
		}
		if (level == 32) {
			hasNewZombieInLevel = 9;
		}


		// zombieLimite is the highest type a random pick can produce, and it rises at the same
		// levels; below level 4 it keeps its prior value.
		if (level >= 4)
			zombieLimite = 2;
		if (level >= 6)
			zombieLimite = 3;
		if (level >= 9)
			zombieLimite = 4;
		if (level >= 13)
			zombieLimite = 5;
		if (level >= 17)
			zombieLimite = 6;
		if (level >= 22)
			zombieLimite = 7;
		if (level >= 27)
			zombieLimite = 8;
		if (level >= 32)
			zombieLimite = 9;
		hasNewZombie = hasNewZombieInLevel;
		// The wave count grows with the level: level 1 gives floor(1.33) + 2 = 3 waves, and level
		// 10 gives 13 + 2 = 15.
		waveMax = Mathf.FloorToInt (level * 1.33f) + 2;
		Debug.Log ("@@@@ Create " + waveMax + " wave");
		currentWave = 0;		
		minZombieInWave = 2;
		maxZombieInWave = 4;
		Invoke ("SpawnLotOfZombie", minSpawnTime);

	}
	public void StopCreateZombie()
	{
		// Cancels every pending Invoke on this component, including queued single spawns and the
		// next wave.
		CancelInvoke();
	}
	public void createZombieWave()
	{
	}
	private void SpawnLotOfZombie()
	{

			currentWave = currentWave +1;
			minZombieInWave = minZombieInWave + 1;
			maxZombieInWave = maxZombieInWave + 1;
			// Integer Random.Range excludes the max, so wave 1 (range 3 to 5) has 4 or 5 zombies,
			// and each later wave adds one to both bounds.
			int zombiesInWave = Random.Range (minZombieInWave, maxZombieInWave) + 1;
			Debug.Log ("-----Wave " + currentWave + " number " + zombiesInWave);
			float zombieSpawnTime = 0;
			// spawn in time in wave 
			for (int i = 0; i < zombiesInWave; i++) {
				zombieSpawnTime = zombieSpawnTime + 0.4f;
				Invoke ("SpawnZombie", zombieSpawnTime);
				
			};
			if (currentWave >= waveMax) {
			gameControl.GetComponent<GameController>().lastWaveIsSpawn = true;
			gameControl.GetComponent<GameController>().showBanner((int) BannerType.final_wave);
			}
			else
				Invoke("SpawnLotOfZombie", zombieSpawnTime + 3.5f);
		
	}

	private void SpawnZombie()
	{
		float xMax = gameControl.GetComponent<GameController> ().xMaxPos;
		Vector3 cameraPos = gameControl.GetComponent<GameController> ().cameraPos;
		float xSize = zombieBoxPrefab.GetComponent<Renderer>().bounds.size.x/2;

		Vector3 randomPos = new Vector3 (cameraPos.x + Random.Range (-xMax + xSize, xMax - xSize), gameControl.GetComponent<GameController>().yStartPos,	zombieBoxPrefab.transform.position.z);
		int randomZombieType;
		// One spawn in four is a human; of the rest, one in four is a random type from 2 up to
		// zombieLimite and the others are normal.
		int randomRateSpawnOfHuman = Random.Range (1, 5);

		if (randomRateSpawnOfHuman == 1) {
			randomZombieType = Constants.ZOMBIE_TYPE_HUMAN;
		} else {
			int checkIsSpawnPowWave = Random.Range(1, 5);
			if (checkIsSpawnPowWave == 1) {
				randomZombieType = Random.Range (2, zombieLimite + 1);
			} else {
				randomZombieType = Constants.ZOMBIE_TYPE_NORMAL;
			}
			// The first non-human spawn in a level that introduces a zombie is forced to
			// zombieLimite, once.
			if (hasNewZombie > 0 && !showNew) {
				randomZombieType = zombieLimite;
				showNew = true;
			}
		}

		// Levels 1 and 2 override the pick: level 1 spawns only normal zombies, and level 2 makes
		// one in three human.
		if (mylevel == 1) {
			randomZombieType = Constants.ZOMBIE_TYPE_NORMAL;
		}
		if (mylevel == 2) {
			int randHuman = Random.Range (1, 4);
			if (randHuman == 1) {
				randomZombieType = Constants.ZOMBIE_TYPE_HUMAN;
			} else {
				randomZombieType = Constants.ZOMBIE_TYPE_NORMAL;
			}
		}
		GameObject zombieBoxObje = Instantiate (zombieBoxPrefab, randomPos, Quaternion.identity);
		ZombieBoxController zomboxCon = zombieBoxObje.GetComponent<ZombieBoxController> ();
		ZombieController zomShow = zomboxCon.zombie.GetComponent<ZombieController>();
		// gamecontrol must be set before playAnimationWithType, which reads GameController's data
		// manager.
		zomShow.gamecontrol = gameControl;
		zomShow.playAnimationWithType(randomZombieType);
	}
}
