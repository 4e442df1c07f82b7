/*
 * Handles reaching a checkpoint. When the object named ParkCube enters while this node's
 * MissionNode is active, it spawns an effect, plays a sound, notifies parents and the game rule,
 * stores the car position and removes itself after half a second.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class GuideNodeReward : MonoBehaviour
{
    public GameObject eatEffect;
    public bool useArrow = true;//是否使用圆环的中间的箭头
    public string eatSound = "Checkpoint";
    public GameObject playerObj;
    public string EnterSendMassage = "EnterMessage";
    /// <summary>
    /// Lets BusEnter act only on the first qualifying entry, including during the 0.5 s before the
    /// object is destroyed.
    /// </summary>
    bool doOnce = true;
    public bool useRotate = false;


    void Start()
    {
    }
    public void OnTriggerEnter(Collider other)
    {      
    }

    public void BusEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube" && this.GetComponent<MissionNode>().isActive && doOnce)
        {
            doOnce = false;            
            Instantiate(eatEffect, transform.position, transform.rotation);
            playerObj = other.transform.root.gameObject;
            SendEnterMessage();
            MasterAudio.PlaySound(eatSound);
      
        }
    }

    public void SendEnterMessage()
    {
        // Sends the car's root object up the hierarchy under the configured message name.
        // DontRequireReceiver avoids an error when no parent handles it.
        this.gameObject.SendMessageUpwards(EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);

        if (CarParkGameRule.single.isFreeMode)
        {
            CarParkGameRule.single.OnFreeModeCheckPointEnter();
        }
        // Expects a FreeModeNodeManage on this object or on a parent.
        transform.GetComponentInParent<FreeModeNodeManage>().AddCheckPoint();

        CarParkGameRule.single.CheckPointStoreCarPosition();

        Destroy(gameObject,0.5f);
    }
}
