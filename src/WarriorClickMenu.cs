/*
 * Menu for selected warriors with follow, stop and on/off buttons; Start binds the handlers by the
 * index order of the prefabs loaded in Awake.
 */
using System;
using UnityEngine;

public class WarriorClickMenu : ClickMenu
{
    /// <summary>
    /// Alternates per click for the whole menu: true sends TurnOn to the selection, then the flag
    /// flips so the next click sends TurnOff.
    /// </summary>
    private bool isOn = true;

    private void Awake()
    {
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Follow"));
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_StopFollow"));
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_TurnOnOff"));
    }

    private void Start()
    {
        base.Start();
        Hide();
        guiButtons[0].action += Follow;
        guiButtons[1].action += StopFollow;
        guiButtons[2].action += TurnOnOff;
    }

    private void TurnOnOff(object sender, EventArgs e)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            if (isOn)
            {
                bot.TurnOn();
            }
            else
            {
                bot.TurnOff();
            }
        }
        isOn = !isOn;
    }

    private void StopFollow(object sender, EventArgs e)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            Debug.Log("Stop following: " + Master.Instance);
            bot.StopFollow();
        }
    }

    private void Follow(object sender, EventArgs eventArgs)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            Debug.Log("Following: " + Master.Instance);
            // Every selected bot follows the master singleton, and the log line runs once per bot.
            bot.Follow(Master.Instance);
        }
    }
}
