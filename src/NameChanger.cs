/*
 * Collects a new name: the field is cleared on enable, copied to newName every frame, rejected if
 * blank, and can be filled from the country's name lists.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameChanger : MonoBehaviour
{   
    [SerializeField]
    public InputField inputName;
    public string newName;

    private void OnEnable()
    {
        inputName.text = "";
    }

    private void Update()
    {
        newName = inputName.text;
    }

    public bool Validate()
    {
        var valid = inputName.text.Trim().Length > 0;
        if (!valid)
        {
            inputName.Select();
        }

        return valid;
    }

    public void RandomName()
    {
        // Any gender other than "Female" draws from the male list, and Range excludes its maximum,
        // so the index stays inside the list.
        if (You.instance.gender.Equals("Female"))
        {
            inputName.text = You.instance.CountryLivingIn.femaleNames[UnityEngine.Random.Range(0, You.instance.CountryLivingIn.femaleNames.Count)];
        }
        else
        {
            inputName.text = You.instance.CountryLivingIn.maleNames[UnityEngine.Random.Range(0, You.instance.CountryLivingIn.maleNames.Count)];
        }
    }
}
