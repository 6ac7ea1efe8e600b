using UnityEngine;

/// <summary>
/// Holds no behaviour; taps on zombies are read in ZombieController.Update.
/// </summary>
public class TouchManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
