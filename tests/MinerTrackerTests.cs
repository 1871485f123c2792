/*
 * Tests of Miner and Tracker bots spawned from their prefabs: a Miner's walk to the nearest Mine
 * and the scrap it brings, staying still with no Mine, the follow, stop and on/off buttons of both
 * menus, and a Tracker showing markers. MineAt picks a Mine by its exact x position.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MinerTrackerTests
{
    private static Mine MineAt(float x)
    {
        // First throws when no Mine sits at exactly that x, so a misplaced mine fails right here.
        return Object.FindObjectsOfType<Mine>().First(m => m.transform.position.x == x);
    }

    [Fact]
    public void AMinerWalksToTheNearestMineAndMinesItOut()
    {
        Play.Scene();
        var miner = Play.Spawn<Miner>("Prefabs/BotsComplete/Miner", -5, 5);
        var mine = MineAt(-15);
        // Still at its spawn x after 4.9 seconds, the Miner waits about 5 seconds before setting
        // off.
        Play.Wait(4.9f);
        Assert.Equal(-5, miner.transform.position.x);

        Play.Wait(6);
        Assert.True(Play.Distance(miner, mine) < 5);
        Assert.True(mine.isMining);
        Assert.True(GameResources.Instance.scrap > 5);
        // Scrap plus the mine's size stays 15, so each unit taken from the mine arrives as one
        // scrap.
        Assert.Equal(15 - GameResources.Instance.scrap, mine.size);

        Play.Wait(12);
        Assert.Equal(0, mine.size);
        Assert.Equal(15, GameResources.Instance.scrap);
        // The next mine at x = -20 still holds 10, so the Miner has not moved on to it yet.
        Assert.Equal(10, MineAt(-20).size);
    }

    [Fact]
    public void WithNoMineTheMinerStaysPut()
    {
        Play.Scene();
        foreach (var mine in Object.FindObjectsOfType<Mine>())
            Object.Destroy(mine.gameObject);
        var miner = Play.Spawn<Miner>("Prefabs/BotsComplete/Miner", -5, 5);
        var output = Play.Output(() => Play.Wait(6));
        Assert.DoesNotContain("Error", output);
        Assert.Equal(new Vector3(-5, 0, 5), miner.transform.position);
    }

    [Fact]
    public void MinerMenuFollowsMinesAtOnceAndSwitchesOnAndOff()
    {
        Play.Scene();
        var miner = Play.Spawn<Miner>("Prefabs/BotsComplete/Miner", 0, -5);
        Play.Press(Menus.MinerMenu, miner, 0);
        // Button 0 sets the Master as target and starts the UnitAI moving at once, without waiting
        // a frame.
        Assert.Equal(Master.Instance, miner.FollowingTarget);
        Assert.True(miner.GetComponent<Pathfinding.UnitAI>().isMoving);

        Play.Press(Menus.MinerMenu, miner, 1);
        Assert.Null(miner.FollowingTarget);
        var stopped = miner.transform.position;
        // Forty seconds with no target must leave the Miner exactly where button 1 stopped it.
        Play.Wait(40);
        Assert.Equal(stopped, miner.transform.position);

        Play.SwitchesOnAndOff(Menus.MinerMenu, miner, 3);
    }

    [Fact]
    public void ATrackerShowsTheMarkersThatExistWhenItStarts()
    {
        Play.Scene();
        var scrapMarker = Object.FindObjectOfType<Scrap>().transform.FindChild("marker").GetComponent<SpriteRenderer>();
        // Markers start hidden; a Tracker spawned and one frame later shows the scrap marker and
        // the first child of each Mine.
        Assert.False(scrapMarker.enabled);

        Play.Spawn<Tracker>("Prefabs/BotsComplete/Tracker", 0, -5);
        Game.Frames(1);
        Assert.True(scrapMarker.enabled);
        Assert.All(Object.FindObjectsOfType<Mine>(), m => Assert.True(m.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled));
    }

    [Fact]
    public void TrackerMenuFollowsStopsAndSwitchesOnAndOff()
    {
        Play.Scene();
        var tracker = Play.Spawn<Tracker>("Prefabs/BotsComplete/Tracker", 0, -12);
        Play.Press(Menus.TrackerMenu, tracker, 0);
        // A second press must not start a second follow loop.
        Play.Press(Menus.TrackerMenu, tracker, 0);
        Assert.Equal(Master.Instance, tracker.FollowingTarget);
        // One follow loop however often it is pressed: a distance check every 0.5 s.
        Assert.Equal(2, Regex.Matches(Play.Output(() => Play.Wait(1)), "Distance:").Count);
        Play.Press(Menus.TrackerMenu, tracker, 1);
        Assert.Null(tracker.FollowingTarget);

        Play.SwitchesOnAndOff(Menus.TrackerMenu, tracker, 2);
    }
}
