/*
 * Tracks hit points for an object. ApplyDamage plays a random hit sound, subtracts the damage,
 * updates an optional health bar, and calls Dead once hp drops to zero or below. Dead either
 * spawns an effect and removes the object, or hands off to EnemyShoot or BikeControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManager1 : MonoBehaviour {

    public int HP = 100;
    public Image HealthBar;

    /// <summary>
    /// hp is the running value, while HP stays the maximum used for the bar ratio.
    /// </summary>
    [HideInInspector]
    public int hp;
    public AudioClip[] HitSound;

    public GameObject Effect;
    public EffectRotations UseRotationOf;
    public enum EffectRotations
    {
        Effect,
        Self
    }

    public bool CanDestroy;

    private void Awake()
    {
        hp = HP;
    }

    public void Start ()
    {
    }

    public void refresh()
    {
    }

    private void OnEnable()
    {
    }
    public void ApplyDamage(int damage) {
        // Once hp reaches zero, further hits are ignored, so Dead() runs only once.
        if (hp <= 0) { return; }

 

        if (HitSound.Length > 0)
        {
            AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);
        }

 
        hp -= damage;
        if (hp <= 0) {
            Dead();
        }

        if (HealthBar)
        {
            // Casting to float avoids integer division, so hp 30 of HP 100 gives a fill of 0.3.
            float health = hp;
            float healthMax = HP;
            HealthBar.fillAmount = health / healthMax;
        }
    }

    public void Dead() {

        if (Effect)
        {
            switch (UseRotationOf)
            {
                case EffectRotations.Effect:
                    Instantiate(Effect, transform.position, Effect.transform.rotation);
                    break;
                case EffectRotations.Self:
                    Instantiate(Effect, transform.position, transform.rotation);
                    break;
            }
            // CanDestroy chooses between destroying the object and only deactivating it.
            if (CanDestroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }

            // When the object has RCC_CarControllerV3, OnFailAfter(2) is called and the
            // RCC_MobileButtons object is hidden.
            if (GetComponent<RCC_CarControllerV3>())
            {
                GameManager.instance.OnFailAfter(2);
                FindObjectOfType<RCC_MobileButtons>().gameObject.SetActive(false);
            }
        }
        else
        {
            // Without an Effect, EnemyShoot is checked before BikeControl; with neither, nothing
            // happens.
            if (GetComponent<EnemyShoot>() != null)
            {
                GetComponent<EnemyShoot>().Die();
            }
            else if (GetComponent<BikeControl>() != null)
            {
                GameManager.instance.OnFailAfter(2);
            }
                
        }
    }
}
