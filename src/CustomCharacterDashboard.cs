/*
 * Drives the custom character panel. On enable it fills the country dropdown with sorted names,
 * and Update copies the name, gender, country and nationality inputs into the
 * CustomCharacterHandler singleton every frame. The country is resolved by matching the dropdown's
 * caption text against CountryHandler's list, so anything that sets the caption also changes the
 * chosen country. Buttons randomise the name or country, toggle the extras panel, and load the
 * game scene once both names are non-blank.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

//This script is really just used for the input of the character name and gender, then it is exported to the CustomCharacterHandler script which handles the rest of the CC process
public class CustomCharacterDashboard : MonoBehaviour {

    public GameObject CustomCharacterDesignerObj;
    public GameObject CustomCharacterExtrasObj;

    [Header("Character Details")]
    public InputField firstname;
    public InputField surname;
    public Dropdown gender;
    public Dropdown countryOfBirth;
    public InputField nationality;

    [Header("Character Extras")]
    public InputField startingBankBalance;

    /// <summary>
    /// Used only to sort the names, so dropdown option indexes follow alphabetical order rather
    /// than CountryHandler's list order.
    /// </summary>
    List<string> countryNames = new List<string>();

    /// <summary>
    /// The country list is rebuilt each time the panel is enabled, and the nationality follows the
    /// country shown.
    /// </summary>
    private void OnEnable()
    {
        // Both lists are cleared first so re-enabling the panel does not duplicate the options.
        countryNames.Clear();
        countryOfBirth.options.Clear();
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            countryNames.Add(CountryHandler.instance.country[i].countryName);
        }
        countryNames.Sort();
        for (int i = 0; i < countryNames.Count; i++)
        {
            countryOfBirth.options.Add(new Dropdown.OptionData { text = countryNames[i] });
        }
        countryOfBirth.RefreshShownValue();
        PopulateNationality();
    }

    /// <summary>
    /// Copies every frame, so the handler holds the latest inputs whenever the scene is loaded.
    /// </summary>
    private void Update()
    {
        CustomCharacterHandler.instance.firstname = firstname.text;
        CustomCharacterHandler.instance.surname = surname.text;
        CustomCharacterHandler.instance.gender = gender.captionText.text;
        GetCountry();
        CustomCharacterHandler.instance.nationality = nationality.text;
    }

    /// <summary>
    /// Scans every country and keeps the last one whose name equals the caption; with no match the
    /// handler keeps its previous country.
    /// </summary>
    private void GetCountry()
    {
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                CustomCharacterHandler.instance.countryOfBirth = CountryHandler.instance.country[i];
            }
        }
    }

    //When clicking the create character button, check everything's fine before proceeding
    private bool validate()
    {
        // Names made only of spaces count as empty, and focus moves to the first empty box, first
        // name before surname.
        bool first = firstname.text.Trim().Length > 0;
        bool sur = surname.text.Trim().Length > 0;
        if (!first) firstname.Select();
        else if (!sur) surname.Select();
        return first && sur;
    }

    /// <summary>
    /// Nationality follows the caption; with no matching country the box keeps its current text.
    /// </summary>
    public void PopulateNationality()
    {
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                nationality.text = CountryHandler.instance.country[i].nationality;
            }
        }
    }

    public void CreateCustomCharacter()
    {
        if (validate())
        {
            // The custom flag is recorded on the handler before InstLife loads, and only after
            // both names pass validation.
            CustomCharacterHandler.instance.CustomCharacter = true;
            SceneManager.LoadScene("InstLife");
        }
    }

    public void CloseCCD()
    {
        CustomCharacterDesignerObj.SetActive(false);
    }

    public void RandomiseCharacter()
    {
        CountryHandler.Country selectedCountry = CountryHandler.instance.country[Random.Range(0, CountryHandler.instance.country.Count)];
        // Only the caption text changes, which is what GetCountry and the nationality lookup read.
        countryOfBirth.captionText.text = selectedCountry.countryName;
        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
            {
                nationality.text = CountryHandler.instance.country[i].nationality;
            }
        }
        if (Random.Range(0, 2) == 0)
        {
            gender.captionText.text = "Male";
        }
        else gender.captionText.text = "Female";

        if (selectedCountry.reversedName == false)
        {
            if (gender.captionText.text == "Male") firstname.text = selectedCountry.maleNames[Random.Range(0, selectedCountry.maleNames.Count)];
            else if (gender.captionText.text == "Female") firstname.text = selectedCountry.femaleNames[Random.Range(0, selectedCountry.femaleNames.Count)];
            surname.text = selectedCountry.surnames[Random.Range(0, selectedCountry.surnames.Count)];
        }
        else
        {
            // For reversed-name countries the surname box takes a given name and the first-name
            // box takes a surname.
            if (gender.captionText.text == "Male") surname.text = selectedCountry.maleNames[Random.Range(0, selectedCountry.maleNames.Count)];
            else if (gender.captionText.text == "Female") surname.text = selectedCountry.femaleNames[Random.Range(0, selectedCountry.femaleNames.Count)];
            firstname.text = selectedCountry.surnames[Random.Range(0, selectedCountry.surnames.Count)];
        }
    }

    public void RandomiseCharacterName()
    {
        // An empty caption means no country is chosen, so an alert is shown instead of picking
        // names.
        if (countryOfBirth.captionText.text.Length > 0)
        {
            CountryHandler.Country selectedCountry = new CountryHandler.Country();
            for (int i = 0; i < CountryHandler.instance.country.Count; i++)
            {
                if (countryOfBirth.captionText.text == CountryHandler.instance.country[i].countryName)
                {
                    selectedCountry = CountryHandler.instance.country[i];
                }
            }
            if (selectedCountry.reversedName == false)
            {
                if (gender.captionText.text == "Male") firstname.text = selectedCountry.maleNames[Random.Range(0, selectedCountry.maleNames.Count)];
                else if (gender.captionText.text == "Female") firstname.text = selectedCountry.femaleNames[Random.Range(0, selectedCountry.femaleNames.Count)];
                surname.text = selectedCountry.surnames[Random.Range(0, selectedCountry.surnames.Count)];
            }
            else
            {
                if (gender.captionText.text == "Male") surname.text = selectedCountry.maleNames[Random.Range(0, selectedCountry.maleNames.Count)];
                else if (gender.captionText.text == "Female") surname.text = selectedCountry.femaleNames[Random.Range(0, selectedCountry.femaleNames.Count)];
                firstname.text = selectedCountry.surnames[Random.Range(0, selectedCountry.surnames.Count)];
            }
        }
        else EventHandler.instance.GeneralAlert(":(", "You haven't selected a country to pick a random name from!");
    }

    public void OpenCCExtas()
    {
        // Opening the extras marks the character as custom, and achievements are turned off until
        // the panel is closed again with no starting balance set.
        CustomCharacterExtrasObj.SetActive(true);
        CustomCharacterHandler.instance.disableAchievements = true;
    }

    public void CloseCCExtas()
    {
        CustomCharacterExtrasObj.SetActive(false);
        // Achievements stay disabled only when a starting balance above zero was entered; closing
        // with a balance of 0 re-enables them.
        CustomCharacterHandler.instance.disableAchievements = CustomCharacterHandler.instance.startingBankBalance > 0;
    }

    /// <summary>
    /// Flips the flag on each call rather than setting a value.
    /// </summary>
    public void StartWithGenderDys()
    {
        CustomCharacterHandler.instance.startWithGenderDysphoria = !CustomCharacterHandler.instance.startWithGenderDysphoria;
    }

    /// <summary>
    /// Text that does not parse as a whole number, such as an empty box or digits with thousands
    /// separators, leaves the previous balance unchanged. Negative numbers parse and are stored.
    /// </summary>
    public void StartingBankBalanceChange()
    {
        long balance;
        if (long.TryParse(startingBankBalance.text, out balance))
        {
            CustomCharacterHandler.instance.startingBankBalance = balance;
        }
    }
}
