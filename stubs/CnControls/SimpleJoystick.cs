// Stand-in for CnControls' SimpleJoystick with the press calls the Up and Down buttons make.
// A plain stand-in written from its callers.
using UnityEngine;

namespace CnControls
{
	public class SimpleJoystick : MonoBehaviour
	{
		public string HorizontalAxisName = "Horizontal";
		public string VerticalAxisName = "Vertical";

		// Up button: hold (_1) and single tap (_1_1) push the vertical axis up.
		public void OnPointerDown_1()
		{
			CnInputManager.SetAxis(VerticalAxisName, 1f);
		}

		public void OnPointerDown_1_1()
		{
			CnInputManager.SetAxis(VerticalAxisName, 1f);
		}

		// Down button: hold (_2) and single tap (_2_2) push it down.
		public void OnPointerDown_2()
		{
			CnInputManager.SetAxis(VerticalAxisName, -1f);
		}

		public void OnPointerDown_2_2()
		{
			CnInputManager.SetAxis(VerticalAxisName, -1f);
		}

		// The stick springs back to the centre.
		public void OnPointerUp()
		{
			CnInputManager.SetAxis(HorizontalAxisName, 0f);
			CnInputManager.SetAxis(VerticalAxisName, 0f);
		}
	}
}
