/// <summary>
/// Kinds of bot; SelectingBots picks the selection's menu from these.
/// </summary>
public enum BotType
{
    GENERIC,
    MINER,
    TRACKER,
    WARRIOR,
    MASTER
}
