/*
 * Drives the main menu: each button handler plays the click sound from the sibling GameController,
 * then either shows one named window from Windows and hides the rest, or toggles a sub-panel.
 * Quality choices are applied through QualitySettings and saved under the Quality key, and Awake
 * reapplies that key on the next launch. The HP and MP purchases spend Gold and raise the stored
 * counts directly in PlayerPrefs. GC is fetched in Start, so every handler relies on Start having
 * run before the first button press.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;

public class Menu : MonoBehaviour
{
    GameController GC;
    /// <summary>
    /// Windows are matched by GameObject name, so the strings Store, Levels, Settings, Achievements
    /// and Market must equal the scene objects' names. A window with any other name is hidden by
    /// every switch.
    /// </summary>
    public GameObject[] Windows;
    public SelectMode selectMode;
    public GameObject DeleteDataUI;
    public GameObject HPMPStore;
    public GameObject CoinsStore;
    private void Awake()
    {
        // GetInt returns 0 when Quality was never saved, so a first launch starts at quality level
        // 0.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality"));
    }
    void Start()
    {
        GC = GetComponent<GameController>();
    }
    public void Close()
    {
        GC.ClickSound.Play();
        for (int i = 0; i <= Windows.Length-1; i++)
        {
            Windows[i].SetActive(false);
        }
    }
    public void Store()
    {
        GC.ClickSound.Play();
        for (int i = 0; i <= Windows.Length-1; i++)
        {
            if(Windows[i].name=="Store")
            {
                Windows[i].SetActive(true);
                // Store.Characters resets the store to the first character page and spawns its
                // preview model.
                GetComponent<Store>().Characters();
            }
            else
            {
                Windows[i].SetActive(false);
            }
        }
    }
    public void Levels()
    {
        GC.ClickSound.Play();
        // Each time the level window opens, it returns to its mode choice panel.
        selectMode.BackToOptions();
        for (int i = 0; i <= Windows.Length-1; i++)
        {
            if (Windows[i].name == "Levels")
            {
                Windows[i].SetActive(true);
            }
            else
            {
                Windows[i].SetActive(false);
            }
        }
    }
    public void Settings()
    {
        GC.ClickSound.Play();
        for (int i = 0; i <= Windows.Length - 1; i++)
        {
            if (Windows[i].name == "Settings")
            {
                Windows[i].SetActive(true);
            }
            else
            {
                Windows[i].SetActive(false);
            }
        }
    }
    public void LowQuality()
    {
        QualitySettings.SetQualityLevel(0);
        PlayerPrefs.SetInt("Quality", 0);
    }
    public void MediumQuality()
    {
        QualitySettings.SetQualityLevel(1);
        PlayerPrefs.SetInt("Quality", 1);
    }
    public void HightQuality()
    {
        QualitySettings.SetQualityLevel(2);
        PlayerPrefs.SetInt("Quality", 2);
    }
    
    public void ToDeleteData()
    {
        GC.ClickSound.Play();
        DeleteDataUI.SetActive(true);
    }
    public void CloseDeleteData()
    {
        GC.ClickSound.Play();
        DeleteDataUI.SetActive(false);
    }
    public void achievements()
    {
        GC.ClickSound.Play();
        for (int i = 0; i <= Windows.Length - 1; i++)
        {
            if (Windows[i].name == "Achievements")
            {
                Windows[i].SetActive(true);
            }
            else
            {
                Windows[i].SetActive(false);
            }
        }
    }
    public void Market()
    {
        GC.ClickSound.Play();
        for (int i = 0; i <= Windows.Length - 1; i++)
        {
            if (Windows[i].name == "Market")
            {
                Windows[i].SetActive(true);
            }
            else
            {
                Windows[i].SetActive(false);
            }
        }
    }
    public void OpenHPMPStore()
    {
        GC.ClickSound.Play();
        HPMPStore.SetActive(true);
        CoinsStore.SetActive(false);
    }
    public void OpenCoinsStore()
    {
        GC.ClickSound.Play();
        HPMPStore.SetActive(false);
        CoinsStore.SetActive(true);
    }
    
    public void BuyHP()
    {
        GC.ClickSound.Play();
        // Example: with 10000 Gold, Gold becomes 2000 and HP rises by 1. Below 8000, only the
        // click sound plays and nothing is saved.
        if (PlayerPrefs.GetInt("Gold") >= 8000)
        {
            GC.CoinsSound.Play();
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 8000);
            PlayerPrefs.SetInt("HP", PlayerPrefs.GetInt("HP") + 1);
        }
    }
    public void BuyMP()
    {
        GC.ClickSound.Play();
        if (PlayerPrefs.GetInt("Gold") >= 5000)
        {
            GC.CoinsSound.Play();
            PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 5000);
            PlayerPrefs.SetInt("MP", PlayerPrefs.GetInt("MP") + 1);
        }
    }
}
