/*
 * Each frame this matches the looping sound's volume to the effects-volume setting, stopping
 * playback below 0.1 and restarting it above 0.1.
 */
using UnityEngine;

public class TownSiren : MonoBehaviour {
	AudioSource audios;
	void Start(){
		audios=GetComponent<AudioSource>();
	}
	
	void Update(){
		if(audios.volume!=MUI_data.GetFloat(eSlider.effectsVolume)){
			audios.volume=MUI_data.GetFloat(eSlider.effectsVolume);
			if (audios.isPlaying && audios.volume<0.1f) {
				audios.Stop();
			}
			if (!audios.isPlaying && audios.volume>0.1f) {
				audios.Play();
			}
		}
	}
}
