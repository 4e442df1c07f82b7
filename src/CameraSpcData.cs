using UnityEngine;

public class CameraSpcData : MonoBehaviour {
	public string[] list;

	// Use this for initialization
	void Awake () {
		// Hands the list to the game rule in Awake, expecting a CarParkGameRule to exist in the
		// scene.
		Object.FindObjectOfType<CarParkGameRule>().cameraList = list;
	}
	
}
