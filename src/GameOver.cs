/*
 * Ends a level. It shows the win or lose screen with kills and rewards and adds the gold to
 * PlayerPrefs. When the level just played is the highest unlocked in the current mode, it also
 * unlocks the next one. State must be set before gameOver is called. Restart and Continue first
 * try one interstitial ad, then load the scene on a later press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public string State = string.Empty;
    public int KillsReward;
    public int LevelReward;
    public int CurrentLevel;

    /// <summary>
    /// This is true only when the level played equals the highest saved level for the mode, so
    /// replays give no level reward or unlock.
    /// </summary>
    bool NewLevel;

    public GameObject WinUI;
    public GameObject LoseUI;
    public Text WinKills;
    public Text WinKillsReward;
    public Text WinLevelReward;
    public Text LoseKills;
    public Text LoseKillsReward;
    public Text LoseLevelReward;
    public PlayerController ctrl;
    public InterstitialAds interstitialAds;
    public bool AdIsDone = false;

    private void Start()
    {
        ctrl = GetComponent<PlayerController>();
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");
    }

    public void gameOver()
    {
        ctrl.playerMove.Busy = true;

        WinKills.text = string.Empty + ctrl.Kills;
        LoseKills.text = string.Empty + ctrl.Kills;

        // The upper bound of the int Random.Range is excluded, so 3 kills pay 2700 to 3297 gold.
        KillsReward = ctrl.Kills * Random.Range(900, 1100);

        WinKillsReward.text = string.Empty + KillsReward;
        LoseKillsReward.text = string.Empty + KillsReward;

        if (PlayerPrefs.GetString("Mode") == "SearchCrystals")
        {
            if (CurrentLevel == PlayerPrefs.GetInt("CrystalLevel"))
            {
                NewLevel = true;
            }
        }

        if (PlayerPrefs.GetString("Mode") == "KillMonesters")
        {
            if (CurrentLevel == PlayerPrefs.GetInt("Level"))
            {
                NewLevel = true;
            }
        }



        if (NewLevel)
        {
            if (State == "Win")
            {
                // Level 4 pays 40 times 1000 to 1249, which is 40000 to 49960.
                LevelReward = CurrentLevel * 10 * Random.Range(1000, 1250);
            }

            // Unlocks stop once level 10 is reached, so this path never saves a level above 10.
            if (State == "Win" && CurrentLevel < 10)
            {
                if (PlayerPrefs.GetString("Mode") == "SearchCrystals")
                {
                    PlayerPrefs.SetInt("CrystalLevel", CurrentLevel + 1);
                }
                else if (PlayerPrefs.GetString("Mode") == "KillMonesters")
                {
                    PlayerPrefs.SetInt("Level", CurrentLevel + 1);
                }
            }
        }


        // On a loss or a replay, LevelReward keeps its earlier value, which is 0 by default.
        WinLevelReward.text = "+" + LevelReward;
        LoseLevelReward.text = "+" + LevelReward;

        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + KillsReward + LevelReward);
        
        if (State == "Win")
        {
            WinUI.SetActive(true);
        }
        else
        {
            LoseUI.SetActive(true);
        }
    }

    public void RestartLevel()
    {
        ctrl.Click.Play();
        

        // The first press only tries an ad and sets AdIsDone, so the reload happens on the next
        // press.
        if (AdIsDone)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else
        {
            ShowInterstitialAds();
        }
    }

    public void Continue()
    {
        ctrl.Click.Play();

        
        if (AdIsDone)
        {
            
            SceneManager.LoadScene("Controller");
        }
        else
        {
            ShowInterstitialAds();
        }
    }

    public void ShowInterstitialAds()
    {
        if (interstitialAds.interstitial.IsLoaded())
        {
            interstitialAds.interstitial.Show();
        }
        // This is set even when no ad was loaded, so the next press goes ahead without one.
        AdIsDone = true;

    }
}
