/*
 * Menu for selected miners with follow, stop and on/off buttons; following also starts a repeating
 * mining schedule, and stopping cancels it. Awake loads the prefabs, and their order sets the
 * guiButtons indices bound in Start.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Click_actions
{
    public class MinerClickMenu : ClickMenu
    {
        /// <summary>
        /// Shared by every selection: the first on/off click turns bots on, the next turns them
        /// off, whichever bots are selected each time.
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
                // A selected bot that is not a Miner makes this cast yield null.
                var miner = bot as Miner;
                // Mines once at once, then every 5 s after a 30 s delay. The repeat replaces any
                // earlier one, and StopClick cancels it, by the same method name.
                miner.Mine();
                miner.CancelInvoke("Mine");
                miner.InvokeRepeating("Mine", 30f, 5f);
            }
        }

        private void StopClick(object sender, EventArgs e)
        {
            foreach (var bot in SelectingBots.selectedBots)
            {
                bot.StopFollow();
                var miner = bot as Miner;
                // Stopping both ends the current mining and cancels the repeat that FollowClick
                // scheduled.
                miner.StopMine();
                miner.CancelInvoke("Mine");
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
}
