// Stand-in for the Audio Toolkit (ClockStone): AudioController, AudioObject and AudioItem. No sound
// is played; the controller keeps the music and sound switches, the category volumes, the pause state
// and which music was last started.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioSubItem
{
    public AudioClip Clip;
}

public class AudioItem
{
    public string Name;
    public AudioSubItem[] subItems = new AudioSubItem[0];
}

public class AudioObject
{
    public AudioItem audioItem;
    public string category;
    public float volume;

    public AudioObject(AudioItem item, string category, float volume)
    {
        audioItem = item;
        this.category = category;
        this.volume = volume;
    }
}

public class AudioController : MonoBehaviour
{
    public bool isAdditionalAudioController;
    public bool musicEnabled = true;
    public bool soundMuted;

    static bool musicOn = true;
    static bool soundOff;
    static bool musicPaused;
    static AudioObject currentMusic;
    static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();
    static readonly HashSet<string> pausedCategories = new HashSet<string>();
    static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();

    /// <summary>No audio files exist here, so an item is known by its id only and its one clip is silent, of length 0.</summary>
    public static AudioItem GetAudioItem(string audioID)
    {
        AudioItem item;
        if (!items.TryGetValue(audioID, out item))
        {
            item = new AudioItem { Name = audioID, subItems = new[] { new AudioSubItem { Clip = new AudioClip { name = audioID } } } };
            items[audioID] = item;
        }
        return item;
    }

    public static float GetCategoryVolume(string name)
    {
        float volume;
        return categoryVolumes.TryGetValue(name, out volume) ? volume : 1f;
    }

    public static void SetCategoryVolume(string name, float volume)
    {
        categoryVolumes[name] = volume;
    }

    public static void EnableMusic(bool enabled)
    {
        musicOn = enabled;
    }

    public static bool IsMusicEnabled()
    {
        return musicOn;
    }

    public static void MuteSound(bool mute)
    {
        soundOff = mute;
    }

    public static bool IsSoundMuted()
    {
        return soundOff;
    }

    public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f)
    {
        musicPaused = false;
        currentMusic = new AudioObject(GetAudioItem(audioID), "Music", volume);
        return currentMusic;
    }

    public static AudioObject GetCurrentMusic()
    {
        return currentMusic;
    }

    public static void PauseMusic()
    {
        musicPaused = true;
    }

    public static void UnpauseMusic()
    {
        musicPaused = false;
    }

    public static void StopMusic()
    {
        currentMusic = null;
        musicPaused = false;
    }

    public static AudioObject Play(string audioID, float volume = 1f)
    {
        return new AudioObject(GetAudioItem(audioID), "SFX", volume);
    }

    public static void Stop(string audioID) { }

    public static void PauseCategory(string categoryName)
    {
        pausedCategories.Add(categoryName);
    }

    public static void UnpauseCategory(string categoryName)
    {
        pausedCategories.Remove(categoryName);
    }

    public static void StopCategory(string categoryName)
    {
        if (currentMusic != null && currentMusic.category == categoryName) currentMusic = null;
    }
}
