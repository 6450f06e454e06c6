/*
 * Holds a passenger's type, tier and the planet transform it started from.
 */
using UnityEngine;

public class PassengerData
{
    public int PassengerType;
    public int PassengerTier;

    public Transform StartPlanet;
}
