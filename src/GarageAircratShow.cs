/*
 * Component with empty Start and SetState and no state.
 */
using UnityEngine;

public class GarageAircratShow : MonoBehaviour
{

    public GarageAircratShow()
    {

    }

    void Start()
    {
    }

    public void SetState()
    {

    }
}
