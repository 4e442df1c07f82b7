/*
 * Groups five HookTrigger references named by direction, with no logic of its own.
 */
using UnityEngine;

using FluffyUnderware.Curvy;
        

public class HoolLimit : MonoBehaviour
{

    public HookTrigger front;

    public HookTrigger back;

    public HookTrigger left;

    public HookTrigger right;

    public HookTrigger down;

    public HoolLimit()
    {

    }

}
