/*
 * An explosion effect whose remove call destroys its GameObject.
 */
using UnityEngine;

public class ExploseController : MonoBehaviour {


	void Start () {
	}
	
	void Update () {
		
	}
	public void remove () {
		Destroy(gameObject);
	}
}
