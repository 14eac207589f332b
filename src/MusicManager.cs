/*
 * Plays one randomly chosen background clip and fades its volume in or out every frame. Awake
 * stores the clip's starting volume as the fade-in target, keeps one clip and calls Play or Stop
 * from the music setting, and Update then moves the volume toward that target or toward zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour
{
    float vol;

    bool playFlag;
    bool stopFlag;

    public List<AudioClip> sounds = new List<AudioClip>();

    private void Awake()
    {
        // Read before Play sets the volume to zero, so each fade-in stops at this level.
        vol = audio.volume;
        int currentMusic = Random.Range(0,sounds.Count);
        audio.clip = sounds[currentMusic];

        // Goes backwards so RemoveAt does not shift the indices still to be checked; the list is
        // left with only the chosen clip. An empty list throws at sounds[currentMusic].
        for(int i = sounds.Count - 1; i >= 0; i--)
        {
            if(i != currentMusic)
            {
                sounds.RemoveAt(i);
            }
        }

        if (Globals.MusicSetting == eToggle.DISABLED)
        {
            Stop();
        }
        else
        {
            Play();
        }
    }

	void Start ()
    {
	}
	
	void Update ()
    {
        if (playFlag)
        {
            // The volume rises by one unit per second, so fading up to a stored 0.5 takes about
            // half a second.
            audio.volume += Time.deltaTime;
            if (audio.volume >= vol)
            {
                audio.volume = vol;
                playFlag = false;
            }
        }

        if (stopFlag)
        {
            audio.volume -= Time.deltaTime;
            if (audio.volume <= 0)
            {
                audio.volume = 0;
                stopFlag = false;
            }
        }
	}

    public void Play()
    {
        audio.Play();
        audio.volume = 0;
        playFlag = true;
        stopFlag = false;
    }

    public void Stop()
    {
        stopFlag = true;
        playFlag = false;
    }
}
