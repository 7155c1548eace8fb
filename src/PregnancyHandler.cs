/*
 * Runs pregnancy, birth and adoption for the player and the people linked to them. A chance roll
 * in BabyChanceCheck, a request in TryForBaby, or GetCheatingPregnant picks a would-be mother into
 * the shared mother field and shows a Keep/Adopt/Abort dialog. Keep turns that field into a
 * Pregnancy record due at the carrier's age plus one, while Adopt and Abort can be overruled into
 * Keep. BabyChanceCheck also scans the player, partner, former partners and flings for pregnancies
 * whose due date equals the carrier's age and calls Birth, which either asks for a name per baby
 * or creates babies unnamed, both ending in GenerateBaby. A separate path checks adoption
 * eligibility, builds a candidate child and adds it to the player's children only if accepted.
 */
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class PregnancyHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other code can reach the handler; a later Awake replaces the stored
    /// reference.
    /// </summary>
    public static PregnancyHandler instance;

    /// <summary>
    /// These three dialogs act as templates: each prompt calls Template() and shows the result.
    /// </summary>
    public Dialog pregnancyChooser;

    public Dialog babyNamer;

    public Dialog adoptionWindow;

    /// <summary>
    /// GetPregnant disables this button, and Abort, Adopt and GenerateBaby turn it back on.
    /// </summary>
    public Button tryforBabyButton;

    /// <summary>
    /// The would-be mother is chosen before the pregnancy dialog opens. Keep reads this field, not
    /// its argument, when filling Pregnancy.mother, so it must be set before GetPregnant or
    /// GetCheatingPregnant shows the dialog.
    /// </summary>
    public Person mother;

    /// <summary>
    /// One kept pregnancy, stored in the carrier's pregnancies list; BabyChanceCheck compares
    /// dueDate with the carrier's age to trigger Birth.
    /// </summary>
    [System.Serializable]
    public class Pregnancy
    {
        public Person mother;

        public int agePregnant;

        /// <summary>
        /// Set by Keep to agePregnant + 1; birth fires on the exact age match.
        /// </summary>
        public int dueDate;

        /// <summary>
        /// Keep sets this to 1, or to a drawn count for multiples; Birth loops over it.
        /// </summary>
        public int amountOfBabies;

        #region Save Methods

        public PregnancyData ToData(
            List<Pair<BasePerson, PersonData>> processedPeople)
        {
            var data = new PregnancyData();
            // Fields are copied generically with "mother" passed in, and the mother is converted
            // on her own below through Person.ToData with the same processedPeople list.
            data = DefaultDataConverter.ToData(data, this, "mother");

            // With no mother, the data is returned without a mother entry.
            if (mother == null) {
                return data;
            }
            data.mother = mother.ToData(null, processedPeople);

            return data;
        }

        public void FromData(PregnancyData data,
            List<Pair<BasePerson, PersonData>> processedPeople)
        {
            // Mirrors ToData: generic fields first, then the mother on her own.
            DefaultDataConverter.FromData(data, this, "mother");

            // Missing mother data leaves the current mother field as it is.
            if (data.mother == null) {
                return;
            }
            // FromData needs a Person to call on, so a fresh GameObject with a Person component is
            // made when none exists.
            if (this.mother == null) {
                var go = new GameObject();
                this.mother = go.AddComponent<Person>();
            }
            // The returned BasePerson is cast back to Person and replaces the field.
            mother = (Person)mother.FromData(data.mother, processedPeople);
        }

        #endregion
    }
    
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Rolls natural conception first, then runs Birth for every pregnancy now due, across partner,
    /// player, former partners and flings in that order.
    /// </summary>
    public void BabyChanceCheck()
    {   
        // The partner's age must be between 14 and 55 inclusive; the player's age is not checked.
        if (You.instance.partner != null && You.instance.partner.age <= 55 && You.instance.partner.age >= 14)//Make sure theyre a partner and old enough and not too old
        {
            // Integer Range(1,100) yields 1–99, so values 1–7 pass: 7 of 99 outcomes.
            if (Random.Range(1,100) <= 7) //The chance of becoming pregnant by natural causes
            {
                if(!You.instance.prisoner && !You.instance.partner.prisoner)
                {
                    if(You.instance.transgender) //Transgender = can only get pregnant through controlled means.
                    {
                        return;
                    }
                    else
                    {
                        // Passes for a heterosexual player without checking the partner's gender,
                        // or for a bisexual player whose pair is one "Male" and one "Female".
                        if(You.instance.sexuality == BasePerson._sexuality.heterosexual || 
                           (You.instance.sexuality == BasePerson._sexuality.bisexual && 
                            You.instance.gender == "Male" && 
                            You.instance.partner.gender == "Female") ||
                           (You.instance.sexuality == BasePerson._sexuality.bisexual && 
                            You.instance.gender == "Female" && 
                            You.instance.partner.gender == "Male"))
                        {
                            // For a male player the partner carries; either partner's infertility
                            // blocks conception.
                            if(You.instance.gender == "Male")
                            {
                                if(!You.instance.partner.pregnant && !You.instance.partner.infertile && !You.instance.infertile)
                                {
                                    mother = You.instance.partner;
                                    GetPregnant(You.instance.partner);
                                    // The flag is set right after the dialog opens, before any
                                    // choice; Abort and Adopt clear it again and Keep sets it
                                    // again.
                                    You.instance.partner.pregnant = true;
                                }
                            }
                            else if(You.instance.gender == "Female")
                            {
                                if(!You.instance.pregnant && !You.instance.partner.infertile && !You.instance.infertile)
                                {  
                                    mother = You.instance;
                                    GetPregnant(You.instance);
                                    You.instance.pregnant = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        // The pregnant flag gates each scan, so a carrier whose flag was cleared has their
        // pregnancies skipped.
        if (You.instance.partner != null && You.instance.partner.pregnant)
        {
            for (int i = 0; i < You.instance.partner.pregnancies.Count; i++)
            {                
                // Exact equality: a pregnancy kept at age 25 has dueDate 26 and fires only while
                // the age is 26.
                if(You.instance.partner.pregnancies[i].dueDate == You.instance.partner.age)//If they've reached their due date
                {
                    Birth(You.instance.partner, You.instance.partner.pregnancies[i]);
                }
            }
        }

        if (You.instance.pregnant)
        {
            for (int i = 0; i < You.instance.pregnancies.Count; i++)
            {                
                if(You.instance.pregnancies[i].dueDate == You.instance.age)//If they've reached their due date
                {
                    Birth(You.instance, You.instance.pregnancies[i]);
                }
            }  
        }

        // Former partners and flings stay in these lists, so their pregnancies still reach Birth
        // after the relationship ends.
        for (int i = 0; i < You.instance.previousPartners.Count; i++)
        {
            if(You.instance.previousPartners[i].pregnant)
            {
                for(int j = 0; j < You.instance.previousPartners[i].pregnancies.Count; j++)
                {
                    if(You.instance.previousPartners[i].pregnancies[j].dueDate == You.instance.previousPartners[i].age)
                    {
                        Birth(You.instance.previousPartners[i], You.instance.previousPartners[i].pregnancies[j]);
                    }
                }
            }
        }
        
        for (int i = 0; i < You.instance.flings.Count; i++)
        {
            if(You.instance.flings[i].pregnant)
            {
                for(int j = 0; j < You.instance.flings[i].pregnancies.Count; j++)
                {
                    if(You.instance.flings[i].pregnancies[j].dueDate == You.instance.flings[i].age)
                    {
                        Birth(You.instance.flings[i], You.instance.flings[i].pregnancies[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player-requested attempt. Unlike the natural roll, it checks no infertility or transgender
    /// flag and caps the partner's age at 50.
    /// </summary>
    public void TryForBaby()
    {
        if (You.instance.partner != null && You.instance.partner.age <= 50)//Makes sure theyre a partner and not too old
        {   
            // Range(0,100) yields 0–99; with stability 70, draws 71–99 refuse, 29 of 100 outcomes.
            if(Random.Range(0, 100) > You.instance.relationshipStability)
            {
                EventHandler.instance.GeneralAlert("Pregnancy", "Your partner is not ready for a baby.");
            }
            else
            {
                // Integer Range(1,60) yields 1–59, so 14 of 59 pass. Imprisonment sits in the same
                // condition, so it shows the failure alert.
                if (Random.Range(1, 60) < 15 && !You.instance.prisoner && !You.instance.partner.prisoner) //The chance of becoming pregnant when trying
                {
                    // A failed sexuality check or an existing pregnancy ends the attempt with no
                    // alert at all.
                    if(You.instance.sexuality == BasePerson._sexuality.heterosexual || 
                       (You.instance.sexuality == BasePerson._sexuality.bisexual && 
                        You.instance.gender == "Male" && 
                        You.instance.partner.gender == "Female") ||
                       (You.instance.sexuality == BasePerson._sexuality.bisexual && 
                        You.instance.gender == "Female" && 
                        You.instance.partner.gender == "Male"))
                    {
                        if(You.instance.gender == "Male")
                        {
                            if(!You.instance.partner.pregnant)
                            {
                                mother = You.instance.partner;
                                GetPregnant(You.instance.partner);
                            }
                        }
                        else if(You.instance.gender == "Female")
                        {
                            if(!You.instance.pregnant)
                            {
                                mother = You.instance;
                                GetPregnant(You.instance);
                            }
                        }
                    }
                }
                else
                {
                    if(You.instance.gender == "Male")
                    {
                        EventHandler.instance.GeneralAlert("Pregnancy", "Your partner failed to get pregnant.");
                    }
                    else if(You.instance.gender == "Female")
                    {
                        EventHandler.instance.GeneralAlert("Pregnancy", "You failed to get pregnant.");
                    }
                }
            }
        }
        else
        {
            // No partner, or a partner over 50, gets the same failure text as a failed roll.
            if(You.instance.gender == "Male")
            {
                EventHandler.instance.GeneralAlert("Pregnancy", "Your partner failed to get pregnant.");
            }
            else if(You.instance.gender == "Female")
            {
                EventHandler.instance.GeneralAlert("Pregnancy", "You failed to get pregnant.");
            }
        }
    }
    
    #region Get Pregnant
    /// <summary>
    /// The argument is used only for a male player; for a female player the player is always the
    /// carrier.
    /// </summary>
    public void GetPregnant(Person person)
    {
        string outcome = string.Empty;
        Person pregnantPerson = null;
        if(You.instance.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\n" + "I've become pregnant.");
            outcome = "You've become pregnant.";
            pregnantPerson = You.instance;
        }
        else if(You.instance.gender == "Male")
        {
            EventHandler.instance.GenericEvent("\n" + "My partner, " + You.instance.partner.firstName + ", has become pregnant.");
            outcome = "Your partner, " + You.instance.partner.firstName + ", has become pregnant.";
            pregnantPerson = person;
        }
        
        // Each choice receives the same carrier; "Keep" is the default button and the dialog is
        // modal.
        pregnancyChooser.Template().Show( "Pregnant!",
                        outcome,
                        new DialogActions {
                            { "Keep", () => Keep(pregnantPerson) },
                            { "Adopt", () => Adopt(pregnantPerson) },
                            { "Abort", () => Abort(pregnantPerson) }
                            },
                        "Keep",
                        modal: true,
                        overlayColor: new Color(0,0,0,0.8f));

        tryforBabyButton.interactable = false; //Temporarily disables trying for baby to ensure pregnancy dialog is viewed.

        //Partner happiness changes
        if(You.instance.relationshipStability >= 40)
        {
            // At 40 or more, stability rises by 15, e.g. 50 becomes 65.
            You.instance.relationshipStability += 15;
        }
        else
        {
            // Below 40 a coin flip moves it down or up by 10, e.g. 30 becomes 20 or 40.
            if(Random.Range(0, 2) == 0)
            {
                You.instance.relationshipStability -= 10;
            }
            else
            {
                You.instance.relationshipStability += 10;
            }
        }
    }

    /// <summary>
    /// Sets the mother field itself and shows the same dialog, but does not disable the try button
    /// or change stability.
    /// </summary>
    public void GetCheatingPregnant(Person person)
    {
        string outcome = string.Empty;
        Person pregnantPerson = null;
        if(You.instance.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\n" + "I've become pregnant.");
            outcome = "You've become pregnant.";
            pregnantPerson = You.instance;
            mother = You.instance;
        }
        else if(You.instance.gender == "Male")
        {
            EventHandler.instance.GenericEvent("\n" + "My fling, " + person.firstName + ", has become pregnant.");
            outcome = "Your fling, " + person.firstName + ", has become pregnant.";
            pregnantPerson = person;
            // Adding the fling lets the flings scan in BabyChanceCheck find this pregnancy later.
            You.instance.flings.Add(pregnantPerson);
            mother = pregnantPerson;
        }
        
        pregnancyChooser.Template().Show( "Pregnant!",
                        outcome,
                        new DialogActions {
                            { "Keep", () => Keep(pregnantPerson) },
                            { "Adopt", () => Adopt(pregnantPerson) },
                            { "Abort", () => Abort(pregnantPerson) }
                            },
                        "Keep",
                        modal: true,
                        overlayColor: new Color(0,0,0,0.8f));
    }

    bool Abort(Person person) //When you and your partner choose to get an abortion
    {
        // Range(0,10) yields 0–9, so 0, 1 and 2 overrule the choice: 3 of 10 outcomes.
        int chance = Random.Range(0, 10);//chance your partner wants to keep the baby
        
        if (chance < 3)
        {
            EventHandler.instance.GeneralAlert(string.Empty, "Your partner wants to keep the baby.");
            // Keep records the pregnancy as if it had been chosen.
            Keep( person);
        }
        else
        {
            EventHandler.instance.GeneralAlert(string.Empty, "Your partner agrees with your choice.");
            EventHandler.instance.GenericEvent("\n" + "We decided to have an abortion.");
            
            tryforBabyButton.interactable = true;

            // Only the flag is cleared; no Pregnancy record exists on this path, since only Keep
            // creates one.
            if(You.instance.gender == "Female")
            {
                You.instance.pregnant = false;
            }
            else if(You.instance.gender == "Male")
            {
                person.pregnant = false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same roll, overrule and flag clearing as Abort; only the journal line differs.
    /// </summary>
    bool Adopt(Person person) //When you and your partner choose to give the child away for adoption
    {
        int chance = Random.Range(0, 10);//chance your partner wants to keep the baby
        
        if (chance < 3)
        {
            EventHandler.instance.GeneralAlert(string.Empty, "Your partner wants to keep the baby.");
            Keep( person);
        }
        else
        {
            EventHandler.instance.GeneralAlert(string.Empty, "Your partner agrees with your choice.");
            EventHandler.instance.GenericEvent("\n" + "We decided to put the baby up for adoption once it's born.");
            
            tryforBabyButton.interactable = true;

            if(You.instance.gender == "Female")
            {
                You.instance.pregnant = false;
            }
            else if(You.instance.gender == "Male")
            {
                person.pregnant = false;
            }
        }
        return true;
    }

    bool Keep(Person person) //When you and your partner choose to keep the baby, save the pregnancy
    {
        // Reached from the dialog, or from Abort and Adopt when the partner overrules.
        EventHandler.instance.GenericEvent("\n" + "We decided to keep the child.");

        Pregnancy newPregnancy = new Pregnancy();
        person.pregnant = true;
        newPregnancy.agePregnant = person.age;
        // Pregnant at 25 gives dueDate 26, so birth comes on the next age step.
        newPregnancy.dueDate = person.age + 1;
        newPregnancy.mother = mother;

        if(You.instance.gender == "Male")
        {
            // AssignCorrectMotherToPregnancies later pairs this list with pregnancies by index.
            You.instance.mothersOfChildren.Add(mother);
        }

        //Chance of multiple/amount of babies
        int chance = Random.Range(1, 100);
        // Range(1,100) yields 1–99; values 96–99, 4 of 99 outcomes, go to the multiples branch.
        if(chance <= 95)
        {
            newPregnancy.amountOfBabies = 1;
        }
        else if(chance > 95)//5% chance of multiple babies
        {
            int amountOfBabies = Random.Range(1,4);
            newPregnancy.amountOfBabies = amountOfBabies;

            if(amountOfBabies == 2)
            {
                EventHandler.instance.GenericEvent("\n" + "We are having twins.");
            }
            else if(amountOfBabies == 3)
            {
                EventHandler.instance.GenericEvent("\n" + "We are having triplets.");
            }
            else if(amountOfBabies == 4)
            {
                EventHandler.instance.GenericEvent("\n" + "We are having quadruplets.");
            }
        }   

        // The record goes to the carrier passed in, which is the list BabyChanceCheck scans.
        person.pregnancies.Add(newPregnancy);
        return true;//Must return a bool in order to work.
    }

    /// <summary>
    /// Clears the carrier's flag first, then creates babies through one of two paths.
    /// </summary>
    public void Birth(Person person, Pregnancy pregnancy) //Person here is the person who gave birth.
    {
        //Set mum's pregnant to false
        person.pregnant = false;
        
        // Drawn once per birth, so every baby of one pregnancy gets the same gender.
        int gender = Random.Range(0,2);
        string genderS = string.Empty;
        if(gender == 0)
        {
            genderS = "Male";
        }
        else if(gender == 1)
        {
            genderS = "Female";
        }
        
        //Player
        for (int i = 0; i < pregnancy.amountOfBabies; i++)
        {
            // The carrier's GameObject name identifies the player here.
            if(person.name == "Player")
            {
                // Named path: one modal dialog per baby, and each baby is created only when its
                // name is accepted.
                NameBaby(person, pregnancy, genderS, i);
            }
            else if(person == You.instance.partner)
            {
                NameBaby(person, pregnancy, genderS, i);
            }
            else if(You.instance.previousPartners.Contains(person))
            {
                NameBaby(person, pregnancy, genderS, i);
            }
            else if(You.instance.flings.Contains(person))
            {
                NameBaby(person, pregnancy, genderS, i);
            }
            else
            {
                // This inner loop generates every baby, so the outer per-baby loop stops after it.
                for(int j = 0; j < pregnancy.amountOfBabies; j++)//Checks to see if more than one baby is to be born, and repeats process per baby
                {
                    // Unnamed path for carriers outside the player's circle: babies are created at
                    // once with an empty first name.
                    if (genderS == "Male")
                    {
                        GenerateBaby(string.Empty, pregnancy, person, genderS);
                    }
                    else if (genderS == "Female")
                    {
                        GenerateBaby(string.Empty, pregnancy, person, genderS);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// The heading counts the player's children plus one, e.g. with 2 children it reads "Name baby
    /// #3".
    /// </summary>
    void NameBaby(Person person, Pregnancy pregnancy, string gender, int babyNumber)
    {
        babyNumber++;
        int babyNumberParent = (You.instance.children.Count + 1);

        Dialog babyNamerD = babyNamer.Template();
        babyNamerD.Show("Pregnant!",
                                "Name baby #" + babyNumberParent.ToString("N0") + ", it's a " + gender + "!",
                                new DialogActions {
                                    { "Select Name", () => ValidateBabyName(babyNamerD.GetComponent<BabyNamerDialog>(), babyNamerD.GetComponent<BabyNamerDialog>().babyName, pregnancy, person, gender)}
                                    },
                                "Select Name",
                                modal: true,
                                overlayColor: new Color(0,0,0,0.8f));
    }
    bool ValidateBabyName(BabyNamerDialog babyNamer, string name, Pregnancy pregnancy, Person parent, string gender)
    {
        // A name that fails Validate returns false and creates no baby.
        if (!babyNamer.Validate())
        {
            return false;
        }
        
        GenerateBaby(name, pregnancy, parent, gender);
        return true;
    }

    /// <summary>
    /// Builds the baby as a new GameObject with a Person component, adds it to the player's
    /// children and re-enables the try button.
    /// </summary>
    bool GenerateBaby(string firstName, Pregnancy pregnancy, Person parent, string gender)
    {
        GameObject ga = new GameObject();
        ga.AddComponent<Person>();
        Person baby = ga.GetComponent<Person>();

        // Needs pregnancy.mother set, as Keep does from the mother field; both countries come from
        // the mother's country of residence.
        baby.CountryLivingIn = pregnancy.mother.CountryLivingIn;
        baby.countryOfBirth = pregnancy.mother.CountryLivingIn;

        //Name assigning
        if(!baby.countryOfBirth.reversedName)
        {
            // Normal order: the chosen name comes first. The family name comes from a male player,
            // otherwise the current partner, otherwise the parent passed in.
            baby.firstName = firstName;

            if(You.instance.gender == "Male")
            {
                baby.surname = You.instance.surname;
            }
            else if(You.instance.partner != null)
            {
                baby.surname = You.instance.partner.surname;
            }
            else
            {
                baby.surname = parent.surname;
            }

            baby.fullName = baby.firstName + " " + baby.surname;
        }
        else
        {
            if(You.instance.gender == "Male")
            {
                // Reversed order: the family name goes into firstName and the chosen name into
                // surname, so fullName prints the family name first.
                baby.firstName = You.instance.firstName;
            }
            else if(You.instance.partner != null)
            {
                baby.firstName = You.instance.partner.firstName;
            }
            else
            {
                baby.firstName = parent.firstName;
            }

            baby.surname = firstName;
            baby.fullName = baby.firstName + " " + baby.surname;
        }

        // The GameObject is named after the full name.
        baby.name = baby.fullName;
        
        baby.gender = gender;        
        You.instance.children.Add(baby);

        //Age
        baby.age = 0;

        //Nationality
        baby.nationality = parent.nationality;

        //Happiness
        baby.happiness = Random.Range(15, 100);
        baby.StatsGeneration(baby);

        //Employment
        baby.unemployed = true;
        
        //Set pregnant to false
        if(You.instance.gender == "Female")
        {
            EventHandler.instance.GenericEvent("\n" + "I gave birth to " + baby.firstName + ".");
            // A female player gave birth herself; for a male player the mother's flag is cleared below.
            You.instance.pregnant = false;
        }
        else if(You.instance.gender == "Male")
        {
            // Without a partner no mother is named and her flag is left as Birth set it.
            if(You.instance.partner != null)//Only name the mother when there is a partner
            {
                EventHandler.instance.GenericEvent("\n" + pregnancy.mother.firstName + " gave birth to " + baby.firstName + ".");
                pregnancy.mother.pregnant = false;
            }
            else
            {
                EventHandler.instance.GenericEvent("\n" + baby.firstName + " was born.");
            }
        }
        
        //Re-enable trying for a baby
        tryforBabyButton.interactable = true;

        if(!CustomCharacterHandler.instance.disableAchievements)//Checks if custom character mode is enabled (disables achievements)
        {
            // Reported only when custom character mode has not disabled achievements.
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, success => {});
        }
        return true;//Must return a bool in order to work.
    }

    /// <summary>
    /// Public, parameterless overload, separate from the Adopt(Person) dialog action.
    /// </summary>
    public void Adopt()
    {
        if(canAdopt()) //Ensure you've got the number of rooms for kids and the happiness threshold
        {
            SelectChild();
        }
        else
        {
            EventHandler.instance.GeneralAlert("Declined", "You are not eligible to adopt. \n\nYou need a personal happiness of 75 or above, and have enough bedrooms to support your children.");
        }
    }

    bool canAdopt() //Returns true if player is within conditions to adopt child
    {
        int numberOfBedrooms = 0;
        int kidCount = 0;

        for(int i = 0; i < You.instance.houses.Count; i++)
        {
            // Bedrooms are summed across every house owned.
            numberOfBedrooms += You.instance.houses[i].numberOfBedrooms;
        }

        for(int i = 0; i < You.instance.children.Count; i++)
        {
            // Children who have moved out do not take a bedroom.
            if(!You.instance.children[i].movedOutOfParents)
            {
                kidCount++;
            }
        }

        // && binds tighter than ||, so fame replaces both the happiness and house checks. Famous
        // with 3 bedrooms and 3 children at home still fails.
        if((You.instance.happiness >= 75 && You.instance.houses.Count > 0 || You.instance.famous) && kidCount < numberOfBedrooms)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The candidate child is generated before the dialog; choosing "Leave" destroys it without
    /// adding it to children.
    /// </summary>
    void SelectChild()
    {
        GameObject ga = new GameObject();
        ga.AddComponent<Person>();
        Person adoptedChild = ga.GetComponent<Person>();

        // A random index over the whole country list, 0 to Count-1.
        adoptedChild.countryOfBirth = CountryHandler.instance.country[Random.Range(0, CountryHandler.instance.country.Count)];
        // The child lives in the player's country and takes the player's surname, whatever its
        // country of birth.
        adoptedChild.CountryLivingIn = You.instance.CountryLivingIn;
        
        adoptedChild.AssignGender();
        adoptedChild.firstName = adoptedChild.GetName(adoptedChild.gender);
        adoptedChild.surname = You.instance.surname;
        adoptedChild.fullName = adoptedChild.firstName + " " + adoptedChild.surname;

        adoptedChild.name = adoptedChild.fullName;

        //Age
        adoptedChild.age = Random.Range(1, 16);

        //Nationality
        adoptedChild.nationality = adoptedChild.countryOfBirth.nationality;

        //Happiness
        adoptedChild.happiness = Random.Range(15, 100);
        adoptedChild.StatsGeneration(adoptedChild);

        //Employment
        adoptedChild.unemployed = true;

        adoptedChild.adopted = true;

        string genderString = string.Empty;
        // Any gender other than "Female" is shown as "boy".
        if(adoptedChild.gender == "Female")
        {
            genderString = "girl";
        }
        else
        {
            genderString = "boy";
        }

        // "Adopt" keeps the already built child; "Leave" destroys its GameObject. Both actions
        // return true.
        adoptionWindow.Template().Show( "Accepted",
                                "You have been put forward to adopt a " + genderString + " called " + adoptedChild.firstName + ", age " + adoptedChild.age.ToString() + ". \n\nWhat will you do?",
                                new DialogActions {
                                    { "Adopt", () => adoptChild(adoptedChild) },
                                    { "Leave", () => { Destroy(ga); return true; } },
                                    },
                                "Adopt",
                                modal: true,
                                overlayColor: new Color(0,0,0,0.8f));
    }

    /// <summary>
    /// Adds the child from SelectChild to the player's children. When there is a partner, it
    /// applies the same stability change as GetPregnant.
    /// </summary>
    bool adoptChild(Person child)
    {
        You.instance.children.Add(child);
        EventHandler.instance.GenericEvent("\n" + "I adopted " + child.firstName + ".");

        if(You.instance.partner != null) //Partner happiness changes
        {
            if(You.instance.relationshipStability >= 40)
            {
                You.instance.relationshipStability += 15;
            }
            else
            {
                if(Random.Range(0, 2) == 0)
                {
                    You.instance.relationshipStability -= 10;
                }
                else
                {
                    You.instance.relationshipStability += 10;
                }
            }
        }

        return true; //Must return a bool in order to work.
    }
    #endregion

    //Reassigns mothers to pregnancies from old saves
    public void AssignCorrectMotherToPregnancies()
    {
        // Pairs entries by index: for a male player the i-th pregnancy gets the i-th entry of
        // mothersOfChildren, so that list must be at least as long. A female player is set as her
        // own mother.
        for(int i = 0; i < You.instance.pregnancies.Count; i++)
        {
            if(You.instance.gender == "Male")
            {
                You.instance.pregnancies[i].mother = You.instance.mothersOfChildren[i];
            }
            else
            {
                You.instance.pregnancies[i].mother = You.instance;
            }
        }
    }
}
