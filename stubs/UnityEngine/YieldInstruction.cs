// Stand-ins for UnityEngine.YieldInstruction, WaitForSeconds and Coroutine, yielded from coroutines.
// Plain stand-ins written from their callers; EngineLoop resumes the coroutines.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}
}
