using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the host's commands, as a player would.</summary>
static class Play
{
    public static void Scene(string name = "Tutorial")
    {
        Game.Start(name);
        Game.Frames(2);
    }

    public static void Wait(float seconds) { Game.Command("wait " + seconds.ToString(CultureInfo.InvariantCulture)); }

    private static string PixelOf(Component c)
    {
        var p = c.transform.position;
        var pixel = c.GetComponent<GUITexture>() != null ? new Vector3(p.x * Screen.width, p.y * Screen.height) : Camera.main.WorldToScreenPoint(p);
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", pixel.x, pixel.y);
    }

    /// <summary>Points at the object first, since the pointer pans the camera.</summary>
    public static void Click(Component c, string command = "click")
    {
        Game.Command("mouse " + PixelOf(c));
        Game.Command(command + " " + PixelOf(c));
    }

    /// <summary>A rectangle 30 pixels wider on each side than the two objects.</summary>
    public static void Drag(Component from, Component to)
    {
        var a = Camera.main.WorldToScreenPoint(from.transform.position);
        var b = Camera.main.WorldToScreenPoint(to.transform.position);
        float left = Mathf.Min(a.x, b.x) - 30, bottom = Mathf.Min(a.y, b.y) - 30;
        Game.Command(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2} {3}", left, bottom, Mathf.Abs(a.x - b.x) + left + 60, Mathf.Abs(a.y - b.y) + bottom + 60));
    }

    public static void Button(ClickMenu menu, int index) { Click(menu.guiButtons[index]); }

    /// <summary>Presses a button of the menu shown for the bot.</summary>
    public static void Press(ClickMenu menu, Bot bot, int index)
    {
        Click(bot);
        Button(menu, index);
    }

    /// <summary>
    /// The menu's on/off button: its first press turns the bot on, which it already is from its
    /// birth, the next off, and each bot holds its energy only while it is on.
    /// </summary>
    public static void SwitchesOnAndOff(ClickMenu menu, Bot bot, float energyUsage)
    {
        float energy = GameResources.Instance.energy;
        Press(menu, bot, 2);
        Xunit.Assert.True(bot.isOn);
        Xunit.Assert.Equal(energy, GameResources.Instance.energy);
        Press(menu, bot, 2);
        Xunit.Assert.False(bot.isOn);
        Xunit.Assert.Equal(energy + energyUsage, GameResources.Instance.energy);
        Press(menu, bot, 2);
        Xunit.Assert.True(bot.isOn);
        Xunit.Assert.Equal(energy, GameResources.Instance.energy);
    }

    public static bool Shown(ClickMenu menu) { return menu.guiButtons.All(b => b.gameObject.activeSelf); }

    public static Generic Generic(Player player) { return Object.FindObjectsOfType<Generic>().First(g => g.player == player); }

    public static T Spawn<T>(string prefab, float x, float z) where T : Component
    {
        var made = (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, 0, z), Quaternion.identity);
        Game.Frames(1);
        return made.GetComponent<T>();
    }

    public static float Distance(Component a, Component b) { return Vector3.Distance(a.transform.position, b.transform.position); }

    public static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
