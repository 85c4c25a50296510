/*
 * Background music: Awake publishes the newest instance, and PlayBg finds a clip in clips by name
 * and loops it on the sibling AudioSource.
 */
using UnityEngine;

public class SoundManagerSingle : MonoBehaviour
{
    public static SoundManagerSingle Instance;

    public AudioClip[] clips;

    private void Awake()
    {
        Instance = this;
    }

    // Plays the clip of that name, looping, as background music.
    public void PlayBg(string clipName)
    {
        AudioSource source = GetComponent<AudioSource>();
        foreach (AudioClip clip in clips)
        {
            // A missing name leaves the music as it was, and when names repeat, the last match is
            // what plays.
            if (clip.name == clipName)
            {
                source.clip = clip;
                source.loop = true;
                source.Play();
            }
        }
    }
}
