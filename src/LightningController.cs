/*
 * Stretches a lightning sprite horizontally to span the screen width, and destroys it six seconds
 * after it starts.
 */
using UnityEngine;

public class LightningController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Resize();
		Invoke("remove", 6.0f);
	}
	private void Resize()
	{
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		if (spriteRenderer == null) {return;}
		transform.localScale = new Vector3(1,1,1);
		float width = spriteRenderer.sprite.bounds.size.x;
		float cameraSize = Camera.main.orthographicSize * 2.0f;
		// Visible world width is the orthographic height times the aspect ratio: size 5 on a
		// 1920x1080 screen gives 10 / 1080 * 1920 ≈ 17.8 units.
		float worldScreenWidth = cameraSize / Screen.height * Screen.width;
		Vector3 tempScale = transform.localScale;
		tempScale.x =worldScreenWidth/ width;

		transform.localScale = tempScale;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void remove()
	{
		Destroy(gameObject);
	}
}
