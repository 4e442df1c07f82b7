using DG.Tweening;
using UnityEngine;

/// <summary>
/// The rope ladder under the helicopter; it unrolls downward from its top (its pivot).
/// </summary>
public class HelicopterLadder : MonoBehaviour
{
	public float playTime = 1f;
	Vector3 downScale;

	void Awake()
	{
		downScale = transform.localScale;
	}

	public void PlayDown()
	{
		transform.DOKill();
		transform.localScale = new Vector3(downScale.x, 0f, downScale.z);
		transform.DOScale(downScale, playTime);
	}

	// Hidden once it is rolled up.
	public void PlayUp()
	{
		transform.DOKill();
		transform.DOScale(new Vector3(downScale.x, 0f, downScale.z), playTime).OnComplete(delegate {
			gameObject.SetActive(false);
		});
	}
}
