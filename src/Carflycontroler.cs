using UnityEngine;

public class Carflycontroler : MonoBehaviour
{

    /// <summary>
    /// Static, so these flags are shared by all instances, and any instance's Start clears them.
    /// </summary>
    public static bool car_trans_check;
    public static bool car_trans_up_check;
    

    // Start is called before the first frame update
    void Start()
    {
        car_trans_check = false;
        car_trans_up_check = false;
        

    }

    // Update is called once per frame
    void Update()
    {
        if (car_trans_check)
        {
            // Fixed local-space step per frame, not scaled by time.
            gameObject.transform.Translate(0, 0, 0.5f);
        }
        if (car_trans_up_check)
        {
            gameObject.transform.Translate(0, 0.2f,0);
        }
        
    }
}
