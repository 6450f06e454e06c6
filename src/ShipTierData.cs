/// <summary>
/// One row of the ship table. The four stats are 1-based tiers into the ShipTierVal table;
/// ShipRating is 1 common, 2 uncommon, 3 rare, 4 epic.
/// </summary>
public class ShipTierData
{
    public int ShipSpeed;
    public int ShipSteering;
    public int ShipOrbitSteering;
    public int ShipSeatCount;
    public int ShipRating;
}
