/*
 * Runs one shop entry. On Start it finds its child visuals by name and shows its price and title.
 * Each frame it checks whether Config.Ships already lists this item and, once it does, hides the
 * price and buy backdrop; for ships it also highlights the entry while it is the selected ship.
 * BuyItem either selects an owned ship or, with enough stars, deducts the cost and adds the ship
 * to the owned list, which the next Update then picks up.
 */
using I2.Loc;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ez.Pooly;
using CodeStage.AntiCheat.ObscuredTypes;
using Sirenix.OdinInspector;

public class ItemShop : MonoBehaviour
{
    public GameObject StarsIMG;
    public GameObject StarsTXT;
    public GameObject ShipBG;
    public GameObject BuyBG;
    public GameObject ShipTitle;
    public Config config;
    public ObscuredString ItemName;
    public ObscuredString ShipItemName;
    public ObscuredInt ItemCost;
    [Sirenix.OdinInspector.ValueDropdown("itemType")]
    public string ItemType;
    /// <summary>
    /// Set once the owned list contains ItemName and never cleared, so Update stops scanning the
    /// list after that.
    /// </summary>
    private ObscuredBool buyed = false;

    /// <summary>
    /// Choices offered in the Inspector for ItemType; only "Ship" has any behaviour in this class.
    /// </summary>
    private string[] itemType = {"Ship", "UI"};

    // Start is called before the first frame update
    private void Start()
    {
        config = GameObject.Find("Config").GetComponent<Config>();
        // The children must be named exactly StarIMG, StarsTXT, BGSelected, BGBuy and ShipTitle,
        // or Start fails on the missing one.
        StarsIMG = transform.Find("StarIMG").gameObject;
        StarsTXT = transform.Find("StarsTXT").gameObject;
        ShipBG = transform.Find("BGSelected").gameObject;
        BuyBG = transform.Find("BGBuy").gameObject;
        ShipTitle = transform.Find("ShipTitle").gameObject;
        StarsTXT.GetComponent<TextMeshProUGUI>().SetText(ItemCost.ToString());
        ShipTitle.GetComponent<TextMeshProUGUI>().SetText(ShipItemName);
        ShipBG.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

        if (buyed == true)
        {
            if (ItemType == "Ship")
            {
                if (config.ShipName == ItemName)
                {
                    ShipBG.SetActive(true);
                }
                else
                {
                    ShipBG.SetActive(false);
                }
            }
        }
        if (buyed != true)
        {
            foreach (string n in config.Ships)
            {
                if ((ObscuredString)n == ItemName)
                {
                    StarsIMG.SetActive(false);
                    StarsTXT.SetActive(false);
                    BuyBG.SetActive(false);
                    buyed = true;
                }
            }
        }

    }

    public void BuyItem()
    {
        if (ItemType == "Ship") 
        {
            if (buyed == true)
            {
                config.ShipName = ItemName;
                config.SaveShipName();
            }
            else if (config.Stars >= ItemCost)
            {
                config.Stars -= ItemCost;
                config.SaveStars();
                config.Ships.Add(ItemName.ToString());
                config.SetShips();
            }
        }
    }
}
