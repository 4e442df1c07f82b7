/*
 * Starts the configured music playlist shortly after the scene loads. When the FristTime
 * preference equals 1, it shows the "ToNext" tween and moves the preference to 2, so the tween
 * shows only once.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using milaTor.Widget;

public class BGMStayCtrl : MonoBehaviour {

    public string MusicName = "Cover";

    void Start()
    {
        // Invoke finds the method by its string name, so renaming PlayBGM breaks this call.
        Invoke("PlayBGM",0.1f);
        if (PlayerPrefs.GetInt("FristTime", 0) == 1)
        {
            UITween.ShowTween("ToNext", true);
            PlayerPrefs.SetInt("FristTime", 2);
        }

      }

    void PlayBGM()
    {
         // The playlist is started when nothing is playing or when a different playlist is loaded.
         if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName !=  MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
    }

}
