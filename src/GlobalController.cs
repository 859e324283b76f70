/*
 * Runs a play session. PrePlay clears pooled meteors and items, resets Health and Weapon, and
 * slides the chosen ship up from below the camera. When it arrives, shipOK enables input and
 * either shows the swipe tutorial or starts play. Finished swipes become moves or weapon fire,
 * sent through UIManager game events and the ship. Dead stops input and brings the main menu back
 * after MenuDelay. Shared state lives in Config.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DigitalRubyShared;
using DG.Tweening;
using VoxelBusters.NativePlugins;
using DoozyUI;
using Ez.Pooly;
using DarkTonic.MasterAudio;


public class GlobalController : MonoBehaviour
{
    public bool SwipeReady = true;
    SwipeGestureRecognizer swipeGesture;
    
    GameObject Ship;

    Config conf;
    Services services;

    GameObject MainMenu;
    /// <summary>
    /// Seconds before the main menu returns after death; BGController also uses it as its fade-in
    /// delay.
    /// </summary>
    public float MenuDelay = 1f;

    [SerializeField]
    private Pooly Pool;

    public UIElement TutorialSwipe;
    public UIElement TutorialItems;
    public Image PauseImg;
    /// <summary>
    /// Seconds of play since the last pause; a pause is allowed once it passes 20, and PauseImg
    /// shows progress toward that.
    /// </summary>
    public float PauseDelay = 0;

    public bool Play;
    public bool shipMove = false;
    public bool swipe_R = false;
    public bool swipe_L = false;
    public bool swipe_U = false;
    public bool swipeTutorial = false;
    public bool swipeUTutorial = false;

	void Start()
    {
        CreateSwipeGesture();
        MainMenu = GameObject.Find("MainMenu");
        conf = GameObject.Find("Config").GetComponent<Config>();
        services = GameObject.Find("Config").GetComponent<Services>();
    }

	void Update()
    {
        // Until the tutorial is done the pause timer does not run; the tutorial moves on after
        // both a left and a right swipe, and swipeTutorial keeps the coroutine from starting
        // twice.
        if (conf.Tutorial == false)
        {
            if (swipeTutorial == false && swipe_L && swipe_R)
            {
                swipeTutorial = true;
                StartCoroutine(TutorialSwipePass());
            }
        }
        else
        {
            if (Play)
            {
                PauseDelay += Time.deltaTime;
                // Example: after 5 seconds of play the fill is 5 / 20 = 0.25; from 20 seconds on
                // it stays at 1.
                PauseImg.fillAmount = (PauseDelay / 20) > 1 ? 1 : (PauseDelay / 20);
                if (Time.timeScale == 0)
                    PauseImg.fillAmount = 1;
            }

        }
	}

    public void PrePlay()
    {
        swipe_R = false;
        swipe_L = false;
        swipe_U = false;
        swipeTutorial = false;
        swipeUTutorial = false;

        Pooly.DespawnAllClonesInCategory("Meteors");
        Pooly.DespawnAllClonesInCategory("Items");
        conf.Health = 1;
        conf.Weapon = 0;

        // The ship appears 12 units below the camera and moves over one second to 4 units below
        // it; swipes count only after it arrives.
        Ship = Pooly.Spawn(conf.ShipName, new Vector3(GameObject.Find("Main Camera").transform.position.x, GameObject.Find("Main Camera").transform.position.y-12, 0), Quaternion.identity).gameObject;


        Ship.transform.DOMoveY(GameObject.Find("Main Camera").transform.position.y-4,1).SetEase(Ease.Linear).OnComplete(shipOK);
    }

    void shipOK()
    {
        shipMove = true;
        Ship.GetComponent<ShipController>().Play();
        // With the tutorial already done, play starts at once; otherwise TutorialSwipePass later
        // calls TutorialOk.
        if (conf.Tutorial == false)
            TutorialSwipe.Show(false);
        else
            TutorialOk();
    }

    public void TutorialOk()
    {
        // The flag is stored in the cloud as well, so later runs skip the tutorial.
        conf.Tutorial = true;
        conf.cloudSave.SetBool("Tutorial", true);
        UIManager.SendGameEvent("Play");
        Play = true;
    }

    private void CreateSwipeGesture()
    {
        // configure swipe gesture
        swipeGesture = new SwipeGestureRecognizer();
        swipeGesture.Direction = SwipeGestureRecognizerDirection.Any;
        swipeGesture.AllowSimultaneousExecutionWithAllGestures();
        swipeGesture.EndMode = SwipeGestureRecognizerEndMode.EndContinusously;

        // minimum distance before swipe is detected, in units
        swipeGesture.MinimumDistanceUnits = 0.05f;
        swipeGesture.MinimumSpeedUnits = 1f;

        // pass the gesture to the update callback
        swipeGesture.StateUpdated += SwipeGesture_StateUpdated;

        // add the swipe gesture to the fingers scripts
        FingersScript.Instance.AddGesture(swipeGesture);
    }

    private void SwipeGesture_StateUpdated(GestureRecognizer gesture)
    {
        SwipeGestureRecognizer swipe = gesture as SwipeGestureRecognizer;
        // Acts only on finished swipes while a ship exists and its GetLeft, GetRight and
        // GetOnMyWay are all false, so one move completes before the next is taken.
        if (swipe.State == GestureRecognizerState.Ended && Ship != null)
        {
            if (Ship.GetComponent<ShipController>().GetLeft() == false && Ship.GetComponent<ShipController>().GetRight() == false && Ship.GetComponent<ShipController>().GetOnMyWay() == false)
            {
                string dir = swipe.EndDirection.ToString();
                if (shipMove)
                {
                    if (Time.timeScale > 0)
                    {
                        switch (dir)
                        {
                            case "Left":
                                // A left swipe at position 0 and a right swipe at position 2 are
                                // ignored; PointEvent triggers set position.
                                if (Ship.GetComponent<ShipController>().position != 0)
                                {
                                    UIManager.SendGameEvent("Swipe_Left");
                                    MasterAudio.FireCustomEvent("Swipe", transform, true);
                                    swipe_L = true;
                                }
                                break;
                            case "Right":
                                if (Ship.GetComponent<ShipController>().position != 2)
                                {
                                    UIManager.SendGameEvent("Swipe_Right");
                                    MasterAudio.FireCustomEvent("Swipe", transform, true);
                                    swipe_R = true;
                                }
                                break;
                            case "Up":
                                // An up swipe fires only when Weapon is exactly full.
                                if (conf.Weapon == 1)
                                {
                                    UIManager.SendGameEvent("FireWeapon");
                                    Ship.SendMessage("FireWeapon");
                                    swipe_U = true;
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
    public void Dead()
    {
        // Input stops at once, leftover items return to the pool, the star count is saved, and the
        // menu reappears after MenuDelay seconds.
        shipMove = false;
        Pooly.DespawnAllClonesInCategory("Items");
        StartCoroutine(ShowMenuDelay());
        GameObject.Find("StarsBG").transform.DOShakePosition(1, 1, 10, 90, false);
        conf.SaveStars();
        Play = false;
    }

    public void Star()
    {
        conf.Star();
    }

    public void Hit()
    {

    }

    IEnumerator ShowMenuDelay()
    {
        yield return new WaitForSeconds(MenuDelay);
        MainMenu.GetComponent<UIElement>().Show(false);
    }

    IEnumerator TutorialSwipePass()
    {
        // The swipe hint stays 5 seconds, then the items hint another 5, before play begins.
        yield return new WaitForSeconds(5);
        TutorialSwipe.Hide(false);
        TutorialItems.Show(false);
        yield return new WaitForSeconds(5);
        TutorialItems.Hide(false);
        TutorialOk();

    }

    public void ResetTutorial()
    {
        conf.ResetTutorial();
    }

    public void Pause()
    {
        // Resuming comes first; the check below cannot re-pause at once, because pausing zeroed
        // PauseDelay and it does not grow while time is stopped.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            MasterAudio.FadeAllPlaylistsToVolume(1,0.5f);
            
            
        }
        if (PauseDelay > 20)
        {
            Time.timeScale = 0;
            PauseDelay = 0;
            MasterAudio.FadeAllPlaylistsToVolume(0, 0.5f);
        }
    }


    public void ShowLeaderboard(string id)
    {
        services.ShowLeaderBoard(id);
    }

    public void ShowArchieves()
    {
        services.ShowArchieves();
    }
}
