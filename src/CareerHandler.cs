/*
 * Lets the player pick a career from a list and open its dashboard panel. OpenDashboard checks the
 * selected name against age, prison and job-rank rules. It then either activates the matching
 * dashboard or shows an alert explaining the refusal. The Close methods deactivate each panel, and
 * OpenCEODashboard opens the CEO panel without any check.
 */
using UnityEngine;
using UIWidgets;
using UnityEngine.UI;

public class CareerHandler : MonoBehaviour
{
    //main career list on UI
    public ListView careerList;
    /// <summary>
    /// Raw DataSource string of the selected row, compared against the literal career names in
    /// OpenDashboard.
    /// </summary>
    public string selectedCareerName;
    public Button openCareerDashboard;

    /// <summary>
    /// Cached from You.instance in Start, so it is null for any call that reads it before Start has
    /// run.
    /// </summary>
    private You player;
   
    [Header("Artist")]
    public GameObject ArtistCareerDashboard;

    [Header("CEO")]
    public GameObject CEOCareerDashboard;

    [Header("Music")]
    public GameObject MusicCareerDashboard;

    [Header("Prisoner")]
    public GameObject PrisonerCareerDashboard;


    void Start()
    {
        player = You.instance;
    }

    /// <summary>
    /// Enables the open button for any selected career; the eligibility rules are applied only when
    /// OpenDashboard runs.
    /// </summary>
    public void SelectCareer()
    {
        selectedCareerName = careerList.DataSource[careerList.SelectedIndex];
        openCareerDashboard.interactable = true;
    }

    /// <summary>
    /// Sets the open button using age, rank or prison rules for each named career; a name matching
    /// no branch leaves the button as it is.
    /// </summary>
    void CheckCareerElgibility(string careerName) {
        if(careerName == "Artist") {
            if(player.age >= 10) {
                openCareerDashboard.interactable = true;
            }
            else {
                openCareerDashboard.interactable = false;
            }
        }
        else if (careerName == "CEO") {
            // Rank 7 is the rank that OpenDashboard's alert describes as being CEO.
            if(player.currentJob.internalRank == 7) {
                openCareerDashboard.interactable = true;
            }
            else {
                openCareerDashboard.interactable = false;
            }    
        }
        else if (careerName == "Music") {
            if(player.age >= 12) {
                openCareerDashboard.interactable = true;
            }
            else {
                openCareerDashboard.interactable = false;
            }    
        }
        else if (careerName == "Prisoner") {
            if(player.prisoner) {
                openCareerDashboard.interactable = true;
            }
            else {
                openCareerDashboard.interactable = false;
            }    
        }
    }

    /// <summary>
    /// Prison blocks CEO and Music before their own rule is checked. Artist has only its age rule,
    /// and Prisoner requires the player to be in prison. A name matching no branch does nothing.
    /// </summary>
    public void OpenDashboard()
    {
        if (selectedCareerName == "Artist")
        {
            if(player.age >= 10) {
                ArtistCareerDashboard.SetActive(true);
            }
            else {
                EventHandler.instance.GeneralAlert(":(", "You have to be 10 or older to access this career.");
            }
        }
        else if (selectedCareerName == "CEO")
        {    
            if(!player.prisoner) {
                if (player.currentJob.internalRank == 7) {
                CEOCareerDashboard.SetActive(true);
                }
                else {
                    EventHandler.instance.GeneralAlert(":(", "You have to be CEO of a company to access this career.");
                }
            }
            else {
                EventHandler.instance.GeneralAlert(":(", "You can't access this career when in prison.");
            }
        }
        else if (selectedCareerName == "Music")
        {
            if(!player.prisoner) {
                if(player.age >= 12) {
                    MusicCareerDashboard.SetActive(true);
                }     
                else {
                    EventHandler.instance.GeneralAlert(":(", "You have to be 12 or older to access this career.");
                }
            }
            else {
                EventHandler.instance.GeneralAlert(":(", "You can't access this career when in prison.");
            }
        }
        else if (selectedCareerName == "Prisoner")    
        {
            if(player.prisoner) {
                PrisonerCareerDashboard.SetActive(true);
            }
            else {
                EventHandler.instance.GeneralAlert(":(", "You can't access this career when not in prison.");
            }
        }
    }

    /// <summary>
    /// Opens the CEO panel with no rank or prison check, unlike OpenDashboard.
    /// </summary>
    public void OpenCEODashboard() {
        CEOCareerDashboard.SetActive(true);
    }

    public void CloseArtistDashboard()
    {
        ArtistCareerDashboard.SetActive(false);
    }

    public void CloseCEODashboard()
    {
        CEOCareerDashboard.SetActive(false);
    }

    public void CloseMusicDashboard()
    {
        MusicCareerDashboard.SetActive(false);
    }

    public void ClosePrisonerDashboard()
    {
        PrisonerCareerDashboard.SetActive(false);
    }
}
