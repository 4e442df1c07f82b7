/*
 * When an object named "ParkCube" enters this trigger, tweens the player's car over one second
 * toward the park area's stop point, then either calls SetLand or sets usehand back to true,
 * depending on land.
 */
using UnityEngine;
using DG.Tweening;

public class AutomaticStopTrigger : MonoBehaviour {

	void Start () {
        CarParkGameRule.single.usehand = false;
    }

    public ParkArea parkArea;
    public bool land = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            Debug.Log("------>>AutomaticStopTrigger");
            CarParkGameRule.single.userCar.gameObject.transform.DOLocalMove(parkArea.AutomaticStopPosition.position, 1f);
            if (land)
                CarParkGameRule.single.userCar.SetLand();
            else
                CarParkGameRule.single.usehand = true;
        }
    }
}
