/*
 * Shows the player's name, Gold and Crystal each frame once the GameController reports ready, and
 * builds the character preview once at that point. CreatePlayer loads the character prefab by a
 * path built from the saved name. For a sword or scythe it also loads the weapon model under the
 * RightWeapon bone. It also runs a once-per-day reset: when the saved Day differs from today's
 * month and day, it resets Crystal and the ad counter and advances the five-step daily reward
 * track.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutGame : MonoBehaviour
{
    public bool IsReady = false;
    public Text Name;
    public Text Coins;
    public Text Crystal;
    public Image Avatar;
    GameController GC;
    

    void Start()
    {
        GC = GetComponent<GameController>();
    }
    private void Update()
    {
        if(GC.IsReady !=false)
        {
            Name.text = PlayerPrefs.GetString("Character");
            Coins.text = PlayerPrefs.GetInt("Gold") + "";
            Crystal.text = PlayerPrefs.GetInt("Crystal") + "";
        }
        if (GC.IsReady == true&&IsReady==false)
        {
            // IsReady is set before CreatePlayer so that the daily reward branch inside it sees
            // true. Setting it also stops Update from building a second player.
            IsReady = true;
            CreatePlayer();
        }
    }
    public void CreatePlayer()
    {

        // Character prefabs are found at Models/Characters/<name>/<name>, and the same path is
        // reused for the avatar sprite.
        GameObject Main = Resources.Load<GameObject>("Models/Characters/" + PlayerPrefs.GetString("Character") + "/" + PlayerPrefs.GetString("Character"));
        GameObject Player = Instantiate(Main, Main.transform.position, Main.transform.rotation);
        Player.transform.SetParent(GC.pos.transform, false);
        if (PlayerPrefs.GetString("Weapon").Contains("Sword"))
        {
            Player.GetComponent<Animator>().Play("Idle Sword");
        }
        if (PlayerPrefs.GetString("Weapon").Contains("Scythe"))
        {
            Player.GetComponent<Animator>().Play("Idle Scythe");
        }

        GC.LastInstantiate = Player;
        // Only sword and scythe weapons are attached, and the weapon is instantiated under every
        // child transform named RightWeapon.
        if (PlayerPrefs.GetString("Weapon").Contains("Sword")|| PlayerPrefs.GetString("Weapon").Contains("Scythe"))
        {
            Transform[] objs = Player.GetComponentsInChildren<Transform>();
            foreach (Transform obj in objs)
            {
                if (obj.gameObject.name == "RightWeapon")
                {
                    GameObject Weapon = Resources.Load<GameObject>("Models/Weapons/" + PlayerPrefs.GetString("Weapon") + "/" + PlayerPrefs.GetString("Weapon"));
                    GameObject WeaponObj = Instantiate(Weapon, Weapon.transform.position, Weapon.transform.rotation);
                    WeaponObj.transform.SetParent(obj.transform, false);
                }
            }
        }
        Avatar.sprite = Resources.Load<Sprite>("Models/Characters/" + PlayerPrefs.GetString("Character") + "/" + PlayerPrefs.GetString("Character"));

        
        // The day key holds only the month and day in local time, so the reset triggers once per
        // calendar day.
        if (PlayerPrefs.GetString("Day")!=System.DateTime.Now.ToString("MM/dd"))
        {
            PlayerPrefs.SetString("Day", System.DateTime.Now.ToString("MM/dd"));
            PlayerPrefs.SetInt("Crystal", 888888888);
            PlayerPrefs.SetInt("RewardAdsShow", 0);
            if (IsReady==true)
            {
                if (PlayerPrefs.GetInt("DailyReward") < 5)
                {
                    GC.DailyRewardsUI.SetActive(true);
                    PlayerPrefs.SetInt("DailyReward", PlayerPrefs.GetInt("DailyReward") + 1);
                    // Example: DailyReward 2 becomes 3, which activates DailyRewards[2] and adds
                    // 50000 Gold. After 5 the track stops, so DailyRewards needs five entries.
                    GC.DailyRewards[PlayerPrefs.GetInt("DailyReward") - 1].SetActive(true);
                    if (PlayerPrefs.GetInt("DailyReward") == 1)
                    {
                        PlayerPrefs.SetString("Characters[1]", "Name:W0,State:Exists,Price:0");
                    }
                    if (PlayerPrefs.GetInt("DailyReward") == 2)
                    {

                        PlayerPrefs.SetString("Characters[6]", "Name:M3,State:Exists,Price:0");
                    }
                    if (PlayerPrefs.GetInt("DailyReward") == 3)
                    {
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 50000);
                    }
                    if (PlayerPrefs.GetInt("DailyReward") == 4)
                    {
                        PlayerPrefs.SetString("Characters[11]", "Name:W5,State:Exists,Price:0");
                    }
                    if (PlayerPrefs.GetInt("DailyReward") == 5)
                    {
                        PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + 80000);
                    }
                }

            }
            
        }
    }
}
