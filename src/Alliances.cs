/*
 * Keeps a static four-by-four table of truce flags between players. Awake clears every entry to
 * false, and Truce and SetTruce read or write single entries.
 */
using UnityEngine;

public class Alliances : MonoBehaviour {
    public static bool[][] truces = new bool[4][];

    void Awake() {
        for (int i = 0; i < 4; ++i) {
            truces[i] = new bool[4];
            for (int j = 0; j < 4; ++j) {
                truces[i][j] = false;
            }
        }
    }

    public static bool Truce(Player p1, Player p2) {
        // The last character of the player's string form is used as a one-based index, so a name
        // ending in 3 reads row 2. SetTruce sets only the [p1][p2] direction.
        int ip1 = int.Parse(p1.ToString()[p1.ToString().Length - 1].ToString());
        int ip2 = int.Parse(p2.ToString()[p2.ToString().Length - 1].ToString());

        return truces[ip1-1][ip2-1];
    }

    public static void SetTruce(Player p1, Player p2, bool truce) {
        int ip1 = int.Parse(p1.ToString()[p1.ToString().Length - 1].ToString());
        int ip2 = int.Parse(p2.ToString()[p2.ToString().Length - 1].ToString());

        truces[ip1 - 1][ip2 - 1] = truce;
    }
}
