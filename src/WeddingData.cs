/*
 * Serializable wedding record: spouse, which services were booked, honeymoon destination, hotel
 * rating, cost.
 */
using UnityEngine;

[System.Serializable]
public class WeddingData
{
    public PersonData marriedTo;
    public bool catering, cake, entertainment, flowers, photographer, stationary;
    public CountryHandler.Country honeymoonDestination;
    public int hotelRating;
    public int weddingCost;
}
