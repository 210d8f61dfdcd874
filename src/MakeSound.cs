/*
 * Click action that plays one randomly chosen clip through the main camera's audio source.
 */
using UnityEngine;

public class MakeSound : ClickableScript
{

    public AudioClip[] AudioClips;
    [Range(0,1)]
    public float Volume = 1.0f;

    public override void ExecuteClickScript() {
        if (AudioClips.Length < 1) {
            return;
        }
        
        // Sets the volume of the shared camera source, not just this clip.
        Camera.main.audio.volume = Volume;
        // The integer upper bound is exclusive, e.g. 3 clips give index 0, 1 or 2.
        int i = Random.Range(0, AudioClips.Length);
        Camera.main.audio.PlayOneShot(AudioClips[i]);
    }

}
