/*
 * Keeps a UI Image's fill in step with the health or weapon charge stored on the scene's Config.
 * Shield and weapon pickups, hits and firing change those values, each result is rounded to one
 * decimal, and the fill eases to it over 0.2 seconds. Start must have found Config and the Image
 * before any public method runs.
 */
using DG.Tweening;
using DoozyUI;
using UnityEngine;
using UnityEngine.UI;
using Ez.Pooly;
using CodeStage.AntiCheat.ObscuredTypes;
using VoxelBusters.NativePlugins;
using Debug = UnityEngine.Debug;

public class HW_Sync : MonoBehaviour
{
    /// <summary>
    /// Step multipliers: ShipController writes its speed multiplier here, so HMod 1.5 makes a hit
    /// cost 0.2 × 1.5 = 0.3 health.
    /// </summary>
    public ObscuredFloat WMod = 1f;
    public ObscuredFloat HMod = 1f;
    private Image image;
    private Config conf;

    // Start is called before the first frame update
    void Start()
    {
        conf = GameObject.Find("Config").GetComponent<Config>();
        image = gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Shield()
    {
        // Rounding through a one-decimal string keeps values on tenths: 0.3 + 0.1 × 1.2 = 0.42
        // becomes 0.4.
        conf.Health = float.Parse((conf.Health + 0.1f*HMod).ToString("0.0"));
        SetHealth();
    }
    public void Weapon()
    {
        conf.Weapon = float.Parse((conf.Weapon + 0.2f*WMod).ToString("0.0"));
        SetWeapon();
    }

    public void FireWeapon()
    {
        conf.Weapon = 0f;
        SetWeapon();
    }
    public void SetHealth()
    {
        image.DOFillAmount(conf.Health, 0.2f);

    }
    public void SetWeapon()
    {
        image.DOFillAmount(conf.Weapon, 0.2f);
        // At 1 or more the weapon counts as charged; any lower value, including zero after firing,
        // raises NoFullWeapon instead.
        if (conf.Weapon >= 1f)
        {
            UIManager.SendGameEvent("FullWeapon");

        }
        else
        {
            UIManager.SendGameEvent("NoFullWeapon");
        }
    }
    
    public void Hit()
    {
        conf.Health = float.Parse((conf.Health - 0.2f*HMod).ToString("0.0"));
        SetHealth();
        // At zero or below, every pooled clone in the Meteors category is cleared.
        if (conf.Health <= 0f)
        {
            Pooly.DespawnAllClonesInCategory("Meteors");
        }
    }
    
}
