/*
 * Serializable record of one property: occupants, property type, bills, mortgage, insurance, rooms
 * and features, value and tax, plus livingIn and owned flags.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HouseData
{
    public string name;
    public List<PersonData> occupants;
    public string propertyType;
    public int bills;
    public HouseHandler.Mortgage mortgage;
    public bool houseInsurance;
    public int numberOfBedrooms;
    public int numberOfBathrooms;
    public bool parking;
    public bool garden;

    public int value;
    public string taxBand;
    public int annualTax;

    public bool livingIn, owned;
}
