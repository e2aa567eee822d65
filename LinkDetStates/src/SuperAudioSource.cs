/*
 * Wraps a Unity AudioSource that may be absent, so callers can use clip, pitch, loop, volume,
 * mute, Play, Pause and Resume without null checks. With no source, setters do nothing and getters
 * return fixed defaults. Besides the source, the only state is bPlaying: Pause refreshes it and
 * Resume reads it, so Resume acts only after a Pause that found the sound playing.
 */
using UnityEngine;


public class SuperAudioSource  
{
    /// <summary>
    /// Snapshot of whether the source was playing at the last Pause, not a live value; both
    /// constructors start it false.
    /// </summary>
    public bool bPlaying;
    
    public AudioSource source;
    
    //记录音效的类型，方便analogprgressbar调整音量时找到对应的的声音的类型
    public SoundEffectType SoundType = SoundEffectType.NONE;

    /// <summary>
    /// A null source counts as not playing.
    /// </summary>
    void UpdatePlayingStatus()
    {
        if (source != null && source.isPlaying)
        {
            bPlaying = true;
        }
        else
        {
            bPlaying = false;
        }

    }

    public bool isPlaying
    {
        get
        {
            if (source != null)
            {
                return source.isPlaying;

            }
            return false;
            
        }
    }


    public AudioClip clip
    {
        set
        {
            if (source != null)
            {
                source.clip = value;
            }
            
        }
        get
        {
           
            if (source != null)
            {
                return source.clip;
            }
            return null;
        }
        
      
    }
    public float pitch
    {
        get
        {
            if (source != null)
            {
                return source.pitch;
            }
            return 0;
        }

        set
        {
            
            if (source != null)
            {
                source.pitch = value;
            }

        }
    }
    
    
    public bool loop
    {
        get
        {
            if (source != null)
            {
                return source.loop;
            }
            return false;
        }

        set
        {
            if (source != null)
            {
                source.loop = value;
            }
        }

    }
    
    public float volume
    {
        get
        {
            if (source != null)
            {
                return source.volume;
            }
            return 0;

        }

        set
        {
            if (source != null)
            {
                source.volume = value;

            }
        }

    }

    /// <summary>
    /// The flag is refreshed before pausing so that a sound that had already ended is not marked
    /// for Resume.
    /// </summary>
    public void Pause()
    {
        UpdatePlayingStatus();
        if (source != null && bPlaying)
        { 
            source.Pause();
        }
    }

    /// <summary>
    /// Without an earlier Pause that saw the sound playing, bPlaying is false and this does
    /// nothing, unless the public field was set from outside.
    /// </summary>
    public void Resume()
    {
        if (source != null && bPlaying)
        {
            source.Play();
        }  
    }
    
    public void Play()
    {
        if (source != null)
        {
            source.Play();
        }
    }

    public bool mute
    {
        get
        {

            if (source != null)
            {
                return source.mute;
            }
            // A missing source reports as muted, while volume and pitch report 0.
            return true;
            
        }
        set
        {
             if (source != null)
            {
                source.mute = value;
            }
        }
    }

    public SuperAudioSource()
    {
         source = null;
         bPlaying = false;
    }

    public SuperAudioSource(AudioSource _source)
    {
        source = _source;
        bPlaying = false;
    }

}
