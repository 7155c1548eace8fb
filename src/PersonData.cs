/*
 * Serializable record of one person's state: identity, health, family, skills, education, work,
 * money, housing, relationships, holidays, vices, crime and other flags. It has only public fields
 * and no logic, and YouData extends it with player-only state.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PersonData
{
    //Base Person Info

    public string firstName;
    public string surname;
    /// <summary>
    /// Stored alongside firstName and surname rather than built from them, so changing one name
    /// part does not change it.
    /// </summary>
    public string fullName;
    public string gender;
    public int age;
    public int health;
    public string nationality;
    public int happiness;
    public List<IllnessHandler.Illness> illnesses;
    public bool depressed;
    /// <summary>
    /// Relatives, partners and flings are full PersonData references, not ids, so records can point
    /// at each other, e.g. a parent's children list can hold the child whose father is that same
    /// parent.
    /// </summary>
    public PersonData father;
    public PersonData mother;
    public List<PersonData> siblings;
    public List<PersonData> children;
    public bool adopted;
    public CountryHandler.Country countryOfBirth, CountryLivingIn, previousCountry;

    //Skills

    public int artistic;
    public int appearance;
    public int fitness;
    public int intelligence;
    public int musical;
    public int social;

    //Education

    public bool secondarySchool;
    /// <summary>
    /// Each qualification level stores a count as int and a grade as free text.
    /// </summary>
    public int GCSEAmount;
    public string GCSEGrade;
    public bool college;
    public int ALevelAmount;
    public string ALevelGrade;
    public bool university;
    public string degree;
    public string degreeClassification;
    public string _CVRank;
	public int degreeCount;
	
    public int schoolLeavingAge;
    public int collegeLeavingAge;
    public int uniLeavingAge;

    public bool inEducation;
    public bool dropout;
    public bool eligbleForUni;

    //Employment

    public JobData currentJob;
    public int yearsOfExperience;
    public bool retired;
    public bool unemployed;
    public List<JobData> jobHistory;
    public bool fitToWork;

    //Economy

    public long bankBalance;
    public int taxRate;
    public int monthlyOutgoings;
    public long netWorth;
    public List<HouseData> houses;
    public bool movedOutOfParents;
    public List<CarHandler.Car> cars;

    //Relationships

    public int relationshipStability;
    public PersonData partner;
    public BasePerson.PartnerPersonalityType partnerPersonality;
    public BasePerson.RelationshipStatus relationshipStatus;
    public int timesArgued;
    public int yearsTogether;
    public bool married;
    /// <summary>
    /// Weddings, holidays and drugsTaken are arrays while most other collections are Lists, so
    /// adding an entry to them means building a new array.
    /// </summary>
    public WeddingData[] weddings;
    public bool pregnant;
    public List<PregnancyData> pregnancies;
    public bool livingWithPartner;
    public List<PersonData> flings;
    public List<PersonData> previousPartners;
    public BasePerson._sexuality sexuality;
    public List<PersonData> mothersOfChildren;

    //Vacations
    public HolidayHandler.Holiday[] holidays;

    //Prison stuff
    public bool prisoner;

    //Vices
    public VicesHandler.Drug[] drugsTaken;
    public int timesDrugged;
    public int timesSmoked;
    public int timesDrunk;
    public int policeWarnings;

    //Criminal
    public List<PrisonHandler.PrisonSentence> crimes;
    public int yearsInPrison;

    //Other
    public bool immigrant;
    public bool alive;
    public bool drivingLicense;
    public bool famous;
    public List<string> famousReasons;
    public string causeOfDeath;
    public bool paralysed;
    public List<IllnessHandler.Injuries> injuries;
    public bool transgender;
    public string traitType;
	public bool infertile;
}
