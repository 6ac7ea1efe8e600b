/*
 * A coin popup that drifts up at 2.5 units per second and destroys itself 0.8 seconds after it
 * starts.
 */
using UnityEngine;

public class CoinBoxController : MonoBehaviour {

	void Start () {
        Invoke("remove",0.8f);
	}
	public void remove () {
		Destroy(gameObject);
	}	

	void Update () {
		gameObject.transform.Translate(Vector3.up*2.5f*Time.deltaTime);
	}
}
