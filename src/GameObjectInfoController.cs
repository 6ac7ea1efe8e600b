/*
 * Fills an info panel from an ItemInfo and sends its OK button back to GameController. A zombie
 * entry shows HP, a speed label and gold raised; any other entry shows damage, duration and gold
 * spent.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameObjectInfoController : MonoBehaviour {

	public Image image;
	public  Text itemName, itemHpOrDamage, itemSpeedOrDuration,itemGold, itemDescription ;
	public bool InGamePlay;
	public GameObject gameControl;
	// Use this for initialization
	void Start () {
		
	}
	
	public void getAndShowInfo(ItemInfo item)
	{
		// With no image name the previous sprite stays on screen; otherwise the sprite loads from
		// the Resources folder named Sprites.
		if(item.itemImageName != null)
		{
			Sprite spriteLoad = Resources.Load<Sprite>("Sprites/"+item.itemImageName);
			image.GetComponent<Image>().sprite = spriteLoad; 
		}
		if(item.isZombie)
		{
			itemName.text = item.itemName;
			itemHpOrDamage.text = "HP: " + item.itemHpOrDamage.ToString();
			// Speed falls into buckets: below 1.5 is Slow, below 2.0 Normal, up to 3.0 Fast, and
			// above 3.0 Very fast, so 2.0 itself reads Fast.
			if(item.itemSpeedOrDuration < 1.5f)
				itemSpeedOrDuration.text = "Speed: Slow";
			else if(item.itemSpeedOrDuration < 2.0f )
				itemSpeedOrDuration.text = "Speed: Normal";
			else if(item.itemSpeedOrDuration <= 3.0f )
				itemSpeedOrDuration.text = "Speed: Fast";
			else if(item.itemSpeedOrDuration > 3.0f )
				itemSpeedOrDuration.text = "Speed: Very fast";
			
			itemGold.text = "Gold raise: " +item.goldraise;
		}else
		{
			itemName.text = item.itemName;
			itemHpOrDamage.text = "Damage: " + item.itemHpOrDamage.ToString();
			itemSpeedOrDuration.text = "Duration:" + item.itemSpeedOrDuration.ToString();
			itemGold.text = "Gold spent: " +item.goldraise;
		}
		itemDescription.text = item.itemDescription;

	}
	public void buttonOkClick()
	{
		if (InGamePlay) 
		{
			gameControl.GetComponent<GameController>().hideZombieDetail(true);
		}else
		{
			gameControl.GetComponent<GameController>().hideZombieDetail(false);
		}
		// The flag is cleared after each use, so it must be set again each time the panel opens
		// during play.
		InGamePlay = false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
