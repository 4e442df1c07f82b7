using UnityEngine;

/// <summary>
/// The player's camera rig: its cameras are named children and one of them is on at a time.
/// </summary>
public class FollowCamera : MonoBehaviour
{
	// fadeIn and fadeOut time the screen fade, which is drawing only; the switch itself is at once.
	public void ChangeCameraByNameWithFade(string cameraName, float fadeIn, float fadeOut)
	{
		Transform cam = transform.Find(cameraName);
		if (cam == null)
			return;
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(transform.GetChild(i) == cam);
		}
	}
}
