using UnityEngine;

public class CheckPointPosition : MonoBehaviour {

    /// <summary>
    /// Always reads the current world position of the object.
    /// </summary>
    public Vector3 _position
    {
        get{
            return transform.position;
        }
    }

    public CheckPointPosition()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
