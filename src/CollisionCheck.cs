using UnityEngine;

public class CollisionCheck : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Die()
    {
        GetComponent<Animator>().SetTrigger("Dead");
        // The level fails 5 seconds after the death trigger is set.
        GameManager.instance.OnFailAfter(5f);
    }
}
