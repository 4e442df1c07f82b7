using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Helpers shared by the unlock and shop panels.
public static class UnlockTypePanel
{
	// Null objects are skipped.
	public static void ToggleOjectActive (GameObject obj, bool flag)
	{
		if (obj != null) {
			obj.SetActive (flag);
		}
	}

	public static void ToggleOjectActive (List<GameObject> objs, bool flag)
	{
		for (int i = 0; i < objs.Count; i++) {
			ToggleOjectActive (objs [i], flag);
		}
	}

	// 0.99 shows "$0.99".
	public static string GetUsdPriceString (float usd)
	{
		return "$" + usd.ToString ("0.00", CultureInfo.InvariantCulture);
	}

	// A price kept as text ("0.99") shows as the float one does; text that is not a number shows as it is.
	public static string GetUsdPriceString (string usd)
	{
		float price;
		if (float.TryParse (usd, NumberStyles.Float, CultureInfo.InvariantCulture, out price)) {
			return GetUsdPriceString (price);
		}
		return usd;
	}
}
