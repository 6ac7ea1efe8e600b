/*
 * Runs one zombie. playAnimationWithType, which needs gamecontrol set first, loads stats by type
 * and arms effects for that type. Each frame the zombie takes tap damage and drifts down the
 * screen, bouncing between side limits. It also reacts to trigger contacts with other zombies,
 * brains, explosions, lightning, oil and the exit detector. A zombie that reaches exactly 0 HP
 * asks GameController for a body and destroys zombieBox, and every HP change is mirrored to the
 * health bar.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour {
	public int zombieType,zombieMaxHP,zombieCurrentHP,zombieCoin;
	public bool isFlying,isHealed,hasShield;
	private Vector3 moveDirection;
	public GameObject zombieBox,shadow,shield,gamecontrol,brainEat,HPBar;

	public Animation objectAnimation;

	public float moveSpeedConstant = 1.0f;
	public float moveSpeed = 1.0f;
	public float moveSpeedX = 0.5f;
	public GameController gamecontroller;
	private RaycastHit2D hit;
	public int zombieStat = 1;

	// Use this for initialization
	void Start () {
		// Horizontal drift is random for each zombie, from -0.5 to 0.5. When playAnimationWithType
		// is called right after Instantiate, Start runs later, so the bar already reflects the
		// loaded HP.
		moveSpeedX = Random.Range(-0.5f, 0.5f);
		HeathBarController hpbar = HPBar.GetComponent<HeathBarController>();
		hpbar.updateHPBar (zombieCurrentHP, zombieMaxHP);
	}
	public void setShadowPositionFly()
	{
		Vector3 tempZom = shadow.transform.localPosition;
		// Flying types drop the shadow by one full shadow height; the giant case drops it by half
		// a height.
		shadow.transform.localPosition = new Vector3 (tempZom.x, tempZom.y - shadow.GetComponent<Renderer>().bounds.size.y, tempZom.z);
	}
	public void playAnimationWithType(int zombieGetType)
	{
		zombieType = zombieGetType;
		gamecontroller = gamecontrol.GetComponent<GameController> ();
		DataManager dataManager = gamecontroller.dataManager;
		// The data manager's zombie entry for this type supplies HP, speed and gold, which replace
		// the field defaults after the switch.
		ItemInfo getInfo = dataManager.getItemById(true, zombieType, 0);

		Animator animator = GetComponent<Animator>();
		animator.SetInteger("zombieType", zombieType);
		switch (zombieGetType) {
		case Constants.ZOMBIE_TYPE_NORMAL:
		{
			
			break;
		}
		case Constants.ZOMBIE_TYPE_DARK:
			{
			break;
			}
		case Constants.ZOMBIE_TYPE_GIANT:
		{
			zombieBox.transform.localScale = new Vector3(0.63f, 0.64f, zombieBox.transform.localScale.z);
			Vector3 tempZom = shadow.transform.localPosition; 
			shadow.transform.localPosition = new Vector3 (tempZom.x, tempZom.y - shadow.GetComponent<Renderer>().bounds.size.y/2, tempZom.z);
			break;
		}
		case Constants.ZOMBIE_TYPE_WOLF:
		{
			break;
		}
		case Constants.ZOMBIE_TYPE_IRON:
		{
			break;
		}
		default:
		{
			break;
		}
		}
		zombieMaxHP = getInfo.itemHpOrDamage;
		moveSpeed = getInfo.itemSpeedOrDuration;
		moveSpeedConstant = moveSpeed;
		zombieCurrentHP = zombieMaxHP;
		zombieCoin = getInfo.goldraise;
		if (getInfo.isFlying)
			setShadowPositionFly ();
		
		
		if (zombieType == Constants.ZOMBIE_TYPE_CAPTAIN)
		{
			shield.GetComponent<Renderer> ().enabled = true;
			hasShield = true;
			// A captain starts shielded and becomes hittable after a random 1.5 to 3.5 seconds.
			Invoke ("putDownShield", Random.Range (1.5f, 3.5f));
		}
		else
		{
			shield.GetComponent<Renderer>().enabled = false;
			hasShield = false;
		}
		if (zombieType == Constants.ZOMBIE_TYPE_WOLF) {
			// A wolf can heal once per life, and isHealed guards that.
			isHealed = false;
		}
		if (zombieType == Constants.ZOMBIE_TYPE_DARK) {
			// A dark zombie fades to 30% opacity after 1.5 to 2 seconds.
			Invoke ("becomeInvisble", Random.Range(1.5f, 2.0f));
		}
	}
	// Update is called once per frame
	void Update () {
		// Taps count only during play and while no tool is selected.
		if (Input.touchCount > 0 && gamecontroller.gameStat == Constants.GAME_START_PLAY && gamecontroller.toolUse == Constants.TOOL_TYPE_NONE)
		{

			for (int i=0; i<Input.touchCount; i++) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					// get the handling x y position in 3d space 

					Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
					// A zero-length ray at the touch point returns the collider under the finger,
					// and only a hit on this zombie's own object counts.
					hit = Physics2D.Raycast((Vector2)pos, Vector2.zero);
					if (hit.collider != null) {
						if (hit.transform.gameObject == this.gameObject) {
							if (zombieCurrentHP > 0 && !hasShield) {
								if (zombieType == Constants.ZOMBIE_TYPE_DARK) {
									// Random.Range with int arguments excludes the max, so a dark
									// zombie loses 0 or 1 HP per tap and about half of taps do
									// nothing.
									int getRandomDamage = Random.Range (0, 2);
									zombieCurrentHP = zombieCurrentHP - getRandomDamage;
								} else {
									zombieCurrentHP = zombieCurrentHP - 1;
								}

								HeathBarController hpbar = HPBar.GetComponent<HeathBarController>();
								hpbar.updateHPBar (zombieCurrentHP, zombieMaxHP);
							}
							// When a hit first leaves a wolf at exactly 1 HP, it refills to full.
							if (zombieCurrentHP == 1 && zombieType == Constants.ZOMBIE_TYPE_WOLF && !isHealed) {
								healing ();
							}
							// Only exactly 0 triggers death; break stops handling further touches
							// this frame once the box is destroyed.
							if (zombieCurrentHP == 0) {
								Vector3 zomPos = zombieBox.GetComponent<Renderer>().bounds.center;
								gamecontroller.createZombieBody (zomPos, zombieType, zombieCoin);
								Destroy (zombieBox);
								break;
							}

						}
				  }
				}
			}			

		} 
		// A zombie stopped by a brain resumes its base speed once brainEat compares equal to null,
		// which for a Unity object includes after it is destroyed.
		if (moveSpeed == 0 && brainEat.Equals(null)) {
			moveSpeed = moveSpeedConstant;
		}

		Vector3 tempPos = gameObject.transform.position;

		float xMax = gamecontroller.xMaxPos;
		Vector3 cameraPos = gamecontroller.cameraPos;
		float xSize = zombieBox.GetComponent<Renderer>().bounds.size.x/2;
		// The side limits are camera x ± (xMaxPos − half the box width). The direction flips only
		// when the zombie is moving outward, so one past the edge is not flipped back and forth
		// each frame.
		if (tempPos.x >= cameraPos.x + xMax- xSize && moveSpeedX > 0) {
			changeXSpeed ();		
		}
		if (tempPos.x <= cameraPos.x - xMax + xSize && moveSpeedX < 0) {
			changeXSpeed ();
		}
		moveDirection.x = moveSpeedX;
		moveDirection.y = -1.0f;
		moveDirection.z = 0.0f;
		// The direction (moveSpeedX, −1) is scaled by moveSpeed, and lerping by deltaTime moves
		// that many units per second. For example, moveSpeed 2 at deltaTime 0.02 moves 0.04 down.
		Vector3 newPos = moveDirection * moveSpeed + tempPos;
		zombieBox.transform.position = Vector3.Lerp(tempPos, newPos, Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.tag == "zombie") {
			
			Vector3 tempPosCollide = collider.bounds.center;
			Renderer rendererThis = gameObject.GetComponent<Renderer>();
			Renderer rendererCollide = collider.gameObject.GetComponent<Renderer>();
			// A zombie whose center is higher on screen ends up drawn behind this one, and one that
			// is lower in front of it.
			if (tempPosCollide.y > rendererThis.bounds.center.y) {
				if (rendererThis.sortingOrder <= rendererCollide.sortingOrder) {
					rendererThis.sortingOrder = rendererCollide.sortingOrder + 1;
				}
				
			} else if (tempPosCollide.y < rendererThis.bounds.center.y) {
				if (rendererThis.sortingOrder >= rendererCollide.sortingOrder) {
					rendererCollide.sortingOrder = rendererThis.sortingOrder + 1;
				}
				
			}
		}
		// Reaching the exit detector destroys the box and reports the type and x position to
		// GameController.
		if (collider.tag == "zombieoutDetect") {
			Destroy(zombieBox);
			gamecontroller.zombieOut(zombieType, gameObject.transform.position.x);


		}
		// Any non-human zombie stops when it touches a brain and calls eated on it; humans only
		// adjust draw order with brains, in OnTriggerStay2D.
		if (collider.tag == "itembrain" && zombieType != Constants.ZOMBIE_TYPE_HUMAN) {
			moveSpeed = 0;
			brainEat = collider.gameObject;
			BrainController brainobj = collider.gameObject.GetComponent<BrainController> ();
			brainobj.eated ();
		}
		if (collider.tag == "itemexplose") 
		{
			Debug.Log ("Explosion hit !!!");
			// An explosion takes 3 HP, floored at 0; shielded, human, iron and super zombies take
			// no damage. For example, 2 HP drops to −1, is clamped to 0, and the zombie dies.
			if (zombieCurrentHP > 0 && !hasShield && zombieType != Constants.ZOMBIE_TYPE_HUMAN && zombieType != Constants.ZOMBIE_TYPE_IRON && zombieType != Constants.ZOMBIE_TYPE_SUPER) {
				zombieCurrentHP = zombieCurrentHP - 3;
				if (zombieCurrentHP < 0)
					zombieCurrentHP = 0;
				HeathBarController hpbar = HPBar.GetComponent<HeathBarController>();
				hpbar.updateHPBar (zombieCurrentHP, zombieMaxHP);
			}
			if (zombieCurrentHP == 0) {
				Vector3 zomPos = gameObject.GetComponent<Renderer>().bounds.center;
				gamecontroller.createZombieBody (zomPos, zombieType, zombieCoin);
				Destroy (zombieBox);
			}
		}
		if (collider.tag == "itemlightning") {
			Renderer lightRender = collider.gameObject.GetComponent<Renderer> ();
			Renderer thisRender = gameObject.GetComponent<Renderer>();
			// On entry the lightning is set 5 orders above this zombie, which sets up the hit test
			// in OnTriggerStay2D.
			lightRender.sortingOrder = thisRender.sortingOrder + 5;
						


		}
		// Oil halves both speeds while the zombie is inside; iron and super zombies ignore it, and
		// OnTriggerExit2D undoes the change.
		if (collider.tag == "itemoil" && zombieType != Constants.ZOMBIE_TYPE_IRON && zombieType != Constants.ZOMBIE_TYPE_SUPER) {
			Debug.Log ("Oil hit !!!");
			moveSpeed = moveSpeed/2;
			moveSpeedX = moveSpeedX /2;
		}
	}
		
	/// <summary>
	/// Repeats the overlap draw-order rule on every physics step, so the order stays right while
	/// zombies remain overlapped.
	/// </summary>
	void OnTriggerStay2D(Collider2D collider)
	{
		if (collider.tag == "zombie") {

			Vector3 tempPosCollide = collider.bounds.center;
			Renderer rendererThis = gameObject.GetComponent<Renderer>();
			Renderer rendererCollide = collider.gameObject.GetComponent<Renderer>();
			if (tempPosCollide.y > rendererThis.bounds.center.y) {
				if (rendererThis.sortingOrder <= rendererCollide.sortingOrder) {
					rendererThis.sortingOrder = rendererCollide.sortingOrder + 1;
				}
				
			} else if (tempPosCollide.y < rendererThis.bounds.center.y) {
				if (rendererThis.sortingOrder >= rendererCollide.sortingOrder) {
					rendererCollide.sortingOrder = rendererThis.sortingOrder + 1;
				}
				
			}

		}
		if (collider.tag == "itembrain" && zombieType == Constants.ZOMBIE_TYPE_HUMAN) {
			Vector3 tempPosCollide = collider.bounds.center;
			Renderer rendererBrain = collider.gameObject.GetComponent<Renderer>();
			Renderer rendererHuman = gameObject.GetComponent<Renderer>();
			// When the brain is higher than the human, the human is drawn 3 orders in front of it;
			// otherwise it is drawn 3 behind.
			if (tempPosCollide.y > rendererHuman.bounds.center.y) {
				if (rendererHuman.sortingOrder <= rendererBrain.sortingOrder) {
					rendererHuman.sortingOrder = rendererBrain.sortingOrder + 3;
				}
				
			} else {
				if (rendererHuman.sortingOrder >= rendererBrain.sortingOrder) {
					rendererHuman.sortingOrder = rendererBrain.sortingOrder - 3;
				}
				
			}
		}
		if (collider.tag == "itemlightning") {
			Vector3 tempPosCollide = collider.bounds.center;
			Renderer lightRender = collider.gameObject.GetComponent<Renderer> ();
			Renderer thisRender = gameObject.GetComponent<Renderer>();
			Debug.Log ("This " + thisRender.bounds.center.y + " Other Lightning " + tempPosCollide.y);
			// Lightning hits only a zombie whose center is below the bolt's center while it is
			// drawn under the bolt. The zombie is then set 4 orders above the bolt, so the test
			// fails on later steps until another zombie entering raises the bolt's order again.
			// Human, super and shielded zombies take no damage, but iron ones do.
			if (thisRender.bounds.center.y < tempPosCollide.y && thisRender.sortingOrder < lightRender.sortingOrder) {
				if (zombieCurrentHP > 0 && !hasShield && zombieType != Constants.ZOMBIE_TYPE_HUMAN && zombieType != Constants.ZOMBIE_TYPE_SUPER) {
					zombieCurrentHP = zombieCurrentHP - 2;
					if (zombieCurrentHP < 0)
						zombieCurrentHP = 0;
					HeathBarController hpbar = HPBar.GetComponent<HeathBarController>();
					hpbar.updateHPBar (zombieCurrentHP, zombieMaxHP);
				}
				thisRender.sortingOrder = lightRender.sortingOrder + 4;

				if (zombieCurrentHP == 0) {
					Vector3 zomPos = gameObject.GetComponent<Renderer>().bounds.center;
					gamecontroller.createZombieBody (zomPos, zombieType, zombieCoin);
					Destroy (zombieBox);
			}
			}

		}
	}
	void OnTriggerExit2D(Collider2D collider)
	{
		if (collider.tag == "itemoil" && zombieType != Constants.ZOMBIE_TYPE_IRON && zombieType != Constants.ZOMBIE_TYPE_SUPER) {
			// Leaving oil restores the stored base speed and doubles the drift back, undoing the
			// halving on entry.
			moveSpeed = moveSpeedConstant;
			moveSpeedX = moveSpeedX * 2;
		}
	}
	public void changeXSpeed()
	{
		moveSpeedX = moveSpeedX * (-1);
	}
	public void putDownShield()
	{
		shield.GetComponent<Renderer>().enabled = false;
		hasShield = false;
	}
	public void healing()
	{
		// Healing refills HP to full and marks the wolf as healed, so it cannot happen again.
		zombieCurrentHP = zombieMaxHP;
		HeathBarController hpbar = HPBar.GetComponent<HeathBarController>();
		hpbar.updateHPBar (zombieCurrentHP, zombieMaxHP);
		isHealed = true;
	}
	public void becomeInvisble()
	{
		Renderer rend = gameObject.GetComponent<Renderer>();
		rend.material.color = new Color (1f, 1f, 1f, 0.3f);
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
	}
	void OnBecameInvisible()
	{
	}
}
