/*
 * Plays a local animation and sound while an object named "ParkCube" is inside this trigger.
 * During that time it ducks the MasterAudio playlist volume, and it restores the volume on exit.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class oilAnimation : MonoBehaviour {

	public Animator[] animator;
	float v;
	AudioSource audio;

	void Awake(){
		audio = this.GetComponent<AudioSource> ();
	}

	// Use this for initialization
	void Start () {
		for (int j = 0; j < animator.Length; j++)
			animator [j].enabled = false;	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider other){

		if (other.gameObject.name == "ParkCube") {
			// Captures the playlist volume on entry so that exit can restore it and the ducking
			// has a fixed base.
			v = MasterAudio.PlaylistMasterVolume;
			for (int j = 0; j < animator.Length; j++) {
				animator [j].enabled = true;
			}
		}
	}

	void OnTriggerStay(Collider other){
		
		if (other.gameObject.name == "ParkCube") {
			// Called per physics step, so each step closes 25% of the gap toward 30% of the
			// captured volume; with v = 1 the first step gives 0.825. The local source rises 10%
			// of the way toward full each step.
			MasterAudio.PlaylistMasterVolume=Mathf.Lerp(MasterAudio.PlaylistMasterVolume,v*0.3f,0.25f);
			audio.volume = Mathf.Lerp (audio.volume, 1, 0.1f);
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.name == "ParkCube") {
			audio.volume = 0;
			MasterAudio.PlaylistMasterVolume = v;
			
			for (int j = 0; j < animator.Length; j++) {
				animator [j].enabled = false;
			}
		}
	}
}
