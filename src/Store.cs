/*
 * Runs the character and weapon shop as a pager over entries saved in PlayerPrefs as Characters[i]
 * and Weapons[i], each a string like Name:...,State:...,Price:... Start copies 14 character
 * entries and 2 weapon entries, and Characters or Weapons picks a list and opens page 0. GetData
 * reads the current entry, sets the buy and equip buttons, and replaces the preview model under
 * GC.pos. Buy and Equip write back to PlayerPrefs, and Close rebuilds the player preview in
 * OutGame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Store : MonoBehaviour
{
    string[] characters;
    string[] weapons;
    int limitPages;
    public string Mode;

    int currentPage = -1;
    GameObject itemPrefabe;
    public string name;       
    public string state;      
    int price;                 
    public Text Name;
    public Text Price;
    public GameObject BuyButton;

    public GameObject EquipButton;

    GameController GC;
    // Start is called before the first frame update
    void Start()
    {
        GC = GetComponent<GameController>();
        characters = new string[14];
        weapons = new string[2];
        for (int i = 0; i <= characters.Length-1; i++)
        {
            characters[i] = PlayerPrefs.GetString("Characters[" + i+"]");
        }
        for (int i = 0; i <= weapons.Length-1; i++)
        {
            weapons[i] = PlayerPrefs.GetString("Weapons[" + i + "]");
        }
    }
    public void Characters()
    {
        GC.ClickSound.Play();
        // currentPage starts at -1 because Next increments before loading, so the first page shown
        // is 0.
        currentPage = -1;
        limitPages = characters.Length-1;
        Mode = "Characters";
        Next();
    }
    public void Weapons()
    {
        GC.ClickSound.Play();
        currentPage = -1;
        limitPages = weapons.Length - 1;
        Mode = "Weapons";
        Next();
    }
    public void GetData()
    {
        DestroyOld();
        name=GC.bring(PlayerPrefs.GetString(Mode + "[" + currentPage + "]"), "Name:");
        state= GC.bring(PlayerPrefs.GetString(Mode + "[" + currentPage + "]"), "State:");
        // If the Price field does not parse, TryParse sets price to 0, so the item shows and costs
        // 0.
        int.TryParse(GC.bring(PlayerPrefs.GetString(Mode + "[" + currentPage + "]"), "Price:"), out price);
        Name.text = name;
        Price.text = price+"";
        if(state=="Exists")
        {
            BuyButton.SetActive(false);
            if(Mode=="Characters" && name == PlayerPrefs.GetString("Character"))
            {
                EquipButton.SetActive(false);
            }
            else if (Mode=="Weapons"&&name == PlayerPrefs.GetString("Weapon"))
            {
                EquipButton.SetActive(false);
            }
            else
            {
                EquipButton.SetActive(true);
            }
        }
        else
        {
            BuyButton.SetActive(true);
            EquipButton.SetActive(false);
        }
        if(Mode=="Characters")
        {
            itemPrefabe = Resources.Load<GameObject>("Models/" + Mode + "/" + name + "/" + name);
        }
        else
        {
            // Weapon previews use a separate prefab whose name ends in " Item", while characters
            // reuse their main model.
            itemPrefabe = Resources.Load<GameObject>("Models/" + Mode + "/" + name + "/" + name + " Item");
        }
        GameObject model = Instantiate(itemPrefabe, itemPrefabe.transform.position, itemPrefabe.transform.rotation);
        model.transform.SetParent(GC.pos.transform, false);
        GC.LastInstantiate = model;
    }
    public void Next()
    {
        if (currentPage < limitPages)
        {
            GC.ClickSound.Play();
            currentPage++;
            GetData();

        }
    }
    public void Back()
    {
        if (currentPage > 0)
        {
            GC.ClickSound.Play();
            currentPage--;
            GetData();
        }
    }
    void DestroyOld()
    {
        if (GC.LastInstantiate != null)
        {
            Transform[] objs = GC.pos.GetComponentsInChildren<Transform>();
            foreach (Transform obj in objs)
            {
                // GetComponentsInChildren also returns the parent, so the name check spares any
                // object named pos and destroys the rest.
                if (obj.name != "pos")
                {
                    Destroy(obj.gameObject);
                }
            }
        }
    }
    public void Buy()
    {
        GC.ClickSound.Play();
        if (PlayerPrefs.GetInt("Gold") >= price)
        {
            GC.CoinsSound.Play();
            PlayerPrefs.SetInt("Gold",PlayerPrefs.GetInt("Gold")-price);
            // The entry is rewritten as owned with price 0, and GetData then hides Buy and
            // refreshes Equip.
            PlayerPrefs.SetString(Mode +"[" + currentPage + "]", "Name:"+name+",State:Exists,Price:0");
            GetData();
        }
    }
    public void Equip()
    {
        GC.ClickSound.Play();
        if(Mode=="Characters")
        {
            PlayerPrefs.SetString("Character",name);
        }
        else if(Mode == "Weapons")
        {
            PlayerPrefs.SetString("Weapon", name);
        }
        EquipButton.SetActive(false);
    }
    public void Close()
    {
        GC.ClickSound.Play();
        DestroyOld();
        // CreatePlayer rebuilds the preview from the saved Character and Weapon, so an Equip made
        // here shows up on close.
        GetComponent<OutGame>().CreatePlayer();
        GetComponent<Menu>().Close();
    }
}
