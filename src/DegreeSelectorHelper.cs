/*
 * Fills a dropdown with degrees drawn at random from the education handler's lines. Every frame it
 * copies the shown caption onto the player's degree, using a fallback name when the caption is
 * empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DegreeSelectorHelper : MonoBehaviour
{
    [SerializeField]
    public Dropdown degreeList;
    public int selectedDegree;
    public EducationHandler EH;
    public List<string> randomDegrees;

    public HashSet<string> unique_items;

    void OnEnable()
    {
        degreeList.options.Clear();
        randomDegrees.Clear();

        // There are ten draws with replacement, so repeats are likely. The HashSet below removes
        // them, leaving between one and ten distinct options.
        for (int i = 0; i < 10; i++)
        {
            int ranDeg = Random.Range(0, EH.dialogLines.Length);
            randomDegrees.Add(EH.dialogLines[ranDeg]);
        }

        unique_items = new HashSet<string>(randomDegrees);

        foreach (string item in unique_items)
        {
            degreeList.options.Add(new Dropdown.OptionData() { text = item });
        }

        degreeList.RefreshShownValue();
    }

    void Update()
    {
        selectedDegree = degreeList.value;

        if (degreeList.captionText.text != string.Empty)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<You>().degree = degreeList.captionText.text;
        }
        else
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<You>().degree = "Paying Attention 101";
        }
    }

    public bool Validate()
    {
        // A caption of only whitespace counts as empty; when that happens the dropdown takes focus
        // so the player can pick an entry.
        var result = degreeList.captionText.text.Trim().Length > 0;

        if (!result)
        {
            degreeList.Select();
        }

        return result;
    }
}
