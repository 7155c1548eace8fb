/*
 * Builds a rich-text obituary for the player when the object is enabled and writes it to
 * biographyText in one assignment. GenerateBiography first deactivates open dialogs and modal
 * helpers. It then appends sections in a fixed order: cause of death and funeral attendees, fame,
 * music sales, paintings, occupation, prison time, lottery wins, net worth and a list of children.
 * Pronouns and the parent word are picked from player.gender once and reused by later sections.
 * With no player assigned a short fallback text is shown instead, and CloseObituary returns to the
 * events page.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using System.Linq;

public class BiographyGenerator : MonoBehaviour {

    public You player;
    public Text biographyText;
    public GameObject obituary;
    /// <summary>
    /// Lower-case vowels tested against the lower-cased first letter of a job title to choose "an"
    /// or "a"; only that letter counts, so "Engineer" gives "an Engineer" and "Manager" gives "a
    /// Manager".
    /// </summary>
    char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    /// <summary>
    /// Runs on every enable, so the text is rebuilt each time the obituary is shown and reflects
    /// the player's state at that moment.
    /// </summary>
    private void OnEnable() 
    {
        if (player != null) 
        {
            GenerateBiography();
        } 
        else 
        {
            EmergencyBiography();
        }
    }
    //Force any Dialogs to close.

    private void CloseDialogs() 
    {
        // FindObjectsOfType returns only active objects; this deactivates the GameObject of each
        // one found, first every Dialog and then every ModalHelper.
        Dialog[] dialogs = FindObjectsOfType(typeof(Dialog)) as Dialog[];
            
        foreach (Dialog d in dialogs) 
        {
            d.gameObject.SetActive(false);
        }

        ModalHelper[] modalHelpers = FindObjectsOfType(typeof(ModalHelper)) as ModalHelper[];
            
        foreach (ModalHelper mh in modalHelpers) 
        {
            mh.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each section is appended to one local string that is shown only at the end; sections whose
    /// data is empty or zero are skipped.
    /// </summary>
    void GenerateBiography() 
    {
        CloseDialogs();

        //General formatting.        
        string biography = "\n\n<size=50><b>R.I.P.</b></size>\n\n";       

        // These stay empty when gender is neither "Male" nor "Female", so later sentences then
        // carry no pronoun or parent word.
        string possessive = string.Empty; //His, Her.
        string actor = string.Empty; //He, She.
        string parent = string.Empty; //Father, Mother.

        if (player.gender == "Male") 
        {
            possessive = "His";
            actor = "He";
            parent = "Father";        
        }
        else if (player.gender == "Female") 
        {
            possessive = "Her";
            actor = "She";
            parent = "Mother";           
        }

        //R.I.P. First Name Surname, went to meet their maker at age of X from X in X, His/Her funeral was attended by:

        biography += player.fullName + " died at the age of " + player.age + " from " + player.causeOfDeath + " in " + player.CountryLivingIn.countryName + ", " + possessive.ToLower() + " funeral was attended by:\n";
        
        // Take a male player aged 80 who died of "old age" in a country named X. The opening line
        // reads "... died at the age of 80 from old age in X, his funeral was attended by:". loner
        // becomes true once any attendee line is added; if it stays false the list reads "no-one".
        bool loner = false;
        
        // Parents are listed only when both exist and both are alive; one living parent adds
        // nothing.
        if (player.mother != null && player.mother.alive == true && player.father != null && player.father.alive == true) 
        {
            biography += possessive + " parents\n";
            loner = true;
        }

        // A partner line is added whenever a partner reference exists.
        if (player.partner != null) 
        {
            biography += possessive + " partner\n";
            loner = true;
        }

        // Always true. One living child gives "child", and two or more living children give
        // "children".
        if (player.children.Count >= 0) 
        {
            // Dead children are not counted here, though the closing section lists them too.
            int aliveChildren = 0;
            for (int i = 0; i < player.children.Count; i++) 
            {
                if (player.children[i].alive == true) 
                {
                    aliveChildren += 1;
                }
            }

            if (aliveChildren >= 2) 
            {
                biography += possessive + " children\n";
                loner = true;
            }
            else if (aliveChildren == 1) 
            {
                biography += possessive + " child\n";
                loner = true;
            }
        }

        if (You.instance.bands.Count > 0) 
        {
            // Fan counts are summed over every band in player.bands; the total decides between
            // certain vigils and the coin flip below.
            int amountOfFans = 0;

            for (int i = 0; i < player.bands.Count; i++) 
            {
                amountOfFans += player.bands[i].amountOfFans;
            }

            // At 1,000,000 fans or more the vigil line is always added and counts as attendance.
            if (amountOfFans >= 1000000) 
            {
                biography += "Fans of " + possessive.ToLower() + " music held candlelit vigils\n";
                loner = true;
            }
            else 
            {
                
                // Random chance of a 50% chance of fans holding vigils if they have less than 1,000,000 fans.

                int rndFans = UnityEngine.Random.Range(0, 2);
                if (rndFans == 0) 
                {
                    biography += "\nFans of " + possessive.ToLower() + " music held candlelit vigils\n";
                    loner = true;
                }
            }
        }

        if (loner == false) 
        {
            biography += "no-one\n";          
        }
        
        biography += "\n";  

        //Next new line, then any famous reasons.

        string occ = string.Empty; //an or a.

        // Each famous reason goes on its own line, followed by a blank line.
        if (player.famous) 
        {
            biography += player.firstName + " was famous for:\n"; 
           
            foreach (string famousness in player.famousReasons) 
            {          
                biography += famousness + "\n";
            }
            biography += "\n";    
        }
        
        if (player.bands.Count > 0)
        { 
            biography += player.firstName + " was ";

            // Sales and counts cover every record of every band. totalRecordsSold adds copies
            // sold, while the type counters add one per record, so two singles selling 500 and 300
            // copies give 800 and 2. recordType is compared case-sensitively, and any other value
            // lands in no counter.
            int totalRecordsSold = 0;
            int recordsSoldTypeAlbum = 0;
            int recordsSoldTypeEP = 0;
            int recordsSoldTypeSingle = 0;
            int totalCertifications = 0;

            for (int i = 0; i < player.bands.Count; i++) 
            {
                for (int j = 0; j < player.bands[i].records.Count; j++) 
                {
                    totalRecordsSold += player.bands[i].records[j].numberOfRecordsSold;

                    if (player.bands[i].records[j].recordType == "single") 
                    {
                        recordsSoldTypeSingle +=1;
                    } 
                    else if (player.bands[i].records[j].recordType == "EP") 
                    {
                        recordsSoldTypeEP +=1;
                    } 
                    else if (player.bands[i].records[j].recordType == "album") 
                    {
                        recordsSoldTypeAlbum +=1;
                    }

                    if (player.bands[i].records[j].certification != null) 
                    {
                        totalCertifications += 1;
                    }
                }
            }          

            // The "N0" format groups thousands with no decimals under the current culture, e.g.
            // 1234567 becomes "1,234,567" where the separator is a comma.
            biography += "a musician, selling over " + totalRecordsSold.ToString("N0") + " records.\n\n";

            string possesiveName = string.Empty;

            // Trim is used only for the test. A name ending in lower-case "s" gets a bare
            // apostrophe ("Chris'"); any other name gets "'s", including one ending in capital
            // "S".
            if (player.firstName.Trim().EndsWith("s")) 
            {
                possesiveName = player.firstName + "'";
            }
            else 
            {
                possesiveName = player.firstName + "'s";
            }

            biography += possesiveName + " discography contained " + recordsSoldTypeSingle.ToString("N0") + " single(s), " + recordsSoldTypeEP.ToString("N0") + " EP(s), and " + recordsSoldTypeAlbum.ToString("N0") + " album(s).\n\n";
        }

        if (player.totalPaintingsPainted > 0) 
        {
            biography += player.firstName + " was an artist who painted " + player.totalPaintingsPainted.ToString("N0") + " paintings, of which " + player.totalPaintingsSold.ToString("N0") + " were sold for a combined value of " + player.totalPaintingsSoldValue.ToString("N0") + ".\n\n";
        }

        //First name, was a ____ before ____ retired, or was a ____ their whole life.

        biography += player.firstName + " was ";

        // Only the first matching branch runs. Under 6 always reads "still a child" regardless of
        // job, and employment is tested before education, so a working student is described by the
        // job.
        if (player.age < 6) 
        {
            biography += "still a child.\n\n";
        }
        else if (player.unemployed == false && player.retired == false) 
        {
            // jobTitle must be non-empty, since its first character is indexed.
            if (vowels.Contains(player.currentJob.jobTitle.ToLower()[0]) == true) 
            {
                occ = "an ";
            }
            else 
            {
                occ = "a ";
            }
            // A timeInRole of 0 gives the "only just got the job" wording; 3 gives "had worked in
            // this role for 3 year(s)".
            if (player.currentJob.timeInRole == 0) 
            {
                biography += occ + player.currentJob.jobTitle + ", " + player.firstName + " had only just got the job.\n\n";
            }
            else 
            {
                biography += occ + player.currentJob.jobTitle + ", " + player.firstName + " had worked in this role for " + player.currentJob.timeInRole.ToString("N0") + " year(s).\n\n";
            }  
        }
        else if (player.inEducation == true) 
        {
            biography += "a student.\n\n";
        }

        else if (player.retired == true) 
        {
            // A retired player with an empty previousJob is described as never having worked a day
            // job.
            if (player.previousJob != string.Empty) 
            {
                if (vowels.Contains(player.previousJob.ToLower()[0]) == true) 
                {
                    occ = "an ";
                }
                else 
                {
                    occ = "a ";
                }
                biography += occ + player.previousJob + ", before " + actor.ToLower() + " retired.\n\n";
            }

            else 
            {
                biography += "not interested in working a day job before they retired.\n\n";
            }
        }

        else if (player.unemployed == true && player.previousJob != string.Empty) 
        {
            // An unemployed player with a recorded previous job gets it with "before he/she
            // stopped working"; without one, the branch below applies.
            if (vowels.Contains(player.previousJob.ToLower()[0]) == true) 
            {
                occ = "an ";
            }
            else 
            {
                occ = "a ";
            }
            biography += occ + player.previousJob + ", before " + actor.ToLower() + " stopped working.\n\n";
        }

        else if (player.unemployed == true) 
        {
            biography += "not interested in working a day job.\n\n";
        }
              

        // True if in prison (a lot, a little or never)

        if (player.crimes.Count > 0) 
        {
            // The float cast avoids integer division: 5 years at age 40 gives 12.5, shown as
            // "12.50", where integer division would give 0.
            float percentageYearsInPrison = ((float)player.yearsInPrison / player.age) * 100;
            int numberOfCrimes = player.crimes.Count;
            biography += player.firstName + " had spent " + player.yearsInPrison.ToString("N0") + " year(s) in prison (" + percentageYearsInPrison.ToString("0.00") + "% of " + possessive.ToLower() + " life) for committing " + numberOfCrimes.ToString("N0") + " crime(s).\n\n";
        }

        //True if won the lotto.

        if (LotteryHandler.instance.timesWon > 0) 
        {

            // Lottery figures come from the LotteryHandler singleton, not from the player object.
            biography += player.firstName + " had won the lottery " + LotteryHandler.instance.timesWon.ToString("N0") + " time(s), amounting to " + LotteryHandler.instance.totalWinnings.ToString("N0") + ".\n\n";

        }

        biography += player.firstName + " had a net worth of " + player.netWorth.ToString("N0") + ".\n\n";
       
        // Next newline. Name , Age: , Dead/Alive: , Gender:

        if (player.children.Count > 0) {

            // Every child is listed, dead or alive, so this count can exceed the living count used
            // for the funeral; one child gives "child", more give "children".
            string kids = string.Empty;
            
            if (player.children.Count == 1) 
            {
                kids = "child";
            } 
            else 
            {
                kids = "children";
            }
            
            biography += player.firstName + " was a " + parent.ToLower() +" to " + player.children.Count.ToString("N0") + " " + kids + ":\n";
            
            for (int i = 0; i < player.children.Count; i++) 
            {
                string gender = string.Empty;
                // Any gender other than "Male" is labelled Daughter.
                if (player.children[i].gender == "Male") 
                {
                    gender = "Son";
                } 
                else  
                {
                    gender = "Daughter";
                }

                string state = string.Empty;
                if (player.children[i].alive) 
                {
                    state = "alive";
                } 
                else 
                {
                    state = "dead";
                }

                // A living child reads "First Surname, 30, alive, (Son)"; a dead one reads "First
                // Surname, died at age 30, (Son)".
                if (player.children[i].alive == true)
                    biography += player.children[i].firstName + " " + player.children[i].surname + ", " + player.children[i].age + ", " + state + ", " + "(" + gender + ")\n";
                else 
                    biography += player.children[i].firstName + " " + player.children[i].surname + ", died at age " + player.children[i].age + ", " + "(" + gender + ")\n";
            }
        }  

        biographyText.text = biography;  
    }

    //Just in case.
    void EmergencyBiography() 
    {
        // Uses the same R.I.P. header as GenerateBiography but does not close any dialogs.
        string biography = "\n\n<size=50><b>R.I.P.</b></size>\n\n";    
        biography += "Your character was a nobody.";
        
        biographyText.text = biography;
    }

    //Called from Close button.
    public void CloseObituary() {

        // The events page is opened before the obituary is deactivated; the next activation runs
        // OnEnable and rebuilds the text.
        MenuHandler.instance.OpenEventsPage();
        obituary.SetActive(false);
    }
}
