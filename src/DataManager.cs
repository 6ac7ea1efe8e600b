/*
 * Holds a fixed stat table: getItemById builds a new ItemInfo for a zombie type or a usable item
 * from hardcoded values chosen by a switch on the id. Zombie ids run 1 to 10 with a generic
 * fallback, and item ids are 101, 201, 301 and 401. Each call returns a fresh object, so a caller
 * can change it without affecting later lookups. No state is kept between calls, and Start and
 * Update do nothing.
 */
using UnityEngine;
/// <summary>
/// Plain data record for one zombie or item; several fields mean different things depending on
/// isZombie.
/// </summary>
public class ItemInfo {
    public bool isZombie;
    public string itemImageName;
    public string itemName;
    /// <summary>
    /// Hit points when isZombie is true, damage for items, such as 3 for the bomb or 2 for
    /// lightning.
    /// </summary>
    public int itemHpOrDamage;
    /// <summary>
    /// Movement speed for zombies and effect duration for items, for example 6 for lightning.
    /// </summary>
    public float itemSpeedOrDuration;
    
    /// <summary>
    /// These ability flags are set only in the zombie cases; items always keep them false.
    /// </summary>
    public bool isFlying;
    public bool isHealing;
    public bool isMissing;
    public bool isBombResist;
    public bool isLighningResist;
    
    /// <summary>
    /// Gold value: 1 for a normal zombie, 0 for the boy, and for items a separate amount such as 10
    /// for the bomb.
    /// </summary>
    public int goldraise;

    public string itemDescription;
    /// <summary>
    /// getItemById never assigns this, so it stays 0 in every returned object.
    /// </summary>
    public int itemLevel;
}
public class DataManager : MonoBehaviour {
	#region Init
	void Start () {
	}

	#endregion

	#region Update
	void Update () {
		
	}

	#endregion

    #region Utils


