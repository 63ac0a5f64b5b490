/*
 * Drives an enemy that looks up the Player-tagged object every frame and reacts by range. Under 30
 * units it turns to face the player, triggers the shoot animation and schedules LaunchWeapon one
 * second later. From 30 up to 50 units it halts its hoMove component and walks toward the player.
 * Die swaps the enemy for a pushed ragdoll and then notifies ObjectiveHandler, which counts kills
 * against the current objective.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyShoot : MonoBehaviour
{
    private GameObject Target;
    public Animator anim;
    public GameObject Gun;

    public GameObject[] WeaponLists;
    public int CurrentWeapon;

    public bool dead;

    public GameObject DeadAI;
    public GameObject Enemy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Target = GameObject.FindWithTag("Player");

        if (Target == null)
        {
            return;
        }

        if (Vector3.Distance(this.gameObject.transform.position, Target.transform.position) < 30.0f)
        {
            anim.SetTrigger("Shoot");

            // Keeping the enemy's own height makes LookAt turn it only around the vertical axis.
            Vector3 targetPosition = new Vector3(Target.transform.position.x, this.transform.position.y, Target.transform.position.z);
            this.transform.LookAt(targetPosition);
            Invoke("LaunchWeapon", 1f);
        }
        else if (Vector3.Distance(this.gameObject.transform.position, Target.transform.position) < 50.0f)
        {
            this.gameObject.GetComponent<hoMove>().Stop();

            Vector3 targetPosition = new Vector3(Target.transform.position.x, this.transform.position.y, Target.transform.position.z);

            // Moves at most 2 units per second toward the player.
            this.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, Target.transform.position, 2 * Time.deltaTime);
            this.transform.LookAt(targetPosition);
        }

    }

    public void LaunchWeapon()
    {
        if (CurrentWeapon < WeaponLists.Length && WeaponLists[CurrentWeapon] != null)
        {
            WeaponLists[CurrentWeapon].GetComponent<WeaponLauncher>().Shoot();
        }
    }

    public void Die()
    {
        this.GetComponent<bl_MiniMapItem>().HideItem();

        // The enemy is deactivated before EnemyKilled runs, so ObjectiveHandler already sees it as
        // inactive when checking whether any enemy of the objective remains.
        this.gameObject.SetActive(false);
        dead = true;

        anim.SetTrigger("Dead");

        GameObject ragdoll = Instantiate(DeadAI, this.transform.position, this.transform.rotation);

        Rigidbody[] rigidbodies = ragdoll.GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody r in rigidbodies)
        {           
            r.AddForce(Target.transform.forward * 1000);
        }

        Destroy(Gun);
        Destroy(ragdoll, 3.0f);

        ObjectiveHandler.instance.EnemyKilled();
    }

    public void onHit()
    {
        anim.SetTrigger("Hit");
    }
}
