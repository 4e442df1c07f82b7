/*
 * Forwards pointer events on this button to the joystick's first press channel, using the shared
 * m_up flag in the same way as Down, so a press only starts while no other button is held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Up : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public CnControls.SimpleJoystick SimpleJoystick;

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPointerUp();
    }

    public void OnPointerUp()
    {
        CarParkGameRule.single.m_up = true;
        SimpleJoystick.OnPointerUp();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (CarParkGameRule.single.m_up)
            SimpleJoystick.OnPointerDown_1();
        CarParkGameRule.single.m_up = false;
    }

    /// <summary>
    /// Simulates a short tap: it presses, then releases the joystick 0.1 seconds later.
    /// </summary>
    public void m_OnPointerDown()
    {
        SimpleJoystick.OnPointerDown_1_1();
        DOVirtual.DelayedCall(0.1f, () =>
        {
            SimpleJoystick.OnPointerUp();
        });
    }
}
