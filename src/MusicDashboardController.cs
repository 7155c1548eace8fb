/*
 * Drives the music dashboard: it fills a dropdown with the player's bands and enables or disables
 * five band action buttons to match the selected band's state. RefreshBands rebuilds the list and
 * then calls ReselectBand, which reads player.bands at the dropdown's index, so option order must
 * match the order of player.bands.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicDashboardController : MonoBehaviour
{
	public You player;

	public Dropdown yourSelectedArtist;
	public string selectedArtist;
	public Button CreateRecord, GoOnTour, ViewArtistStats, Disband, Revive;

    /// <summary>
    /// Rebuilds the list each time the panel is shown, so bands added or changed while it was
    /// hidden appear.
    /// </summary>
    void OnEnable()
    {
		RefreshBands();
    }

	public void RefreshBands()
	{
		yourSelectedArtist.options.Clear();
		for (int i = 0; i < player.bands.Count; i++)
		{
			yourSelectedArtist.options.Add(new Dropdown.OptionData { text = player.bands[i].artistName });
		}
		if (yourSelectedArtist.options.Count > 0)
		{
			// The caption is written directly from the first option so it shows that band's name
			// after the list is rebuilt.
			yourSelectedArtist.value = 0;
			yourSelectedArtist.captionText.text = yourSelectedArtist.options[yourSelectedArtist.value].text;
			ReselectBand();
		}
		else
		{
			CreateRecord.interactable = false;
			GoOnTour.interactable = false;
			ViewArtistStats.interactable = false;
			Disband.interactable = false;
			Revive.interactable = false;
		}
	}


	/// <summary>
	/// Inactive band: only stats and revive are enabled. Active band: create, stats and disband,
	/// plus tour only when it has at least one record and canTour is set.
	/// </summary>
	public void ReselectBand()
	{
		if (!player.bands[yourSelectedArtist.value].active)
		{
			CreateRecord.interactable = false;
			GoOnTour.interactable = false;
			ViewArtistStats.interactable = true;
			Disband.interactable = false;
			Revive.interactable = true;
		}
		else
		{
			CreateRecord.interactable = true;
			if (player.bands[yourSelectedArtist.value].records.Count > 0)
			{
				if (player.bands[yourSelectedArtist.value].canTour)
				{
					GoOnTour.interactable = true;
				}
				else
				{
					GoOnTour.interactable = false;
				}
			}
			else
			{
				GoOnTour.interactable = false;
			}
			ViewArtistStats.interactable = true;
			Disband.interactable = true;
			Revive.interactable = false;
		}
	}
}
