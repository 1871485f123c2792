/// <summary>
/// The kinds of building the game tells apart.
/// </summary>
public enum BuildingType
{
    SHELTER,
    TESLA,
    OIL_RIG
}
