using System;

/// <summary>
/// The player's saved values.
/// </summary>
public class UserValData
{
    public int Coin;
    public int Score;
    public int LastUseShip;
    public int FirstTime;
    public DateTime LastRewardTime;
}
