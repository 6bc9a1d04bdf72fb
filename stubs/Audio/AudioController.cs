// Stand-in for the Audio Toolkit (ClockStone): AudioController, AudioObject and AudioItem. No sound
// is played, so the switches, volumes and pauses change nothing; the controller keeps which music was
// last started.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioSubItem
{
    public AudioClip Clip;
}

public class AudioItem
{
    public AudioSubItem[] subItems = new AudioSubItem[0];
}

public class AudioObject
{
    public AudioItem audioItem;
    public string category;

    public AudioObject(AudioItem item, string category)
    {
        audioItem = item;
        this.category = category;
    }
}

public class AudioController : MonoBehaviour
{
    public bool isAdditionalAudioController;
    public bool musicEnabled = true;
    public bool soundMuted;

    static AudioObject currentMusic;
    static readonly Dictionary<string, AudioItem> items = new Dictionary<string, AudioItem>();

    /// <summary>No audio files exist here, so an item is known by its id only and its one clip is silent, of length 0.</summary>
    public static AudioItem GetAudioItem(string audioID)
    {
        AudioItem item;
        if (!items.TryGetValue(audioID, out item))
        {
            item = new AudioItem { subItems = new[] { new AudioSubItem { Clip = new AudioClip { name = audioID } } } };
            items[audioID] = item;
        }
        return item;
    }

    public static void SetCategoryVolume(string name, float volume) { }

    public static void EnableMusic(bool enabled) { }

    public static void MuteSound(bool mute) { }

    public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f)
    {
        currentMusic = new AudioObject(GetAudioItem(audioID), "Music");
        return currentMusic;
    }

    public static AudioObject GetCurrentMusic()
    {
        return currentMusic;
    }

    public static void PauseMusic() { }

    public static void UnpauseMusic() { }

    public static void StopMusic()
    {
        currentMusic = null;
    }

    public static AudioObject Play(string audioID, float volume = 1f)
    {
        return new AudioObject(GetAudioItem(audioID), "SFX");
    }

    public static void Stop(string audioID) { }

    public static void PauseCategory(string categoryName) { }

    public static void UnpauseCategory(string categoryName) { }

    public static void StopCategory(string categoryName)
    {
        if (currentMusic != null && currentMusic.category == categoryName) currentMusic = null;
    }
}
