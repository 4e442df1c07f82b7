using UnityEngine;

// Scene change through the loading scene.
public static class Loading
{
	public static void LoadScene (string sceneName, string loadingScene)
	{
		Application.LoadLevel (loadingScene);
		Application.LoadLevel (sceneName);
	}
}
