/*
 * Sets up a level for the saved Mode and checks each frame whether it is won or lost. Awake spawns
 * the PlayerController UI prefab and links it back to this object. Start activates the level
 * object whose name matches CurrentLevel and sets the target count Counters. Update copies
 * Counters to the controller and compares its Kills against it; in crystal mode it also runs the
 * countdown, and it calls GameOver once with Win or Loss.
 */
using UnityEngine;
public class SceneController : MonoBehaviour
{
    public GameObject[] MonestersLevels;
    public GameObject[] Monesters;
    public GameObject[] CrystalsLevels;
    /// <summary>
    /// The countdown lasts 60 + 9 × 60 = 600 seconds. TimerSec runs down from 60, and each time it
    /// reaches zero with minutes left, it is reset to 60 and TimerMin drops by one.
    /// </summary>
    public float TimerMin = 9, TimerSec = 60;
    public int Counters;
    public bool gameOver;
    public bool IsDone;
    public bool IsEnd;
    public PlayerController ctrl;
    public int SecInt;
    private void Awake()
    {
        GameObject CTRL = Resources.Load<GameObject>("UI/PlayerController");
        GameObject CTRL2 = Instantiate(CTRL, CTRL.transform.position, CTRL.transform.rotation);
        CTRL2.GetComponent<PlayerController>().sceneController=this;
}
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetString("Mode")== "KillMonesters")
        {
            for (int i = 0; i <= MonestersLevels.Length-1; i++)
            {
                // Example: CurrentLevel 3 selects the child named MonestersLevel3. If no name
                // matches, IsDone stays false and Update never checks for an end.
                if(MonestersLevels[i].name== "MonestersLevel" + PlayerPrefs.GetInt("CurrentLevel"))
                {
                    MonestersLevels[i].SetActive(true);
                    Monesters = MonestersLevels[i].GetComponent<MonestersCount>().Monsters;
                    IsDone = true;
                    Counters = Monesters.Length;
                    break;
                }
            }
        }
        if (PlayerPrefs.GetString("Mode") == "SearchCrystals")
        {

            for (int i = 0; i <= CrystalsLevels.Length-1; i++)
            {
                if(CrystalsLevels[i].name == "SearchCrystalsLevel" + PlayerPrefs.GetInt("CurrentLevel"))
                {
                    CrystalsLevels[i].SetActive(true);
                    IsDone = true;
                    Counters = 10;
                    break;
                }
            }
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        if(ctrl==null)
        {
            // The controller is found by tag because Awake does not store the instance it created.
            ctrl = GameObject.FindGameObjectWithTag("PlayerController").GetComponent<PlayerController>();
        }
        if (IsDone == true)
        {
            // IsEnd makes the GameOver call happen only once; after it is set, Update does nothing
            // more here.
            if (IsEnd == false)
            {
                

            ctrl.Counters = Counters;
            if (PlayerPrefs.GetString("Mode") == "KillMonesters")
            {

                if (ctrl.Kills >= Counters)
                {
                    IsEnd = true;
                    gameOver = true;
                    ctrl.GetComponent<GameOver>().State = "Win";
                    ctrl.GetComponent<GameOver>().gameOver();
                }
            }
            if (PlayerPrefs.GetString("Mode") == "SearchCrystals")
            {
                if (TimerSec > 0)
                {
                    TimerSec -= Time.deltaTime;
                    SecInt = (int)TimerSec;

                }
                else if (TimerMin > 0)
                {
                    TimerSec = 60;
                    TimerMin--;
                }
                else
                {
                    IsEnd = true;
                    ctrl.GetComponent<GameOver>().State = "Loss";
                    ctrl.GetComponent<GameOver>().gameOver();
                }
                if (IsEnd == false)
                {
                    // Crystal mode also reads ctrl.Kills, against its fixed target of 10.
                    if (ctrl.Kills >= Counters)
                    {
                        IsEnd = true;
                        ctrl.GetComponent<GameOver>().State = "Win";
                        ctrl.GetComponent<GameOver>().gameOver();
                    }
                }
            }
        }
        }
    }
}
