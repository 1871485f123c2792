/*
 * Each test loads a scene with Play.Scene, moves time on with Game.Frames or Play.Wait, sends
 * input as text through Game.Command, then checks transforms, component flags or the text
 * Play.Output gathers while a step runs. They cover the camera rig following the Master, pointer
 * pan and wheel zoom limits, the intro and ending handing over to their next levels, helper GUIDs
 * and LockFreeStack.PopAll.
 */
using Pathfinding;
using Pathfinding.Util;
using UnityEngine;
using Xunit;

public class CameraMovieTests
{
    [Fact]
    public void TheCameraRigClosesOnTheMasterKeepingItsHeight()
    {
        Play.Scene();
        var rig = Object.FindObjectOfType<CameraFollower>().transform;
        Master.Instance.transform.position = new Vector3(10, 0, -10);
        // From the origin toward a Master at (10, 0, -10), one frame covers 0.6 on x and z, so the
        // rig eases after the Master instead of jumping onto it.
        Game.Frames(1);
        Assert.Equal(0.6f, rig.position.x, 3);
        Assert.Equal(-0.6f, rig.position.z, 3);
        Assert.Equal(0, rig.position.y);
    }

    [Fact]
    public void ThePointerPansAndTheWheelZoomsWithinBounds()
    {
        Play.Scene();
        var camera = Camera.main.transform;
        Game.Command("mouse 1280 720");
        Assert.Equal(new Vector3(1.5f, 30, 1.5f), camera.localPosition);

        Game.Command("scroll -1");
        Assert.Equal(30.3f, camera.localPosition.y, 3);
        // One wheel step down raises the camera 0.3; thirty more would reach 39.3 unchecked, so
        // the range below shows a ceiling near 36, and forty steps up from there would reach 24,
        // so the next range shows a floor near 28.
        for (int i = 0; i < 30; i++)
            Game.Command("scroll -1");
        Assert.InRange(camera.localPosition.y, 35.9f, 36.4f);
        for (int i = 0; i < 40; i++)
            Game.Command("scroll 1");
        Assert.InRange(camera.localPosition.y, 27.6f, 28.1f);
    }

    [Fact]
    public void TheIntroPlaysAfterAKeyThenTheGameLoads()
    {
        Play.Scene("Intro");
        var movie = Object.FindObjectOfType<MoviePlay>();
        // Five seconds pass with the movie hidden and silent, so it waits for a key instead of
        // starting by itself.
        Play.Wait(5);
        Assert.False(movie.renderer.enabled);
        Assert.False(movie.audio.enabled);

        Game.Command("key Space");
        Assert.True(movie.renderer.enabled);
        Assert.True(movie.audio.isPlaying);
        // The Tutorial level arrives between 2.9 and 3.1 seconds after the key: no Master exists
        // before, one does after.
        Play.Wait(2.9f);
        Assert.Null(Object.FindObjectOfType<Master>());
        Assert.Contains("Loading level Tutorial", Play.Output(() => Play.Wait(0.2f)));
        Assert.NotNull(Object.FindObjectOfType<Master>());
    }

    [Fact]
    public void TheEndingPlaysAtOnceThenLoadsCameraTests()
    {
        Play.Scene("Ending");
        // No key is pressed here, yet the same timing of about 3 seconds leads to CameraTests.
        Play.Wait(2.9f);
        Assert.NotNull(Object.FindObjectOfType<EndingPlay>());
        Assert.Contains("Loading level CameraTests", Play.Output(() => Play.Wait(0.2f)));
        Assert.NotNull(Object.FindObjectOfType<Master>());
    }

    [Fact]
    public void ACopiedReferenceHelperGetsAGuidOfItsOwn()
    {
        Play.Scene();
        var helper = new GameObject("Helper").AddComponent<UnityReferenceHelper>();
        // The copy made by Instantiate must not keep the original's 32-character GUID.
        Assert.Equal(32, helper.GetGUID().Length);
        var copy = (UnityReferenceHelper)Object.Instantiate(helper);
        Assert.NotEqual(helper.GetGUID(), copy.GetGUID());
        Assert.Equal(32, copy.GetGUID().Length);
    }

    [Fact]
    public void PopAllGivesBackEveryPathLastPushedFirst()
    {
        var stack = new LockFreeStack();
        Path first = new Path(), second = new Path();
        stack.Push(first);
        stack.Push(second);
        // Newest first: second comes back linked through next to first, the head is cleared, and a
        // further PopAll on the empty stack gives null.
        var popped = stack.PopAll();
        Assert.Same(second, popped);
        Assert.Same(first, popped.next);
        Assert.Null(first.next);
        Assert.Null(stack.head);
        Assert.Null(stack.PopAll());
    }
}
