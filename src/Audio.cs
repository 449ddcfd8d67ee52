using UnityEngine;

/*
 * The game's sounds, on AudioObj (and Sounds): each call plays its own clip through the object's
 * AudioSource. muteButton mutes or unmutes it, and the choice is saved in "mute" so every scene's
 * sounds keep it.
 */
public class Audio : MonoBehaviour {

	public AudioClip clickSound;
	public AudioClip eatenSound;
	public AudioClip collectSound;
	public AudioClip mineSound;
	public AudioClip hookSound;

	private AudioSource source;

	void Awake () {
		getSource ();
	}

	AudioSource getSource () {
		if (source == null) {
			source = GetComponent<AudioSource> ();
			if (source == null) {
				source = gameObject.AddComponent<AudioSource> ();
			}
			source.mute = PlayerPrefs.GetInt ("mute") == 1;
		}
		return source;
	}

	void play (AudioClip clip) {
		if (clip != null) {
			getSource ().PlayOneShot (clip);
		}
	}

	public void click () {
		play (clickSound);
	}

	public void eaten () {
		play (eatenSound);
	}

	public void collect () {
		play (collectSound);
	}

	public void mine () {
		play (mineSound);
	}

	public void hook () {
		play (hookSound);
	}

	public void muteButton () {
		AudioSource s = getSource ();
		s.mute = !s.mute;
		PlayerPrefs.SetInt ("mute", s.mute ? 1 : 0);
	}
}
