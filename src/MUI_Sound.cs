using UnityEngine;

/// <summary>
/// The UI sounds. Play(i) plays the i-th sound through this component's AudioSource.
/// </summary>
public class MUI_Sound : MonoBehaviour {
	public AudioClip[] sounds;

	static MUI_Sound instance;
	AudioSource source;

	void Awake() {
		instance = this;
		source = GetComponent<AudioSource>();
	}

	public static void Play(int index) {
		if (instance && instance.source && index >= 0 && index < instance.sounds.Length)
			instance.source.PlayOneShot(instance.sounds[index]);
	}
}
