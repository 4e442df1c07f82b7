/*
 * Tracks contact with trigger colliders on groundLayer layers. Each entry adds to hitCount and
 * makes that collider the target. Any such exit sets both back to zero and null, even while other
 * ground colliders still overlap.
 */
using UnityEngine;

using FluffyUnderware.Curvy;
        

public class HookTrigger : MonoBehaviour
{
    public int hitCount = 0;
    public LayerMask groundLayer;

    public Transform target;

    public HookTrigger()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if ((1 << other.gameObject.layer & (int)groundLayer) != 0)
        {
            this.hitCount++;
            this.target = other.transform;
           
        }
    }

    void OnTriggerExit(Collider other)
    {
        if ((1 << other.gameObject.layer & (int)groundLayer) != 0)
        {

            this.hitCount = 0;
            this.target = null;
        }
    }
}
