/*
 * Exercises Config directly against the store file without loading any scene. The Config object is
 * built by hand and given one frame to run its start-up; the test then changes values, resets the
 * engine and builds it again to see what survived.
 */
using System.Linq;
using UnityEngine;
using VoxelBusters.NativePlugins;
using Xunit;

public class ProgressTests
{
    /// <summary>
    /// The single frame lets the components' start-up loading run before the test reads any value.
    /// </summary>
    private static Config NewConfig()
    {
        GameObject holder = new GameObject("Config");
        Config config = holder.AddComponent<Config>();
        holder.AddComponent<CloudSave>();
        holder.AddComponent<Services>();
        Engine.Frame();
        return config;
    }

    [Fact]
    public void ProgressIsKeptInTheCloudStore()
    {
        Game.Store("{}");
        Engine.Reset();
        Config config = NewConfig();
        Assert.Equal("Ship01", (string)config.ShipName);
        Assert.Equal(0, (int)config.Stars);
        Assert.Equal(new object[] { "Ship01" }, config.Ships.Cast<object>());
        Assert.Contains("\"Ships\":[\"Ship01\"]", Game.Stored);

        config.Star();
        config.ShipName = "Ship02";
        config.SaveShipName();
        config.Ships.Add("Ship02");
        config.SetShips();
        config.cloudSave.SetBool("Tutorial", true);
        config.ResetTutorial();
        Engine.Reset();
        config = NewConfig();
        Assert.Equal(1, (int)config.Stars);
        Assert.Equal("Ship02", (string)config.ShipName);
        Assert.Equal(new object[] { "Ship01", "Ship02" }, config.Ships.Cast<object>());
        Assert.False(config.Tutorial);

        // An empty stored Stars value syncs back to 0 rather than failing.
        config.cloudSave.SetString("Stars", "");
        config.Sync();
        Assert.Equal(0, (int)config.Stars);
    }
}
