/*
 * Each frame, looks for an active object carrying the tag in Tag, using "Player" when Tag is
 * empty. If that object is closer than 40 units, it calls Shoot on the WeaponLauncher of
 * fireweapon.
 */
using UnityEngine;

public class CarWeaponlauncherController : MonoBehaviour
{
    public GameObject fireweapon;
    GameObject player;

    public string Tag;

	
void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        if (Tag == string.Empty)
        {
            Tag = "Player";
        }

    	player = null;
    	GameObject[] taggedPlayer = GameObject.FindGameObjectsWithTag (Tag);
    	// When several tagged objects are active, the last one in the returned array is used;
    	// inactive ones are skipped.
    	for (int i = 0; i<taggedPlayer.Length; i++) {
    		if(taggedPlayer[i].activeInHierarchy)
    		{
    			player=taggedPlayer [i];
    		}
    	}

    	if (player == null)
    	{
    		return;
    	}

        if (calculatedistance(this.gameObject.transform, player.transform) > 40)
        {
        }
        else if (calculatedistance(this.gameObject.transform, player.transform) < 40)
        {
            fireweapon.GetComponent<WeaponLauncher>().Shoot();
        }
    }
    public float calculatedistance(Transform currentobj, Transform player)
    {
       return Vector3.Distance(currentobj.position, player.position);
    }

}
