/*
 * Shows the player's partner page: the partner's name, age and stats as progress bars, a stability
 * bar coloured by its level, and the relationship buttons. OnEnable fills everything for the
 * current partner or shows the no-partner panel. GetPartner and LosePartner update the same
 * widgets when a partner is gained or lost. ButtonCheck sets the buttons from relationship status,
 * age and prison, and calls PregnancyConditions only when a partner exists, because that method
 * reads the partner's gender and fertility.
 */
using System;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class PartnerPageHandler : MonoBehaviour
{
    public You player;
    public Text partnerHeader;
    public CanvasRenderer noPartnerPanel;

    public Progressbar relationshipStability;
    public Progressbar artisticProgress;
    public Progressbar appearanceProgress;
    public Progressbar fitnessProgress;
    public Progressbar intelligenceProgress;
    public Progressbar musicalProgress;
    public Progressbar socialProgress;

    public Image relationshipStabilityImage;

    public Button findLove;
    public Button leavePartner;
    public Button propose;
    public Button wedding;
    public Button tryBaby;
    public Button adopt;

    private void OnEnable()
    {
        if (player.partner != null)
        {
            noPartnerPanel.gameObject.SetActive(false);
            

            // Trim only affects the test: a name ending in s gets a bare apostrophe, so the header
            // reads "...s' Stats (30)", and any other name gets "...'s Stats (30)".
            if (player.partner.fullName.Trim().EndsWith("s"))
            {
                partnerHeader.text = player.partner.fullName + "' Stats (" + player.partner.age + ")";
            }
            else
            {
                partnerHeader.text = player.partner.fullName + "'s Stats (" + player.partner.age + ")";
            }

            

            // The stability bar shows the player's value, while the six stat bars show the
            // partner's own stats.
            relationshipStability.Value = player.relationshipStability;

            artisticProgress.Value = player.partner.artistic;
            appearanceProgress.Value = player.partner.appearance;
            fitnessProgress.Value = player.partner.fitness;
            intelligenceProgress.Value = player.partner.intelligence;
            musicalProgress.Value = player.partner.musical;
            socialProgress.Value = player.partner.social;

            ButtonCheck();
            StabilityChecker();
        }
        else if (player.partner == null)
        {
            noPartnerPanel.gameObject.SetActive(true);
            ButtonCheck();
        }
    }

    public void ButtonCheck()
    {
        // Adoption is only enabled by this method, from age 21, and is not turned off here.
        if (player.age >= 21)
        {
            adopt.interactable = true;
        }

        // Sets all five relationship buttons for a single player of 12 or over outside prison, and
        // the findLove label reads Sexuality once firstLove is set.
        if (player.relationshipStatus == BasePerson.RelationshipStatus.Single
            && player.age >= 12 && !player.prisoner)
        {
            partnerHeader.text = "Partner's Stats";

            findLove.interactable      = true;
            leavePartner.interactable  = false;
            propose.interactable       = false;
            wedding.interactable       = false;
            tryBaby.interactable       = false;

            if(You.instance.firstLove)
            {
                findLove.GetComponentInChildren<Text>().text = "Sexuality";
            }
            else
            {
                findLove.GetComponentInChildren<Text>().text = "Find Love";
            }
        }

        // Without a partner, whatever the status, looking for love needs the same age and no prison.
        if (player.partner == null)
        {
            // This runs after the single-status block and overrides its findLove choice whenever
            // there is no partner.
            findLove.interactable = player.age >= 12 && !player.prisoner;
        }

        if (player.partner != null)
        {
            // With a partner, each status sets findLove, leavePartner, propose and wedding. A
            // married player sees Divorce on the leave button, and any other status falls to the
            // last branch, which allows findLove and disables the rest.
            if (player.relationshipStatus == BasePerson.RelationshipStatus.Taken)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
                propose.interactable = true;
                wedding.interactable = false;
            }
            else if (player.relationshipStatus == BasePerson.RelationshipStatus.Engaged)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
                propose.interactable = false;
                wedding.interactable = true;
            }
            else if (player.relationshipStatus == BasePerson.RelationshipStatus.Married)
            {
                findLove.interactable = false;
                leavePartner.interactable = true;
                leavePartner.GetComponentInChildren<Text>().text = "Divorce";
                propose.interactable = false;
                wedding.interactable = false;
            }
            else
            {
                partnerHeader.text = "Partner's Stats";
                findLove.interactable     = true;
                leavePartner.interactable = false;
                leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
                propose.interactable      = false;
                wedding.interactable      = false;
            }

            // tryBaby is left to PregnancyConditions, which runs after the status buttons on every
            // partnered call.
            PregnancyConditions();
        }
    }

    /// <summary>
    /// Called once player.partner is set. It fills the header and bars, sets the buttons as for
    /// Taken, and starts stability at 50, which is exactly the green threshold.
    /// </summary>
    public void GetPartner()
    {
        noPartnerPanel.gameObject.SetActive(false);
        if (player.partner.fullName.Trim().EndsWith("s"))
        {
            partnerHeader.text = player.partner.fullName + "' Stats (" + player.partner.age + ")";
        }
        else
        {
            partnerHeader.text = player.partner.fullName + "'s Stats (" + player.partner.age + ")";
        }

        findLove.interactable = false;
        leavePartner.interactable = true;
        leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
        propose.interactable = true;
        wedding.interactable = false;
        PregnancyConditions();
        player.relationshipStability = 50;
        relationshipStability.Value = player.relationshipStability;

        artisticProgress.Value = player.partner.artistic;
        appearanceProgress.Value = player.partner.appearance;
        fitnessProgress.Value = player.partner.fitness;
        intelligenceProgress.Value = player.partner.intelligence;
        musicalProgress.Value = player.partner.musical;
        socialProgress.Value = player.partner.social;
        StabilityChecker();
    }

    /// <summary>
    /// Resets the buttons to the no-partner state, then ButtonCheck recomputes them. findLove
    /// follows the age and prison rule only if player.partner is already null; otherwise the
    /// partnered branch applies.
    /// </summary>
    public void LosePartner()
    {
        partnerHeader.text = "Partner's Stats";
        findLove.interactable = true;
        leavePartner.interactable = false;
        leavePartner.GetComponentInChildren<Text>().text = "Leave Partner";
        propose.interactable = false;
        wedding.interactable = false;
        tryBaby.interactable = false;
        ButtonCheck();
        noPartnerPanel.gameObject.SetActive(true);
    }

    private void StabilityChecker()
    {
        {
            // Clamps stability to 0 to 100, writes it back to the player, then colours the image:
            // -5 becomes 0 and turns red, 130 becomes 100 and turns green, 49 is red and 50 is
            // green.
            if (player.relationshipStability < 0)
            {
                player.relationshipStability = 0;
            }
            else if (player.relationshipStability > 100)
            {
                player.relationshipStability = 100;
            }

            if (player.relationshipStability >= 50)
            {
                relationshipStabilityImage.color = new Color32(0, 255, 0, 255);
            }
            else
            {
                relationshipStabilityImage.color = new Color32(255, 0, 0, 255);
            }
        }
    }

    private void PregnancyConditions()
    {
        // Age caps come first: tryBaby is off under 14, for a "Male" player of 65 or over and for
        // a "Female" player of 55 or over. Genders other than those two strings skip both caps.
        if (player.age < 14)
        {
            tryBaby.interactable = false;
        }
        else
        {
            tryBaby.interactable = true;
            if (player.age >= 65 && player.gender.Equals("Male"))
            {
                tryBaby.interactable = false;
            }
            else
            {
                tryBaby.interactable = true;

                if (player.age >= 55 && player.gender.Equals("Female"))
                {
                    tryBaby.interactable = false;
                }
                else
                {
                    tryBaby.interactable = true;

                    // These two tests only set true again for an opposite-gender pairing of a
                    // heterosexual or bisexual player, and never disable the button.
                    if (player.sexuality == BasePerson._sexuality.heterosexual && player.gender=="Male" && player.partner.gender=="Female" ||
                        player.sexuality == BasePerson._sexuality.heterosexual && player.gender == "Female" && player.partner.gender == "Male"

                        )
                    {
                        tryBaby.interactable = true;
                    }

                    if (player.sexuality == BasePerson._sexuality.bisexual && player.gender == "Male" && player.partner.gender == "Female" ||
                        player.sexuality == BasePerson._sexuality.bisexual && player.gender == "Female" && player.partner.gender == "Male")
                    {
                        tryBaby.interactable = true;
                    }

                    // In this chain the first matching case disables tryBaby and the rest are
                    // skipped, and since every case gives false, their order does not change the
                    // result. Example: a 30-year-old heterosexual "Male" player with a pregnant
                    // "Female" partner passes the age caps and misses the same-gender, homosexual
                    // and infertility cases. He then hits partner.pregnant, and the button ends
                    // disabled.
                    if (player.sexuality == BasePerson._sexuality.heterosexual && player.gender == "Male" && player.partner.gender == "Male" ||
                        player.sexuality == BasePerson._sexuality.heterosexual && player.gender == "Female" && player.partner.gender == "Female")
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.sexuality == BasePerson._sexuality.bisexual && player.gender == "Male" && player.partner.gender == "Male" ||
                        player.sexuality == BasePerson._sexuality.bisexual && player.gender == "Female" && player.partner.gender == "Female")
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.sexuality == BasePerson._sexuality.homosexual)
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.partner.infertile || player.infertile)
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.pregnant)
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.partner.pregnant)
                    {
                        tryBaby.interactable = false;
                    }
                    else if (player.transgender)
                    {
                        tryBaby.interactable = false;
                    }
                }
            }
        }
    }
}
