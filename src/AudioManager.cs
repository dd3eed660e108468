/*
 * Plays clips through one AudioSource and exposes the saved sound setting. Setting IsAudio saves
 * Progress and mutes Source when false, so Source must be assigned first.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public static AudioManager instance;
    public AudioSource Source;

    void Awake () {
        instance = this;
    }

    public bool IsAudio {
        get { return Progress.settings.IsAudio; }
        set {
            Progress.settings.IsAudio = value;
            Progress.Save ();
            Source.mute = !value;
        }
    }

    public void Play (AudioClip clip) {
        Source.PlayOneShot (clip);
    }
}
