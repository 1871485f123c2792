using UnityEngine;

/// <summary>
/// Marks a place on the map; its first child is the marker sprite that a Tracker shows.
/// </summary>
public class MiningSpot : MonoBehaviour
{
}
