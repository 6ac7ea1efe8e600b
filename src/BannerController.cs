/*
 * Lets a banner object remove itself by destroying its whole GameObject.
 */
using UnityEngine;

public class BannerController : MonoBehaviour {
	#region Init
	void Start(){
	}
	#endregion
	#region Public Methods
	public void remove(){
	    Destroy(gameObject);
	}
	#endregion

	#region Update
	void Update () {
		
	}
	#endregion
}
