using UnityEngine;

/// <summary>
/// Empty behaviour; it has no sound logic of its own.
/// </summary>
public class AreaSound : MonoBehaviour
{

    public AreaSound()
    {

    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
