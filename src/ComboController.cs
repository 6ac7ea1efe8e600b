/*
 * A combo popup that shows the sprite for a combo count and destroys itself after 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboController : MonoBehaviour {
	#region Init

	void Start () {
        Invoke("remove",0.8f);
	}

    public void comboWithValue(int combo){
        // Combo 3 loads Sprites/combo3; if that resource is missing the load gives null and no
        // sprite is drawn.
        Sprite  sprite = Resources.Load<Sprite>("Sprites/combo"+combo);
        gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
    }

	#endregion
	#region Update
	void Update () {
	}

	public void remove()
	{
		Destroy(gameObject);

	}
	#endregion
}
