using UnityEngine;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour {

	public Image HealthBar;
    
	//play this sound when damaged by something
	public AudioClip[] HitSound;

    //health
	public int HP = 100;
	public GameObject Effect;
	/// <summary>
	/// Current health; HP holds the maximum.
	/// </summary>
	public int hp;
    bool checkonetime;

	void Awake()
	{
		//set integer to Health property
		hp = HP;
     }

	void Start()
	{
        
 	}

    public void AssignHealth(int health)
	{
		HP = health;
		hp = HP;
		if (HealthBar) {
			float a = hp;
			float b = HP;
			HealthBar.fillAmount = a / b;
		}
	}
	
	public void ApplyDamage(int damage){
		// Once hp reaches zero, further hits are ignored, so Dead() and the hit sound run only
		// once.
		if(hp <= 0) return;
		//set a sound if you applied one 
    	if (HitSound.Length > 0)
    	{
    		AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], this.transform.position);
    	}


        //reduce damage of object
		hp-= damage;
      
		//if hp is less or equal zero tell the object it Die
		if (hp <= 0) 
		{	
			Dead();
		}
		
		//reduce Health bar fill amount if you have one
        if(HealthBar)
		{
			// Float copies avoid integer division; hp 40 of HP 100 fills 0.4.
			float a = hp;
			float b = HP;
			HealthBar.fillAmount = a / b;
		}


	}

	public void Dead()
	{

        //log the death
        Debug.Log("Dead");

        // Only the first matching component is notified, so the check order decides which one
        // reacts.
        if (GetComponent<CollisionCheck>())
        {
            GetComponent<CollisionCheck>().Die();
        }
		else if(GetComponent<EnemyShoot>() != null)
		{
            GetComponent<EnemyShoot>().Die();
        }
        else if (GetComponent<RCC_CarControllerV3>())
        {
            GameManager.instance.OnFailAfter(2);
            RCC_MobileButtons.FindObjectOfType<RCC_MobileButtons>().gameObject.SetActive(false);
        }
        
        // the instance will be destroyed
   	Destroy(this.gameObject,5f);
	}

}
