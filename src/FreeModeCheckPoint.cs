using UnityEngine;

/// <summary>
/// Marker component with no behaviour of its own.
/// </summary>
public class FreeModeCheckPoint : MonoBehaviour {


    public FreeModeCheckPoint()
    {

    }

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {

    }
}
