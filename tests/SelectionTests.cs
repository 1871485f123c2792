/*
 * Drives the tutorial scene through host commands to check selection: clicks and drags pick own
 * bots and show the matching menu, enemy bots stay unselectable, and menu buttons start or stop
 * following, give move orders and make workers for scrap.
 */
using UnityEngine;
using Xunit;

public class SelectionTests
{
    [Fact]
    public void ClickingOrDraggingShowsTheMenuOfTheSelection()
    {
        Play.Scene();
        var generic = Play.Generic(Player.PLAYER1);

        Play.Click(Master.Instance);
        Assert.True(Play.Shown(Menus.MasterMenu));
        Assert.Equal(new Bot[] { Master.Instance }, SelectingBots.selectedBots);

        // Dragging from the master to the generic boxes both bots, so the multi-bot menu replaces
        // the master menu.
        Play.Drag(Master.Instance, generic);
        Assert.True(Play.Shown(Menus.MultiMenu));
        Assert.False(Play.Shown(Menus.MasterMenu));
        Assert.Equal(2, SelectingBots.selectedBots.Count);

        Game.Command("click 100 600");
        Assert.Empty(SelectingBots.selectedBots);
        Assert.False(Play.Shown(Menus.MultiMenu));
    }

    [Fact]
    public void MenusStillShowWhenTheSceneLacksOneKind()
    {
        Game.Start("Tutorial");
        // The warrior menu is deactivated before the frames run, so the master menu must still
        // appear without it.
        Object.FindObjectOfType<WarriorClickMenu>().gameObject.SetActive(false);
        Game.Frames(2);
        Play.Click(Master.Instance);
        Assert.True(Play.Shown(Menus.MasterMenu));
    }

    [Fact]
    public void EnemyBotsCannotBeSelected()
    {
        Play.Scene();
        Play.Click(Play.Generic(Player.PLAYER2));
        Assert.Empty(SelectingBots.selectedBots);
    }

    [Fact]
    public void FollowStopFollowAndAMoveOrderAfterIt()
    {
        Play.Scene();
        var generic = Play.Generic(Player.PLAYER1);
        Play.Click(generic);
        Master.Instance.transform.position = new Vector3(-10, 0, 0);
        // Button 3 should send the bot after the master, moved to x -10, and hide the menu; six
        // seconds later the bot must be within 6 units.
        Play.Button(Menus.GenericMenu, 3);
        Assert.False(Play.Shown(Menus.GenericMenu));
        Play.Wait(6);
        Assert.True(Play.Distance(generic, Master.Instance) <= 6);

        Play.Click(generic);
        // Button 4 stops following, so moving the master away afterwards must leave the bot where
        // it stood.
        Play.Button(Menus.GenericMenu, 4);
        Master.Instance.transform.position = new Vector3(-30, 0, 0);
        var stopped = generic.transform.position;
        Play.Wait(3);
        Assert.Equal(stopped, generic.transform.position);

        Play.Click(generic);
        // The order indicator's position is read at once, since it must vanish within a second;
        // the bot must then end within 0.5 of it.
        Game.Command("rclick 640 200");
        var order = Object.FindObjectOfType<OrderIndicator>().transform.position;
        Play.Wait(1);
        Assert.Null(Object.FindObjectOfType<OrderIndicator>());
        Play.Wait(9);
        Assert.True(Vector3.Distance(generic.transform.position, order) < 0.5f);
    }

    [Fact]
    public void MasterMenuMakesWorkersForScrapAndCancelsAllFollowing()
    {
        Play.Scene();
        Play.Click(Master.Instance);
        Play.Button(Menus.MasterMenu, 0);
        Game.Frames(1);
        Assert.Equal(4, GameResources.Instance.scrap);
        Assert.NotNull(GameObject.FindObjectOfType<Master>());
        Assert.Equal(3, Object.FindObjectsOfType<Generic>().Length);

        GameResources.Instance.scrap = 0;
        Play.Click(Master.Instance);
        Play.Button(Menus.MasterMenu, 0);
        Assert.Contains("You need 1 scrap for worker", Engine.Labels);
        Assert.Equal(3, Object.FindObjectsOfType<Generic>().Length);

        var generic = Play.Generic(Player.PLAYER1);
        generic.Follow(Master.Instance);
        Play.Click(Master.Instance);
        Play.Button(Menus.MasterMenu, 1);
        Assert.Null(generic.FollowingTarget);
    }
}
