/*
 * Adds an inspector button that makes the sibling Task_MoveObjs save its object position.
 */
using UnityEngine;
using EasyEditor;
using DG.Tweening;

public class MoveThingsHelp : MonoBehaviour {

	[Inspector]
	public void SavePosition()
	{
		GetComponent<Task_MoveObjs> ().SavePosition ();
	}
}
