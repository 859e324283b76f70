/*
 * Loads the real start-up scenes and checks what the player first meets: the sign-in dialog, the
 * hand-over from Loading to Main, the ship's entry when play starts, and spawning once the
 * tutorial is done.
 */
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Theory]
    [InlineData("ana", "LoginTitleOK", "LoginMessageOK")]
    [InlineData(null, "LoginTitleBAD", "LoginMessageBAD")]
    public void SignInShowsItsDialogAndMainLoadsKeepingConfig(string player, string title, string message)
    {
        // A named player signs in and gets the OK dialog, while a null player gets the failure
        // dialog.
        Game.Store(player: player);
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Config config = Game.Config;
        Transform ship = GameObject.Find("Ship").transform;
        string shown = Game.Output(Engine.Frame);

        string T(string term) => LocalizationManager.GetTranslation(term);
        Assert.Contains("[" + T(title) + "] " + T(message) + " [" + T("LoginButtonOK") + "]", shown);
        // The loading ship turns at 90 degrees per second, so one frame rotates it by 90 ×
        // FrameTime.
        Assert.Equal(90 * Engine.FrameTime, ship.eulerAngles.z, 3);
        Assert.Equal("Main", Engine.Scene);
        Assert.Null(GameObject.Find("Loading"));
        // The Config found before the scene change must be the same object afterwards.
        Assert.Same(config, Game.Config);
    }

    [Fact]
    public void PlayGlidesTheShipUpAndAFreshStoreShowsTheSwipeTutorial()
    {
        Game.Start();
        Program.Command("play");
        Assert.Null(GameObject.Find("MainMenu"));
        Assert.Equal("Ship01(Clone)", Game.Ship.name);
        // The ship starts at y -12 and glides up to -4 within about a second.
        Assert.Equal(-12, Game.Ship.transform.position.y);

        Engine.Run(1.02f);
        Assert.Equal(-4, Game.Ship.transform.position.y, 2);
        Assert.True(Game.Shown("TutorialSwipe"));
        Assert.False(GameObject.Find("MeteorSpawn").GetComponent<MeteorSpawn>().play);
    }

    [Fact]
    public void WithTheTutorialDoneMeteorsAndItemsAppearAheadOfTheShip()
    {
        Game.Start("{\"Tutorial\":true}");
        Game.Run("play", "wait 8");
        float y = Game.Ship.transform.position.y;

        Assert.False(Game.Shown("TutorialSwipe"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Meteor"), m => m.transform.position.y > y);
        Assert.Contains(new[] { "ItemShield", "ItemStar", "ItemWeapon" }.SelectMany(GameObject.FindGameObjectsWithTag), i => i.transform.position.y > y);
    }
}
