/*
 * Shows a five-button menu for selected generic bots: three buttons spend scrap to evolve each
 * selected bot into a miner, tracker or warrior, and two make the selected bots follow or stop
 * following the master. Awake queues the button prefabs, the base Start turns them into hidden
 * on-screen copies, and this Start binds a handler to each copy by index. The selection is read
 * from the shared SelectingBots list at click time, and scrap from the GameResources singleton.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Click_actions
{
    public class GenericClickMenu : ClickMenu
    {
        private void Awake()
        {
            // The order of these loads fixes the index each button gets in guiButtons, and Start
            // relies on that order.
            buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Miner"));
            buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Tracker"));
            buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Warrior"));

            buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_Follow"));
            buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_StopFollow"));
        }

        private void Start()
        {
            base.Start();
            Hide();
            // Indices 0 to 4 match the Awake load order; base.Start must run first, since it fills
            // guiButtons.
            guiButtons[0].action += MinerClick;
            guiButtons[1].action += TrackerClick;
            guiButtons[2].action += WarriorClick;
            guiButtons[3].action += Follow;
            guiButtons[4].action += StopFollow;
        }

        private void TrackerClick(object sender, EventArgs e)
        {
            // Each selected bot is checked against the current total and takes its price from it.
            // Selected bots must be Generic, since the as-cast yields null otherwise.
            foreach (var selectedBot in SelectingBots.selectedBots)
            {
                if (GameResources.Instance.scrap >= 2)
                {
                    (selectedBot as Generic).Evolve(BotType.TRACKER);
                    GameResources.Instance.scrap -= 2;
                }
                else
                {
                    MessageShow.Instance.ShowMessage("You need 2 scrap", 5);
                }
            }
        }

        private void WarriorClick(object sender, EventArgs e)
        {
            foreach (var selectedBot in SelectingBots.selectedBots)
            {
                // With 5 scrap and two bots selected, the first evolves and leaves 1, and the
                // second only gets the message.
                if (GameResources.Instance.scrap >= 4)
                {
                    (selectedBot as Generic).Evolve(BotType.WARRIOR);
                    GameResources.Instance.scrap -= 4;
                }
                else
                {
                    MessageShow.Instance.ShowMessage("You need 4 scrap", 5);
                }
            }
        }

        private void MinerClick(object sender, EventArgs e)
        {
            foreach (var selectedBot in SelectingBots.selectedBots)
            {
                // A miner costs 3, between the tracker at 2 and the warrior at 4; each bot that
                // cannot be paid for shows the message again.
                if (GameResources.Instance.scrap >= 3)
                {
                    (selectedBot as Generic).Evolve(BotType.MINER);
                    GameResources.Instance.scrap -= 3;
                }
                else
                {
                    MessageShow.Instance.ShowMessage("You need 3 scrap", 5);
                }
            }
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
                bot.Follow(Master.Instance);
            }
        }
    }
}
