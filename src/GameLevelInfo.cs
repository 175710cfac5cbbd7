/*
 * Guards one level button. Start compares Level with the highest unlocked level, read from
 * "CrystalLevel" in SearchCrystals mode and from "Level" otherwise, and shows Lock when Level is
 * above it. FIGHT saves Mode and CurrentLevel for the next scene and hands off to Fight, which can
 * still refuse if no crystal is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLevelInfo : MonoBehaviour {
    public int Level, SceneLevel;
    public GameObject Lock;
    GameController GC;
    public Fight fight;
    public string Mode = "KillMonesters";
    void Start ()
    {
        // GameController is taken from the Fight object, so both must sit on one GameObject.
        GC = fight.GetComponent<GameController>();
        if(Mode == "SearchCrystals"){SceneLevel = PlayerPrefs.GetInt("CrystalLevel");}
        else SceneLevel = PlayerPrefs.GetInt("Level");
        if (Level <= SceneLevel)

        {
            Lock.SetActive(false);
        }
        else
        {
            Lock.SetActive(true);
        }

    }
    public void FIGHT()
    {
        GC.ClickSound.Play();
        // SceneLevel is read only in Start, so a level unlocked later counts only after the scene
        // loads again.
        if (Level <= SceneLevel)
        {
            PlayerPrefs.SetString("Mode",Mode);
            PlayerPrefs.SetInt("CurrentLevel", Level);
            fight.FIGHT();
        }
        
    }
}
