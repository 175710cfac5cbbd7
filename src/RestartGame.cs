/*
 * Reloads the Controller scene to restart, and shows or hides the OutUI panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class RestartGame : MonoBehaviour
{
    public GameObject OutUI;
    public void Restart()
    {
        SceneManager.LoadScene("Controller");
    }
    public void Open()
    {
        OutUI.SetActive(true);
    }
    public void Close()
    {
        OutUI.SetActive(false);
    }
}
