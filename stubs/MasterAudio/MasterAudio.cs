// Stand-in for the MasterAudio asset (DarkTonic.MasterAudio): state only, nothing is heard.
// A plain stand-in written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio
	{
		static readonly PlaylistController playlist = new PlaylistController();

		// The sounds asked for, in order, so tests can see them.
		public static readonly List<string> PlayedSounds = new List<string>();

		public static float PlaylistMasterVolume = 1f;

		public static PlaylistController OnlyPlaylistController
		{
			get { return playlist; }
		}

		public static PlaySoundResult PlaySound(string sType)
		{
			PlayedSounds.Add(sType);
			Debug.Log("MasterAudio: play sound " + sType);
			return new PlaySoundResult();
		}

		public static void StartPlaylist(string playlistName)
		{
			playlist.PlaylistName = playlistName;
			playlist.PlaylistState = PlaylistController.PlaylistStates.Playing;
			Debug.Log("MasterAudio: start playlist " + playlistName);
		}
	}

	public class PlaySoundResult
	{
	}

	public class PlaylistController
	{
		public enum PlaylistStates { Stopped, Playing }

		public PlaylistStates PlaylistState { get; internal set; }

		public string PlaylistName { get; internal set; }
	}
}
