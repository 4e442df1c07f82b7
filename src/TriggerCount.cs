/*
 * Counts trigger entries by objects named ParkCube; disabling the component resets the count to
 * zero.
 */
using UnityEngine;

public class TriggerCount : MonoBehaviour {

    public int hitPoint;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            hitPoint++;       
        }
    }

    private void OnDisable()
    {
        hitPoint = 0;
    }
}
