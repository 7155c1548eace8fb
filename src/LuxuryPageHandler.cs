/*
 * Opens and closes the car, country and house sub-pages by activating or deactivating their game
 * objects, and CloseAllLuxuryPages hides all three whatever state each was in.
 */
using UnityEngine;

public class LuxuryPageHandler : MonoBehaviour {
    public GameObject carPage;
    public GameObject countryPage;
    public GameObject housePage;

    public void OpenHousePage()
    {
        housePage.SetActive(true);
    }
    public void CloseHousePage()
    {
        housePage.SetActive(false);
    }

    public void OpenCarPage()
    {
        carPage.SetActive(true);
    }

    public void CloseCarPage()
    {
        carPage.SetActive(false);
    }

    public void OpenCountryPage()
    {
        countryPage.SetActive(true);
    }

    public void CloseCountryPage()
    {
        countryPage.SetActive(false);
    }

    public void CloseAllLuxuryPages()
    {
        carPage.SetActive(false);
        countryPage.SetActive(false);
        housePage.SetActive(false);
    }
}
