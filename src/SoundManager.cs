/*
 * Central audio access. Effects play as overlapping one-shots on a single source, music and
 * effects mute independently, and master volume sets the global AudioListener level.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private AudioSource _musicSource;
    [SerializeField]
    private AudioSource _effectsSource;

    public void PlaySound(AudioClip clip)
    {        
        // PlayOneShot lets overlapping effects play together without cutting each other off.
        _effectsSource.PlayOneShot(clip);
    }

    public void ChangeMasterVolume(float value)
    {
        // AudioListener.volume ranges from 0 to 1 and scales every sound in the game.
        AudioListener.volume = value;
    }

    public void ToggleMusic()
    {
        _musicSource.mute = !_musicSource.mute;
    }

    public void ToggleEffect()
    {
        _effectsSource.mute = !_effectsSource.mute;
    }
}
