using System;

using UnityEngine;

public class Generic : Bot {

    #region Unity main
    protected override void Awake() {
        base.Awake();
        currentType = BotType.GENERIC;
        // Set in Awake so energyUsage is already in place when Bot.Start calls TurnOn.
        energyUsage = 1;
    }

    protected override void Start() {
        base.Start();

        price = 1;
    }

    protected override void Update() {
        base.Update();
    }
    #endregion

    /// <summary>
    /// Evolve into a new type.
    /// </summary>
    /// <param name="newType">New type.</param>
    public void Evolve(BotType newType) {
        Array values = Enum.GetValues(typeof(BotType));
        BotType bType = (BotType) values.GetValue(UnityEngine.Random.Range(0, values.Length));

        Bot b = null;

        // Only MINER, TRACKER and WARRIOR spawn a replacement. Any other value leaves b null and
        // just destroys this bot.
        switch (newType) {
            case BotType.MINER:
                // Miner spawns 3 units above the generic, the other types 1 unit above.
                b = Instantiate(Resources.Load("Prefabs/BotsComplete/Miner"), transform.position + new Vector3 (0, 3), Quaternion.identity) as Miner;
                break;

            case BotType.TRACKER:
                b = Instantiate(Resources.Load("Prefabs/BotsComplete/Tracker"), transform.position + new Vector3 (0, 1), Quaternion.identity) as Tracker;
                break;

            case BotType.WARRIOR:
                // WARRIOR uses the Tank prefab.
                b = Instantiate(Resources.Load("Prefabs/BotsComplete/Tank"), transform.position + new Vector3 (0, 1), Quaternion.identity) as Warrior;
                break;
        }

        Destroy(gameObject);
    }
}
