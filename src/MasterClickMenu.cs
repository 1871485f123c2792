/*
 * Menu for the master with two buttons: one spends 1 scrap to spawn a worker near the master, the
 * other makes every bot in the scene stop following.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class MasterClickMenu : ClickMenu
{
    private void Awake()
    {
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_NewBot"));
        buttons.Add(Resources.Load<ClickButton>("Prefabs/Buttons/icon_CancelAll"));
    }

    private void Start()
    {
        base.Start();
        Hide();

        guiButtons[0].action += CreateBot;
        guiButtons[1].action += CancelAll;
    }

    private void CreateBot(object sender, EventArgs e)
    {
        if (GameResources.Instance.scrap >= 1)
        {
            // The spawn lands within 2 units either side in x, 1 to 2 units above and 1 to 2 units
            // behind in z.
            Instantiate(Resources.Load("Prefabs/BotsComplete/Child"),
                Master.Instance.transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(1f, 2f), Random.Range(-1f, -2f)),
                Quaternion.identity);
            GameResources.Instance.scrap -= 1;
        }
        else
        {
            MessageShow.Instance.ShowMessage("You need 1 scrap for worker", 5);
        }
    }

    private void CancelAll(object sender, EventArgs e)
    {
        // Searches the whole scene, so unselected bots stop as well.
        var bots = FindObjectsOfType<Bot>();
        foreach (var bot in bots)
        {
            bot.StopFollow();
        }
    }
}
