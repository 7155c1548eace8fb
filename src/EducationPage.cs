/*
 * Refreshes the education page each time it is enabled. It stores the current qualifications text
 * on the player, picks a one-line summary of the player's schooling, and enables the
 * return-to-university button only for an adult who is eligible and not already studying.
 */
using UnityEngine;
using UnityEngine.UI;

public class EducationPage : MonoBehaviour
{
    public Text qualifications;
    public Text qualRank;
    public Button dropoutButton;
    public Button GoBackToUniversityButton;

    void OnEnable()
    {
        StoreQualifications();
        SetQualRank();
        ButtonCheck();
    }

    void StoreQualifications()
    {
        You.instance.qualificationText = qualifications.text;
    }

    public void SetQualRank()
    {
        // Checks run from strongest to weakest and the first match wins, so their order matters.
        // For example, a 30-year-old with college, university, 12 years' experience and 3 degrees
        // fails the five-degree test and gets "super qualified".
        if (You.instance.age < 6)
        {
            qualRank.text = "You are too young to be judged.";
        }
        else if (You.instance.college && You.instance.university && You.instance.yearsOfExperience >= 10 && You.instance.degreeCount >= 5)
        {
            qualRank.text = "You are Einstein.";
        }
        else if (You.instance.college && You.instance.university && You.instance.yearsOfExperience >= 10)
        {
            qualRank.text = "You are super qualified.";
        }
        else if (You.instance.college && You.instance.university)
        {
            qualRank.text = "You have a great amount of qualifications.";
        }
        else if (You.instance.college)
        {
            qualRank.text = "You have a good amount of qualifications.";
        }
        else if (You.instance.secondarySchool)
        {
            qualRank.text = "You have a low amount of qualifications.";
        }
        else if (!You.instance.secondarySchool && You.instance.drivingLicense)
        {
            // Reached only when none of the schooling flags above hold, so a driving licence is
            // the one thing that lifts the text above the final line.
            qualRank.text = "At least you can drive...";
        }
        else
        {
            qualRank.text = "You are not qualified for much (or anything).";
        }
    }

    void ButtonCheck()
    {
        if (You.instance.age >= 18 && You.instance.eligbleForUni && !You.instance.inEducation)
        {
            GoBackToUniversityButton.interactable = true;
        }
        else
        {
            GoBackToUniversityButton.interactable = false;
        }
    }
}
