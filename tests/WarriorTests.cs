/*
 * Spawns tank prefabs into the tutorial scene and checks warriors by waiting game time. A warrior
 * must approach, damage and face enemy bots, then kill them and leave death particles. It must
 * spare its own bots and players it has a truce with, and answer its menu's follow, stop and
 * on/off buttons. Damage is also checked alone on a generic bot.
 */
using UnityEngine;
using Xunit;

public class WarriorTests
{
    [Fact]
    public void AWarriorHuntsDownEnemyBotsAndLeavesItsOwnAlone()
    {
        Play.Scene();
        var enemy = Play.Generic(Player.PLAYER2);
        var own = Play.Generic(Player.PLAYER1);
        var warrior = Play.Spawn<Warrior>("Prefabs/BotsComplete/Tank", 10, 10);
        // The second tank starts 20 units further along +x to test the mirrored facing.
        var fromRight = Play.Spawn<Warrior>("Prefabs/BotsComplete/Tank", 30, 10);
        Play.Wait(5);
        Assert.True(Play.Distance(warrior, enemy) <= warrior.range);
        Assert.True(enemy.health < 100);
        // Each side view faces the enemy: unmirrored toward +x, mirrored toward -x.
        Assert.True(warrior.transform.FindChild("Side").localScale.x > 0);
        Assert.True(fromRight.transform.FindChild("Side").localScale.x < 0);

        var enemyPosition = enemy.transform.position;
        Play.Wait(10);
        // A destroyed Unity object compares equal to null, which is how the kill is detected.
        Assert.True(enemy == null);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "DeathParticles(Clone)" && p.transform.position.Equals(enemyPosition));
        Assert.Equal(100, own.health);
        Assert.Equal(100, Master.Instance.health);
    }

    [Fact]
    public void AWarriorLeavesThePlayersItHasATruceWith()
    {
        Play.Scene();
        Alliances.SetTruce(Player.PLAYER1, Player.PLAYER2, true);
        // Truce is one-way: setting it for player one toward player two leaves the reverse false.
        Assert.True(Alliances.Truce(Player.PLAYER1, Player.PLAYER2));
        Assert.False(Alliances.Truce(Player.PLAYER2, Player.PLAYER1));

        Play.Spawn<Warrior>("Prefabs/BotsComplete/Tank", 10, 10);
        Play.Wait(10);
        Assert.Equal(100, Play.Generic(Player.PLAYER2).health);
    }

    [Fact]
    public void DamageTakesHealthAndKillsAtZero()
    {
        Play.Scene();
        var generic = Play.Generic(Player.PLAYER1);
        generic.Damage(30);
        Game.Frames(1);
        Assert.Equal(70, generic.health);
        Assert.True(generic != null);

        // Reaching 0 health removes the bot within one frame.
        generic.Damage(70);
        Game.Frames(1);
        Assert.True(generic == null);
    }

    [Fact]
    public void WarriorMenuFollowsStopsAndSwitchesOnAndOff()
    {
        Play.Scene();
        var warrior = Play.Spawn<Warrior>("Prefabs/BotsComplete/Tank", -5, -5);
        Play.Press(Menus.WarriorMenu, warrior, 0);
        Assert.Equal(Master.Instance, warrior.FollowingTarget);
        Play.Press(Menus.WarriorMenu, warrior, 1);
        Assert.Null(warrior.FollowingTarget);

        // Switching the warrior off must add 4 to the player's energy.
        Play.SwitchesOnAndOff(Menus.WarriorMenu, warrior, 4);
    }
}
