using UnityEngine;

public class ZombieBoxController : MonoBehaviour {
	/// <summary>
	/// The spawner reaches the ZombieController through this reference.
	/// </summary>
	public GameObject zombie;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
