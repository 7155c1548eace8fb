/*
 * Holds every attribute of one simulated person as public Unity fields, along with the operations
 * the simulation applies to a person: random generation, stat rolls, relationship and housing
 * changes, death handling and save conversion. New people get a country and names through
 * GeneratePerson or CompleteGeneration, and Start then rolls traits and health unless FromData has
 * already restored the object. Most operations take the target Person as a parameter instead of
 * acting on this instance, so one component can change another person. ToData and FromData walk
 * the family graph by reflection over PersonData's public fields. They share a list of
 * already-converted pairs so each person is converted once and reference cycles end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This script contains data for each person who may have been born or migrated/immigrated into the simulation
//This script also contains functions for generating a person object, serializing it, and various functions that can be done to the person
[System.Serializable]
public class BasePerson : MonoBehaviour
{
    //Personal
    [Header("Personal")]
    public string firstName;
    public string surname;
    public string fullName;
    public string gender;
    public int age;
    public List<IllnessHandler.Illness> illnesses = new List<IllnessHandler.Illness>();
    public int health;
    public string nationality;
    [Range(0, 100)]
    public int happiness;
    public bool depressed;

    //Family
    [Header("Family")]
    public Person father;
    public Person mother;
    public List<Person> siblings = new List<Person>();
    public List<Person> children = new List<Person>();
    public bool adopted;

    //Country
    [Header("Country")]
    public CountryHandler.Country countryOfBirth;
    public CountryHandler.Country CountryLivingIn;
    public CountryHandler.Country previousCountry;

    //Job
    [Header("Job")]
    public List<JobsHandler.Job> jobHistory = new List<JobsHandler.Job>();
    public JobsHandler.Job currentJob;
    public int yearsOfExperience;
    public bool retired;
    public bool unemployed;
    public bool fitToWork;

    //Finance
    [Header("Finance")]
    public long bankBalance;
    public int taxRate;
    public int monthlyOutgoings;
    /// <summary>
    /// netWorth is a long, and it is the value deathStats reports to the net worth leaderboard.
    /// </summary>
    public long netWorth;
    public bool movedOutOfParents;

    //Luxuries
    [Header("Luxuries")]
    public HolidayHandler.Holiday[] holidays;

    //Home
    [Header("Home")]
    public List<HouseHandler.House> houses = new List<HouseHandler.House>();

    //Cars
    [Header("Cars")]
    public List<CarHandler.Car> cars = new List<CarHandler.Car>();

    //Romance
    [Header("Romance")]
    public int relationshipStability;
    public Person partner;
    public enum PartnerPersonalityType { Crazy, Normal };
    public PartnerPersonalityType partnerPersonality;
    public enum RelationshipStatus { Single, Taken, Engaged, Married, Separated, Widowed, Divorced };
    public RelationshipStatus relationshipStatus;
    public int timesArgued;
    public int yearsTogether;
    public bool married;
    public RomanceHandler.Wedding[] weddings;
    public bool pregnant;
    public List<PregnancyHandler.Pregnancy> pregnancies = new List<PregnancyHandler.Pregnancy>();
    public List<Person> flings = new List<Person>();
    public List<Person> previousPartners = new List<Person>();
    public List<Person> mothersOfChildren = new List<Person>();
    public bool livingWithPartner;
    public enum _sexuality { heterosexual, bisexual, homosexual };
    public _sexuality sexuality;

    //Crimes
    [Header("Crimes")]
    public bool prisoner;
    public VicesHandler.Drug[] drugsTaken;
    public List<PrisonHandler.PrisonSentence> crimes = new List<PrisonHandler.PrisonSentence>();
    public int timesDrugged;
    public int timesSmoked;
    public int timesDrunk;
    public int policeWarnings;
    public int yearsInPrison;

    //Other
    [Header("Other")]
    public bool alive;
    public bool drivingLicense;
    public bool famous;
    public List<string> famousReasons = new List<string>();
    public string causeOfDeath;
    public bool paralysed;
    public bool immigrant;
    public bool transgender;
    public List<IllnessHandler.Injuries> injuries = new List<IllnessHandler.Injuries>();

    //Education
    [Header("Education")]
    public bool secondarySchool;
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
    public bool eligbleForUni;
    public bool inEducation;
    public bool dropout;

    //Traits
    [Header("Traits")]
    [Range(0, 100)]
    public int artistic;
    [Range(0, 100)]
    public int appearance;
    [Range(0, 100)]
    public int fitness;
    [Range(0, 100)]
    public int intelligence;
    [Range(0, 100)]
    public int musical;
    [Range(0, 100)]
    public int social;

    //Genetics
    [Header("Genetics")]
    public string traitType;
    public bool infertile;

    // Set by FromData: a person restored from a save keeps what was saved.
    bool restored;

    /// <summary>
    /// Rolls traits and health for the Person component on this same GameObject and then calls
    /// EducationUpToSpeed on it, so age should already be set when Start runs.
    /// </summary>
    public void Start()
    {
        // FromData sets restored, so a person loaded from a save keeps its saved stats and alive
        // state; a component added during loading is filled by FromData before Unity gets to call
        // its Start.
        if (restored) return;
        alive = true;
        fitToWork = true;
        StatsGeneration(GetComponent<Person>());
        GetComponent<Person>().EducationUpToSpeed(GetComponent<Person>());
    }

    #region Base Functions

    /// <summary>
    /// Picks a gender and a first name from countryOfBirth's name lists, so countryOfBirth must be
    /// set first. When the country allows double-barrelled names, about one call in twenty
    /// (Random.value above 0.95) gives two names joined by a space, which may be the same name
    /// twice.
    /// </summary>
    public void GeneratePerson()
    {
        AssignGender();
        if (UnityEngine.Random.value > 0.95f && countryOfBirth.doubleBarrel == true)
        {
            firstName = GetName(gender) + " " + GetName(gender);
        }
        else firstName = GetName(gender);
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so newGender is 0 or 1 and each branch has
    /// even odds.
    /// </summary>
    public void AssignGender()
    {
        int newGender = UnityEngine.Random.Range(0, 2);
        if (newGender == 0) gender = "Male";
        else if (newGender == 1) gender = "Female";
    }

    /// <summary>
    /// Returns a random entry of the country's male or female list; any other gender string gives
    /// null. On an empty list Random.Range(0, 0) returns 0 and the index lookup throws.
    /// </summary>
    public string GetName(string g)
    {
        if (g == "Male")
        {
            return countryOfBirth.maleNames[UnityEngine.Random.Range(0, countryOfBirth.maleNames.Count)];
        }
        else if (g == "Female")
        {
            return countryOfBirth.femaleNames[UnityEngine.Random.Range(0, countryOfBirth.femaleNames.Count)];
        }
        return null;
    }

    public string GetSurname()
    {
        return countryOfBirth.surnames[UnityEngine.Random.Range(0, countryOfBirth.surnames.Count)];
    }

    /// <summary>
    /// Keeps the country of residence nine times in ten: Range(0, 100) yields 0 to 99, values 0 to
    /// 89 keep CountryLivingIn, and 90 to 99 pick uniformly from every country in CountryHandler,
    /// which can again be the same one. CountryLivingIn must be set first, as CompleteGeneration
    /// does.
    /// </summary>
    public CountryHandler.Country GetCountryOfBirth()
    {
        int randomNumber = UnityEngine.Random.Range(0, 100);
        CountryHandler.Country country;
        if (randomNumber < 90)
        {
            country = CountryLivingIn;
        }
        else
        {
            int newCountry = UnityEngine.Random.Range(0, CountryHandler.instance.country.Count);
            country = CountryHandler.instance.country[newCountry];
        }
        return country;
    }

    /// <summary>
    /// Rolls six traits in 0 to 99 (the int upper bound is exclusive) and health banded by age. Age
    /// 0 gives 90 to 99; ages 1 to 19, and any negative age, fall to the final else and give 70 to
    /// 89; 20 to 39 give 50 to 69; 40 to 59 give 35 to 49; 60 to 79 give 20 to 34; 80 to 89 give 5
    /// to 9; 90 or more gives 1 or 2.
    /// </summary>
    public void StatsGeneration(Person person)
    {
        person.artistic = UnityEngine.Random.Range(0, 100);
        person.appearance = UnityEngine.Random.Range(0, 100);
        person.fitness = UnityEngine.Random.Range(0, 100);
        person.intelligence = UnityEngine.Random.Range(0, 100);
        person.musical = UnityEngine.Random.Range(0, 100);
        person.social = UnityEngine.Random.Range(0, 100);

        //Generate health
        if (person.age == 0)
        {
            person.health = UnityEngine.Random.Range(90, 100);
        }
        else if (person.age < 40 && person.age >= 20)
        {
            person.health = UnityEngine.Random.Range(50, 70);
        }
        else if (person.age < 60 && person.age >= 40)
        {
            person.health = UnityEngine.Random.Range(35, 50);
        }
        else if (person.age < 80 && person.age >= 60)
        {
            person.health = UnityEngine.Random.Range(20, 35);
        }
        else if (person.age < 90 && person.age >= 80)
        {
            person.health = UnityEngine.Random.Range(5, 10);
        }
        else if (person.age >= 90)
        {
            person.health = UnityEngine.Random.Range(1, 3);
        }
        else
        {
            person.health = UnityEngine.Random.Range(70, 90);
        }
    }

    /// <summary>
    /// Builds a full random identity in a fixed order: residence from the Player object's You
    /// component, then birth country, nationality, gender, names, display name, happiness 15 to 99
    /// and health 1 to 99. The order matters because GetCountryOfBirth reads CountryLivingIn and
    /// the name pickers read countryOfBirth.
    /// </summary>
    public void CompleteGeneration()
    {
        CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().CountryLivingIn;
        countryOfBirth = GetCountryOfBirth();
        nationality = countryOfBirth.nationality;
        AssignGender();
        firstName = GetName(gender);
        // About one person in twenty from a country that allows it gets a hyphenated surname made
        // of two random picks.
        if (UnityEngine.Random.value > 0.95f && countryOfBirth.doubleBarrel == true)
        {
            surname = GetSurname() + "-" + GetSurname();
        }
        else surname = GetSurname();

        // Countries with reversedName put the surname before the first name, and the resulting
        // string also becomes the GameObject's name.
        if (countryOfBirth.reversedName == false)
        {
            fullName = firstName + " " + surname;
        }
        else fullName = surname + " " + firstName;
        name = fullName;
        happiness = UnityEngine.Random.Range(15, 100);
        health = UnityEngine.Random.Range(1, 100);
        unemployed = true;
    }

    /// <summary>
    /// Sets paralysis and revokes any driving license; only the Player object gets an event message
    /// about the revocation.
    /// </summary>
    public void BecomeParalysed(Person person)
    {
        person.paralysed = true;
        if (person.drivingLicense == true)
        {
            if (person.name == "Player") EventHandler.instance.GenericEvent("\nI have had my driving license revoked.", false);
            person.drivingLicense = false;
        }
    }

    #region Job & Education Functions

    /// <summary>
    /// Replaces the current job with a blank Job and Company rather than null, so code that reads
    /// currentJob.internalRank, such as death, still finds an object. The old job is not appended
    /// to jobHistory here.
    /// </summary>
    public void SetUnemployed(Person person)
    {
        person.currentJob = new JobsHandler.Job();
        person.currentJob.company = new JobsHandler.Company();
        person.currentJob.timeInRole = 0;
        person.currentJob.internalRank = 0;
        person.unemployed = true;
        person.taxRate = 0;
    }

    #endregion

    #region Romance functions

    /// <summary>
    /// Ends the relationship on both sides, so person.partner must be non-null, since it is
    /// dereferenced before being cleared. A married person whose partner died becomes Widowed, and
    /// the partner's own status is left as it was. A living married pair both become Divorced, and
    /// any other status sets both to Single. livingWithPartner is cleared only on person.
    /// </summary>
    public void MakeSingle(Person person, bool partnerDied)
    {
        person.timesArgued = 0;
        person.partner.timesArgued = 0;
        person.yearsTogether = 0;
        person.partner.yearsTogether = 0;
        if (person.relationshipStatus == RelationshipStatus.Married && partnerDied == true)
        {
            person.relationshipStatus = RelationshipStatus.Widowed;
        }
        else if (person.relationshipStatus == RelationshipStatus.Married)
        {
            person.partner.relationshipStatus = RelationshipStatus.Divorced;
            person.relationshipStatus = RelationshipStatus.Divorced;
        }
        else
        {
            person.partner.relationshipStatus = RelationshipStatus.Single;
            person.relationshipStatus = RelationshipStatus.Single;
        }
        // The partner's back link is cleared first, because after the next assignment the partner
        // can no longer be reached through person.
        person.partner.partner = null;
        person.partner = null;
        if (person.livingWithPartner == true)
        {
            person.livingWithPartner = false;
        }
    }

    #endregion

    #region House & car functions

    /// <summary>
    /// Adds the person to the occupants and marks the house lived in; MoveOutHouse removes the
    /// occupant but leaves livingIn unchanged.
    /// </summary>
    public void MoveIntoHouse(HouseHandler.House house, Person person)
    {
        house.occupants.Add(person);
        house.livingIn = true;
    }

    public void MoveOutHouse(HouseHandler.House house, Person person)
    {
        house.occupants.Remove(person);
    }

    /// <summary>
    /// Happiness drops by 50 with no lower bound, so 30 becomes -20. Only the Player object gets
    /// the event message, and only then is each of its children flagged as moved out of their
    /// parents.
    /// </summary>
    public void MakeHomeless(Person person)
    {
        person.happiness -= 50;
        if (person.name == "Player")
        {
            EventHandler.instance.GenericEvent("\nI am now homeless.", false);
            if (person.children.Count > 0)
            {
                foreach (Person k in person.children)
                {
                    k.movedOutOfParents = true;
                }
            }
        }
    }

    #endregion

    #region Death Functions

    /// <summary>
    /// Settles the cause of death and notifies the player when the dead person is their mother,
    /// father, partner or child. Then it marks the person dead. The player's happiness loss is half
    /// the deceased's age in integer division, so a parent dying at 75 costs 37. For the Player
    /// object itself, it also disables the age button, deletes the save and reports leaderboard
    /// scores.
    /// </summary>
    public void death(Person person, string deathCause)
    {
        Person player = GameObject.Find("Player").GetComponent<You>();
        // A natural death in the year of a car accident or the year after is reattributed; an
        // injury at age 30 turns a natural death at 30 or 31 into complications from that
        // accident.
        if (deathCause == "natural causes")
        {
            for (int k = 0; k < person.injuries.Count; k++)
            {
                if ((person.injuries[k].name == "car accident" && person.age == person.injuries[k].ageInjured) || person.injuries[k].name == "car accident" && person.age == person.injuries[k].ageInjured + 1)
                {
                    deathCause = "complications from their injuries after a car accident";
                }
            }
        }
        // Only a cause still reading natural causes gets a random illness, so the car accident
        // cause above takes precedence over illnesses.
        if (person.illnesses.Count > 0 && deathCause == "natural causes")
        {
            int randomIllness = UnityEngine.Random.Range(0, person.illnesses.Count);
            deathCause = "prolonged suffering of " + person.illnesses[randomIllness].name;
        }

        person.causeOfDeath = deathCause;
        // A person at internal rank 7 is also passed to JobsHandler.CEODeath before the family
        // checks.
        if (person.currentJob.internalRank == 7) GameObject.FindGameObjectWithTag("Handlers").GetComponent<JobsHandler>().CEODeath(person);
        // Mother, father and partner are tested with else-if, so one death triggers at most one of
        // them, and children are searched only when none matched. Messages depend on the
        // notification toggle, but inheritance and happiness loss happen either way.
        if (person == player.mother)
        {
            if (SettingsHandler.instance.familyNofitications.isOn == true)
            {
                EventHandler.instance.GenericEvent("\nMy Mother died at the age of " + person.age + " from " + deathCause + ".", false);
            }
            FamilyManager.instance.inheritance("Mother");
            player.happiness -= person.age / 2;
        }
        else if (person == player.father)
        {
            if (SettingsHandler.instance.familyNofitications.isOn == true)
            {
                EventHandler.instance.GenericEvent("\nMy Father died at the age of " + person.age + " from " + deathCause + ".", false);
            }
            FamilyManager.instance.inheritance("Father");
            player.happiness -= person.age / 2;
        }
        else if (person == player.partner)
        {
            if (SettingsHandler.instance.familyNofitications.isOn == true)
            {
                EventHandler.instance.GenericEvent("\nMy partner died at the age of " + person.age + " from " + deathCause + ".", false);
            }
            player.happiness -= person.age / 2;
            // MakeSingle is called with partnerDied true, so a married player becomes Widowed, and
            // the partner page is then told the partner is gone.
            MakeSingle(player, true);
            PartnerPageHandler script = GameObject.Find("Handlers").GetComponent<RomanceHandler>().PPH;
            script.LosePartner();
        }
        else
        {
            for (int g = 0; g < player.children.Count; g++)
            {
                if (person == player.children[g])
                {
                    string gender;
                    if (player.children[g].gender == "Male") gender = "son";
                    else gender = "daughter";
                    if (SettingsHandler.instance.familyNofitications.isOn == true)
                    {
                        EventHandler.instance.GenericEvent("\nMy " + gender + ", " + player.children[g].firstName + ", died at the age of " + person.age + " from " + deathCause + ".", false);
                    }
                    player.happiness -= person.age / 2;
                }
            }
        }
        if (person.name == "Player")
        {
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<AgeHandler>().DeadButtonDisable();
            GameObject.FindGameObjectWithTag("Handlers").GetComponent<SaveHandler>().DeleteSave();
            if (person.alive == true)
            {
                EventHandler.instance.GenericEvent("\nI died.", false);
            }
            deathStats(person);
        }
        person.alive = false;
    }

    #endregion

    #region Save/Load

    /// <summary>
    /// Converts this person into PersonData and follows Person references and Person lists
    /// recursively. processedPeople pairs each converted person with its data. A top-level call
    /// starts a fresh list; a nested call returns the existing data when this person is already
    /// listed, so each person yields one PersonData.
    /// </summary>
    public PersonData ToData(PersonData data = null, List<Pair<BasePerson, PersonData>> processedPeople = null)
    {
        if (data == null) { data = new PersonData(); }

        if (processedPeople == null) { processedPeople = new List<Pair<BasePerson, PersonData>>(); }
        else
        {
            foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
            {
                if (PersonMatch(processedPair, (Person)this))
                {
                    return processedPair.Second;
                }
            }
        }

        List<System.Reflection.FieldInfo> personFields = new List<System.Reflection.FieldInfo>();
        List<System.Reflection.FieldInfo> listFields = new List<System.Reflection.FieldInfo>();

        // Each public field of PersonData is matched by name to a field of this object. People and
        // lists of people are deferred until this pair is registered. Jobs, houses, pregnancies
        // and weddings are converted at the end by their own ToData, and every other value is
        // copied as is. A null Person or list matches no type test and is copied as null.
        System.Reflection.FieldInfo[] dataFields = data.GetType().GetFields();
        foreach (System.Reflection.FieldInfo field in dataFields)
        {
            object ourValue = this.GetType().GetField(field.Name).GetValue(this);

            if (ourValue is Person)
            {
                personFields.Add(field);
            }
            else if (ourValue is List<Person>)
            {
                listFields.Add(field);
            }
            else if (ourValue is JobsHandler.Job)
            {
                continue;
            }
            else if (ourValue is List<JobsHandler.Job>)
            {
                continue;
            }
            else if (ourValue is List<HouseHandler.House>)
            {
                continue;
            }
            else if (ourValue is List<PregnancyHandler.Pregnancy>)
            {
                continue;
            }
            else if (ourValue is RomanceHandler.Wedding[])
            {
                continue;
            }
            else
            {
                data.GetType().GetField(field.Name).SetValue(data, ourValue);
            }
        }

        // Registering the pair before any recursion is what ends cycles: when a child's mother
        // field leads back here, the nested call finds this entry and returns this same data
        // object.
        processedPeople.Add(new Pair<BasePerson, PersonData>
        {
            First = this,
            Second = data
        });

        // A relative already converted reuses its PersonData, so shared relatives stay one object
        // in the save; otherwise the relative is converted with the same processedPeople list.
        foreach (System.Reflection.FieldInfo personField in personFields)
        {
            Person person = (Person)this.GetType().GetField(personField.Name).GetValue(this);

            bool foundMatch = false;
            foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
            {
                if (PersonMatch(processedPair, person))
                {
                    data.GetType().GetField(personField.Name).SetValue(data, processedPair.Second);
                    foundMatch = true;
                }
            }

            if (foundMatch == false)
            {
                data.GetType().GetField(personField.Name).SetValue(data, person.ToData(null, processedPeople));
            }
        }
        foreach (System.Reflection.FieldInfo listField in listFields)
        {
            List<Person> person = (List<Person>)this.GetType().GetField(listField.Name).GetValue(this);
            // Entries are appended to the data's existing list, or to a new one when that is null,
            // in the order of the source list.
            List<PersonData> personData = (List<PersonData>)data.GetType().GetField(listField.Name).GetValue(data);
            if (person == null) { continue; }
            if (personData == null) { personData = new List<PersonData>(); }

            foreach (Person childPerson in person)
            {
                bool foundMatch = false;
                foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
                {
                    if (PersonMatch(processedPair, childPerson))
                    {
                        personData.Add(processedPair.Second);
                        foundMatch = true;
                    }
                }
                if (foundMatch == false)
                {
                    personData.Add(childPerson.ToData(null, processedPeople));
                }
            }
            data.GetType().GetField(listField.Name).SetValue(data, personData);
        }

        //Jobs
        data.currentJob = currentJob.ToData(processedPeople);
        // Like currentJob above, history entries, houses, pregnancies and weddings receive the
        // shared processedPeople list, so their conversions can match people already converted.
        data.jobHistory = new List<JobData>();
        foreach (JobsHandler.Job job in jobHistory)
        {
            data.jobHistory.Add(job.ToData(processedPeople));
        }

        //Houses
        data.houses = new List<HouseData>();
        foreach (HouseHandler.House house in houses)
        {
            data.houses.Add(house.ToData(processedPeople));
        }

        //Pregnancies
        data.pregnancies = new List<PregnancyData>();
        foreach (PregnancyHandler.Pregnancy pregnancy in pregnancies)
        {
            data.pregnancies.Add(pregnancy.ToData(processedPeople));
        }

        //Weddings
        if (weddings != null)
        {
            // Only reached when weddings is non-null; otherwise data.weddings keeps whatever the
            // data object already held.
            data.weddings = new WeddingData[weddings.Length];
            for (int i = 0; i < weddings.Length; i++)
            {
                data.weddings[i] = weddings[i].ToData(processedPeople);
            }
        }

        return data;
    }

    /// <summary>
    /// Fills this person from PersonData as the mirror of ToData. The shared processedPeople list
    /// pairs data objects with restored people, so a PersonData met twice yields the same Person
    /// and cycles end. Returns this, or the person already restored from the same data when called
    /// nested.
    /// </summary>
    public BasePerson FromData(PersonData data = null, List<Pair<BasePerson, PersonData>> processedPeople = null)
    {
        if (data == null) { data = new PersonData(); }

        if (processedPeople == null) { processedPeople = new List<Pair<BasePerson, PersonData>>(); }
        else
        {
            foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
            {
                if (PersonDataMatch(processedPair, data))
                {
                    return processedPair.First;
                }
            }
        }

        List<System.Reflection.FieldInfo> personDataFields = new List<System.Reflection.FieldInfo>();
        List<System.Reflection.FieldInfo> listFields = new List<System.Reflection.FieldInfo>();

        // Plain values are copied straight into same-named fields. People, lists of people, jobs,
        // houses, pregnancies and weddings wait until this pair is registered. A null PersonData
        // or list falls to the else branch and is copied as null.
        foreach (System.Reflection.FieldInfo field in data.GetType().GetFields())
        {
            object ourValue = data.GetType().GetField(field.Name).GetValue(data);

            if (ourValue is PersonData)
            {
                personDataFields.Add(field);
            }
            else if (ourValue is List<PersonData>)
            {
                //If this is a list of people, handle when we are assigning references
                listFields.Add(field);
            }
            else if (ourValue is JobData)
            {
                continue;
            }
            else if (ourValue is List<JobData>)
            {
                continue;
            }
            else if (ourValue is List<HouseData>)
            {
                continue;
            }
            else if (ourValue is List<PregnancyData>)
            {
                continue;
            }
            else if (ourValue is WeddingData[])
            {
                continue;
            }
            else
            {
                this.GetType().GetField(field.Name).SetValue(this, ourValue);
            }
        }

        // Registered before recursing so that relatives pointing back at this data resolve to this
        // object.
        processedPeople.Add(new Pair<BasePerson, PersonData>
        {
            First = this,
            Second = data
        });

        // A reference to data already restored is pointed at that person. Otherwise the Person
        // already in the field is refilled, and only an empty field gets a new GameObject with a
        // Person component.
        foreach (System.Reflection.FieldInfo personDataField in personDataFields)
        {
            Person person = (Person)this.GetType().GetField(personDataField.Name).GetValue(this);
            PersonData personData = (PersonData)data.GetType().GetField(personDataField.Name).GetValue(data);

            bool foundMatch = false;
            foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
            {
                if (PersonDataMatch(processedPair, personData))
                {
                    this.GetType().GetField(personDataField.Name).SetValue(this, processedPair.First);
                    foundMatch = true;
                }
            }

            if (foundMatch == false)
            {
                if (person == null)
                {
                    // A new GameObject is created when the field is empty and the data matches
                    // no restored person.
                    GameObject newPersonGO = new GameObject();

                    person = newPersonGO.AddComponent<Person>();
                }

                this.GetType().GetField(personDataField.Name).SetValue(this, person.FromData(personData, processedPeople));
            }
        }

        foreach (System.Reflection.FieldInfo listField in listFields)
        {
            List<Person> people = (List<Person>)this.GetType().GetField(listField.Name).GetValue(this);
            List<PersonData> peopleData = (List<PersonData>)data.GetType().GetField(listField.Name).GetValue(data);
            if (peopleData == null) { continue; }
            if (people == null) { people = new List<Person>(); }

            // The existing list object is cleared and refilled, so its contents follow the saved
            // order exactly.
            people.Clear();

            for (int i = 0; i < peopleData.Count; i++)
            {
                // A placeholder GameObject is added for every entry first so people[i] lines up
                // with peopleData[i]. When a match is found, the slot is swapped for the existing
                // person, and the placeholder is destroyed.
                GameObject newPersonGO = new GameObject();
                people.Add(newPersonGO.AddComponent<Person>());

                bool foundMatch = false;
                foreach (Pair<BasePerson, PersonData> processedPair in processedPeople)
                {
                    if (PersonDataMatch(processedPair, peopleData[i]))
                    {
                        people[i] = (Person)processedPair.First;
                        // Unity defers Destroy until after the current update, by which point the
                        // slot already points at the matched person.
                        Destroy(newPersonGO);
                        foundMatch = true;
                    }
                }

                if (foundMatch == false)
                {
                    people[i].FromData(peopleData[i], processedPeople);
                }
            }

            this.GetType().GetField(listField.Name).SetValue(this, people);
        }

        //Load jobs after people have been loaded, so we can reference them
        if (data.currentJob != null)
        {
            currentJob = currentJob.FromData(data.currentJob, processedPeople);
        }

        // These collections are rebuilt from scratch, so loading twice into one object does not
        // duplicate entries, and a null saved list leaves the collection empty.
        jobHistory.Clear();
        houses.Clear();
        pregnancies.Clear();

        if (data.jobHistory != null)
        {
            for (int i = 0; i < data.jobHistory.Count; i++)
            {
                jobHistory.Add(new JobsHandler.Job());
                // Each slot starts as a blank Job and is replaced by its FromData result, which
                // can reference the people restored above.
                jobHistory[i] = jobHistory[i].FromData(data.jobHistory[i], processedPeople);
            }
        }
        if (data.houses != null)
        {
            for (int i = 0; i < data.houses.Count; i++)
            {
                houses.Add(new HouseHandler.House());
                houses[i] = houses[i].FromData(data.houses[i], processedPeople);
            }
        }
        if (data.pregnancies != null)
        {
            for (int i = 0; i < data.pregnancies.Count; i++)
            {
                pregnancies.Add(new PregnancyHandler.Pregnancy());
                pregnancies[i].FromData(data.pregnancies[i], processedPeople);
            }
        }

        //Weddings
        if (data.weddings != null)
        {
            weddings = new RomanceHandler.Wedding[data.weddings.Length];
            for (int i = 0; i < data.weddings.Length; i++)
            {
                weddings[i] = weddings[i].FromData(data.weddings[i], processedPeople);
            }
        }

        // The GameObject is named first name then surname. restored is set so Start does not
        // regenerate this person.
        gameObject.name = firstName + " " + surname;
        restored = true;

        return this;
    }

    /// <summary>
    /// Matching is by reference, not by field values, so two distinct people with identical details
    /// stay separate.
    /// </summary>
    protected bool PersonMatch(Pair<BasePerson, PersonData> processedPerson, Person personToCheck)
    {
        if (processedPerson == null) { return false; }
        if (processedPerson.First == personToCheck) { return true; }
        return false;
    }

    /// <summary>
    /// Data objects are matched by reference too, which is why ToData emits one PersonData per
    /// person: FromData can then rebuild a shared relative as one object.
    /// </summary>
    protected bool PersonDataMatch(Pair<BasePerson, PersonData> processedPerson, PersonData personToCheck)
    {
        if (processedPerson == null) { return false; }
        if (processedPerson.Second == personToCheck) { return true; }
        return false;
    }

    #endregion

    /// <summary>
    /// Reports age and net worth to leaderboards through Unity's Social API and ignores the
    /// results. The achievement is reported only when custom character settings have not disabled
    /// achievements.
    /// </summary>
    private void deathStats(Person player)
    {
        Social.ReportScore(player.age, "LEADERBOARD_LONGEVITY_ID", (bool success) =>
        {
        });
        Social.ReportScore(player.netWorth, "LEADERBOARD_NET_WORTH_ID", (bool success) =>
        {
        });
        if (CustomCharacterHandler.instance.disableAchievements == false)
        {
            Social.ReportProgress("ACHIEVEMENT_REALLY_NEARLY_THE_END_ID", 100.0, (bool success) =>
            {
            });
        }
    }

    #endregion
}
