using UnityEngine;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;
    public AudioClip Menu, GamePlay, Jump, EnemyAppear, EnemyTakeHit, Enemy2Attack, Enemy3Attack, Enemy5Attack;
    public AudioClip BossDie, Boss1Explosive, Boss2HandExplosive, Boss2MissleExplosive;
    public SoundClip Enemy1Attack;

    void Awake()
    {
        Instance = this;
    }

    public static void PlaySoundEffect(AudioClip clip)
    {
        PlaySoundEffect(clip, 1f);
    }

    public static void PlaySoundEffect(AudioClip clip, float volume)
    {
        throw new System.NotImplementedException();
    }

    public static void PlayBackgroundSound(AudioClip clip, bool loop)
    {
        throw new System.NotImplementedException();
    }

    public void SoundButtonClick()
    {
        throw new System.NotImplementedException();
    }

    public void RunSound()
    {
        throw new System.NotImplementedException();
    }
}
