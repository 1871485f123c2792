/*
 * A bot using two units of energy and one unit of organics per second. When it starts, it shows
 * the marker sprites on every Scrap, MiningSpot and Mine that exists at that moment.
 */
using UnityEngine;

public class Tracker : Bot {

    #region Unity main
    protected override void Awake() {
        base.Awake();
        oilUsage = 1;
        // Set in Awake so the TurnOn reached from base.Start subtracts it from the shared energy.
        energyUsage = 2;

        price = 1;
        currentType = BotType.TRACKER;
    }

    protected override void Start() {
        base.Start();

        Mine[] mines = FindObjectsOfType<Mine>();
        MiningSpot[] miningSpots = FindObjectsOfType<MiningSpot>();
        Scrap[] scraps = FindObjectsOfType<Scrap>();

        foreach (Scrap scrap in scraps) {
            foreach(Transform child in scrap.transform) {
                // For a Scrap, only the first direct child whose name contains marker has its
                // sprite turned on.
                if (child.name.Contains("marker")) {
                    child.GetComponent<SpriteRenderer>().enabled = true;
                    break;
                }
            }
        }

        foreach (MiningSpot spot in miningSpots) {
            // For mining spots and mines, the marker is taken to be the first child, whatever its
            // name.
            if (spot.transform.GetChild(0) != null) {
                spot.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        foreach (Mine mine in mines) {
            if (mine.transform.GetChild(0) != null) {
                mine.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }

    protected override void Update() {
        base.Update();
    }
    #endregion
}
