/*
 * Represents the player character. On start it builds either a random life or one from the custom
 * character settings, creates both parents as new Person objects that list the player as their
 * child, and derives the player's stats from theirs. It then posts the birth messages, the
 * first-run tutorial and an interval ad check. The static instance set in Awake is the player that
 * other pages read. It also handles renaming through a dialog, and wraps the base save conversion
 * with a YouData object.
 */
using UIWidgets;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class You : Person
{
    /// <summary>
    /// Set in Awake with no duplicate check, so the player object that awakes last is the one
    /// stored here.
    /// </summary>
    public static You instance;

    [Header("Minor Details")]
    public bool firstLove = true;
    public Sprite maleIcon;
    public Sprite femaleIcon;
    public Image personalIcon;
    public string previousJob;
    public Dialog nameChanger;
    public string qualificationText;    //Qualification text is stored to be displayed when the player returns from university

    //Modding
    public string savedGameVersion;

    //Publicity
    public int artistReputation;

    //Lifetime Statistics
    public int totalPaintingsPainted;
    public int totalPaintingsSold;
    public int totalPaintingsSoldValue;

    //Achievements
    [Header("Achievements Variables")]
    public int amountOfFights;
    public int amountOfOwnedHouses;

    Text events;

    [Header("Social Media")]
    public bool onSocialMedia;
    public long socialMediaFollowers;
    public int timesPicturesOfYouDrunk;
    public int timesCelebritySelfies;

    [Header("Prisoner")]
    public int prisonerReputation;
    public bool fugitive;

    [Header("Music Career")]
    public List<BandHandler.Artist> bands = new List<BandHandler.Artist>();

    [Header("Artist Career")]
    public List<ArtistHandler.Painting> paintings = new List<ArtistHandler.Painting>();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // GetString returns an empty string for a missing key, so a default colour scheme name is
        // written only when none is stored yet.
        if (PlayerPrefs.GetString("Colour Scheme") == string.Empty)
        {
            PlayerPrefs.SetString("Colour Scheme", "InstCoffee");
        }

        SaveHandler saveHandler = GameObject.Find("Handlers").GetComponent<SaveHandler>();
        if (saveHandler != null)
        {
            if (saveHandler.SaveExists())
            {
            }
        }

        // Core state is reset before generation, so both the random and custom paths start from
        // age 0 and full health.
        age = 0;
        health = 100;
        alive = true;
        unemployed = true;

        // The custom character handler must already exist here; its flag decides which generator
        // runs.
        if (CustomCharacterHandler.instance.CustomCharacter)
        {
            GenerateCustomCharacter();
        }
        else
        {
            GeneratePlayer();
        }

        // This PlayerPrefs key records that the tutorial alert has been shown, so it appears only
        // on the first start on this device.
        if (!PlayerPrefs.HasKey("regularPlayer"))
        {
            EventHandler.instance.GeneralAlert("Tutorial", "Hey! Thanks for checking out InstLife.\n\nThe age button below is the most important button in the game. Tap this to progress through years of your character's life.\n\nEach tab at the top of the screen controls different parts of your life, take some time to have a look at what options are available.\n\nYou can save the game via the 'Settings Menu' -> 'Save Game'.");
            PlayerPrefs.SetInt("regularPlayer", 1);
        }
    }

    //World Generation(s)

    void GeneratePlayer()
    {
        // With int arguments Random.Range excludes its maximum, so any index from 0 to Count-1 can
        // be drawn.
        countryOfBirth = CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)];
        CountryLivingIn = countryOfBirth;
        nationality = countryOfBirth.nationality;

        AssignGender();

        // In reversed-name countries the family name goes first: a surname is stored in firstName
        // and a given name in surname, so fullName reads family name then given name.
        if (countryOfBirth.reversedName == false)
        {
            firstName = GetName(gender);
            surname = GetSurname();
            fullName = firstName + " " + surname;
        }
        else
        {
            firstName = GetSurname();
            surname = GetName(gender);
            fullName = firstName + " " + surname;
        }

        happiness = 100;

        // Order matters: GenerateMother reads the father's names, age and status, and PlayerStats
        // averages the stats of both parents.
        GenerateFather();
        GenerateMother();
        PlayerStats();

        GameObject.Find("Handlers").GetComponent<AgeHandler>().AgeHeader();

        EventHandler.instance.GenericEvent("You were born a " + gender.ToLower() + ", in " + countryOfBirth.countryName + ".", true);
        EventHandler.instance.GenericEvent("\nYour name is " + fullName + ".", true);

        EventHandler.instance.GeneralAlert("A New Life", "You were born a " + gender + ", in " + countryOfBirth.countryName + ". \n\n" + "You have been named " + fullName + ". \n\n" + "You are " + nationality + ".");
        EducationHandler.instance.TitleCV();
        parentalInformation();

        GameObject.Find("Handlers").GetComponent<JobsHandler>().ConstructCompanyNames();

        // Each new life counts toward the ad interval, and an interval ad is requested once the
        // counter reaches adInterval; the counter is not reset here.
        AdManager.instance.currentLivesCounter++;
        if (AdManager.instance.currentLivesCounter >= AdManager.instance.adInterval)
            AdManager.instance.ShowIntervalAd();
    }

    void GenerateCustomCharacter()
    {
        // The flag is cleared first so the custom settings apply to one life only, and the next
        // new life goes through GeneratePlayer.
        CustomCharacterHandler.instance.CustomCharacter = false;

        countryOfBirth = CustomCharacterHandler.instance.countryOfBirth;
        CountryLivingIn = CustomCharacterHandler.instance.countryOfBirth;
        // Nationality comes from the handler rather than from the birth country, so the two can
        // differ.
        nationality = CustomCharacterHandler.instance.nationality;

        gender = CustomCharacterHandler.instance.gender;
        // SetIcon picks the sprite from the gender string, so gender has to be assigned first.
        SetIcon();

        firstName = CustomCharacterHandler.instance.firstname;
        surname = CustomCharacterHandler.instance.surname;
        fullName = firstName + " " + surname;

        happiness = 100;

        GenerateFather();
        GenerateMother();
        PlayerStats();

        GameObject.Find("Handlers").GetComponent<AgeHandler>().AgeHeader();

        EventHandler.instance.GenericEvent("You were born a " + gender.ToLower() + ", in " + countryOfBirth.countryName + ".", true);
        EventHandler.instance.GenericEvent("\nYour name is " + fullName + ".", true);

        EventHandler.instance.GeneralAlert("A New Life", "You were born a " + gender + ", in " + countryOfBirth.countryName + ". \n\n" + "You have been named " + fullName + ". \n\n" + "You are " + nationality + ".");
        EducationHandler.instance.TitleCV();
        parentalInformation();

        // Only a positive starting balance replaces bankBalance; zero or a negative value leaves
        // it unchanged.
        if (CustomCharacterHandler.instance.startingBankBalance > 0)
        {
            bankBalance = CustomCharacterHandler.instance.startingBankBalance;
        }

        if (CustomCharacterHandler.instance.startWithGenderDysphoria)
        {
            // This takes the first special illness whose name contains the phrase. Contains is
            // case-sensitive, so the match depends on the list's exact casing.
            var dysphoria = IllnessHandler.instance.special.Find(x => x.name.Contains("gender dysphoria"));
            illnesses.Add(dysphoria);
        }

        GameObject.Find("Handlers").GetComponent<JobsHandler>().ConstructCompanyNames();

        AdManager.instance.currentLivesCounter++;
        if (AdManager.instance.currentLivesCounter >= AdManager.instance.adInterval)
            AdManager.instance.ShowIntervalAd();
    }

    #region Gender

    void AssignGender()
    {
        // Range(0, 2) returns 0 or 1, giving an even split between the two genders.
        int coinFlip = UnityEngine.Random.Range(0, 2);
        if (coinFlip == 0)
        {
            gender = "Male";
        }
        else if (coinFlip == 1)
        {
            gender = "Female";
        }

        SetIcon();
    }

    public void SetIcon()
    {
        // The gender is read through the static instance, not this object. Any value other than
        // the two strings leaves the sprite unchanged.
        if (instance.gender == "Male")
        {
            personalIcon.sprite = maleIcon;
        }
        else if (instance.gender == "Female")
        {
            personalIcon.sprite = femaleIcon;
        }
    }

    #endregion

    #region Parents

    public void GenerateFather()
    {
        // Each parent is a new scene object carrying a Person component. CompleteGeneration runs
        // before the gender and names are overwritten below.
        GameObject fatherObject = new GameObject();
        fatherObject.AddComponent<Person>();
        father = fatherObject.GetComponent<Person>();
        father.CompleteGeneration();
        father.gender = "Male";

        // In normal order the father shares the player's surname. In reversed order he shares the
        // player's firstName, which holds the family name there.
        if (countryOfBirth.reversedName == false)
        {
            father.firstName = father.GetName(father.gender);
            father.surname = surname;
            father.fullName = father.firstName + " " + father.surname;
        }
        else
        {
            father.firstName = firstName;
            father.surname = father.GetName(father.gender);
            father.fullName = father.firstName + " " + father.surname;
        }

        fatherObject.name = father.fullName;
        // The upper bound is excluded, so the father is 15 to 51 years old.
        father.age = UnityEngine.Random.Range(15, 52);

        father.nationality = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().nationality;

        father.happiness = UnityEngine.Random.Range(15, 100);
        father.CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().countryOfBirth;


        // The player is looked up by the Player tag rather than through this, so a tagged object
        // with a You component must exist.
        father.children.Add(GameObject.FindGameObjectWithTag("Player").GetComponent<You>());

        StatsGeneration(father);
        // EducationUpToSpeed uses the age set above to decide which schooling stages and grades
        // the parent receives.
        father.GetComponent<Person>().EducationUpToSpeed(father.GetComponent<Person>());
        father.unemployed = false;
    }

    public void GenerateMother()
    {
        GameObject motherObject = new GameObject();
        motherObject.AddComponent<Person>();
        mother = motherObject.GetComponent<Person>();
        mother.CompleteGeneration();
        mother.gender = "Female";

        if (countryOfBirth.reversedName == false)
        {
            // Range(0, 3) makes one parent pair in three unmarried (Taken) with a surname of her
            // own, and two in three married, with the mother sharing the father's family name.
            int chance = UnityEngine.Random.Range(0, 3);

            if (chance == 0)
            {
                mother.firstName = mother.GetName(mother.gender);
                mother.surname = GetSurname();
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = RelationshipStatus.Taken;
                father.relationshipStatus = RelationshipStatus.Taken;
            }
            else
            {
                mother.firstName = mother.GetName(mother.gender);
                mother.surname = father.surname;
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = RelationshipStatus.Married;
                father.relationshipStatus = RelationshipStatus.Married;
            }
        }
        else
        {
            int chance = UnityEngine.Random.Range(0, 3);

            if (chance == 0)
            {
                mother.firstName = GetSurname();
                mother.surname = mother.GetName(mother.gender);
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = RelationshipStatus.Taken;
                father.relationshipStatus = RelationshipStatus.Taken;
            }
            else
            {
                // In reversed order the family name sits in firstName, so a married mother copies
                // the father's firstName.
                mother.firstName = father.firstName;
                mother.surname = mother.GetName(mother.gender);
                mother.fullName = mother.firstName + " " + mother.surname;
                mother.relationshipStatus = RelationshipStatus.Married;
                father.relationshipStatus = RelationshipStatus.Married;
            }
        }

        motherObject.name = mother.fullName;

        // minusChance is 0 to 3 and plusChance is 4 to 14, so the mother is usually within three
        // years of the father. She can be 4 to 14 years older only when mainChance is 71 to 90 and
        // the father is 35 to 49; for example, a father of 40 with plusChance 10 gives a mother of
        // 50.
        int mainChance = UnityEngine.Random.Range(0, 100);
        int minusChance = UnityEngine.Random.Range(0, 4);
        int plusChance = UnityEngine.Random.Range(4, 15);
        if (father.age >= 50)
        {
            // A father of 50 or 51 gets a mother who is 0 to 3 years younger.
            mother.age = father.age - minusChance;
        }
        else if (mainChance >= 0 && mainChance <= 70)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
                mother.age = father.age + minusChance;
            else
                mother.age = father.age - minusChance;
        }
        else if (mainChance > 70 && mainChance <= 90 && father.age >= 35)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
                mother.age = father.age + plusChance;
            else
                mother.age = father.age - minusChance;
        }
        else if (mainChance > 90 && father.age >= 50)
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
                mother.age = father.age + minusChance;
            else
                mother.age = father.age - minusChance;
        }
        else
        {
            if (UnityEngine.Random.Range(0, 2) == 1)
                mother.age = father.age + minusChance;
            else
                mother.age = father.age - minusChance;
        }

        mother.nationality = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().nationality;

        mother.happiness = UnityEngine.Random.Range(15, 100);
        mother.CountryLivingIn = GameObject.FindGameObjectWithTag("Player").GetComponent<You>().countryOfBirth;

        mother.children.Add(GameObject.FindGameObjectWithTag("Player").GetComponent<You>());

        mother.partner = father;
        // These lines override the Taken status set above, so both parents end up Married, each as
        // the other's partner.
        mother.relationshipStatus = RelationshipStatus.Married;
        father.partner = mother;
        father.relationshipStatus = RelationshipStatus.Married;

        StatsGeneration(mother);
        mother.GetComponent<Person>().EducationUpToSpeed(mother.GetComponent<Person>());
        mother.unemployed = false;
    }

    #endregion

    #region Genetic Inheritance

    void PlayerStats()
    {
        // Draws run from 0 to 99: AA for 0 to 24, AS for 25 to 74 and SS for 75 to 99.
        int inheritance = UnityEngine.Random.Range(0, 100);

        if (inheritance >= 0 && inheritance < 25)
        {
            traitType = "AA";
        }
        else if (inheritance >= 25 && inheritance < 50)
        {
            traitType = "AS";
        }
        else if (inheritance >= 50 && inheritance < 75)
        {
            traitType = "AS";
        }
        else if (inheritance >= 75 && inheritance <= 100)
        {
            traitType = "SS";
        }

        //Average Build

        if (traitType == "AS")
        {
            // This branch and the next both set each stat to the mean of the parents' values, so
            // the drawn trait type does not change the result.
            artistic = (father.artistic + mother.artistic) / 2;
            appearance = (father.appearance + mother.appearance) / 2;
            fitness = (father.fitness + mother.fitness) / 2;
            intelligence = (father.intelligence + mother.intelligence) / 2;
            musical = (father.musical + mother.musical) / 2;
            social = (father.social + mother.social) / 2;
        }
        else if (traitType == "AA" || traitType == "SS")
        {
            artistic = (father.artistic + mother.artistic) / 2;
            appearance = (father.appearance + mother.appearance) / 2;
            fitness = (father.fitness + mother.fitness) / 2;
            intelligence = (father.intelligence + mother.intelligence) / 2;
            musical = (father.musical + mother.musical) / 2;
            social = (father.social + mother.social) / 2;
        }
    }

    #endregion

    #region Misc.

    private void parentalInformation()
    {
        // The word stays empty for any gender other than the two strings, which leaves a gap in
        // the message.
        string sex = string.Empty;

        if (gender.ToLower() == "male")
            sex = "son";
        else if (gender.ToLower() == "female")
            sex = "daughter";

        EventHandler.instance.GenericEvent("\nYou are the " + sex + " of: \n" + father.fullName + " (Father), " + father.age + ". \n" + mother.fullName + " (Mother), " + mother.age + ".", true);
    }

    public void ChangeName()
    {
        var dialog = nameChanger.Template();
        var actions = new DialogActions();
        // The delegate reads newName when the Rename button is pressed, not when the dialog is
        // built, and hands ValidateRename's result back to the dialog.
        actions.Add("Rename", delegate () { return ValidateRename(dialog.GetComponent<NameChanger>(), dialog.GetComponent<NameChanger>().newName); });
        dialog.Show("Name Change", "Your new name:", actions
            , "Rename", null, null, true, null
            , new Color(0, 0, 0, 0.8f), null);
    }

    bool ValidateRename(NameChanger nameChanger, string name)
    {
        // An invalid name leaves the current name untouched.
        if (!nameChanger.Validate())
        {
            return false;
        }

        Rename(name);
        return true;
    }

    private void Rename(string newName)
    {
        if (countryOfBirth.reversedName == false)
        {
            // The first name is written through the static instance, while fullName uses this
            // object's fields; they agree when this object is the stored player.
            You.instance.firstName = newName;
            fullName = newName + " " + surname;
        }
        else
        {
            // This mirrors the birth order: with reversed names the family name is stored in
            // firstName and the given name in surname.
            surname = newName;
            fullName = firstName + " " + newName;
        }

        EventHandler.instance.GenericEvent("\nI am now named " + newName + ".", false);
    }

    #endregion

    /// <summary>
    /// The new keyword hides the base method. A fresh YouData and processed-people list are created
    /// when none is passed, so the base conversion fills a YouData object.
    /// </summary>
    public new YouData ToData(YouData data = null, List<Pair<BasePerson, PersonData>> processedPeople = null)
    {
        if (data == null)
        {
            data = new YouData();
        }
        if (processedPeople == null)
        {
            processedPeople = new List<Pair<BasePerson, PersonData>>();
        }
        return (YouData)base.ToData(data, processedPeople);
    }

    public new You FromData(YouData data = null, List<Pair<BasePerson, PersonData>> processedPeople = null)
    {
        if (data == null)
        {
            data = new YouData();
        }
        if (processedPeople == null)
        {
            processedPeople = new List<Pair<BasePerson, PersonData>>();
        }
        base.FromData(data, processedPeople);
        gameObject.name = "Player"; // generating new person as player creates a copy of existing player
        return this;
    }
}
