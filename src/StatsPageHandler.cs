/*
 * Shows the player's stats as progress bars and gates the leisure, cosmetic surgery and transition
 * buttons. Awake registers the shared instance, and each enable refreshes the stats before the
 * button checks. UpdateStats is public and can also be called through the instance.
 */
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class StatsPageHandler : MonoBehaviour
{
    public static StatsPageHandler instance;
    public You player;
    public Progressbar happinessProgress;
    public Progressbar artisticProgress;
    public Progressbar appearanceProgress;
    public Progressbar fitnessProgress;
    public Progressbar intelligenceProgress;
    public Progressbar musicalProgress;
    public Progressbar socialProgress;
    public Image happinessImage;

    public Button leisureTimeButton;
    public Button cosmeticSurgeryButton;
    public Button transitionButton;
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        UpdateStats();
        ButtonCheck();
    }

    private void ButtonCheck()
    {
        // Leisure time opens from 6 and cosmetic surgery from 18, and neither is switched off
        // here.
        if (You.instance.age >= 6)
        {
            leisureTimeButton.interactable = true;
        }

        if (You.instance.age >= 18)
        {
            cosmeticSurgeryButton.interactable = true;
        }

        // The button is enabled on the first adult gender dysphoria match and the loop stops
        // there. With no illnesses at all, it stays disabled.
        transitionButton.interactable = false;
        foreach (var illness in player.illnesses)
        {
            if (illness.name == "gender dysphoria" && player.age >= 18)
            {
                transitionButton.interactable = true;
                break;
            }
            else
            {
                transitionButton.interactable = false;
            }
        }
    }

    public void UpdateStats()
    {
        {
            // Happiness is clamped to 0 to 100 and written back before the bar reads it, so 130 is
            // stored as 100 and -10 as 0.
            if (player.happiness > 100)
            {
                player.happiness = 100;
            }
            else if (player.happiness < 0)
            {
                player.happiness = 0;
            }

            // The colour threshold is 25: 24 shows red and 25 shows green.
            if (player.happiness >= 25)
            {
                happinessImage.color = new Color32(0, 255, 0, 255);
            }
            else
            {
                happinessImage.color = new Color32(255, 0, 0, 255);
            }
        }
        
           
            happinessProgress.Value = player.happiness;
            // Only happiness is clamped, so the other bars take the player's stored values as they
            // are.
            artisticProgress.Value = player.artistic;
            appearanceProgress.Value = player.appearance;
            fitnessProgress.Value = player.fitness;
            intelligenceProgress.Value = player.intelligence;
            musicalProgress.Value = player.musical;
            socialProgress.Value = player.social;
        
    }
}
