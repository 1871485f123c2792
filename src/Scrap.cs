using UnityEngine;

/// <summary>
/// Marks a place on the map; its first child, named "marker", is the sprite that a Tracker shows.
/// </summary>
public class Scrap : MonoBehaviour
{
}
