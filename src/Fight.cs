/*
 * Spends one Crystal on each dungeon entry. With at least one left, it clears the error, takes one
 * off the count, shows the loading screen and loads the "Dungeon" scene; with none left, it shows
 * an error message instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Fight : MonoBehaviour {
    public Text ErrorText;
    GameController GC;
	void Start () {
        // GameController must sit on the same GameObject, because GC is found with GetComponent.
        GC = GetComponent<GameController>();
    }
	
	void Update () {
    }
    public void FIGHT()
    {
        if (PlayerPrefs.GetInt("Crystal") > 0)
        {
            ErrorText.text = string.Empty;
            PlayerPrefs.SetInt("Crystal", PlayerPrefs.GetInt("Crystal") - 1);
            GC.LoadingScreen.SetActive(true);
            SceneManager.LoadScene("Dungeon");
        }
        else
        {
            ErrorText.text = "Crystal is not enough";
        }
    }
}
