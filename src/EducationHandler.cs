/*
 * Runs the character's schooling from the starting age through secondary school, college and
 * university, one Educate call at a time. Each call compares You.instance's age, intelligence and
 * education flags against fixed ages to start or finish a stage, set grades, add qualification
 * lines to qualList and update the CV rank. The college and university offers, and the degree
 * choice, are UIWidgets dialogs. Their callbacks (OffToCollege, OffToUni, SelectDegree and the
 * refusals) set the flags that later Educate calls read. GetGrade and getUniDegree fill the
 * private grade fields, which must be set before the graduation messages read them.
 */
using System;
using UnityEngine;
using UIWidgets;
using UnityEngine.UI;


public class EducationHandler : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; if several instances exist, the last to wake is the one
    /// returned.
    /// </summary>
    public static EducationHandler instance;
    public Text qualList;
    public Button quitSchool;
    public Button GoBackToUniversityButton;
    public Dialog dialogBox;
    public Dialog degreeSelector;
    public Dropdown degreeList;
    public TextAsset degreeData;
    /// <summary>
    /// Holds the degree names split from degreeData. It keeps its serialized contents when no asset
    /// is assigned.
    /// </summary>
    public string[] dialogLines;
    public HouseHandler.House studentAccomadation;
    string averageGrade;
    string uniGrade;
    /// <summary>
    /// Both counts are filled by GetGrade and read by the graduation branches of Educate that
    /// follow it.
    /// </summary>
    int amountRecentQualifications;
    int amountRecentCollegeQualifications;
    /// <summary>
    /// True until SelectDegree first runs. While true, Educate fixes uniLeavingAge at 20 for high
    /// intelligence, and SelectDegree gives a two-year course instead of three.
    /// </summary>
    public bool uniFirstTime = true;
    int universityYear;
    public SocialHandler social;
    public VicesHandler vices;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    public void Start()
    {
        LoadDegrees();
    }

    /// <summary>
    /// Draws ten names independently, so the dropdown can show a name more than once. Options are
    /// appended without clearing, so each call adds ten more.
    /// </summary>
    public void LoadDegrees()
    {
        if (degreeData != null)
        {
            // Splitting on both line-end characters drops the '\r' of CRLF files and the empty
            // entries of blank lines and a trailing newline.
            dialogLines = degreeData.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }

        for (int i = 0; i < 10; i++)
        {
            // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length
            // - 1 can be picked.
            int rndline = UnityEngine.Random.Range(0, dialogLines.Length);
            Dropdown.OptionData option = new Dropdown.OptionData()
            {
                text = dialogLines[rndline],
            };
            degreeList.options.Add(option);
        }
    }

    public void Educate()
    {

        // School starts only on the call where age is exactly 6. The leaving age chosen here is
        // what every secondary-school check below compares against.
        if (You.instance.age == 6)
        {

            EventHandler.instance.GenericEvent("\nI started School.", false);
            You.instance.inEducation = true;
            
            if (You.instance.intelligence >= 95)
            {
                You.instance.schoolLeavingAge = 15;
            }
            else
            {
                You.instance.schoolLeavingAge = 16;
            }
        }


        // From age 12, a character still in education can quit, and gains 2 to 4 followers on each
        // call.
        if (You.instance.inEducation && You.instance.age >= 12)
        {
            quitSchool.interactable = true;
            You.instance.socialMediaFollowers += UnityEngine.Random.Range(2, 5);
        }
        else
        {
            quitSchool.interactable = false;
        }

        if (You.instance.inEducation && !You.instance.dropout)
        {
            // At least one of these three branches matches whenever age equals schoolLeavingAge,
            // so secondary school is always closed on that call. The first branch (intelligence 10
            // or below) always records zero qualifications at grade U.
            if (You.instance.age == You.instance.schoolLeavingAge && You.instance.intelligence <= 10)
            {
                GetGrade();
                quitSchool.interactable = false;
                EventHandler.instance.GenericEvent("\nI failed to graduate from secondary school.", false);

                You.instance.GCSEAmount = 0;
                You.instance.GCSEGrade = "U";
                You.instance.happiness -= 5;
                You.instance.inEducation = false;
                You.instance.unemployed = true;
                You.instance.secondarySchool = false;


                qualList.text += "\n\n" + You.instance.GCSEAmount + " qualifications from Secondary School.";
                CVRank();
            }
            else if (You.instance.age == You.instance.schoolLeavingAge && You.instance.intelligence >= 95 && You.instance.inEducation)
            {
                GetGrade();
                quitSchool.interactable = false;
                EventHandler.instance.GenericEvent("\nI graduated from Secondary School, a year early, with " + amountRecentQualifications + " qualification(s) at grade " + averageGrade + ".", false);

                You.instance.GCSEAmount = amountRecentQualifications;
                You.instance.GCSEGrade = averageGrade;
                // Happiness rises by twice the qualification count. For example, intelligence 57
                // gives 57 / 10 = 5 qualifications and +10 happiness.
                You.instance.happiness += amountRecentQualifications * 2;
                You.instance.secondarySchool = true;
                You.instance.inEducation = false;
                You.instance.unemployed = true;

                qualList.text += "\n\n" + You.instance.GCSEAmount + " Secondary Diploma qualification(s) at " + You.instance.GCSEGrade + " grade.";
                CVRank();
            }
            else if (You.instance.age == You.instance.schoolLeavingAge && !qualList.text.Contains("Secondary Diploma"))
            {
                GetGrade();
                quitSchool.interactable = false;
                EventHandler.instance.GenericEvent("\nI graduated from Secondary School with " + amountRecentQualifications + " qualification(s) at grade " + averageGrade + ".", false);

                You.instance.GCSEAmount = amountRecentQualifications;
                You.instance.GCSEGrade = averageGrade;
                You.instance.happiness += amountRecentQualifications * 2;
                You.instance.secondarySchool = true;
                You.instance.inEducation = false;
                You.instance.unemployed = true;

                qualList.text += "\n\n" + You.instance.GCSEAmount + " Secondary Diploma qualification(s) at " + You.instance.GCSEGrade + " grade.";
                CVRank();
            }
        }

        // && binds tighter than ||, so this reads as (leaving age, four or more qualifications,
        // out of education) or (one year before leaving age, intelligence 95 or more, out of
        // education).
        if (You.instance.age == You.instance.schoolLeavingAge && You.instance.GCSEAmount >= 4 && !You.instance.inEducation
            || You.instance.age == You.instance.schoolLeavingAge - 1 && You.instance.intelligence >= 95 && !You.instance.inEducation)
        {
            // Only grades C, B, A and A* lead to the offer; D, E, F and U get no dialog.
            if (You.instance.GCSEGrade == "C" || You.instance.GCSEGrade == "B" || You.instance.GCSEGrade == "A" || You.instance.GCSEGrade == "A*")
            {
                dialogBox.Template().Show("Going Away To College", "You have got enough qualifications to go to higher education.\n\nWill you go?",
                new DialogActions().Add("Yes", OffToCollege)
                .Add("No", NoToCollege), "Yes", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
            }
        }

        if (You.instance.inEducation && !You.instance.dropout)
        {
            // GetGrade runs on every call in education, so amountRecentCollegeQualifications is
            // rolled again each call and only the roll made in the graduating call is kept.
            GetGrade();
          
            if (You.instance.age == You.instance.collegeLeavingAge && You.instance.intelligence >= 95 && You.instance.college)
            {
                EventHandler.instance.GenericEvent("\nI graduated from Higher Education, a year early, with " + amountRecentCollegeQualifications + " qualification(s) at grade " + averageGrade + ".", false);
                You.instance.ALevelAmount = amountRecentCollegeQualifications;
                You.instance.ALevelGrade = averageGrade;
                You.instance.college = true;
                // The rise uses the secondary-school count, which is intelligence / 10;
                // intelligence 80 gives +24.
                You.instance.happiness += amountRecentQualifications * 3;
                qualList.text += "\n\n" + You.instance.ALevelAmount + " qualification(s) from Higher Education at " + You.instance.ALevelGrade + " grade.";
                You.instance.inEducation = false;
                CVRank();
            }
            else if (You.instance.age == You.instance.collegeLeavingAge && You.instance.inEducation && You.instance.college)
            {
                EventHandler.instance.GenericEvent("\nI graduated from Higher Education with " + amountRecentCollegeQualifications + " qualification(s) at grade " + averageGrade + ".", false);
                You.instance.ALevelAmount = amountRecentCollegeQualifications;
                You.instance.ALevelGrade = averageGrade;
                You.instance.college = true;
                You.instance.happiness += amountRecentQualifications * 3;
                qualList.text += "\n\n" + You.instance.ALevelAmount + " qualification(s) from Higher Education at " + You.instance.ALevelGrade + " grade.";
                You.instance.inEducation = false;
                CVRank();
            }
        }

        // Grouped as in the college check: an 18-year-old college leaver with at least two
        // A-levels, or a 17-year-old with intelligence 95 or more, when neither is in education.
        if (You.instance.age == 18 && You.instance.college && You.instance.ALevelAmount >= 2 && !You.instance.dropout && !You.instance.inEducation
            || You.instance.age == 17 && You.instance.intelligence >= 95 && !You.instance.inEducation)
        {
            if (You.instance.ALevelGrade == "C" || You.instance.ALevelGrade == "B" || You.instance.ALevelGrade == "A" || You.instance.ALevelGrade == "A*")
            {
                dialogBox.Template().Show("Party Time", "You have got enough qualifications to go to University.\n\nWill you go?",
                new DialogActions().Add("Yes", OffToUni)
                .Add("No", NoToUni), "Yes", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
            }
        }

       
        // The degree picker opens only while degree is empty, at 19, or at 18 for high
        // intelligence. Choosing a degree fills degree and stops it from opening again.
        if (You.instance.university && You.instance.age == 19 && You.instance.degree == string.Empty
            || You.instance.university && You.instance.age == 18 && You.instance.intelligence >= 95 && You.instance.degree == string.Empty)
        {
            
            Dialog degreeDialog = degreeSelector.Template();

            degreeDialog.Show("Degree Selector", "Your University offers:",
                            new DialogActions().Add("Select", () => { return ValidateDegreeName(degreeDialog.GetComponent<DegreeSelectorHelper>()); }),
                            "Select", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
        }

        // This runs on every call while uniFirstTime is true. SelectDegree replaces the value with
        // age + 2 when a degree is picked.
        if (You.instance.intelligence >= 95 && uniFirstTime)
        {
            You.instance.uniLeavingAge = 20;
        }

       

        if (You.instance.university && You.instance.inEducation)
        {
            social.SocialChance();
            vices.AlwaysVice();
            // Each university year moves the bank balance by a net -2,500.
            You.instance.bankBalance += 500;
            You.instance.bankBalance -= 3000;
            You.instance.social += UnityEngine.Random.Range(0, 3); // ++ social per year
            universityYear++;
            You.instance.socialMediaFollowers += UnityEngine.Random.Range(5, 15); 
        }

        // Graduation happens on the call where age equals uniLeavingAge. getUniDegree sets
        // uniGrade before the message reads it, and also applies the degree bonuses and CV rank.
        if (You.instance.age == You.instance.uniLeavingAge && You.instance.university && You.instance.inEducation)
        {
            getUniDegree();
            EventHandler.instance.GenericEvent("\nI graduated from University with a " + uniGrade + " in " + You.instance.degree + ".", false);
            You.instance.degreeClassification = uniGrade;
            You.instance.university = true;
            You.instance.inEducation = false;
            qualList.text += "\n\n" + You.instance.degreeClassification + " in " + You.instance.degree + " from University.";
            quitSchool.interactable = false;

            if(CustomCharacterHandler.instance.disableAchievements == false)
            {
                // The result passed to the callback is ignored.
                Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {
                    
                });
            }
        }

    }

    bool OffToCollege()
    {
        EventHandler.instance.GenericEvent("\nI started college.", false);
        You.instance.college = true;
        You.instance.inEducation = true;
        // The course lasts two years: starting at 16 gives a collegeLeavingAge of 18.
        You.instance.collegeLeavingAge = You.instance.age + 2;
        quitSchool.GetComponentInChildren<Text>().text = "Dropout (College)";

        return true;
    }

    bool NoToCollege()
    {
        EventHandler.instance.GenericEvent("\nI decided not to go to College.", false);
        You.instance.inEducation = false;
        You.instance.college = false;
        quitSchool.interactable = false;

        return true;
    }

    bool OffToUni()
    {
        EventHandler.instance.GenericEvent("\nI started University.", false);
        You.instance.university = true;
        You.instance.inEducation = true;
        GoBackToUniversityButton.interactable = false;
        quitSchool.GetComponentInChildren<Text>().text = "Dropout (University)";
        return true;
    }

    bool NoToUni()
    {
        EventHandler.instance.GenericEvent("\nI decided not to go to University.", false);
        You.instance.inEducation = false;
        You.instance.university = false;
        quitSchool.interactable = false;

        return true;
    }

    /// <summary>
    /// When the helper's Validate fails, SelectDegree is skipped, the Select action gets false, and
    /// no study state changes.
    /// </summary>
    bool ValidateDegreeName(DegreeSelectorHelper degreeSelector)
    {
        if (!degreeSelector.Validate())
        {
            return false;
        }

        SelectDegree();

        return true;
    }

    bool SelectDegree()
    {
        EventHandler.instance.GenericEvent("\nI am studying " + You.instance.degree + ".", false);

        if (uniFirstTime)
        {
            // A first degree starting at 19 ends at 21; any later degree starting at 25 ends at
            // 28.
            You.instance.uniLeavingAge = You.instance.age + 2;
        }
        else if (!uniFirstTime)
        {
            You.instance.uniLeavingAge = You.instance.age + 3;
        }

        uniFirstTime = false;
        You.instance.inEducation = true;
        You.instance.university = true;
        // Clearing dropout lets the inEducation && !dropout checks in Educate apply again after an
        // earlier quit.
        You.instance.dropout = false;
        You.instance.eligbleForUni = true;
        MenuHandler.instance.OpenEventsPage();
        GoBackToUniversityButton.interactable = false;

        return true;
    }

    void GetGrade()
    {
        // Integer division drops the remainder, so intelligence 57 gives 5 qualifications.
        amountRecentQualifications = You.instance.intelligence / 10;
        // int Random.Range excludes its upper bound, so this gives 2, 3 or 4.
        amountRecentCollegeQualifications = UnityEngine.Random.Range(2,5);

        // Ranges are tested in order and the first match wins, so 32 gives E and 42 gives D. At 10
        // or below no branch matches, and averageGrade keeps its previous value.
        if(You.instance.intelligence > 10 && You.instance.intelligence <= 21)
        {
            averageGrade = "F";
        }
        else if (You.instance.intelligence >= 22 && You.instance.intelligence <= 32)
        {
            averageGrade = "E";
        }
        else if (You.instance.intelligence >= 32 && You.instance.intelligence <= 42)
        {
            averageGrade = "D";
        }
        else if (You.instance.intelligence >= 42 && You.instance.intelligence <= 65)
        {
            averageGrade = "C";
        }
        else if (You.instance.intelligence >= 66 && You.instance.intelligence <= 75)
        {
            averageGrade = "B";
        }
        else if (You.instance.intelligence >= 76 && You.instance.intelligence <= 87)
        {
            averageGrade = "A";
        }
        else if (You.instance.intelligence >= 88)
        {
            averageGrade = "A*";
        }
    }

    void getUniDegree()
    {
        // Bands are 0 to 39 Fail, 40 to 49 Third, 50 to 59 2:2, 60 to 69 2:1, and 70 or more
        // First; for example, 64 gives a 2:1.
        if (You.instance.intelligence >= 0 && You.instance.intelligence <= 39)
        {
            uniGrade = "Fail";
        }
        else if (You.instance.intelligence >= 40 && You.instance.intelligence <= 49)
        {
            uniGrade = "Third";
        }
        else if (You.instance.intelligence >= 50 && You.instance.intelligence <= 59)
        {
            uniGrade = "2:2";
        }
        else if (You.instance.intelligence >= 60 && You.instance.intelligence <= 69)
        {
            uniGrade = "2:1";
        }
        else if (You.instance.intelligence >= 70)
        {
            uniGrade = "First";
        }
        degreeStatBonuses();
        CVRank();
    }

    /// <summary>
    /// Only the first matching keyword counts, so a degree whose name contains both "Art" and
    /// "Science" gets only the artistic bonus. "Graduate" is always appended. Random.Range excludes
    /// its upper bound, so subjectBonus is 5 to 9 and generalBonus is 1 to 4.
    /// </summary>
    void degreeStatBonuses()
    {
        int subjectBonus = UnityEngine.Random.Range(5, 10);
        int generalBonus = UnityEngine.Random.Range(1, 5);

        if (You.instance.degree.Contains("Art"))
        {
            You.instance.artistic += subjectBonus;
        }
        else if (You.instance.degree.Contains("Busi"))
        {
            // _CVRank is a string, and each degree or rank appends a word to it instead of
            // replacing it.
            You.instance._CVRank += "Business";
        }
        else if (You.instance.degree.Contains("Compu") || You.instance.degree.Contains("Hardware") || You.instance.degree.Contains("Software"))
        {
            You.instance._CVRank += "Computer";
        }
        else if(You.instance.degree.Contains("Edu") || You.instance.degree.Contains("Teach"))
        {
            You.instance._CVRank += "Education";
        }
        else if(You.instance.degree.Contains("Health") || You.instance.degree.Contains("Medical") || You.instance.degree.Contains("Nursing"))
        {
            You.instance._CVRank += "Medical";
        }
        else if(You.instance.degree.Contains("Music"))
        {
            You.instance.musical += subjectBonus;
        }
        else if (You.instance.degree.Contains("Physical") || You.instance.degree.Contains("Sport"))
        {
            You.instance.fitness += subjectBonus;
        }
        else if (You.instance.degree.Contains("Science") || You.instance.degree.Contains("Bio") || You.instance.degree.Contains("Chemistry"))
        {
            You.instance._CVRank += "Science";
        }
        You.instance._CVRank += "Graduate";
        You.instance.intelligence += generalBonus;
        You.instance.social += generalBonus;
        You.instance.degreeCount++;
    }

    public void QuitSchool()
    {
        // The message and what gets cleared depend only on age: under 16 is school, 16 to 20 is
        // college, and 21 or over is university, which also empties degree and
        // degreeClassification.
        if (You.instance.age < 16)
        {
            EventHandler.instance.GenericEvent("I decided to quit school.", false);
        }
        else if (You.instance.age >= 16 && You.instance.age < 21)
        {
            EventHandler.instance.GenericEvent("\nI decided to quit college.", false);
        }
        else if (You.instance.age >= 21)
        {
            EventHandler.instance.GenericEvent("\nI decided to quit university.", false);
            You.instance.degree = string.Empty;
            You.instance.degreeClassification = string.Empty;
        }
        EventHandler.instance.GeneralAlert("Dropout", "You have left education.");
        // Setting dropout stops the grading and graduation blocks of Educate, which all require
        // !dropout.
        You.instance.dropout = true;
        You.instance.inEducation = false;
        quitSchool.interactable = false;

        // Partners argue only if net worth is under 1,000,000. A Crazy partner always argues.
        // Others argue when the roll is 75 or less, 76 of the 100 values from 0 to 99.
        if(You.instance.partner != null && You.instance.netWorth < 1000000)
        {
            if(You.instance.partnerPersonality == BasePerson.PartnerPersonalityType.Crazy)
            {
                RomanceHandler.instance.argument("I dropped out of education");
            }

            else
            {
                if(UnityEngine.Random.Range(0,100) <= 75)
                {
                    RomanceHandler.instance.argument("I dropped out of education");
                }
            }
        }
    }

    /// <summary>
    /// Each call appends one word, so repeated calls pile up entries in _CVRank. The first matching
    /// branch wins: college and university with 12 years' experience and 3 degrees gives High. With
    /// no college and no secondary school, nothing is added.
    /// </summary>
    public void CVRank()
    {

        if (You.instance.college && You.instance.university && You.instance.yearsOfExperience >= 10 && You.instance.degreeCount >= 5)
        {
            You.instance._CVRank += "Genius";
        }

        else if (You.instance.college && You.instance.university && You.instance.yearsOfExperience >= 10)
        {
            You.instance._CVRank += "High";
        }

        else if (You.instance.college && You.instance.university)
        {
            You.instance._CVRank += "Medium";
        }

        else if (You.instance.college && !You.instance.university)
        {
            You.instance._CVRank += "Low";
        }

        else if (!You.instance.college && You.instance.secondarySchool)
        {
            You.instance._CVRank += "Low";
        }
    }

    /// <summary>
    /// Shows the same degree picker that Educate offers, with an extra Cancel action, so a degree
    /// can be chosen again after leaving.
    /// </summary>
    public void GoBackToUniversity()
    {
        Dialog degreeDialog = degreeSelector.Template();

        degreeDialog.Show("Degree Selector", "Your University offers:",
                                        new DialogActions().Add("Select", () => { return ValidateDegreeName(degreeDialog.GetComponent<DegreeSelectorHelper>()); })
                                        .Add("Cancel", Dialog.Close),
                                        "Select", null, null, true, null, modalKey: new Color(0f, 0f, 0f, 0.8f));
    }

    public void TitleCV()
    {
        // A surname ending in a lowercase s, after trimming, gets a bare apostrophe: a name ending
        // in Jones gives "Jones' CV". Other surnames get "'s".
        if (You.instance.surname.Trim().EndsWith("s"))
        {
            // The size and bold tags are Unity rich-text markup rendered by the Text component.
            qualList.text += "\n\n" + "<size=60><b>" + You.instance.fullName + "' CV</b></size>";
        }

        else
        {
            qualList.text += "\n\n" + "<size=60><b>" + You.instance.fullName + "'s CV</b></size>";
        }

    }

    public void GetQualifications()
    {
        qualList.text = string.Empty;
        // This assignment replaces the empty string set on the line above.
        qualList.text = You.instance.qualificationText;
    }

}
