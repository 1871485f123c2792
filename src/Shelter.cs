/*
 * Collects bots near the building every 10 s, starting 10 s after Start, and disables their Bot
 * component while inside; BotsExit enables all of them again and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shelter : Building
{
    private List<Bot> containedBots;

    protected override void Awake()
    {
        base.Awake();
        containedBots = new List<Bot>();
        buildingType = BuildingType.SHELTER;
    }

    public void BotEnter(Bot bot)
    {
        // The list takes repeats, so a bot still in range at a later check is added again, and
        // BotsExit enables each entry.
        containedBots.Add(bot);
        bot.enabled = false;
    }

    public void BotsExit()
    {
        for (int i = containedBots.Count-1; i >= 0; i--)
        {
            containedBots[i].enabled = true;
            containedBots.RemoveAt(i);
        }
    }

    protected override void Start()
    {
        base.Start();

        price = 4;
        InvokeRepeating("CheckForBots",10,10);
    }

    protected override void Update()
    {
        base.Update();
    }

    private void CheckForBots()
    {
        var colliders = Physics.OverlapSphere(transform.position, 10);
        foreach (var other in colliders)
        {
            if (other.gameObject.GetComponent<Bot>() != null)
            {
                BotEnter(other.gameObject.GetComponent<Bot>());
            }
        }
    }
}
