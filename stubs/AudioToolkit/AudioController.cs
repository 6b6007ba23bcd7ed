// Stand-in for the audio toolkit's AudioController (global namespace): records what plays, in which category and at what volume, and logs it; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    /// <summary>Length given to a sound effect, which has no clip here; music plays until stopped.</summary>
    private const float SoundLength = 1f;

    private class Playing
    {
        public string item, category;
        public float volume, remaining;
        public bool music;
    }

    private static readonly List<Playing> playing = new List<Playing>();
    private static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

    static AudioController()
    {
        Engine.FrameTick += () =>
        {
            foreach (var p in playing)
                if (!p.music) p.remaining -= Time.unscaledDeltaTime;
            playing.RemoveAll(p => !p.music && p.remaining <= 0);
        };
        Engine.OnReset += () => { playing.Clear(); categoryVolumes.Clear(); };
    }

    /// <summary>
    /// An item's category: a known category (one given a volume or stopped) that shares the item's name prefix
    /// ("sfx_tap" -> "sfx_game"), else the game's music or effects category.
    /// </summary>
    private static string CategoryOf(string item, bool music)
    {
        string prefix = item.Split('_')[0];
        foreach (string category in categoryVolumes.Keys)
            if (category == prefix || category.StartsWith(prefix + "_")) return category;
        return music ? "bgm" : "sfx_game";
    }

    private static float CategoryVolume(string category) => categoryVolumes.TryGetValue(category, out float v) ? v : 1f;

    private static void Start(string item, float volume, bool music)
    {
        string category = CategoryOf(item, music);
        var p = new Playing { item = item, category = category, volume = volume * CategoryVolume(category), remaining = SoundLength, music = music };
        playing.Add(p);
        Debug.Log($"AudioController: play {item} (category {category}, volume {p.volume})");
    }

    public static void Play(string audioID)
    {
        if (string.IsNullOrEmpty(audioID)) return;
        Start(audioID, 1f, false);
    }

    /// <summary>Plays the music track, replacing the current one.</summary>
    public static void PlayMusic(string audioID, float volume, float delay, float startTime)
    {
        StopMusic();
        Start(audioID, volume, true);
    }

    public static void StopMusic()
    {
        foreach (var p in playing.FindAll(p => p.music)) Debug.Log("AudioController: stop music " + p.item);
        playing.RemoveAll(p => p.music);
    }

    public static bool IsPlaying(string audioID) => playing.Exists(p => p.item == audioID);

    public static void Stop(string audioID)
    {
        Debug.Log("AudioController: stop " + audioID);
        playing.RemoveAll(p => p.item == audioID);
    }

    /// <summary>Stops every item of the category; the fade-out is not modelled.</summary>
    public static void StopCategory(string categoryName, float fadeOut)
    {
        Debug.Log($"AudioController: stop category {categoryName} (fade {fadeOut} s)");
        if (!categoryVolumes.ContainsKey(categoryName)) categoryVolumes[categoryName] = 1f;
        playing.RemoveAll(p => p.category == categoryName);
    }

    /// <summary>Sets the category volume; items playing in it change volume by the same factor.</summary>
    public static void SetCategoryVolume(string name, float volume)
    {
        float old = CategoryVolume(name);
        categoryVolumes[name] = volume;
        foreach (var p in playing)
            if (p.category == name) p.volume = old > 0 ? p.volume / old * volume : volume;
        Debug.Log($"AudioController: category {name} volume {volume}");
    }
}
