/*
 * Steps the tutorial scene frame by frame to time the rain. The rain must start within the
 * expected window and set its emission and volume from its intensity. It must then stop, re-enable
 * the moved player-one bot, and print no "no receiver" text.
 */
using UnityEngine;
using Xunit;

public class RainTests
{
    [Fact]
    public void RainComesAndGoesAndTheShelterLetsItsBotsOut()
    {
        Play.Scene();
        var rain = Rain.Instance;
        var generic = Play.Generic(Player.PLAYER1);
        generic.transform.position = new Vector3(-10, 0, -10);
        Play.Wait(10.1f);
        Assert.False(generic.enabled);

        float seconds = 10.1f;
        // Starts from 10.1 because the earlier wait already spent that long.
        for (; !rain.isRaining; seconds += Game.FrameTime)
            Game.Frames(1);
        Assert.InRange(seconds, 25, 80.1f);
        Assert.InRange(rain.intensity, 0.5f, 1.01f);
        Assert.Equal(rain.intensity * 200, rain.particleSystem.emissionRate);
        Assert.Equal(rain.intensity, rain.audio.volume);

        string output = "";
        for (seconds = 0; rain.isRaining; seconds += Game.FrameTime)
            output += Play.Output(() => Game.Frames(1));
        Assert.InRange(seconds, 12.5f, 25.1f);
        Assert.True(rain.intensity <= 0);
        Assert.True(generic.enabled);
        Assert.DoesNotContain("no receiver", output);
    }
}
