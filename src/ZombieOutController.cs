using UnityEngine;

public class ZombieOutController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Destroys the whole object, not just this component.
	/// </summary>
	public void remove()
	{
		Destroy(gameObject);
	}
}