    #endregion
    #region Public Methods
    /// <summary>
    /// All flags are cleared first and the switch fills in the rest, so any id the switch does not
    /// list falls to default. For example, isZombie true with id 3 gives QUICK ZOMBIE with 2 HP,
    /// speed 3.5 and 3 gold.
    /// </summary>
    public ItemInfo getItemById(bool isZombie,int itemId,int level){
        
        ItemInfo info = new ItemInfo();
        info.isZombie = isZombie;
        info.isFlying =false;
        info.isHealing =false;
        info.isBombResist =false;
        info.isLighningResist =false;
        info.isMissing =false;

        // Zombie ids and item ids are looked up in separate switches, so one number could mean
        // different things in each.
        if (isZombie) {
            switch (itemId)
            {
                case 1:
                     info.itemImageName ="zombiewalkimage";
                     info.goldraise =1;
					 info.itemName ="NORMAL ZOMBIE";
                     info.itemHpOrDamage =1;
                     info.itemSpeedOrDuration =1.5f;
                     info.itemDescription ="Tap to kill";
                    break;
                case 2:
                    info.itemImageName ="zombiewarimage";
                    info.goldraise =2;
					info.itemName = "WAR ZOMBIE";
					info.itemHpOrDamage =3;
                    info.itemSpeedOrDuration =2f;
                    info.itemDescription ="This zombie is stronger";
                    break;
                case 3:
                    info.itemImageName ="zombieflashimage";
					info.goldraise =3;
					info.itemName = "QUICK ZOMBIE";
					 info.itemHpOrDamage =2;
                     info.itemSpeedOrDuration =3.5f;
                     info.itemDescription ="Has a super speed!";
                    break;
                case 4:
                    info.itemImageName ="giant1";
					info.goldraise =12;
                    // Both this giant and the wolf zombie (id 6) set isHealing.
                    info.isHealing =true;
					info.itemName = "GREEN GIANT ZOMBIE";
					 info.itemHpOrDamage =15;
                     info.itemSpeedOrDuration =1f;
                     info.itemDescription ="GIANT ZOMBIE is very strong!";
                    break;
                case 6:
                    info.itemImageName ="zombiewolfimage";
                    info.goldraise =5;
                    info.isHealing =true;
					info.itemName ="WOLF ZOMBIE";
					 info.itemHpOrDamage =5;
                     info.itemSpeedOrDuration =1.8f;
                     info.itemDescription ="Healing factor: when his HP down to 1, he is healing to full (only one time)!";
                    break;
                case 7:
                    info.itemImageName ="ironzombie";
                    info.goldraise =7;
                    info.isFlying =true;
					info.itemName ="STEEL ZOMBIE";
					 info.itemHpOrDamage =7;
                     info.itemSpeedOrDuration =2f;
                     info.itemDescription ="Don't fear bomb and can't be slow by oil";
                    break;
                // Case order does not matter in a switch; id 5 is matched wherever its case sits.
                case 5:
                    info.itemImageName ="capimage";
                    info.goldraise =7;
					info.itemName ="CAPTAIN ZOMBIE";
					info.itemHpOrDamage =6;
                    info.itemSpeedOrDuration =1.8f;
                    info.itemDescription ="His shield asorb all kind of damage, attack when he putdown a shield";
                    break;
                case 8:
                    info.itemImageName ="superzombie";
                    info.goldraise =10;
				    info.isFlying =true;
                    // Only id 8 sets the bomb and lightning resistance flags; id 7 sets only
                    // isFlying.
                    info.isBombResist =true;
                    info.isLighningResist =true;
                    info.itemName ="S ZOMBIE";
				    info.itemHpOrDamage =10;
                    info.itemSpeedOrDuration =2f;
                    info.itemDescription ="Is very strong, can't be slow by oil and don't fear bomb or lightning";
                    break;
                case 9:
                    info.itemImageName ="darkimage";
                    info.goldraise =6;
                    // Only id 9 sets isMissing.
                    info.isMissing =true;
                    info.itemName = "THE DARK ZOMBIE";
                    info.itemHpOrDamage =6;
                    info.itemSpeedOrDuration =2f;
                    info.itemDescription ="Avoid 50% hit, move fast and can be come invisible";
                    break;
                case 10:
                    info.itemImageName ="humanimage";
					info.goldraise =0;
					info.itemName = "BOY";
					info.itemHpOrDamage =1;
                    info.itemSpeedOrDuration =1.7f;
                    info.itemDescription ="Don't smash this boy!";
                    break;
                // An unknown zombie id gets the normal zombie's name, 1 HP and 1 gold, but speed 1
                // instead of 1.5 and a different description, and itemImageName is left null.
                default:
					info.goldraise =1;
					info.itemName ="NORMAL ZOMBIE";
                    info.itemHpOrDamage =1;
                    info.itemSpeedOrDuration =1f;
                    info.itemDescription ="Tap to smash !";
                    break;
            }
        }
        //items
		else {
            switch (itemId)
            {
                // Item ids go up in hundreds: 101 brain, 201 bomb, 301 lightning, 401 oil.
                case 201:
                    info.itemImageName ="itembombbtn";
                    info.itemName ="BOMB";
                    info.itemHpOrDamage =3;
                    info.itemSpeedOrDuration =1f;
                    info.goldraise =10;
                    info.itemDescription ="Damage all zombies inside.";
                    break;
                case 401:
                    info.itemImageName ="itemoilbtn";
                    info.itemName ="OIL";
                    info.itemHpOrDamage =0;
                    info.itemSpeedOrDuration =3f;
                    info.goldraise =2;
                    info.itemDescription ="Slow zombies by 50% .";
                    break;
                case 101:
                    info.itemImageName ="itembrainbtn";
                    info.itemName ="BRAIN";
                    info.itemHpOrDamage =0;
                    info.itemSpeedOrDuration =3f;
                    info.goldraise =3;
                    info.itemDescription ="Zombies will stop and eat brain.";
                    break;
                case 301:
                    info.itemImageName ="itemlightningbtn";
                    info.itemName ="LIGHTNING";
                    info.itemHpOrDamage =2;
                    info.itemSpeedOrDuration =6f;
                    info.goldraise =7;
                    info.itemDescription ="Damage all zombies pass through";
                    break;
                // An unknown item id returns an ItemInfo with only isZombie and the cleared flags
                // set, so its strings are null and its numbers zero.
                default:
                    break;
            }
        }

        return info;
    }
    #endregion
}
