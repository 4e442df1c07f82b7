// Stand-in for UnityEngine.ScriptableObject: a data asset (loaded from Resources).
// A plain stand-in written from its callers.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
