/// <summary>
/// The player's save for one collectable ship: Have 1 when owned, Check 1 once it was looked at
/// in the cargo.
/// </summary>
public class UserShipData
{
    public int Have;
    public int Check;
}
