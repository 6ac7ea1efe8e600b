/*
 * Brain bait that zombies eat: eated starts the eating animation after a delay and schedules the
 * object's removal.
 */
using UnityEngine;

public class BrainController : MonoBehaviour {
	#region Fields
	public bool isEating;
    public bool isDestroyed;
	#endregion
	#region Init
	void Start () {
        isDestroyed =false;
	}
	void Update () {
		
	}
	#endregion
	#region Public Methods
	/// <summary>
	/// Each call queues the animation again after 0.5 s, but isEating allows only one 3 s removal
	/// timer, however many eaters call it.
	/// </summary>
	public void eated () {
        Invoke("startEatAnimation",0.5f);
        if (!isEating) {
            Invoke("remove",3f);
            isEating =true;
        }
	}

     public void startEatAnimation () {
        Animator animator = GetComponent<Animator>();
          animator.SetBool("eating",true);
     }

	public void remove () {
        Destroy(gameObject.GetComponent<CircleCollider2D>());
		Destroy(gameObject);
        isDestroyed = true;
	}
	#endregion
    #region Reveice Events
	#endregion
}
