/// <summary>
/// One tier of the tier table: the values a ship of that tier gets in a round.
/// </summary>
public class ShipTierVal
{
    public float SpeedVal;
    public float SteeringVal;
    public float OrbitSteeringVal;
    public int SeatVal;
}
