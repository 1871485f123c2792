/// <summary>
/// Tells bots apart from buildings among the game's units.
/// </summary>
public enum UnitType
{
    BOT,
    BUILDING
}
