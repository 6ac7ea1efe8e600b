using UnityEngine;

public class HeathBarController : MonoBehaviour {
	public GameObject currentHPbar;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void updateHPBar(int currentHp,int maxHp)
	{
		// Fraction of the bar to show. For example, 3 of 5 HP scales x to 0.6.
		float percentHP = (float)currentHp / (float)maxHp;
		currentHPbar.transform.localScale = new Vector3(percentHP, 1.0f, 0.0f);
	}
}
