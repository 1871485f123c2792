/*
 * One-button menu for mixed selections that sends every selected bot to follow the master.
 */
using System;
using UnityEngine;

public class MultiClickMenu : ClickMenu
{
    private void Awake()
    {
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Follow"));

    }

    private void Start()
    {
        base.Start();

        Hide();
        // Index 0 is the only button loaded in Awake.
        guiButtons[0].action += FollowClick;
    }

    private void FollowClick(object sender, EventArgs e)
    {
        foreach (var bot in SelectingBots.selectedBots)
        {
            bot.Follow(Master.Instance);
        }
    }
}
