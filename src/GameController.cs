/*
 * Holds the shared UI sounds, the loading screen and the save format. On first launch it seeds
 * PlayerPrefs with starting currency, stats, shop lists and mission records, then sets FirstOpen
 * and reloads the "Controller" scene, so the next Start only sets IsReady. Records are
 * comma-separated "Key:Value" strings that bring reads back, for example in Achievements. It also
 * picks a random loading-screen note on every Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class GameController : MonoBehaviour
{
    public GameObject LastInstantiate, LoadingScreen;
    public GameObject[] DailyRewards;
    /// <summary>
    /// The initializer runs when the component is created and gives the month and day as two-digit
    /// numbers joined by a slash.
    /// </summary>
    public string day = DateTime.Now.ToString("MM/dd");
    public string[] LoadingScreenNotes;
    public Text LoadingScreenNotesText;
    public GameObject pos, EnterNameUI;
    public AudioSource BookSound, ClickSound, CoinsSound, ErrorSound;
    public GameObject DailyRewardsUI;
    public bool IsReady;
    /// <summary>
    /// Returns the text after the first "key" up to the next comma, e.g. bring("A:1,B:2","B:")
    /// gives "2". Values can't contain commas, and a missing key makes IndexOf -1, so reading
    /// starts at key.Length - 1.
    /// </summary>
    public string bring(string data, string key)
    {
        string value = data.Substring(data.IndexOf(key) + key.Length);
        if (value.Contains(","))
        {
            value = value.Remove(value.IndexOf(","));
        }
        return value;
    }
    // Start is called before the first frame update
    void Start()
    {
        print("C L  : " + PlayerPrefs.GetInt("CrystalLevel"));
        print("M L  : " + PlayerPrefs.GetInt("Level"));
        // FirstOpen reads 0 until EndFirstOpen writes 1, so seeding runs once per save; DeleteAll
        // clears it, and the next launch seeds again.
        if (PlayerPrefs.GetInt("FirstOpen") < 1)
        {
            // IsReady stays false on this path because the scene reload that follows starts new
            // instances.
            FirstOpen();
            
        }
        else
        {
            IsReady = true;
        }
        // Integer Random.Range leaves out the upper bound, so the index runs from 0 to Length - 1;
        // the array needs at least one note.
        LoadingScreenNotesText.text = LoadingScreenNotes[UnityEngine.Random.Range(0,LoadingScreenNotes.Length)];
    }
    void FirstOpen()
    {     
        PlayerPrefs.SetString("Character", "M0");
        PlayerPrefs.SetString("Weapon", "Ice Sword");
        PlayerPrefs.SetInt("Gold", 888888888);
        PlayerPrefs.SetInt("Crystal", 888888888);
        PlayerPrefs.SetInt("Rank",1);
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("CrystalLevel", 1);
        PlayerPrefs.SetInt("Quality", 1);
        PlayerPrefs.SetInt("Kills", 0);
        PlayerPrefs.SetInt("HP", 10);
        PlayerPrefs.SetInt("MP", 10);
        PlayerPrefs.SetString("Day", "0/0");
        PlayerPrefs.SetInt("DailyReward", 0);   
        PlayerPrefs.SetInt("RewardAdsShow", 0);

        // Shop entries use the same Key:Value record format as missions. Entry 0 of each list is
        // owned at price 0 and matches the Character and Weapon set above.
        PlayerPrefs.SetString("Characters[0]", "Name:M0,State:Exists,Price:0");
        PlayerPrefs.SetString("Characters[1]", "Name:W0,State:NotExists,Price:20000");
        PlayerPrefs.SetString("Characters[2]", "Name:M1,State:NotExists,Price:50000");
        PlayerPrefs.SetString("Characters[3]", "Name:W1,State:NotExists,Price:50000");
        PlayerPrefs.SetString("Characters[4]", "Name:M2,State:NotExists,Price:150000");
        PlayerPrefs.SetString("Characters[5]", "Name:W2,State:NotExists,Price:150000");
        PlayerPrefs.SetString("Characters[6]", "Name:M3,State:NotExists,Price:350000");
        PlayerPrefs.SetString("Characters[7]", "Name:W3,State:NotExists,Price:350000");
        PlayerPrefs.SetString("Characters[8]", "Name:M4,State:NotExists,Price:500000");
        PlayerPrefs.SetString("Characters[9]", "Name:W4,State:NotExists,Price:500000");
        PlayerPrefs.SetString("Characters[10]", "Name:M5,State:NotExists,Price:950000");
        PlayerPrefs.SetString("Characters[11]", "Name:W5,State:NotExists,Price:950000");
        PlayerPrefs.SetString("Characters[12]", "Name:M6,State:NotExists,Price:1200000");
        PlayerPrefs.SetString("Characters[13]", "Name:W6,State:NotExists,Price:1200000");

        PlayerPrefs.SetString("Weapons[0]", "Name:Ice Sword,State:Exists,Price:0");
        PlayerPrefs.SetString("Weapons[1]", "Name:Dark Scythe,State:NotExists,Price:1300000");

        // Mission keys follow the ID-plus-Mode pattern that Achievements reads. The number is the
        // kill threshold, so "50Kills" becomes claimable at 50 kills.
        PlayerPrefs.SetString("50Kills", "Mission:Kill50,State:Available,Reward:25000,Link:null");
        PlayerPrefs.SetString("250Kills", "Mission:Kill250,State:Available,Reward:95000,Link:null");
        PlayerPrefs.SetString("500Kills", "Mission:Kill500,State:Available,Reward:165000,Link:null");
        PlayerPrefs.SetString("1000Kills", "Mission:Kill1000,State:Available,Reward:300000,Link:null");
        PlayerPrefs.SetString("1500Kills", "Mission:Kill1500,State:Available,Reward:500000,Link:null");
        PlayerPrefs.SetString("2000Kills", "Mission:Kill2000,State:Available,Reward:1000000,Link:null");
        // The link mission has ID 0 and mode "Link". Link is the last field, so bring returns it
        // up to the end of the string.
        PlayerPrefs.SetString("0Link", "Mission:RatingGame,State:Available,Reward:50000,Link:https://play.google.com/store/apps/details?id=com.Dalnerix.SoloHunt");
        // FirstOpen is set and the scene reloaded only after every key above has been written.
        EndFirstOpen();
    }
    void EndFirstOpen()
    {
        PlayerPrefs.SetInt("FirstOpen", 1);
        Restart();
    }
    void Update()
    {
    }
    
    public void ReceiptDailyReward()
    {
        DailyRewardsUI.SetActive(false);
    }
    public void Restart()
    {
        // Reloading the "Controller" scene runs Start again on new instances, which now take the
        // IsReady path.
        SceneManager.LoadScene("Controller");
    }

    public void DeleteAll()
    {
        // Clearing every key also resets FirstOpen, so the reload seeds the defaults again.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Controller");
    }
}
