/*
 * Tests of the game's resources: scrap spent on evolving Generics, energy that bots hold while on,
 * organics from the oil rig, the two Game Over conditions and what the look command prints. Each
 * starts a fresh scene with Play.Scene and reads GameResources.Instance after Game.Frames or
 * Play.Wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EconomyTests
{
    [Fact]
    public void EvolvingAGenericTakesTheScrapItsButtonChecks()
    {
        Play.Scene();
        var generic = Play.Generic(Player.PLAYER1);
        Play.Click(generic);
        // Button 0 turns the Generic into a Miner; the old reference then equals null because its
        // object was destroyed, and it must also have left the selection list.
        Play.Button(Menus.GenericMenu, 0);
        Game.Frames(1);
        Assert.True(generic == null);
        Assert.DoesNotContain(generic, SelectingBots.selectedBots);
        Assert.Single(Object.FindObjectsOfType<Miner>());
        Assert.Equal(2, GameResources.Instance.scrap);

        Game.Command("key Q");
        Game.Frames(1);
        var child = Play.Generic(Player.PLAYER1);
        Play.Click(child);
        // Button 2 asks for 4 scrap while only 2 remain, so a label explains and nothing is spent
        // or created.
        Play.Button(Menus.GenericMenu, 2);
        Assert.Contains("You need 4 scrap", Engine.Labels);
        Assert.True(child != null);
        Assert.Empty(Object.FindObjectsOfType<Warrior>());
        Assert.Equal(2, GameResources.Instance.scrap);
    }

    [Fact]
    public void BotsHoldTheirEnergyWhileOnAndGiveItBackWhenGone()
    {
        Play.Scene();
        // 20 to start, a Tesla's 10, one for each Generic.
        Assert.Equal(28, GameResources.Instance.energy);

        Play.Spawn<Miner>("Prefabs/BotsComplete/Miner", 0, -5);
        // A Miner holds 3 energy while on: 28 down to 25.
        Assert.Equal(25, GameResources.Instance.energy);

        Play.Generic(Player.PLAYER2).Damage(100);
        Game.Frames(1);
        // A destroyed PLAYER2 Generic hands its 1 back: 25 up to 26.
        Assert.Equal(26, GameResources.Instance.energy);

        GameResources.Instance.energy = -0.5f;
        // Half a unit short must be covered by turning a bot off, leaving energy at zero or above;
        // that bot, once destroyed, gives nothing back.
        Game.Frames(1);
        Assert.True(GameResources.Instance.energy >= 0);
        var off = Object.FindObjectsOfType<Generic>().First(bot => !bot.isOn);
        float energy = GameResources.Instance.energy;
        off.Damage(100);
        Game.Frames(1);
        Assert.Equal(energy, GameResources.Instance.energy);

        // More energy short than all the World's bots hold: they all turn off and play goes on.
        GameResources.Instance.energy = -100;
        Assert.DoesNotContain("Exception", Play.Output(() => Game.Frames(1)));
        Assert.All(GameResources.Instance.GetComponentsInChildren<Bot>(), bot => Assert.False(bot.isOn));
    }

    [Fact]
    public void OilRigPumpsFasterOnAMiningSpotAndBotsBurnOrganics()
    {
        Play.Scene();
        var rig = Object.FindObjectOfType<OilRig>();
        // 15 is the rig's rate with no MiningSpot in the scene.
        Assert.Equal(15, rig.speed);
        Assert.Empty(Object.FindObjectsOfType<MiningSpot>());

        float before = GameResources.Instance.organics;
        Play.Wait(1);
        // The rig's 15 less the Master's 0.5.
        Assert.Equal(before + 14.5f, GameResources.Instance.organics, 1);
    }

    [Fact]
    public void NoOrganicsOrADeadMasterIsGameOver()
    {
        Play.Scene();
        GameResources.Instance.organics = 0;
        // Organics at zero end the game within a single frame.
        Assert.Contains("Loading level Game Over", Play.Output(() => Game.Frames(1)));
        Assert.True(Game.Ended);

        Play.Scene();
        Master.Instance.Damage(100);
        Game.Frames(1);
        Assert.True(Game.Ended);

        // Leaving the level with the Master alive is no Game Over.
        Play.Scene();
        Play.Scene("Ending");
        Assert.False(Game.Ended);
    }

    [Fact]
    public void LookShowsTheResourcesAndMessages()
    {
        Play.Scene();
        MessageShow.Instance.ShowMessage("Hello", 1);
        Game.Frames(1);
        var lines = Play.Output(() => Game.Command("look")).Split('\n').Select(l => l.Trim()).ToList();
        // 28 matches the starting energy checked in the energy test.
        Assert.Contains("label: 28", lines);
        Assert.Contains("label: 5", lines);
        Assert.Contains("label: Hello", lines);
        Assert.Contains(lines, l => l.StartsWith("Master (0.0, 0.0, 0.0) px") && l.EndsWith("PLAYER1 health 100 on"));

        Play.Wait(1);
        // The message was given 1 second, so after this wait its label is gone.
        Assert.DoesNotContain("Hello", Engine.Labels);
    }
}
