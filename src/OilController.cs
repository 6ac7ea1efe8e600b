using UnityEngine;

public class OilController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The slick lasts 4 seconds, and zombies slowed in it recover when they leave it.
		Invoke("remove", 4.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void remove()
	{
		Destroy(gameObject);
	}
}
