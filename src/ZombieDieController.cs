/*
 * Plays a dying zombie's animation and sound. Hard, captain and quick types reuse the normal
 * animation, humans play the het sound and all others play the crush sound, and remove destroys
 * the object.
 */
using UnityEngine;

public class ZombieDieController : MonoBehaviour {
	public AudioSource het, crush;
	
	// Use this for initialization
	void Start () {

	}
	public void getType(int zombieType)
	{
		Animator animator = GetComponent<Animator>();
		if (zombieType == Constants.ZOMBIE_TYPE_HARD || zombieType == Constants.ZOMBIE_TYPE_CAPTAIN || zombieType == Constants.ZOMBIE_TYPE_QUICK) {
			animator.SetInteger("zombieType", Constants.ZOMBIE_TYPE_NORMAL);
		} else {
			animator.SetInteger("zombieType", zombieType);
		}
		if (zombieType == Constants.ZOMBIE_TYPE_HUMAN) {
			het.Play ();
		} else {
			crush.Play ();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void remove()
	{
		Destroy(gameObject);
	}
}
