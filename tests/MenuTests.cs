/*
 * Drives the main menu through typed commands and checks both the live scene objects and the JSON
 * in the store file, so each purchase, selection or language choice is shown to persist as well as
 * to display. Two helpers look up shop entries and button alphas by object name. Each test starts
 * a fresh game, so no state passes from one test to the next.
 */
using DynamicLight2D;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Relies on each shop entry being named "Shop " followed by the ship's name.
    /// </summary>
    private static ItemShop Shop(string ship)
    {
        return GameObject.Find("Shop " + ship).GetComponent<ItemShop>();
    }

    private static float Alpha(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().color.a;
    }

    [Fact]
    public void BuyingAShipTakesItsPriceAndSelectingItFlysItNextRound()
    {
        // Ship02 costs 30 here: 40 stars minus the price leaves the 10 asserted below, and the
        // ship list gains Ship02 after the default Ship01.
        Game.Start("{\"Stars\":\"40\"}");
        Game.Run("buy Ship02");
        Assert.Equal(10, (int)Game.Config.Stars);
        Assert.Contains("\"Stars\":\"10\"", Game.Stored);
        Assert.Contains("\"Ships\":[\"Ship01\",\"Ship02\"]", Game.Stored);
        Assert.False(Shop("Ship02").StarsTXT.activeSelf);
        Assert.False(Shop("Ship02").ShipBG.activeSelf);

        // A second buy of a ship already owned selects it instead of charging again, so the stars
        // stay at 10 and only Ship02's background is lit.
        Game.Run("buy Ship02");
        Assert.Equal(10, (int)Game.Config.Stars);
        Assert.Contains("\"ShipName\":\"Ship02\"", Game.Stored);
        Assert.True(Shop("Ship02").ShipBG.activeSelf);
        Assert.False(Shop("Ship01").ShipBG.activeSelf);
        Game.Run("play");
        Assert.Equal("Ship02(Clone)", Game.Ship.name);
    }

    [Fact]
    public void BuyingWithTooFewStarsChangesNothing()
    {
        // 29 stars is one short of the 30 that the first test shows Ship02 costing, so the list
        // keeps only the default ship and the price label stays visible.
        Game.Start("{\"Stars\":\"29\"}");
        Game.Run("buy Ship02");
        Assert.Equal(29, (int)Game.Config.Stars);
        Assert.Single(Game.Config.Ships);
        Assert.True(Shop("Ship02").StarsTXT.activeSelf);
    }

    [Fact]
    public void AChosenLanguageRelocalizesDimsTheOthersAndIsKeptForTheNextStart()
    {
        Game.Start();
        Game.Run("lang French");
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.Contains("\"Lang\":\"French\"", Game.Stored);
        // The chosen language's button is at full alpha and every other one is dimmed to 0.3.
        Assert.Equal(0.3f, Alpha("Lang English"));
        Assert.Equal(1, Alpha("Lang French"));
        Assert.Equal("Votre couleur : Rouge", GameObject.Find("Player Color").GetComponent<TextMeshProUGUI>().text);

        // Restart sets the language to English before starting, so French here can only come from
        // the Lang value kept in the store.
        Game.Restart();
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void TheExampleSwitcherIgnoresALanguageNotInTheFile()
    {
        Game.Start();
        Game.Run("example Spanish");
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        // An unknown language name leaves the current one in place rather than switching or
        // throwing.
        Game.Run("example Klingon");
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void LeaderboardsShowTheBestScoresOfSignedInPlayers()
    {
        // The tutorial is marked done, so play starts at once; the first round lasts about 3
        // seconds and the second about 1, and the board must show only the best entry, 2, not a
        // later 0.
        Game.Start("{\"Tutorial\":true}", "leader");
        Game.Run("play", "wait 3.1");
        Game.Config.Health = 0;
        Game.Run("wait 1.1", "play", "wait 1.1");
        Game.Config.Health = 0;
        Game.Run("wait 1.1");
        string board = Game.Run("leaderboard MAX_DISTANCE");
        Assert.Contains("leader 2", board);
        Assert.DoesNotContain("leader 0", board);
        Assert.Contains("Achievements", Game.Run("achievements"));

        // A null player means nobody signs in: the destroyed meteor still reaches the store, but
        // the leaderboard text must stay as it was.
        Game.Start(null, null);
        Game.Run("play", "wait 1.1");
        string before = Game.Run("leaderboard DESTROYED_ASTEROIDS");
        Game.Config.Weapon = 1;
        Game.Spawn("Meteor01", 0, 4);
        Game.Run("up", "wait 0.5");
        Assert.Contains("\"DestroyedAsteroids\":1", Game.Stored);
        Assert.Equal(before, Game.Run("leaderboard DESTROYED_ASTEROIDS"));
    }

    [Fact]
    public void TheVersionLabelShowsTheBuildVersion()
    {
        Game.Start();
        Assert.Equal("v1.0.2", GameObject.Find("Version").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void TheMenuBackgroundFadesInAfterTheMenuDelayAndPlayFadesItOut()
    {
        Game.Start();
        Image background = GameObject.Find("BG").GetComponent<Image>();
        // At 0.9 seconds the fade has not begun; by 2 seconds the alpha is 0.3, and one second
        // after play it is back to 0 with the object switched off.
        Game.Run("wait 0.9");
        Assert.Equal(0, background.color.a);
        Game.Run("wait 1.1");
        Assert.Equal(0.3f, background.color.a, 3);
        Game.Run("play", "wait 1");
        Assert.Equal(0, background.color.a);
        Assert.False(background.gameObject.activeSelf);
    }

    [Fact]
    public void TheLightMovesAndGlowsThenReplaysEveryDelay()
    {
        Game.Start();
        Transform light = GameObject.Find("Light").transform;
        DynamicLight glow = light.GetComponent<DynamicLight>();
        // At about 1 second the light is near x 3 at full intensity, at 2 seconds it is at x 6
        // dimmed to 0.1, and near 5 seconds it is back around x 3, which shows the cycle repeats.
        Game.Run("wait 0.98");
        Assert.Equal(3, light.localPosition.x, 0.1);
        Assert.Equal(1, glow.Intensity, 0.1);
        Game.Run("wait 1");
        Assert.Equal(6, light.localPosition.x);
        Assert.Equal(0.1f, glow.Intensity);
        Game.Run("wait 2.98");
        Assert.Equal(3, light.localPosition.x, 0.1);
    }
}
