using UnityEngine;

/// <summary>
/// While a miner mines it and some of it is left, gives one scrap a second; its first child is
/// the marker sprite that a Tracker shows.
/// </summary>
public class Mine : MonoBehaviour
{
    public bool isMining;
    public int size;

    private void Start()
    {
        InvokeRepeating("Dig", 1, 1);
    }

    private void Dig()
    {
        if (isMining && size > 0)
        {
            GameResources.Instance.scrap += 1;
            size -= 1;
        }
    }
}
