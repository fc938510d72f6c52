/// <summary>
/// Plain holder for a player's totals and counts, starting with character Boy_02.
/// </summary>
public class Player
{
    public int TotalCoin;
    public int TotalScore;
    public int TotalMeter;
    public int ResurrectionCount;
    public int SmallBoostCount;
    public int BigBoostCount;
    public Character CurrentCharacter = Character.Boy_02;
}
