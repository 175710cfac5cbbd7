/*
 * Holds the player's audio sources. If the saved Character contains "W", the hit and death clips
 * are swapped for ones loaded from Resources; other characters keep their assigned clips.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioSource Walk, Run, Jump, JumpRun, Hit, BackHit, Dead, Dissolve, Capture;
    void Start()
    {
        if(PlayerPrefs.GetString("Character").Contains("W"))
        {
        Hit.clip = Resources.Load<AudioClip>("Sounds/Human/WHit");
        Dead.clip = Resources.Load<AudioClip>("Sounds/Human/WDead");
        }
    }
}
