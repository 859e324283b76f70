/*
 * Controls a ship that climbs at SpeedUP times a speed multiplier and moves one lane sideways per
 * swipe by tween. A play-time clock ramps the multiplier, and the value is pushed out to spawner
 * intervals, HUD bars, the star background, the velocity readout and fired projectiles. Awake
 * records the spawners' starting intervals, OnEnable restores them and resets the clock, and Play
 * attaches the camera and starts movement. Dead saves a best time, removes the camera target and
 * returns the ship to the pool, while Hit shakes the camera through a single coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using Ez.Pooly;
using TMPro;
using UnityEngine;
using DoozyUI;
using I2.Loc;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;
using VoxelBusters.NativePlugins;
using CodeStage.AntiCheat.ObscuredTypes;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class ShipController : MonoBehaviour
{
    [SerializeField]
    [TabGroup("GameObjects", "Zones")]
    private Transform Left;
    [SerializeField]
    [TabGroup("GameObjects", "Zones")]
    private Transform Center;
    [SerializeField]
    [TabGroup("GameObjects", "Zones")]
    private Transform Right;
    [SerializeField]
    [TabGroup("GameObjects", "Zones")]
    private ProCamera2D Camera;
    [SerializeField]
    [TabGroup("GameObjects", "Weapons")]
    private Transform Weapon;
    [SerializeField]
    [TabGroup("GameObjects", "Weapons")]
    private Transform[] WeaponSpawns;

    /// <summary>
    /// Lane-change speed in units per second, because the tweens are speed based rather than timed.
    /// </summary>
    public ObscuredFloat Speed;
    public ObscuredFloat SpeedMod = 1f;
    /// <summary>
    /// Forward speed before the multiplier; it also feeds projectile speed.
    /// </summary>
    public ObscuredFloat SpeedUP;
    public ObscuredFloat TimePLay;
    public ObscuredFloat WsOld;
    /// <summary>
    /// Baseline spawn intervals captured in Awake; the live intervals are these values divided by
    /// SpeedMod.
    /// </summary>
    public ObscuredFloat MsOldMax;
    public ObscuredFloat MsOldMin;
    public ObscuredFloat IsOldMax;
    public ObscuredFloat IsOldMin;
    public ObscuredFloat PsMin;
    public ObscuredFloat PsMax;
    public ObscuredFloat MaxPlayTime;
    public ObscuredBool onWay = false;
    public ObscuredBool goLeft = false;
    public ObscuredBool goRight = false;
    public ObscuredInt SmOld = 1;
    public ObscuredInt position;

    private Config Config;
    private Services Services;
    private CloudSave cloudSave;
    private GameObject HUDVel;
    private GameObject healthFull;
    private GameObject weaponFull;
    /// <summary>
    /// Holds only the projectiles from the latest FireWeapon; each new volley replaces the list.
    /// </summary>
    [SerializeField]
    private System.Collections.ArrayList WSpawned;
    private bool _play;
    /// <summary>
    /// True while Shake runs, so Hit never starts a second one.
    /// </summary>
    private bool isRunning = false;
    private GameObject[] meteorSpawners; 
    private GameObject[] itemSpawners;  
    //FX
    private ParticleSystem starsBG;
    private float shakeDuration;
    private float shakeAmount;
    private float moveTime = 0f;
    private float rate = 0f;
    void Awake()
    {
        WsOld = Weapon.GetComponent<WeaponController>().Speed;
        meteorSpawners = GameObject.FindGameObjectsWithTag("Spawn");
        itemSpawners = GameObject.FindGameObjectsWithTag("ItemSpawn");
        weaponFull = GameObject.Find("UIE - HUD_Weapon").transform.Find("WeaponFull").gameObject;
        healthFull = GameObject.Find("UIE - HUD_Health").transform.Find("HealthFull").gameObject;
        // The first spawner's times become the baseline applied to every spawner of that kind; if
        // none are found, the baselines stay unset.
        if (meteorSpawners.Length > 0)
        {
            MsOldMax = meteorSpawners[0].GetComponent<MeteorSpawn>().MaxTime;
            MsOldMin = meteorSpawners[0].GetComponent<MeteorSpawn>().MinTIme;
        }
        if (itemSpawners.Length > 0)
        {
            IsOldMax = itemSpawners[0].GetComponent<ItemSpawn>().MaxTime;
            IsOldMin = itemSpawners[0].GetComponent<ItemSpawn>().MinTIme;
        }
        starsBG = GameObject.FindGameObjectWithTag("StarsBgFX").transform.Find("burst").GetComponent<ParticleSystem>();
        HUDVel = GameObject.Find("UIE - Velocity");
    }
    void Start()
    {
        Left = GameObject.FindGameObjectWithTag("LeftPoint").transform;
        Center = GameObject.FindGameObjectWithTag("CenterPoint").transform;
        Right = GameObject.FindGameObjectWithTag("RightPoint").transform;
        Camera = GameObject.Find("Main Camera").GetComponent<ProCamera2D>();
        Config = GameObject.Find("Config").GetComponent<Config>();
        Services = GameObject.Find("Config").GetComponent<Services>();
        cloudSave = GameObject.Find("Config").GetComponent<CloudSave>();
        // Best survival time from the cloud save, compared against in Dead.
        MaxPlayTime = (float) cloudSave.GetDouble("MaxPlayTime");
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    
    void FixedUpdate()
    {
        if (_play)
        {
            // The ramp and every push of SpeedMod below run only while Config.Tutorial is true;
            // Move runs whenever play is on.
            if (Config.Tutorial)
            {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so TimePLay counts
            // physics-time seconds.
            TimePLay += Time.deltaTime;
            // First phase: the value is 1 at the start and 1.5 at 60 s, capped at 2 from 120 s.
            // The meteor intervals are divided by this value.
            SpeedMod = 1f + TimePLay / 120f;
            if (SpeedMod > 2f)
            {
                SpeedMod = 2f;
            }
            for (int m1 = 0; m1 < meteorSpawners.Length; m1++)
            {
                	meteorSpawners[m1].GetComponent<MeteorSpawn>().MinTIme = MsOldMin / SpeedMod;
                	meteorSpawners[m1].GetComponent<MeteorSpawn>().MaxTime = MsOldMax / SpeedMod;
            }
            // Second phase, applied after the meteor update: just past 150 s this gives 2 + 0.625
            // × 2 = 3.25, reaching the cap of 4 at 240 s. Item spawners and everything below use
            // this value, while meteor intervals are at most halved.
            if (TimePLay > 150f)
            {
                SpeedMod = 2f + (TimePLay / 240) * 2f;
            }
            if (SpeedMod > 4f)
            {
                SpeedMod = 4f;
            }
            for (int i1 = 0; i1 < itemSpawners.Length; i1++)
            {
                itemSpawners[i1].GetComponent<ItemSpawn>().MinTIme = IsOldMin / SpeedMod;
                itemSpawners[i1].GetComponent<ItemSpawn>().MaxTime = IsOldMax / SpeedMod;
            }
            //HUD Speed
            weaponFull.GetComponent<HW_Sync>().WMod = float.Parse(SpeedMod.ToString("F1"));
            // Both HUD bars get the multiplier rounded to one decimal, which scales how far each
            // pickup or hit moves them.
            healthFull.GetComponent<HW_Sync>().HMod = float.Parse(SpeedMod.ToString("F1"));
            var main = starsBG.main;
            main.simulationSpeed = SpeedMod;
            // The velocity effect fires when the whole-number part changes: SpeedMod 1.96 shows as
            // 2.0 and floors to 2, which differs from SmOld 1, so one VelFX spawns under the HUD
            // spawn point.
            int speedStep = System.Convert.ToInt32(System.Math.Floor(float.Parse(SpeedMod.ToString("F1"))));
            if (speedStep != SmOld)
            {
                      SmOld = speedStep;
                      Pooly.Spawn("VelFX", HUDVel.transform.Find("VelFXSpawn").position, Quaternion.identity, HUDVel.transform.Find("VelFXSpawn"));
            }
                  
            HUDVel.transform.Find("Value").GetComponent<TextMeshProUGUI>().SetText(SpeedMod.ToString("F1"));
                  
                  
            // Only active projectiles are updated. Their speed becomes SpeedUP × SpeedMod + 8, so
            // SpeedUP 10 at SpeedMod 2 gives 28, and starsMod scales their star reward.
            if (WSpawned != null)
            {
                foreach (GameObject go in WSpawned)
                {
                    if (go.active)
                    {
                        go.GetComponent<WeaponController>().Speed =
                            SpeedUP * SpeedMod + 8f;
                        go.GetComponent<WeaponController>().starsMod = float.Parse(SpeedMod.ToString("F1"));
                    }
                }
            }
            }
            Move();
        }
    }
    void OnEnable()
    {
        // Each activation starts a new run: the clock, multiplier and speed step return to their
        // starting values and the spawners get their baseline intervals back. Awake runs before
        // the first OnEnable, so the arrays and baselines are already set.
        TimePLay = 0f;
        SpeedMod = 1f;
        SmOld = 1;
        for (int m = 0; m < meteorSpawners.Length; m++)
        {
            	meteorSpawners[m].GetComponent<MeteorSpawn>().MinTIme = MsOldMin;
            	meteorSpawners[m].GetComponent<MeteorSpawn>().MaxTime = MsOldMax;
        }
        for (int i = 0; i < itemSpawners.Length; i++)
        {
            itemSpawners[i].GetComponent<ItemSpawn>().MinTIme = IsOldMin;
            itemSpawners[i].GetComponent<ItemSpawn>().MaxTime = IsOldMax;
        }
    }
    void Move()
    {
        // Moves the ship along its local y axis; with SpeedUP 10 and SpeedMod 2 it covers 20 units
        // per second.
        transform.Translate(0, SpeedUP * SpeedMod * Time.deltaTime, 0);
    }

    /// <summary>
    /// position holds the current lane (0 left, 1 center, 2 right); a swipe toward the edge lane it
    /// already occupies starts no tween, leaves onWay false and clears the swipe.
    /// </summary>
    public void _OnSwipe()
    {
        moveTime = 0f;
        if (goLeft == true)
        {
            switch (position)
            {
                case 1:
                    onWay = true;
                    // Speed-based tween to the left lane marker's x. Its completion clears goLeft
                    // and onWay, and clearing onWay is what lets the next swipe through.
                    transform.DOLocalMoveX(Left.position.x, Speed).SetRecyclable().SetSpeedBased().SetTarget(transform).OnComplete(() => { goLeft = false; onWay = false; });
                     break;
                case 2:
                    onWay = true;
                    transform.DOLocalMoveX(Center.position.x, Speed).SetRecyclable().SetSpeedBased().SetTarget(transform).OnComplete(() => { goLeft = false; onWay = false; });
                    break;
                case 0:
                    goLeft = false;
                    break;
            }
        }
        if (goRight == true)
        {
            switch (position)
            {
                case 0:
                    onWay = true;
                    transform.DOLocalMoveX(Center.position.x, Speed).SetRecyclable().SetSpeedBased().SetTarget(transform).OnComplete(() => { goRight = false; onWay = false;});
                    break;
                case 1:
                    onWay = true;
                    transform.DOLocalMoveX(Right.position.x, Speed).SetRecyclable().SetSpeedBased().SetTarget(transform).OnComplete(() => { goRight = false; onWay = false; });
                    break;
                case 2:
                    goRight = false;
                    break;
            }
        }    
    }
    
    void OnDisable()
    {
       // Deactivation stops running coroutines, so clearing isRunning here lets a later Hit start
       // a new shake.
       _play = false;
       isRunning = false;
    }
    public void Play()
    {
        // Adds the ship as a camera target with a 4-unit upward offset; Shake reads, jitters and
        // restores this offset.
        Camera.AddCameraTarget(transform,1,1,0).TargetOffset=new Vector2(0,4);
        _play = true;
    }
    public void Swipe_Left()
    { 
        Debug.Log("Left");
        // A swipe made during a lane change is ignored rather than queued.
        if (onWay != true)
        {
            goLeft = true;
            _OnSwipe();
        }
    }

    public void Swipe_Right()
    {
        Debug.Log("Right");
        if (onWay != true)
        {
            goRight = true;
            _OnSwipe();
        }
    }

    public void Dead()
    {
        // TimePLay advances only inside the Tutorial branch. The leaderboard receives the time
        // truncated to a whole number, so 93.7 becomes 93.
        if(MaxPlayTime < TimePLay) //Max PLAY TIME
        {
            MaxPlayTime = TimePLay;
            cloudSave.SetDouble("MaxPlayTime", MaxPlayTime);
            Services.ReportLeaderboardScore("MAX_DISTANCE", (long) MaxPlayTime);
        }
        Camera.RemoveAllCameraTargets();
        _play = false;
        goLeft = false;
        goRight = false;
        onWay = false;
        Pooly.Spawn("ExplosionShip", transform.position, Quaternion.identity);
        Pooly.Despawn(transform);
    }

    public void Hit()
    {
        // A hit during a running shake resets its remaining time instead of starting another
        // coroutine.
        shakeDuration = 0.2f;
        shakeAmount = 0.2f;
        if (!isRunning)
        {
            StartCoroutine(Shake());
        }
    }
    public void FireWeapon()
    {
        // Each volley gets a new list, so projectiles from earlier volleys no longer receive speed
        // updates in FixedUpdate.
        WSpawned = new System.Collections.ArrayList();
        // With no spawn points, a single projectile starts at the ship; otherwise one spawns at
        // each spawn point.
        if (WeaponSpawns.Length == 0)
        {
            WSpawned.Add(Pooly.Spawn(Weapon, transform.position, Quaternion.identity).gameObject);
        }
        else
        {
             foreach (Transform go in WeaponSpawns)
             {
                 WSpawned.Add(Pooly.Spawn(Weapon, go.position, Quaternion.identity).gameObject);
             }   
        }
    }
    
    public bool GetOnMyWay()
    {
        return onWay;
    }

    public bool GetLeft()
    {
        return goLeft;
    }
    
    public bool GetRight()
    {
        return goRight;
    }
    IEnumerator Shake()
    {
        Vector2 oldOffset =  Camera.GetCameraTarget(transform).TargetOffset;
        isRunning = true;
        // Each frame the offset jitters up to ±shakeAmount on both axes around the saved offset
        // until the remaining time is 0.01 or less; 0.2 s lasts about 12 frames at 60 fps.
        while (shakeDuration > 0.01f)
        {
            shakeDuration -= Time.deltaTime;
            Camera.GetCameraTarget(transform).TargetOffset =
                new Vector2((Random.Range(-shakeAmount, shakeAmount)) + oldOffset.x,(Random.Range(-shakeAmount, shakeAmount))+ oldOffset.y);
            yield return null;
        }
        // Putting the saved offset back keeps repeated shakes from drifting the camera.
        Camera.GetCameraTarget(transform).TargetOffset = oldOffset;
        isRunning = false;
    
    }
}
