using UnityEngine;

/// <summary>
/// Sounds the caller controls itself.
/// </summary>
public static class SoundSetting
{
    /// <summary>Plays the sound (through MasterAudio) on a new AudioSource and returns it, for the caller to stop or replay.</summary>
    public static AudioSource PlaySoundWithReturn(string sound)
    {
        MasterAudio.PlaySound(sound);
        GameObject root = new GameObject();
        root.name = sound;
        AudioSource source = root.AddComponent<AudioSource>();
        source.Play();
        return source;
    }
}
