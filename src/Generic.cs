/*
 * A basic bot that uses one unit of energy and can turn into a specialised bot. Evolve spawns the
 * chosen prefab just above this bot's position and then destroys this one.
 */
using System;

using UnityEngine;

public class Generic : Bot {

    #region Unity main
    protected override void Awake() {
        base.Awake();
        currentType = BotType.GENERIC;
        // Set in Awake so that base.Start, which runs Birth and then TurnOn, already subtracts
        // this value from the shared energy.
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

        // Only MINER, TRACKER and WARRIOR spawn a replacement. Any other value just destroys this
        // bot.
        switch (newType) {
            case BotType.MINER:
                // The Miner appears three units up, while the other two types appear one unit up.
                Instantiate(Resources.Load("Prefabs/BotsComplete/Miner"), transform.position + new Vector3 (0, 3), Quaternion.identity);
                break;

            case BotType.TRACKER:
                Instantiate(Resources.Load("Prefabs/BotsComplete/Tracker"), transform.position + new Vector3 (0, 1), Quaternion.identity);
                break;

            case BotType.WARRIOR:
                Instantiate(Resources.Load("Prefabs/BotsComplete/Tank"), transform.position + new Vector3 (0, 1), Quaternion.identity);
                break;
        }

        // Destruction runs the inherited OnDestroy, which hands this bot's energy back through
        // TurnOff.
        Destroy(gameObject);
    }
}
