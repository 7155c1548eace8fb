/*
 * Fills the country page's text fields from the country entry whose name matches the player's
 * current country. It runs again each time the page object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CountryPageDetails : MonoBehaviour
{
    public Text countryName;
    public Text countryDemonym;
    public Text countryGovernment;
    public Text countryPopulation;
    public Text countryArea;

    void OnEnable()
    {
        UpdateDetails();
    }

    void UpdateDetails()
    {
        CountryHandler.Country country = CountryHandler.instance.country.Find(x => x.countryName == You.instance.CountryLivingIn.countryName);

        countryName.text = country.countryName;
        countryDemonym.text = "<b>Demonym</b> \n" + country.nationality;
        countryGovernment.text = "<b>Government</b> \n" + country.governmentType.ToString();
        // "N0" adds group separators and drops decimals, so 1234567 shows as "1,234,567" under an
        // English culture.
        countryPopulation.text = "<b>Population</b> \n" + country.population.ToString("N0") + "\n<i><size=30>Density: " + country.populationDensityInSqKm.ToString("N0") + "/km2</size></i>";
        countryArea.text = "<b>Area</b> \n" + country.areaInSqKm.ToString("N0") + " km2";
    }
}
