/*
 * Shows the daily panel once per new day-of-year and toggles it on click: Start runs the day
 * check, which opens the panel and stores today's day number in PlayerPrefs.
 */
using UnityEngine;
using milaTor.Widget;
using System;

public class DailyBtn : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		freshNewDays ();
	}
	
	void Update ()
	{
	}
	public void DailyClick ()
	{
		// When any widget is stacked, Pop runs once, and the panel is pushed again only if
		// GetWidget found no daily panel.
		if (WidgetManager.Instance.nowStackSize >= 1) {

			if (WidgetManager.Instance.GetWidget (WidgetName.DailyPanel) != null) {
				WidgetManager.Instance.Pop (true);
				
			} else {

				WidgetManager.Instance.Pop (true);
				WidgetManager.Instance.Push (WidgetName.DailyPanel, true, true, false, false, true);
				
			}
		} else {
			WidgetManager.Instance.Push (WidgetName.DailyPanel, true, true, false, false, true);
		}
	}
	
	public void freshNewDays ()
	{
		// GetInt returns 0 for a missing key, so 0 means no day has been stored yet.
		if (PlayerPrefs.GetInt ("oldDailyDayNumber") == 0) {
						PlayerPrefs.SetInt ("oldDailyDayNumber", DateTime.Now.DayOfYear);
						DailyClick ();
				} else if (DateTime.Now.DayOfYear != PlayerPrefs.GetInt ("oldDailyDayNumber")) {
						DailyClick ();
			PlayerPrefs.SetInt ("oldDailyDayNumber", DateTime.Now.DayOfYear);
				}
	}
}
