/*
 * Plays all match and menu audio through one static instance. Four AudioSources split the work:
 * _Background_1 holds the menu theme or crowd loop, _Background_2 crowd reactions and chants,
 * _SFX_Source ball, stick, net and whistle sounds, and _Goalie_Source goalie calls. Each play
 * method reads the IS_MUTED preference and plays only when it is 0, the default, while the stop
 * methods ignore it. Because a method swaps the clip on a shared source and calls Play, a new
 * sound cuts off whatever that source was playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class mSoundManager : MonoBehaviour
{
    public static mSoundManager instance;

    public AudioListener _Audio_Listner;

    public AudioSource _Background_1;
    public AudioSource _Background_2;
    public AudioSource _SFX_Source;
    public AudioSource _Goalie_Source;

    [Header("Crowd")]
    public AudioClip _Main_Menu_Theme;

    [Header("Crowd")]
    public AudioClip _Crowd_Loop;
    public AudioClip _Crowd_Miss;

    [Header("Ball")]
    public AudioClip _Pass_Sfx;
    public AudioClip _Shot_Sfx;
    public AudioClip _Hit_Goal_Sfx;
    public AudioClip _Hit_Goal_Frame_Sfx;
    public AudioClip _Poke_Sfx;

    [Header("Goalie")]
    public AudioClip _Goalie_Side_Left;
    public AudioClip _Goalie_Side_Right;
    public AudioClip _Goalie_Top_Left;
    public AudioClip _Goalie_Top_Right;
    public AudioClip _Goalie_Top_Center;
    public AudioClip _Goalie_X;

    [Header("Whistles")]
    public AudioClip _FaceOff_Whistle;

    public List<AudioClip> _Crowd_Score = new List<AudioClip>();
    public List<AudioClip> _Crowd_Chanting = new List<AudioClip>();

    [Header("Stick")]
    public List<AudioClip> _Check_Sfx = new List<AudioClip>();

    [Header("FaceOff")]
    public List<AudioClip> _Face_Off_Chants = new List<AudioClip>();

    [Header("Net_Goal")]
    public List<AudioClip> _Net_Hits = new List<AudioClip>();

    /// <summary>
    /// The first instance to wake becomes the singleton; a later one returns here, leaving instance
    /// unchanged, and neither destroys itself nor sets its own clip.
    /// </summary>
    void Awake()
    {
        if (instance != null)
        {
            return;
        }

        instance = this;

        // Only the first instance preassigns the crowd loop; StartMenuTheme and StartCrowdLoop
        // replace the clip when called.
        _Background_1.clip = _Crowd_Loop;
    }

    public void StartMenuTheme()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _Background_1.clip = _Main_Menu_Theme;
            _Background_1.Play();
        }
    }

    public void StopSound()
    {
        // Stops all four sources whatever IS_MUTED holds.
        _Background_1.Stop();
        _Background_2.Stop();
        _SFX_Source.Stop();
        _Goalie_Source.Stop();
    }

    public void StartCrowdLoop()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _Background_1.clip = _Crowd_Loop;
            _Background_1.Play();
        }
    }
    public void EndCrowdLoop()
    {
        // _Background_1 also carries the menu theme, so this stops that too when it is the current
        // clip.
        _Background_1.Stop();
    }

    public void TriggerScoreSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Count-1 can come up; with an empty list it returns 0 and the index access throws.
            _Background_2.clip = _Crowd_Score[UnityEngine.Random.Range(0, _Crowd_Score.Count)];
            _Background_2.Play();
        }
    }

    public void TriggerMissSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _Background_2.clip = _Crowd_Miss;
            _Background_2.Play();
        }
    }

    public void TriggerShotSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Shot_Sfx;
            _SFX_Source.Play();
        }
    }

    public void TriggerPassSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Pass_Sfx;
            _SFX_Source.Play();
        }
    }

    public void TriggerCheckSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Check_Sfx[UnityEngine.Random.Range(0, _Check_Sfx.Count)];
            _SFX_Source.Play();
        }
    }

    public void TriggerPokeSFX()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Poke_Sfx;
            _SFX_Source.Play();
        }
    }

    public void TriggerMissedPoke()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Pass_Sfx;
            _SFX_Source.Play();
        }
    }

    public void TriggerCatchSFX()
    {
    }

    public void TriggerGoalieCall(AudioClip _Clip)
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            // Goalie calls have their own source, so one does not cut off an effect playing on
            // _SFX_Source.
            _Goalie_Source.clip = _Clip;
            _Goalie_Source.Play();
        }
    }

    public void PlayFaceOffChant()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            // Shares _Background_2 with the score and miss reactions, so a chant replaces one
            // still playing.
            _Background_2.clip = _Face_Off_Chants[UnityEngine.Random.Range(0, _Face_Off_Chants.Count)];
            _Background_2.Play();
        }
    }

    public void PlayNetHit()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _Net_Hits[UnityEngine.Random.Range(0, _Net_Hits.Count)];
            _SFX_Source.Play();
        }
    }


    public void PlayFaceOffWhistle()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _FaceOff_Whistle;
            _SFX_Source.Play();
        }
    }


    public void PlayOutOfBoundsWhistle()
    {
        if (PlayerPrefs.GetInt("IS_MUTED", 0) == 0)
        {
            _SFX_Source.clip = _FaceOff_Whistle;
            _SFX_Source.Play();
        }
    }
}
