/// <summary>
/// The players; Alliances reads the last character of the name as the player number.
/// </summary>
public enum Player
{
    PLAYER1,
    PLAYER2,
    PLAYER3,
    PLAYER4
}
