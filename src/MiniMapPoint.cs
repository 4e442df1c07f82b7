using UnityEngine;

/// <summary>
/// A marker shown on the minimap while it is enabled.
/// </summary>
public class MiniMapPoint : MonoBehaviour
{
	public MiniMapPointType type;
	public Color uiColor = Color.white;

	void OnEnable()
	{
		MiniMap map = FindObjectOfType<MiniMap>();
		if (map != null && !map.points.Contains(this))
			map.points.Add(this);
	}

	void OnDisable()
	{
		MiniMap map = FindObjectOfType<MiniMap>();
		if (map != null)
			map.points.Remove(this);
	}
}
