/*
 * Menu for selected trackers with follow, stop and on/off buttons, bound by the index order of the
 * Awake loads.
 */
using System;
using UnityEngine;

public class TrackerClickMenu : ClickMenu
{
    /// <summary>
    /// One flag for the whole menu: the first on/off click turns the selection on, the second off,
    /// and so on even if the selection changes.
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
        guiButtons[0].action += FollowClick;
        guiButtons[1].action += StopClick;
        guiButtons[2].action += SwitchClick;
    }

    private void FollowClick(object sender, EventArgs e)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            bot.Follow(Master.Instance);
        }
    }

    private void StopClick(object sender, EventArgs e)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            // Unlike the miner menu, no repeating call is cancelled here.
            bot.StopFollow();
        }
    }

    private void SwitchClick(object sender, EventArgs e)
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
}
