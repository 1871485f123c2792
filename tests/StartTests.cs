/*
 * Checks that the Q key adds a third generic bot exactly one unit from the master in the tutorial
 * scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void PressingQSpawnsAGenericOneUnitFromTheMaster()
    {
        Play.Scene();
        Game.Command("key Q");
        Game.Frames(1);

        var master = Master.Instance;
        Assert.Contains(Object.FindObjectsOfType<Generic>(), g => Play.Distance(g, master) == 1);
        Assert.Equal(3, Object.FindObjectsOfType<Generic>().Length);
    }
}
