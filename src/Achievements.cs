/*
 * Shows one mission row whose state lives in a PlayerPrefs string keyed by ID followed by Mode,
 * such as "50Kills" or "0Link", and moves it from Available to Receipt to Completed. Update
 * re-reads that string every frame, parses it with GameController.bring and shows the buttons that
 * fit the state. Receipt and OpenLink rewrite the whole string, so the next Update picks up the
 * new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievements : MonoBehaviour
{
    public int ID, Reward;
    public string Mode, Data, State, Mission, Link;
    public GameObject CompletedMissionUI, ReceiptButton, OpenLinkButton;
    public Text NameText, StateText, RewardText;
    GameController GC;
    void Start()
    {
        GC = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
    void Update()
    {
        Data = PlayerPrefs.GetString(ID + Mode);
        Mission = GC.bring(Data, "Mission:");
        NameText.text = Mission;
        Link = GC.bring(Data, "Link:");
        State = GC.bring(Data,"State:");
        StateText.text = State;
        // A missing or non-numeric Reward field leaves Reward at 0, because TryParse writes 0 when
        // it fails.
        int.TryParse(GC.bring(Data, "Reward:"),out Reward);
        RewardText.text = Reward + string.Empty;
        if (State == "Available")
        {
            if (Mode == "Link")
            {
                OpenLinkButton.SetActive(true);
            }
            else if (Mode == "Kills")
            {
                // For Kills missions the ID is also the kill threshold, so the "250Kills" row
                // moves to Receipt once Kills reaches 250.
                if (PlayerPrefs.GetInt("Kills") >= ID)
                {
                    // The record is rebuilt in the same field order that bring reads, so every
                    // field has to be written back or it is lost.
                    PlayerPrefs.SetString(ID + Mode, "Mission:"+ Mission +",State:Receipt,Reward:" + Reward +",Link:"+Link);
                }
                OpenLinkButton.SetActive(false);
            }
            ReceiptButton.SetActive(false);
        }else if(State == "Receipt")
        {
            OpenLinkButton.SetActive(false);
            ReceiptButton.SetActive(true);
        }else if (State == "Completed")
        {
            OpenLinkButton.SetActive(false);
            ReceiptButton.SetActive(false);
            CompletedMissionUI.SetActive(true);
        }
    }
    public void Receipt()
    {
        if (State == "Receipt")
        {
            GC.CoinsSound.Play();
            // Gold grows by Reward only once, because the state becomes Completed right after this
            // and this branch runs only in the Receipt state.
            PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold") +Reward);
            PlayerPrefs.SetString(ID + Mode, "Mission:" + Mission + ",State:Completed,Reward:" + Reward +",Link:"+Link);
        }
    }
    public void OpenLink()
    {
        Application.OpenURL(Link);
        PlayerPrefs.SetString(ID + Mode, "Mission:" + Mission + ",State:Receipt,Reward:" + Reward+",Link:"+Link);
    }
}
