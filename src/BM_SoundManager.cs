/*
 * Plays named sound effects and music from a list set in the Inspector. Awake gives each entry
 * that has a clip its own AudioSource on this persistent object, copying volume, pitch,
 * play-on-awake and loop. Play, Stop, Mute and UnMute find entries by name or loop over them. Each
 * skips entries without a clip, because those never got a source.
 */
using UnityEngine;

public class BM_SoundManager : MonoBehaviour
{
    static BM_SoundManager instance = null;

    public Sound[] sounds;
    /// <summary>
    /// Returns the cached instance, else one found in the loaded scenes, else a new one on a fresh
    /// GameObject.
    /// </summary>
    public static BM_SoundManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(BM_SoundManager)) as BM_SoundManager;

                if (!instance)
                {
                    var container = new GameObject();
                    container.name = "BM_SoundManager";
                    instance = container.AddComponent(typeof(BM_SoundManager)) as BM_SoundManager;
                }
            }
            return instance;
        }
    }

    public void Awake()
    {
        foreach (Sound s in sounds)
        {
            if (s.clip != null)
            {
                s.source = gameObject.AddComponent<AudioSource>();
                s.source.clip = s.clip;
                s.source.volume = s.volum;
                s.source.pitch = s.pitch;
                s.source.playOnAwake = s.playonawake;
                s.source.loop = s.loop;
            }
        }
        
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Uses the first entry whose name matches. The loop argument overrides the Inspector setting
    /// on every call, so a looping track must be requested with loop true each time.
    /// </summary>
    public void Play(string name, bool loop = false)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name.Equals(name));

        // 만약 사운드가 없어도 자연스럽게 진행.
        if (s == null || s.clip == null)
        {
            return;
        }
        s.source.loop = loop;
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = System.Array.Find(sounds, sound => sound.name.Equals(name));

        // 만약 사운드가 없어도 자연스럽게 진행.
        if (s == null || s.clip == null)
        {
            return;
        }
        s.source.Stop();
    }

    /// <summary>
    /// Only the mute flag changes and playback keeps running, so UnMute resumes at the current
    /// position.
    /// </summary>
    public void Mute()
    {
        foreach (Sound s in sounds)
        {
            if (s.clip != null)
            {
                s.source.mute = true;
            }
        }
    }
    public void UnMute()
    {
        foreach (Sound s in sounds)
        {
            if (s.clip != null)
            {
                s.source.mute = false;
            }
        }
    }
}
