// Stand-in for TypeSafe's Layer (a named layer that casts to its index).
// A plain stand-in written from its callers.
namespace TypeSafe
{
	public class Layer
	{
		readonly int index;

		public Layer(string name, int index)
		{
			this.index = index;
		}

		public static implicit operator int(Layer layer)
		{
			return layer.index;
		}
	}
}
