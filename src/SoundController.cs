/*
 * Plays sounds through two sources. Effects overlap as one-shots on EffectSource, while
 * BackgroundSource holds one clip, replaced and restarted by each PlayBackgroundSound call. The
 * static methods go through Instance, so a SoundController must have woken first.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip Menu, GamePlay, Jump, EnemyAppear, EnemyTakeHit, Enemy2Attack, Enemy3Attack, Enemy5Attack;
    public AudioClip BossDie, Boss1Explosive, Boss2HandExplosive, Boss2MissleExplosive;
    public SoundClip Enemy1Attack;
    public AudioClip ButtonClick, Run;
    public AudioSource EffectSource, BackgroundSource;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySoundEffect(AudioClip clip)
    {
        // Volume 1 is the one-shot's full scale.
        PlaySoundEffect(clip, 1f);
    }

    public static void PlaySoundEffect(AudioClip clip, float volume)
    {
        Instance.EffectSource.PlayOneShot(clip, volume);
    }

    public static void PlayBackgroundSound(AudioClip clip, bool loop)
    {
        Instance.BackgroundSource.clip = clip;
        Instance.BackgroundSource.loop = loop;
        Instance.BackgroundSource.Play();
    }

    public void SoundButtonClick()
    {
        PlaySoundEffect(ButtonClick);
    }

    public void RunSound()
    {
        PlaySoundEffect(Run);
    }
}
