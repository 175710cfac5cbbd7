/*
 * Switches between the mode choice panel and the two mode panels, and saves the chosen mode under
 * the Mode key, which SceneController reads when a level loads. BackToOptions leaves the saved
 * mode unchanged.
 */
using UnityEngine;

public class SelectMode : MonoBehaviour
{
    public GameObject Options;
    public GameObject KillMonesters;
    public GameObject SearchCrystals;

    public void SelectKillMonesters()
    {
        Options.SetActive(false);
        KillMonesters.SetActive(true);
        SearchCrystals.SetActive(false);
        PlayerPrefs.SetString("Mode","KillMonesters");
    }
    public void SelectSearchCrystal()
    {
        Options.SetActive(false);
        KillMonesters.SetActive(false);
        SearchCrystals.SetActive(true);
        PlayerPrefs.SetString("Mode", "SearchCrystals");
    }
    public void BackToOptions()
    {
        Options.SetActive(true);
        KillMonesters.SetActive(false);
        SearchCrystals.SetActive(false);
    }
}
