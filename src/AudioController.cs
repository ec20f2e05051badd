/*
 * Central sound hub. Each Play_ method starts one AudioSource; the list-based ones pick a random
 * variant. Background music switches between Opening_Sound and a self-repeating coroutine that
 * plays random PlayBack tracks until Opening_Sound starts again. The option toggles flip a mute
 * flag, stop and mute or unmute their group of sources, and swap the button icon. Mute_All,
 * Mute_Music and Mute_Effects all route their list handling through Mute_Collections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour {

    public AudioSource Click_Sound,
                   Click_LeftRight_Sound,
                   Click_Info_Sound,
                   Spin_Sound,
                   MaxBet_Sound,
                   Spin_End,
                   Opening_Sound,
                   StoreBell_Sound,
                   IAP_Bell_Sound,
                   Crowd;
   
    /// <summary>
    /// Each list holds interchangeable variants, and the matching Play_ method indexes it directly,
    /// so it must hold at least one source before that method is called.
    /// </summary>
    public List<AudioSource> Happy,
                             Lose,
                             SpinLoop,
                             PlayBack,
                             WinCoins;
    
    /// <summary>
    /// Index 0 is the sound-on icon and index 1 is the muted icon, as set by the Options_Mute_
    /// toggles.
    /// </summary>
    public List<Sprite> ImgForOptions;

    /// <summary>
    /// Toggle state for the two option buttons only; Mute_All leaves both flags unchanged.
    /// </summary>
    bool mute_music = false;
    bool mute_effects = false;

    // Use this for initialization
    void Start()
    {
        // Opening music starts with the scene; Play_Back later replaces it with the PlayBack
        // playlist.
        Opening_Sound.Play();
    }

    #region Plays
    public void Play_Click()
    {
        Click_Sound.Play();
    }
    public void Play_Click_LeftRight()
    {
        Click_LeftRight_Sound.Play();
    }
    public void Play_Spin()
    {
        Spin_Sound.Play();
    }
    public void Play_MaxBet()
    {
        MaxBet_Sound.Play();
    }
    public void Play_Happy()
    {
        // Random.Range with int bounds excludes the upper bound, so with 3 sources the index is 0,
        // 1 or 2.
        Happy[Random.Range(0, Happy.Count)].Play();
    }
    public void Play_Lose()
    {
        Lose[Random.Range(0, Lose.Count)].Play();
    }
    public void Play_SpinLoop()
    {
        SpinLoop[Random.Range(0, SpinLoop.Count)].Play();
    }
    public void Play_SpinEnd()
    {
        Spin_End.Play();
    }
    public void Play_Info()
    {
        Click_Info_Sound.Play();
    }
    public void Play_StoreBell()
    {
        StoreBell_Sound.Play();
    }
    public void Play_IAP_Bell()
    {
        IAP_Bell_Sound.Play();
    }
    public void Play_Back()
    {
        // Opening_Sound has to be stopped first, because PlayBackCoroutine gives up whenever it
        // finds Opening_Sound playing.
        Opening_Sound.Stop();

        // isPlaylistPlaying ends true if any PlayBack source is playing, and the playlist is started
        // only when none is.
        bool isPlaylistPlaying = false;
        foreach (var item in PlayBack)
        {
            if (item.isPlaying)
                isPlaylistPlaying = item.isPlaying;
        }

        // Starting the playlist only when nothing is playing keeps a second chain of coroutines
        // from running alongside the first.
        if(!isPlaylistPlaying)
            StartCoroutine(PlayBackCoroutine());
    }
    /// <summary>
    /// Plays a random PlayBack track and polls once a second until it ends, then starts itself
    /// again for the next track. The same track can be picked twice in a row, and the chain ends
    /// only when Opening_Sound is found playing.
    /// </summary>
    IEnumerator PlayBackCoroutine()
    {
        int rndNumber = Random.Range(0, PlayBack.Count);
        var curentAudioSource = PlayBack[rndNumber];

        curentAudioSource.Play();

        // If Opening_Sound is already playing, this track still plays, but nothing is queued after
        // it.
        if (Opening_Sound.isPlaying) yield break;

        while (curentAudioSource.isPlaying)
        {
            yield return new WaitForSeconds(1.0f);
        }
        // This second check lets a Play_Opening call made during a track end the chain once that
        // track stops.
        if (Opening_Sound.isPlaying) yield break;

        yield return StartCoroutine(PlayBackCoroutine());
    }
    /// <summary>
    /// Stops every playlist track. A running PlayBackCoroutine sees its track stopped within a
    /// second, then exits because Opening_Sound is playing.
    /// </summary>
    public void Play_Opening()
    {
        foreach (var item in PlayBack)
        {
            item.Stop();
        }

        Opening_Sound.Play();
    }
    public void Play_Crowd()
    {
        Crowd.Play();
    }
    public void Play_WinCoins()
    {
        WinCoins[Random.Range(0, WinCoins.Count)].Play();
    }
    #endregion

    #region Options
    public void Options_Mute_Music(Image imgForChange)
    {
        mute_music = (mute_music == true) ? false : true;
        Mute_Music(mute_music);

        // Unmuting music restarts only Opening_Sound, which Mute_Music had stopped, and not the
        // playlist.
        if (!mute_music) { Opening_Sound.Play(); imgForChange.sprite = ImgForOptions[0]; }
        else  imgForChange.sprite = ImgForOptions[1];
    }
    public void Options_Mute_Effects(Image imgForChange)
    {
        mute_effects = (mute_effects == true) ? false : true;
        Mute_Effects(mute_effects);

        // Unmuting effects plays Spin_End so the change can be heard at once.
        if (!mute_effects) { Play_SpinEnd(); imgForChange.sprite = ImgForOptions[0]; }
        else imgForChange.sprite = ImgForOptions[1];
    }
    /// <summary>
    /// Mutes or unmutes everything without touching the toggle flags or their icons.
    /// </summary>
    public void Options_Mute_True()
    {
        Mute_All(true);
    }
    public void Options_Mute_False()
    {
        Mute_All(false);
    }
    /// <summary>
    /// Every source is stopped before its mute flag is set, so unmuting never resumes a sound; each
    /// one must be played again.
    /// </summary>
    void Mute_All(bool muteFlag)
    {
        Mute_Collections(muteFlag, Happy, Lose, SpinLoop, PlayBack, WinCoins);

        //Other AudioClips
        Click_Sound.Stop();
        Click_LeftRight_Sound.Stop();
        Click_Info_Sound.Stop();
        StoreBell_Sound.Stop();
        IAP_Bell_Sound.Stop();
        Spin_Sound.Stop();
        MaxBet_Sound.Stop();
        Spin_End.Stop();
        Opening_Sound.Stop();
        Crowd.Stop();

        Click_Sound.mute = muteFlag;
        Click_LeftRight_Sound.mute = muteFlag;
        Click_Info_Sound.mute = muteFlag;
        StoreBell_Sound.mute = muteFlag;
        IAP_Bell_Sound.mute = muteFlag;
        Spin_Sound.mute = muteFlag;
        MaxBet_Sound.mute = muteFlag;
        Spin_End.mute = muteFlag;
        Opening_Sound.mute = muteFlag;
        Crowd.mute = muteFlag;
    }
    /// <summary>
    /// Music here means the PlayBack list plus Opening_Sound.
    /// </summary>
    void Mute_Music(bool muteFlag)
    {
        Mute_Collections(muteFlag, PlayBack);

        Opening_Sound.Stop();
        Opening_Sound.mute = muteFlag;
    }
    /// <summary>
    /// Effects are every source except the music ones that Mute_Music handles.
    /// </summary>
    void Mute_Effects(bool muteFlag)
    {
        Mute_Collections(muteFlag, Happy, Lose, SpinLoop, WinCoins);

        //Other
        Click_Sound.Stop();
        Click_LeftRight_Sound.Stop();
        Click_Info_Sound.Stop();
        StoreBell_Sound.Stop();
        IAP_Bell_Sound.Stop();
        Spin_Sound.Stop();
        MaxBet_Sound.Stop();
        Spin_End.Stop();
        Crowd.Stop();

        Click_Sound.mute = muteFlag;
        Click_LeftRight_Sound.mute = muteFlag;
        Click_Info_Sound.mute = muteFlag;
        StoreBell_Sound.mute = muteFlag;
        IAP_Bell_Sound.mute = muteFlag;
        Spin_Sound.mute = muteFlag;
        MaxBet_Sound.mute = muteFlag;
        Spin_End.mute = muteFlag;
        Crowd.mute = muteFlag;
    }
    /// <summary>
    /// params lets each caller pass any number of lists; each source in them is stopped, then muted
    /// or unmuted.
    /// </summary>
    void Mute_Collections(bool muteFlag, params List<AudioSource>[] Lists)
    {
        foreach (var item in Lists)
        {
            foreach (var audioElement in item)
            {
                audioElement.Stop();
                audioElement.mute = muteFlag;
            }
        }
    }

    #endregion
}
