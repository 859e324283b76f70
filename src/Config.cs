/*
 * Holds the player's saved settings (ship name, stars, language, tutorial flag, owned ships) and
 * the current run's Health and Weapon levels, and mirrors the saved ones to the cloud key-value
 * store through CloudSave. Start initialises the store and then Sync reads each key, using a
 * default where nothing is stored. The Save and Set methods each write one key back, and other
 * components find this object by the name Config.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using VoxelBusters.NativePlugins;
using DarkTonic.MasterAudio;

public class Config : MonoBehaviour
{
    private static Config instance;
    public ObscuredString ShipName;
    public ObscuredString Lang;
    public ObscuredInt Stars;
    public CloudSave cloudSave;
    public IList Ships;
    public ObscuredFloat Health;
    public ObscuredFloat Weapon;
    public ObscuredBool Tutorial;

	void Awake ()
    {
        DontDestroyOnLoad(this);

        // The first Config is kept across scene loads; any later one destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            DestroyObject(gameObject);
        }
    }

    void Start()
    {
        cloudSave = GetComponent<CloudSave>();
        cloudSave.Init();
        Sync();
    }

    void Update()
    {
        // Clamps both run levels to at most 1 every frame; GlobalController fires the weapon only
        // when Weapon equals exactly 1.
        if (Health > 1)
            Health = 1;

        if (Weapon > 1)
            Weapon = 1;
    }

    public void Star()
    {
        Stars++;
        SaveStars();
    }

    public void Sync()
    {
        string aux = cloudSave.GetString("ShipName");
        // A null or empty value means the key was never saved, so the default ship is used.
        if (aux == null || aux == string.Empty)
        {
            ShipName = "Ship01";
        }
        else
        {
            ShipName = aux;
        }

        aux = cloudSave.GetString("Stars");
        if (aux == null || aux == string.Empty)
        {
            Stars = 0;
        }
        else
        {
            // int.Parse throws if the stored text is not a whole number.
            Stars = int.Parse(aux);
        }

        aux = cloudSave.GetString("Lang");
        if (aux == null || aux == string.Empty)
        {
            Lang = LocalizationManager.CurrentLanguage;
        }
        else
        {
            Lang = aux;
        }
        LocalizationManager.CurrentLanguage = Lang;

        aux = cloudSave.GetBool("Tutorial").ToString();
        if (aux == null || aux == string.Empty)
        {
            Tutorial = false;
        }
        else
        {
            Tutorial = bool.Parse(aux);
        }


        // With no stored list, the player owns only Ship01, and that list is written back at once.
        Ships = cloudSave.GetList("Ships");
        if (Ships == null)
        {
            Ships = new List<string>();
            Ships.Add("Ship01");
            cloudSave.SetList("Ships", Ships);
        }
    }

    public void SaveStars()
    {
        cloudSave.SetString("Stars", Stars.ToString());
    }

    public void SaveShipName()
    {
        cloudSave.SetString("ShipName", ShipName);
    }

    public void SaveLang()
    {
        cloudSave.SetString("Lang", Lang);
    }

    public void SetLang(string Language)
    {
        Lang = Language;
        LocalizationManager.CurrentLanguage = Lang;
        SaveLang();
    }

    public void ResetTutorial()
    {
        Tutorial = false;
        cloudSave.SetBool("Tutorial", false);
    }

    public void SetShips()
    {
        cloudSave.SetList("Ships", Ships);
    }

}
