/*
 * A serializable holder for one clip, as SoundController's Enemy1Attack uses.
 */
using UnityEngine;

[System.Serializable]
public class SoundClip
{
    public AudioClip Clip;
}
