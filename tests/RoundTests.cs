/*
 * Plays rounds through typed commands, wait steps and pooled spawns placed relative to the ship,
 * then checks the ship's lane, health, stars, weapon charge and speed, the tutorial flow, pausing
 * and returns to the pool. Most tests spawn an object a little above the ship so that it is hit
 * within one short wait. Config values such as Health and Weapon are set directly to reach end
 * states quickly, and the store file is read back to confirm that each change was saved.
 */
using System.Linq;
using DigitalRubyShared;
using DoozyUI;
using Ez.Pooly;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Counts calls to FullWeapon; the pickup test expects exactly one call, made through the
    /// UITrigger on the same object when the fifth weapon pickup fills the charge.
    /// </summary>
    private class Listener : MonoBehaviour
    {
        public int heard;

        private void FullWeapon()
        {
            heard++;
        }
    }

    /// <summary>
    /// Store contents that mark the tutorial done, so rounds begin spawning without the swipe
    /// lessons.
    /// </summary>
    private const string TutorialDone = "{\"Tutorial\":true}";

    private static ShipController Ship => Game.Ship.GetComponent<ShipController>();

    /// <summary>
    /// Lanes 0, 1 and 2 sit at x -2, 0 and 2; the x position is compared to two decimals.
    /// </summary>
    private static void Lane(float x, int lane)
    {
        Assert.Equal(x, Game.Ship.transform.position.x, 2);
        Assert.Equal(lane, (int)Ship.position);
    }

    private static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    [Fact]
    public void SwipesMoveTheShipToTheNextLane()
    {
        Game.Start();
        Game.Run("play", "wait 1.1");
        Lane(0, 1);
        Game.Run("left", "wait 0.5");
        Lane(-2, 0);
        Game.Run("right", "wait 0.5", "right", "wait 0.5");
        Lane(2, 2);
    }

    [Fact]
    public void SwipesAtTheEdgeWhileMovingOrTooShortOrSlowDoNothing()
    {
        Game.Start();
        // A swipe before any round has a ship must not throw.
        Assert.DoesNotContain("Exception", Game.Run("left"));
        // The right swipe arrives while the ship is still moving left, so it is dropped and the
        // ship ends in lane 0.
        Game.Run("play", "wait 1.1", "left", "right", "wait 0.5");
        Lane(-2, 0);
        // At the left edge, a further left swipe logs nothing containing "Swipe".
        Assert.DoesNotContain("Swipe", Game.Run("left", "wait 0.5"));
        // Neither hand-made stroke, one tiny and one drawn out, counts as a swipe, so the lane is
        // unchanged.
        FingersScript.Instance.Stroke(0.01f, 0, 0.1f);
        Game.Run("wait 0.5");
        FingersScript.Instance.Stroke(1, 0, 2);
        Game.Run("wait 0.5");
        Lane(-2, 0);
        // Sending the left swipe event at the edge is also harmless; the right swipe afterwards
        // still moves the ship to the middle lane.
        UIManager.SendGameEvent("Swipe_Left");
        Game.Run("right", "wait 0.5");
        Lane(0, 1);
    }

    [Fact]
    public void PickupsAddStarsHealthAndWeaponCharge()
    {
        Game.Start();
        Game.Run("play", "wait 1.1");
        Listener listener = new GameObject("Listener").AddComponent<Listener>();
        listener.gameObject.AddComponent<UITrigger>().gameEvent = "FullWeapon";
        // Spawned 0.2 above the ship, the pickup is touched within the 0.1-second wait.
        Transform star = Game.Spawn("ItemStar", 0, 0.2f);
        Game.Run("wait 0.1");
        Assert.False(star.gameObject.activeSelf);
        Assert.Equal(1, (int)Game.Config.Stars);
        Assert.Contains("\"Stars\":\"1\"", Game.Stored);
        Assert.Equal("1", GameObject.Find("Stars").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Active("StarFX(Clone)"));

        // A shield adds 0.1, so 0.5 becomes 0.6, while at full health the value stays at 1.
        Game.Config.Health = 0.5f;
        Game.Spawn("ItemShield", 0, 0.2f);
        Game.Run("wait 0.1");
        Assert.Equal(0.6f, Game.Config.Health, 3);
        Game.Config.Health = 1;
        Game.Spawn("ItemShield", 0, 0.2f);
        Game.Run("wait 0.1");
        Assert.Equal(1, Game.Config.Health);

        // Each weapon pickup adds 0.2, so after five the charge is 1.0 and the FullWeapon event
        // has fired once, and not before then.
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal(0, listener.heard);
            Game.Spawn("ItemWeapon", 0, 0.2f);
            Game.Run("wait 0.1");
            Assert.Equal(0.2f * i, Game.Config.Weapon, 3);
        }
        Assert.Equal(1, listener.heard);
    }

    [Fact]
    public void AFullChargeFiresAShotThatDestroysAMeteorForStars()
    {
        Game.Start(player: "shooter");
        // With no charge, an up swipe fires nothing.
        Game.Run("play", "wait 1.1", "up");
        Assert.False(Active("Weapon01(Clone)"));

        Game.Config.Weapon = 1;
        Transform meteor = Game.Spawn("Meteor01", 0, 4);
        Game.Run("up");
        Assert.True(Active("Weapon01(Clone)"));
        Assert.Equal(0, Game.Config.Weapon);
        Game.Run("wait 0.4");
        Assert.False(meteor.gameObject.activeSelf);
        Assert.True(Active("ExplosionMeteor(Clone)"));
        Assert.Contains("\"DestroyedAsteroids\":1", Game.Stored);
        Assert.Contains("shooter 1", Game.Run("leaderboard DESTROYED_ASTEROIDS"));
        Game.Run("wait 0.5");
        // One destroyed meteor is worth 15 stars.
        Assert.Equal(15, (int)Game.Config.Stars);
        Assert.Contains("\"Stars\":\"15\"", Game.Stored);

        // Two meteors in the shot's path add 2 × 15 to the 15 already held, giving 45.
        Game.Config.Weapon = 1;
        Game.Spawn("Meteor01", 0, 4);
        Game.Spawn("Meteor01", 0, 5);
        Game.Run("up", "wait 1");
        Assert.Equal(45, (int)Game.Config.Stars);
        Assert.Contains("\"Stars\":\"45\"", Game.Stored);
    }

    [Fact]
    public void MeteorHitsWearTheShipDownUntilItDiesAndTheBestTimeIsKept()
    {
        Game.Start(TutorialDone, "pilot");
        Game.Run("play", "wait 3.1");
        GameObject ship = Game.Ship;
        Transform camera = GameObject.Find("Main Camera").transform;
        Game.Spawn("Meteor01", 0, 0.5f);
        // Over five 0.02-second frames the camera must at least once leave its resting offset of 4
        // above the ship, which shows that the hit shakes it.
        Assert.Contains(Enumerable.Range(0, 5).Select(_ => Game.Run("wait 0.02")), _ => System.Math.Abs(camera.position.y - ship.transform.position.y - 4) > 0.001f);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Meteor"), m => m.transform.position.y < ship.transform.position.y + 1);
        Assert.True(Active("ExplosionMeteor(Clone)"));
        // Each hit takes 0.2 health: 1 becomes 0.8, and the next four hits bring it to 0.
        Assert.Equal(0.8f, Game.Config.Health, 3);

        for (int i = 0; i < 4; i++)
        {
            Game.Spawn("Meteor01", 0, 0.5f);
            Game.Run("wait 0.1");
        }
        Assert.Empty(GameObject.FindGameObjectsWithTag("Meteor"));
        Assert.False(ship.activeSelf);
        Assert.True(Active("ExplosionShip(Clone)"));
        // Death stops the meteor spawner, records the round's time on the board and in the store,
        // and saves the stars; the main menu returns only after a further second.
        Assert.False(GameObject.Find("MeteorSpawn").GetComponent<MeteorSpawn>().play);
        Assert.Contains("pilot 2", Game.Run("leaderboard MAX_DISTANCE"));
        Assert.Contains("\"MaxPlayTime\":2.", Game.Stored);
        Assert.Contains("\"Stars\":\"0\"", Game.Stored);
        Assert.False(Game.Shown("MainMenu"));
        Game.Run("wait 1");
        Assert.True(Game.Shown("MainMenu"));

        // The best play time read at death must come back unchanged after a restart on the same
        // store.
        float best = ship.GetComponent<ShipController>().MaxPlayTime;
        Game.Restart();
        Game.Run("play", "wait 1.1");
        Assert.Equal(best, (float)Ship.MaxPlayTime);
    }

    [Fact]
    public void TheTutorialWaitsForBothSwipesThenHintsItemsThenStartsPlay()
    {
        Game.Start();
        // After only a left swipe the swipe lesson stays up however long the test waits; both
        // directions are needed.
        Game.Run("play", "wait 1.1", "left", "wait 6");
        Assert.True(Game.Shown("TutorialSwipe"));
        Game.Run("right", "wait 5");
        Assert.False(Game.Shown("TutorialSwipe"));
        Assert.True(Game.Shown("TutorialItems"));
        Game.Run("wait 5");
        Assert.False(Game.Shown("TutorialItems"));
        Assert.Contains("\"Tutorial\":true", Game.Stored);
        Assert.True(GameObject.Find("MeteorSpawn").GetComponent<MeteorSpawn>().play);

        // Once finished, the tutorial is skipped in later rounds until the "tutorial" command asks
        // for it again.
        Game.Config.Health = 0;
        Game.Run("wait 1.1", "play", "wait 1.1");
        Assert.False(Game.Shown("TutorialSwipe"));
        Assert.True(GameObject.Find("MeteorSpawn").GetComponent<MeteorSpawn>().play);

        Game.Config.Health = 0;
        Game.Run("tutorial", "wait 1.1", "play", "wait 1.1");
        Assert.True(Game.Shown("TutorialSwipe"));
    }

    [Fact]
    public void SpeedRampsWithPlayTimeAndResetsNextRound()
    {
        Game.Start(TutorialDone);
        Game.Run("play", "wait 1.1");
        MeteorSpawn meteors = GameObject.Find("MeteorSpawn").GetComponent<MeteorSpawn>();
        ItemSpawn items = GameObject.Find("ItemSpawn").GetComponent<ItemSpawn>();
        TextMeshProUGUI value = GameObject.Find("Value").GetComponent<TextMeshProUGUI>();
        // Setting the play time directly sets the speed shown: 60 seconds gives 1.5, which divides
        // the meteor minimum of 2 and the item maximum of 6.
        Ship.TimePLay = 60;
        Game.Run("wait 0.02");
        Assert.Equal("1.5", value.text);
        Assert.Equal(2 / 1.5f, meteors.MinTIme, 2);
        Assert.Equal(6 / 1.5f, items.MaxTime, 2);
        Assert.False(Active("VelFX(Clone)"));

        // Just under 120 seconds shows 2.0 and brings up the speed effect.
        Ship.TimePLay = 119.9f;
        Game.Run("wait 0.1");
        Assert.Equal("2.0", value.text);
        Assert.True(Active("VelFX(Clone)"));

        // At 200 seconds the speed is about 3.67; the meteor minimum stops at 1 instead of falling
        // to 2 / 3.67, and at 400 seconds the display shows 4.0.
        Ship.TimePLay = 200;
        Game.Run("wait 0.02");
        Assert.Equal("3.7", value.text);
        Assert.Equal(1, meteors.MinTIme, 2);
        Assert.Equal(3 / 3.67f, items.MinTIme, 2);
        Ship.TimePLay = 400;
        Game.Run("wait 0.02");
        Assert.Equal("4.0", value.text);

        // A new round resets the spawn times to their starting values of 2 and 3.
        Game.Config.Health = 0;
        Game.Run("wait 1.1", "play");
        Assert.Equal(2, meteors.MinTIme);
        Assert.Equal(3, items.MinTIme);
    }

    [Fact]
    public void PauseWaitsForTwentySecondsOfPlayThenFreezesAndResumes()
    {
        Game.Start(TutorialDone);
        Game.Run("play", "wait 6");
        GlobalController round = GameObject.Find("GlobalController").GetComponent<GlobalController>();
        Image gauge = GameObject.Find("Pause").GetComponent<Image>();
        // After about five seconds of play the gauge is a quarter full, and pausing is refused, so
        // time keeps running.
        Assert.Equal(0.25, gauge.fillAmount, 0.01);
        Game.Run("pause");
        Assert.Equal(1, Time.timeScale);

        // Setting PauseDelay to 20.1 lets the pause through. Pausing mutes the music and sets the
        // time scale to 0, so the ship does not move during the two-second wait; pausing again
        // restores both.
        round.PauseDelay = 20.1f;
        Assert.Contains("Music volume: 0", Game.Run("pause"));
        Assert.Equal(0, Time.timeScale);
        float y = Game.Ship.transform.position.y;
        Game.Run("wait 2");
        Assert.Equal(y, Game.Ship.transform.position.y);
        Assert.Equal(1, gauge.fillAmount);
        Assert.Contains("Music volume: 1", Game.Run("pause"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EffectsAndPassedObjectsReturnToThePoolAndItemsPulse()
    {
        Game.Start();
        Game.Run("play", "wait 1.1");
        // The effect and the two objects placed 9 below the ship should be back in the pool by
        // about 1.1 seconds. Meanwhile the shield above pulses to scale 2 near 0.4 seconds and
        // back to 1 near 0.8 seconds.
        Transform effect = Game.Spawn("StarFX", 0, 0);
        Transform passed = Game.Spawn("Meteor01", -2, -9);
        Transform item = Game.Spawn("ItemStar", 2, -9);
        Transform pulsing = Game.Spawn("ItemShield", 2, 5);
        Game.Run("wait 0.42");
        Assert.Equal(2, pulsing.localScale.x, 0.15);
        Game.Run("wait 0.4");
        Assert.Equal(1, pulsing.localScale.x, 0.15);
        Assert.True(effect.gameObject.activeSelf);
        Game.Run("wait 0.3");
        Assert.False(effect.gameObject.activeSelf);
        Assert.False(passed.gameObject.activeSelf);
        Assert.False(item.gameObject.activeSelf);

        // ThisDespawn returns its object at once, without waiting for a frame.
        pulsing.gameObject.AddComponent<ThisDespawn>().Despawn();
        Assert.False(pulsing.gameObject.activeSelf);
    }
}
