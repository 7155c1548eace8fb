/*
 * Runs family events and inheritances: familyEvents only calls childMoveOut, and both paths report
 * through EventHandler and change You.instance state.
 */
using System;
using UnityEngine;

public class FamilyManager : MonoBehaviour {
	public static FamilyManager instance;

	private void Awake() {
		instance = this;
	}

	public void familyEvents() {
		childMoveOut();
	}

	private void childMoveOut() {
        // Range(0, 10) excludes 10, so a move-out happens on one call in ten, and then only for
        // the first adult, employed, living child still at home.
        int movingChance = UnityEngine.Random.Range(0, 10);

        if (movingChance == 0)
        {
            foreach (Person child in You.instance.children)
            {
                if (child.age >= 18 && child.currentJob.jobTitle != null && child.movedOutOfParents == false && child.alive == true)
                {
                    if (SettingsHandler.instance.familyNofitications.isOn)
                    {
                        EventHandler.instance.GenericEvent("\n" + child.firstName + " has moved out.", false);
                    }

                    child.movedOutOfParents = true;

                    break;
                }
            }
        }
    }
    
	public void inheritance(string relation) {
		int recieved = 0;

		// On 76 draws in 100 the amount is 0 to 149,999; otherwise 0 is reported and added.
		if(UnityEngine.Random.Range(0,100) <= 75) {
			recieved = UnityEngine.Random.Range(0, 150000);
		}

		EventHandler.instance.GenericEvent("\nI was left " + recieved.ToString("N0") + " from my " + relation + ".", false);

		You.instance.bankBalance += recieved;
	}
}
