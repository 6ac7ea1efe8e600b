using UnityEngine;

public class ZombieDieController : MonoBehaviour {
	public AudioSource het, crush;
	
	// Use this for initialization
	void Start () {

	}
	public void getType(int zombieType)
	{
		Animator animator = GetComponent<Animator>();
		// Types 2, 3 and 5 reuse the type 1 death animation. Humans get their own sound.
		if (zombieType == 2 || zombieType == 5 || zombieType == 3) {
			animator.SetInteger("zombieType", 1);
		} else {
			animator.SetInteger("zombieType", zombieType);
		}
		if (zombieType == 10) {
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
