/*
 * Fills the prisoner dashboard labels when shown: the crime, sentence and release age of the
 * player's most recent crime entry, and a notoriety title derived from prisonerReputation.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PrisonerDashboardController : MonoBehaviour
{
	public Text crime, yearsSentenced, ageWhenReleased, prisonRank;

    void OnEnable()
    {
		// Last() throws on an empty list, so the player must have at least one crime recorded
		// before this panel is enabled.
		crime.text = "<b>Crime</b> \n" + You.instance.crimes.Last().crime;
		yearsSentenced.text = "<b>Years Sentenced</b> \n" + You.instance.crimes.Last().prisonTime.ToString();
		ageWhenReleased.text = "<b>Age When Released</b> \n" + You.instance.crimes.Last().releaseAge.ToString();
		prisonRank.text = "<b>Notoriety</b> \n" + getPrisonRank();
    }
	
	/// <summary>
	/// Maps reputation to a title by range: below 0, 0 to 39, 40 to 79, 80 to 139, and 140 or more;
	/// e.g. 75 gives Fearless.
	/// </summary>
	string getPrisonRank()
	{
		string rank = string.Empty;
		
		if (You.instance.prisonerReputation < 0)
		{
			rank = "Shower Boy";
		}
		else if (You.instance.prisonerReputation >= 0 && You.instance.prisonerReputation < 40)
		{
			rank = "Newcomer";
		}
		else if (You.instance.prisonerReputation >= 40 && You.instance.prisonerReputation < 80)
		{
			rank = "Fearless";
		}
		else if (You.instance.prisonerReputation >= 80 && You.instance.prisonerReputation < 140)
		{
			rank = "Big Boss";
		}
		else if (You.instance.prisonerReputation >= 140 && You.instance.prisonerReputation < 200)
		{
			rank = "Criminal Mastermind";
		}
		else if (You.instance.prisonerReputation >= 200)
		{
			rank = "Criminal Mastermind";
		}
		
		return rank;
	}
}
