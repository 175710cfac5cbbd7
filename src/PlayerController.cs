using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dungeon HUD: joysticks, skill buttons and counters. SceneController instantiates it from
/// "UI/PlayerController" and finds it again by its tag.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public SceneController sceneController;
    public PlayerMove playerMove;
    public CameraBloom cameraBloom;
    public Enemy enemy;
    public Joystick joystick, cameraJoystick;
    public AudioSource Click;
    public int Kills, Counters;
    public int hp = 1000;
    public bool s0, s1, s2, s3;
    public Text KillsText, HPText, TimerText;

    void Start()
    {
        playerMove = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMove>();
        playerMove.ctrl = this;
        cameraBloom = Camera.main.GetComponent<CameraBloom>();
        // Only the skills of the equipped weapon answer the buttons.
        if (PlayerPrefs.GetString("Weapon").Contains("Sword"))
        {
            Destroy(GetComponent<ScytheSkills>());
        }
        else if (PlayerPrefs.GetString("Weapon").Contains("Scythe"))
        {
            Destroy(GetComponent<SwordSkills>());
        }
    }
    void Update()
    {
        KillsText.text = Kills + "/" + Counters;
        HPText.text = hp + string.Empty;
        if (PlayerPrefs.GetString("Mode") == "SearchCrystals")
        {
            TimerText.text = sceneController.TimerMin + ":" + sceneController.SecInt;
        }
    }
    /// <summary>
    /// Skill buttons: a skill starts only while the hero is free and alive.
    /// </summary>
    public void S0()
    {
        if (!playerMove.Busy && !playerMove.IsDead) s0 = true;
    }
    public void S1()
    {
        if (!playerMove.Busy && !playerMove.IsDead) s1 = true;
    }
    public void S2()
    {
        if (!playerMove.Busy && !playerMove.IsDead) s2 = true;
    }
    public void S3()
    {
        if (!playerMove.Busy && !playerMove.IsDead) s3 = true;
    }
}
