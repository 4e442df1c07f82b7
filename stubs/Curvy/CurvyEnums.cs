// Stand-ins for Curvy's CurvyInterpolation and the NormalDirection flags (FluffyUnderware.Curvy).
// A plain stand-in written from its callers.
using System;

namespace FluffyUnderware.Curvy
{
	// Only a serialized field type in the callers; the plain curve here is straight lines.
	public enum CurvyInterpolation { }

	[Flags]
	public enum NormalDirection
	{
		Front = 1,
		Back = 2
	}
}
