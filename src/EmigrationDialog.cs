/*
 * Offers up to ten randomly drawn countries in a dropdown as emigration destinations. Repeated
 * draws are removed, so fewer options can appear. Every frame, Update copies the shown caption
 * into emigrateDestination and toggles a warning if that country is fighting an ongoing war.
 * Validate treats a blank caption as invalid and focuses the dropdown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmigrationDialog : MonoBehaviour
{
    public You player;

    public string emigrateDestination;
    public Dropdown emigrateSelector;
    public List<string> randomDestinations;
    public HashSet<string> unique_items;

    public Text warWarning;

    void OnEnable()
    {
        emigrateSelector.options.Clear();
        randomDestinations.Clear();

        // Ten draws with replacement; for example, three repeats leave seven options.
        for (int i = 0; i < 10; i++)
        {
            int random = Random.Range(0, CountryHandler.instance.country.Count);
            randomDestinations.Add(CountryHandler.instance.country[random].countryName);
        }

        unique_items = new HashSet<string>(randomDestinations);
        foreach (string item in unique_items)
        {
            emigrateSelector.options.Add(new Dropdown.OptionData() { text = item });
        }

        emigrateSelector.RefreshShownValue();
    }

    void Update()
    {
        emigrateDestination = emigrateSelector.captionText.text;

        warCheck();
    }

    public void getCountry()
    {
        emigrateDestination = emigrateSelector.captionText.text;

        warCheck();
    }

    public bool Validate()
    {
        // A caption of only whitespace counts as empty.
        var nonEmpty = emigrateSelector.captionText.text.Trim().Length > 0;

        if (!nonEmpty)
        {
            emigrateSelector.Select();
        }

        return nonEmpty;
    }

    void warCheck()
    {
        // Returns on the first ongoing war listing the destination, leaving the warning shown.
        // Every other check hides it. With no wars, or only empty belligerent lists, the warning
        // is left as it was.
        for (int x = 0; x < WarHandler.instance.wars.Count; x++)
        {
            for (int i = 0; i < WarHandler.instance.wars[x].belligerents.Count; i++)
            {
                if (WarHandler.instance.wars[x].status == War.Status.Ongoing)
                {
                    if (WarHandler.instance.wars[x].belligerents[i].countryName == emigrateDestination)
                    {
                        warWarning.gameObject.SetActive(true);
                        return;
                    }
                    else
                    {
                        warWarning.gameObject.SetActive(false);
                        continue;
                    }
                }
                else
                {
                    warWarning.gameObject.SetActive(false);
                }
            }
        }
    }

}
