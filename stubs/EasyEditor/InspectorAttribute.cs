// Stand-in for EasyEditor's [Inspector] attribute (an editor button marker).
// A plain stand-in written from its callers.
using System;

namespace EasyEditor
{
	[AttributeUsage(AttributeTargets.Method)]
	public class InspectorAttribute : Attribute
	{
	}
}
