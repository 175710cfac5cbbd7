/*
 * Every frame, turns bloom on at Quality 2 and off at Quality 0; Quality 1 leaves it for the skill
 * scripts to switch.
 */
using UnityEngine;

public class CameraBloom : MonoBehaviour
{
    public Slashes_MobileBloom bloom;
    void Update()
    {
        if (PlayerPrefs.GetInt("Quality") == 2)
        {
            bloom.enabled = true;
        }
        if (PlayerPrefs.GetInt("Quality") == 0)
        {
            bloom.enabled = false;
        }
    }
}
