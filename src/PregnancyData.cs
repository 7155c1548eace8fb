/*
 * Serializable pregnancy record: mother, age when pregnant, due date, baby count.
 */
using UnityEngine;

[System.Serializable]
public class PregnancyData
{
    public PersonData mother;
    public int agePregnant;
    public int dueDate;
    public int amountOfBabies;
}
