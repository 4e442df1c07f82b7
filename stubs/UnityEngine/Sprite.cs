// Stand-in for UnityEngine.Sprite (an image asset; Resources.Load<Sprite>): a plain stand-in written
// from its callers. Nothing is drawn.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
