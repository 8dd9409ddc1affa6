using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. The first one awakened stays for the whole game; a
/// later copy destroys itself. The music and sound switches are static so they outlive scenes.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public static bool _isMusic = true, _isSound = true;

    public AudioSource bgSound;
    public AudioSource sfxSound;
    /// <summary>
    /// One looping source per Boss 3 laser (body and three turrets), so each charge loop starts
    /// and stops on its own.
    /// </summary>
    public AudioSource TulasserBossLoop, TulasserBossLoopVoi1, TulasserBossLoopVoi2, TulasserBossLoopVoi3;

    [Header("Music")]
    public List<AudioClip> PanelMain = new List<AudioClip>();
    public List<AudioClip> ListBGMap1 = new List<AudioClip>(), ListBGMap2 = new List<AudioClip>(), ListBgMap3 = new List<AudioClip>();

    [Header("Menu")]
    public AudioClip btnClickIn, btnClickOut, soundBtnPlay, soundAddGold, soundReviceReward;
    public AudioClip soundChangHero, soundUnLockHero, soundUpgradeHero;
    public AudioClip soundSpin, EndSpin, SpinEF, SpinFly;

    [Header("Player")]
    public AudioClip playerAppear, playerDie1, playerDie2, playerDie3, playerDie4;
    public AudioClip useHealth, useEnergy, useShield, victory, defeat;

    [Header("Monster")]
    public AudioClip monterRun1, monterRun2, monterRun3, monterRun4, monterRun5, monterRun6,
        monterRun7, monterRun8, monterRun9, monterRun10, monterRun11, monterRun12;
    public AudioClip monsteAttack1, monsteAttack2, monsteAttack3, monsteAttack4, monsteAttack5, monsteAttack6,
        monsteAttack7, monsteAttack8, monsteAttack9, monsteAttack10, monsteAttack11, monsteAttack12;
    public AudioClip monsterDie1, monsterDie2, monsterDie3, monsterDie4, monsterDie5, monsterDie6,
        monsterDie7, monsterDie8, monsterDie9, monsterDie10, monsterDie11, monsterDie12;
    public AudioClip monsterStun, monsterTeleport, monsterExplosion, AttackBulet, BuletExp;

    [Header("Boss")]
    public AudioClip bossAppear, bossAttackCreep, bossAttackLaser, bossTuLaser, bossStun, bossDie;
    public AudioClip CrepBoss1Move, CrepBoss1Attack, CrepBoss1Die;
    public AudioClip boss2Appear, boss2Roam, boss2Attack, boss2AttackCreate, boss2AttackLaser, boss2Stun, boss2Die;
    public AudioClip Boss3Appear, Boss3Idle, Boss3Stun, Boss3Die, boss3LasserAttack, TuloopBoss3, CreepBoss3Appear, Tele1, Tele2;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Plays one of the clips, picked at random, unless sound is off.
    /// </summary>
    public void PlayRandomSfx(params AudioClip[] clips)
    {
        if (_isSound)
        {
            sfxSound.PlayOneShot(clips[Random.Range(0, clips.Length)]);
        }
    }
    /// <summary>
    /// Loops one of the clips, picked at random, as the music. With music off the clip is only
    /// loaded, and _TurnMusicBackGround(true) starts it.
    /// </summary>
    public void PlayMusicBg(List<AudioClip> clips)
    {
        if (clips.Count == 0)
        {
            return;
        }
        bgSound.clip = clips[Random.Range(0, clips.Count)];
        bgSound.loop = true;
        if (_isMusic)
        {
            bgSound.Play();
        }
    }
    /// <summary>
    /// Turning music back on resumes the paused music, or starts it if it never played.
    /// </summary>
    public void _TurnMusicBackGround(bool isOn)
    {
        _isMusic = isOn;
        if (isOn)
        {
            bgSound.Play();
        }
        else
        {
            bgSound.Pause();
        }
    }
    /// <summary>
    /// Mutes or unmutes every effect source; the laser loops keep running while muted.
    /// </summary>
    public void _TurnSound(bool isOn)
    {
        _isSound = isOn;
        sfxSound.mute = !isOn;
        TulasserBossLoop.mute = !isOn;
        TulasserBossLoopVoi1.mute = !isOn;
        TulasserBossLoopVoi2.mute = !isOn;
        TulasserBossLoopVoi3.mute = !isOn;
    }

    public void PlayTulasserBossLoop(AudioClip clip, bool play)
    {
        PlayLoop(TulasserBossLoop, clip, play);
    }
    public void PlayTulasserBossLoopVoi1(AudioClip clip, bool play)
    {
        PlayLoop(TulasserBossLoopVoi1, clip, play);
    }
    public void PlayTulasserBossLoopVoi2(AudioClip clip, bool play)
    {
        PlayLoop(TulasserBossLoopVoi2, clip, play);
    }
    public void PlayTulasserBossLoopVoi3(AudioClip clip, bool play)
    {
        PlayLoop(TulasserBossLoopVoi3, clip, play);
    }
    void PlayLoop(AudioSource source, AudioClip clip, bool play)
    {
        if (play)
        {
            source.clip = clip;
            source.loop = true;
            source.Play();
        }
        else
        {
            source.Stop();
        }
    }
}
