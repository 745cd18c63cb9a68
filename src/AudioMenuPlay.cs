/*
 * Ducks the menu music to a tenth of its volume while a voice clip plays, and restores full volume
 * on stop.
 */
using UnityEngine;

public class AudioMenuPlay : MonoBehaviour
{
    public AudioSource music;
    public AudioSource VA;

    public void VAPlay(AudioClip clip)
    {
        music.volume = 0.1f;
        VA.clip = clip;
        VA.Play();
    }

    public void StopVA()
    {
        music.volume = 1f;
            VA.Stop();

    }
}
