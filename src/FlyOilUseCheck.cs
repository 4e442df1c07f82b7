/*
 * Mirrors the player helicopter's flight state into the OilAdder drain flag and keeps a button's
 * enabled state in step with the oil left. Start reads useOil from the current mode's data. When
 * useOil is false, every handler returns early and the drain is switched off once. Otherwise
 * CheckFlyState runs on pointer down and up, through the NotificationCenter registration, and on
 * the helicopter's fly, land and destroy events once AddEvent subscribes. Each frame CheckUse
 * compares the oil percentage with zero and fires the disable or enable event only when that state
 * changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.Events;

public class FlyOilUseCheck : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    [Header("使车辆不可用")]
    public UnityEvent disableButtonEvent;
    [Header("使车辆可用")]
    public UnityEvent enableButtonEvent;

    /// <summary>
    /// Backing cache for the helicopter property; it stays null until the user car has a Helicopter
    /// component.
    /// </summary>
    Helicopter _helicopter;

    /// <summary>
    /// Start overwrites this from the current mode's data, so the inspector value matters only
    /// before Start runs.
    /// </summary>
    public bool useOil = true;

    /// <summary>
    /// Fetches the Helicopter from CarParkGameRule.single.userCar on first read and caches it.
    /// While the car has no such component, each read repeats the lookup.
    /// </summary>
    public Helicopter helicopter
    {
        get
        {
            if (_helicopter == null)
            {
                _helicopter = CarParkGameRule.single.userCar.GetComponent<Helicopter>();
            }
            return _helicopter;
        }
        set
        {
            _helicopter = value;
        }
    }

    void Start()
    {
        if (ModeInfo.GetSington().nowModeData.useOil)
        {
            useOil = true;
        }
        else
        {
            useOil = false;
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckFlyState");
        // Subscribing waits 2 s, likely so the car exists by then, and again while it has no
        // Helicopter. An early CheckFlyState simply returns while the helicopter is null.
        Invoke("AddEvent", 2f);
        // With oil off for this mode, the drain flag is cleared here once. The handlers then
        // return early and never set it again.
        if (!useOil)
        {
            OilAdder.GetSington().decreaseOil = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!useOil) return;

        CheckFlyState();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!useOil) return;

        CheckFlyState();
    }

    public void AddEvent()
    {
        CheckFlyState();
        // The car may get its Helicopter later; subscribing waits for it.
        if (helicopter == null)
        {
            Invoke("AddEvent", 2f);
            return;
        }
        helicopter.OnFly += CheckFlyState;
        helicopter.OnLand += CheckFlyState;
        helicopter.OnDestroy += CheckFlyState;
    }

    /// <summary>
    /// Drain is on only while the state is Fly. Any other state, such as after landing, turns it
    /// off.
    /// </summary>
    public void CheckFlyState()
    {
        if (!useOil) return;

        if (helicopter == null)
        {
            return;
        }
        if (helicopter.state == Helicopter.HelicoperState.Fly)
        {
            OilAdder.GetSington().decreaseOil = true;
        }
        else
        {
            OilAdder.GetSington().decreaseOil = false;
        }
    }

    void Update()
    {
        if (!useOil) return;
        CheckUse();
    }

    /// <summary>
    /// Holds the last state pushed to the UI, so each event fires once per transition rather than
    /// every frame. It starts true, so a first frame with oil at zero fires the disable event,
    /// while a first frame with oil fires nothing.
    /// </summary>
    bool buttonCanUse = true;

    /// <summary>
    /// Any value above 0 counts as usable. For example, 0.1 keeps the button enabled, and 0
    /// disables it.
    /// </summary>
    public void CheckUse()
    {
        if (OilAdder.GetSington().OilPesent() > 0)
        {
            EnableOilButton();
        }
        else
        {
            DisableOilButton();
        }
    }

    public void DisableOilButton()
    {
        if (buttonCanUse)
        {
            buttonCanUse = false;
            if (disableButtonEvent != null)
            {
                disableButtonEvent.Invoke();
            }
        }
    }

    public void EnableOilButton()
    {
        if (!buttonCanUse)
        {
            buttonCanUse = true;
            if (enableButtonEvent != null)
            {
                enableButtonEvent.Invoke();
            }
        }
    }
}
