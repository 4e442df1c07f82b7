using UnityEngine;

public class DestorySelf : MonoBehaviour {

    private void Start()
    {
       
        // Delay counts from Start, so a disabled spawn postpones the timer.
        Destroy(this.gameObject, 3); 
    }

    // Update is called once per frame
    void Update () 
	{
		
	}
}
