/*
 * Reports one step of objective progress to the shared ObjectiveHandler the first time an object
 * tagged Player touches this checkpoint, whether through a solid collision or a trigger.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.gameObject.CompareTag("Player"))
        {
            ObjectiveHandler.instance.Progressed();
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            ObjectiveHandler.instance.Progressed();
            this.gameObject.SetActive(false);
        }
    }
}
