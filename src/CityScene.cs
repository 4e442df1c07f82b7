/*
 * Makes sure the "City" scene is loaded additively at most once per run. Whenever a scene whose
 * name contains playTweenScenes finishes loading, and isReloaded is set, it replays the autoPlay
 * UI tweens collected from its children.
 */
using System.Collections.Generic;
using UnityEngine;
using milaTor.Widget;
using DG.Tweening;

public class CityScene : MonoBehaviour
{
	public bool dontDestoy = false;
    public bool isReloaded = false;
    public List<UITween> uiTweenList;
    public string playTweenScenes = "ingame";
	/// <summary>
	/// Static, so every instance shares it and it survives scene loads; once it is true,
	/// CheckCityScene never loads City again.
	/// </summary>
	public static bool hasLoadCity = false;

	void Start () {
        if (dontDestoy)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        CheckCityScene();
    }

    public void OnLevelWasLoaded(int level)
    {
        if (isReloaded && Application.loadedLevelName.Contains(playTweenScenes))  
            PlayUItween(); 
    }

    public static void CheckCityScene()
	{
        // An existing SceneRoot object counts as the city already being present, so no additive
        // load happens.
        if (hasLoadCity == false && GameObject.Find("SceneRoot") != null)
        {
            hasLoadCity = true;
        }

        if (hasLoadCity == false)
        { 
            Application.LoadLevelAdditive("City"); 
            hasLoadCity = true;
        }
    }

    [ContextMenu("getalltween")]
    public void GetUITweenList()
    {
        gameObject.GetComponentsInChildren(uiTweenList);
    }

    public void PlayUItween()
    {
        for(int i= 0; i < uiTweenList.Count; i++)
        {
            // Null entries and tweens with autoPlay off are skipped.
            if(uiTweenList[i] != null && uiTweenList[i].autoPlay)
            {
                uiTweenList[i].Show();
            }
        }
    }
}
