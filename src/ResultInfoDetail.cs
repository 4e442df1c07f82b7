using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// One line of the result panel.
public class ResultInfoDetail : MonoBehaviour
{
	public ResultInfoDetailType type;
	public Text valueText;

	// Shows count × ratio × multiple; count 10, ratio 2, multiple 2 shows 40.
	public void ShowInfo (int countValue, int ratioValue, int multiple)
	{
		valueText.text = (countValue * ratioValue * multiple).ToString ();
	}

	// Shows on the lines of the list that have this type.
	public static void ShowInfo (List<ResultInfoDetail> list, ResultInfoDetailType type, int countValue, int ratioValue, int multiple)
	{
		for (int i = 0; i < list.Count; i++) {
			if (list [i] != null && list [i].type == type) {
				list [i].ShowInfo (countValue, ratioValue, multiple);
			}
		}
	}
}
