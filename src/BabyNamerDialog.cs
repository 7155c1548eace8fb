/*
 * Backs a naming dialog. The input is cleared on every enable and copied into babyName each frame.
 * Validate rejects a blank or whitespace-only name and focuses the field. RandomBabyName fills the
 * field from the player's country name lists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;

public class BabyNamerDialog : MonoBehaviour {


    [SerializeField] public InputField inputBaby;
    public string babyName;
    public Text description;

    private void OnEnable () {
        
        inputBaby.text = string.Empty;
    }
	
	private void Update () {

        babyName = inputBaby.text;
	}

    //Get baby name.
    public bool Validate() 
    {
        bool valid = inputBaby.text.Trim().Length > 0;

        if (!valid) 
        {
            inputBaby.Select();
        }

        return valid;
    }

    //The random button.
    public void RandomBabyName() 
    {
        //Check what description the dialog has. Make sure it gets a random name from the correct list.
        if (description.text.Contains("Female")) 
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays in 0 to
            // Count - 1; the chosen list must be non-empty.
            inputBaby.text = GameObject.Find("Player").GetComponent<You>().CountryLivingIn.femaleNames[UnityEngine.Random.Range(0, GameObject.Find("Player").GetComponent<You>().CountryLivingIn.femaleNames.Count)];
        } 
        else 
        {
            inputBaby.text = GameObject.Find("Player").GetComponent<You>().CountryLivingIn.maleNames[UnityEngine.Random.Range(0, GameObject.Find("Player").GetComponent<You>().CountryLivingIn.maleNames.Count)];
        }
    }
}
