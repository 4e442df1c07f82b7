using System;

/// <summary>
/// One saved value of a node: the name of the field and its value as text.
/// </summary>
[Serializable]
public class EasyPrefabsStringData
{
	public string Name;
	public string value;
}
