using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using UnityEngine.SocialPlatforms;

public class RomanceHandler : MonoBehaviour {
	public static RomanceHandler instance;

	public You player;

	public IllnessHandler illnessH;
	public HouseHandler houseH;
	public CurrentHouseChecker houseCheck;
	public PregnancyHandler pregH;

	public Button findPartner;
	public Button leavePartner, proposeParner, haveBabu;

	public Person tempPartner, cheatingPartner;
	// Becomes the player's partner personality only if the player dates the cheating partner.
	BasePerson.PartnerPersonalityType cheatingPartnerPersonality;

	public Dialog dialogBox, sexualityDialogBox, MoveBackToParentsDialog;

	public int promisedAttraction;

	public string breakupReason;

	EventHandler events;

	// Partner Page
	public PartnerPageHandler PPH;

	public Dialog weddingPlanner;

	// Proposal
	int marriageRejections;

	int ageLastProposed;

	public HolidayHandler holiday;

	public Boo.Lang.List<string> oneNightStandCaptureReasons = new Boo.Lang.List<string>{
		"I came home late", "I smell like the other person",
		"I smell like sex", "I had birth control in my pocket",
		"someone took a photo of me cheating", "my partner went through my phone",
		"my partner walked in"};

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	public void Start () {
		events = GameObject.Find ("EventSystem").GetComponent<EventHandler> ();
	}
	
	public void Romance () {
        int randomNo = Random.Range(0, 10);

        int chance = Random.Range(0, 99);

        if (player.age >= 12 && player.age < 60 && player.partner == null && randomNo <= 2)
        {
            if (chance <= player.appearance && You.instance.firstLove)
            {
                getSexuality();
            }
            else if (chance <= player.appearance && !You.instance.firstLove)
            {
                getPartner();
            }
        }
        
        if(player.partner != null && randomNo == 5 && player.age >= 18 && player.partner.age >= 18 && player.relationshipStatus == BasePerson.RelationshipStatus.Taken && player.relationshipStability >= 65)
        {
            proposedTo();
        }

        if(player.partner != null && player.relationshipStatus == BasePerson.RelationshipStatus.Taken && player.relationshipStability < 50 && Random.Range(0, 100) > player.relationshipStability)
        {
            partnerLeaves();
        }
    }
    
    public void getSexuality()
    {
        You.instance.firstLove = false;

        Dialog genderDialog = sexualityDialogBox.Template();

        genderDialog.Show("Feelings", "What is your sexuality?", new DialogActions()
            {
                {"Heterosexual", () => setSexuality("heterosexual")},
                {"Bisexual", () => setSexuality("bisexual")},
                {"Homosexual", () => setSexuality("homosexual")},
            }, "Heterosexual", backdropColor: new Color(0, 0, 0, 0.8f));
    }

    bool setSexuality(string sexuality)
    {
        if(sexuality == "heterosexual")
        {
            player.sexuality = BasePerson._sexuality.heterosexual;
        }
        else if(sexuality == "bisexual")
        {
            player.sexuality = BasePerson._sexuality.bisexual;
        }
        else if(sexuality == "homosexual")
        {
            player.sexuality = BasePerson._sexuality.homosexual;
        }

        EventHandler.instance.GenericEvent("\nI am " + sexuality.ToLower() + ".");

        PPH.ButtonCheck();

        return true;
    }

    public void getPartner()
    {
        if (!You.instance.firstLove)
        {
            generatePartner();

            promisedAttraction = Random.Range(0, 100);

            Dialog dialog = dialogBox.Template();

            dialog.Show("Love <3", "You have met a " + tempPartner.gender.ToLower() + " called " + tempPartner.fullName + ".\n\nAge: " + tempPartner.age + ".\nNationality: " + tempPartner.nationality + ".\n\nAppearance: " + promisedAttraction + ".",
                new DialogActions()
                {
                {"Go For A Date", YesToRelationship},
                {"Leave It", NoToRelationship},
                }, "Go For A Date", backdropColor: new Color(0, 0, 0, 0.8f));
        }
        else
        {
            getSexuality();
        }
    }

    public bool OneNightStand()
    {
        EventHandler.instance.GenericEvent("\nI had a one night stand with " + cheatingPartner.firstName + ".");

        int std = Random.Range(0, 4);

        if (std == 0)
        {
            illnessH.GiveSTD(player);
        }

        int lottery = Random.Range(0, 100);

        if (lottery < 15)
        {
            #region 
            if (player.sexuality == BasePerson._sexuality.heterosexual)
            {
                if (!player.pregnant && player.age <= 55)
                {
                    pregH.GetCheatingPregnant(cheatingPartner);
                }
            }
            else if (player.sexuality == BasePerson._sexuality.bisexual)
            {
                if (player.gender == "Male")
                {
                    if (cheatingPartner.gender == "Female")
                    {
                        if (!player.pregnant && player.age <= 55)
                        {
                            pregH.GetCheatingPregnant(cheatingPartner);
                        }
                    }
                }
                else if (player.gender == "Female")
                {
                    if (cheatingPartner.gender == "Male")
                    {
                        if (!player.pregnant && player.age <= 55)
                        {
                            pregH.GetCheatingPregnant(cheatingPartner);
                        }
                    }
                }
            }
            else if (player.sexuality == BasePerson._sexuality.homosexual)
            {

            }
            #endregion
        }
        

        if (player.partner != null && Random.Range(0, 100) < 80)
        {
            OneNightStandFindOut();
        }

        return true;
    }

    void OneNightStandFindOut()
    {
        string theReason = "I was caught cheating because " + oneNightStandCaptureReasons[Random.Range(0, oneNightStandCaptureReasons.Count)];
        argument(theReason);

        // Make relationship end
        player.relationshipStability = 0;
    }

    public bool getCheatingPartner()
    {
        if (player.partner != null)
        {
            youLeave();
        }

        if (player.previousPartners.Contains(cheatingPartner))
        {
            player.previousPartners.Remove(cheatingPartner);
        }

        tempPartner = cheatingPartner;
        player.partner = tempPartner;
        player.partnerPersonality = cheatingPartnerPersonality;

        player.relationshipStatus = BasePerson.RelationshipStatus.Taken;

        tempPartner.partner = player;
        tempPartner.relationshipStatus = BasePerson.RelationshipStatus.Taken;

        player.livingWithPartner = false;
        player.happiness += 25;

        EventHandler.instance.GenericEvent("\nI'm now in a relationship with " + player.partner.firstName + ".");
        events.GeneralAlert("True Love", "You are in a relationship with " + player.partner.firstName + ".");

        Person tempEditPartner = player.partner;
        tempEditPartner.appearance = GameObject.Find("Handlers").GetComponent<SocialHandler>().randomAttractiveness;
        player.partner = tempEditPartner;

        PPH.GetPartner();
        PPH.ButtonCheck();

        player.socialMediaFollowers++;

        return true;
    }

    public bool YesToRelationship()
	{
		int chancePartnerLikesYou = Random.Range (0, 80);

        if (chancePartnerLikesYou <= 70)
        {
            marriageRejections = 0;

            player.partner = tempPartner;
            player.relationshipStatus = BasePerson.RelationshipStatus.Taken;

            Person tempEditPartner = player.partner;
            tempEditPartner.appearance = promisedAttraction;
            player.partner = tempEditPartner;

            tempPartner.partner = player;
            tempPartner.relationshipStatus = BasePerson.RelationshipStatus.Taken;

            player.livingWithPartner = false;
            player.happiness += 25;

            EventHandler.instance.GenericEvent("\nI'm now in a relationship with " + player.partner.firstName + ".");
            events.GeneralAlert("True Love", "You are in a relationship with " + player.partner.firstName + ".");

            if (!CustomCharacterHandler.instance.disableAchievements)
            {
#if UNITY_ANDROID
                Social.ReportProgress("RELATIONSHIP_ACHIEVEMENT_ID", 100.0, (bool success) => { return; });
#endif
            }

            PPH.GetPartner();

            player.socialMediaFollowers++;

            int lotteryParentalDislike = Random.Range(0, 100);

            if ((lotteryParentalDislike <= 10 && player.father.alive) || (lotteryParentalDislike <= 10 && player.mother.alive))
            {
                ParentalDisapproval();
            }
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI was rejected by " + tempPartner.fullName + ".");
            events.GeneralAlert("</3", "You were rejected by " + tempPartner.firstName + ".");
            Destroy(tempPartner.gameObject);

            player.happiness -= 25;
        }

        return true;
	}

	bool NoToRelationship()
	{
		Destroy(tempPartner.gameObject);
		return true;
	}

    public void generateCheatingPartner()
    {
        GameObject newPartner = new GameObject();
        newPartner.AddComponent<Person>();

        cheatingPartner = newPartner.GetComponent<Person>();

        int randomCountryBornIn = Random.Range(0, 100);

		if (randomCountryBornIn < 90)
		{
			cheatingPartner.countryOfBirth = player.CountryLivingIn;
		}
		else
		{
			int randomCountryIndex = Random.Range(0, CountryHandler.instance.country.Count);
			cheatingPartner.countryOfBirth = CountryHandler.instance.country[randomCountryIndex];
		}

		cheatingPartner.nationality = cheatingPartner.countryOfBirth.nationality;

		if (player.sexuality == BasePerson._sexuality.heterosexual)
        {
			if (player.gender == "Male")
            {
				cheatingPartner.gender = "Female";
			}
			else if (player.gender == "Female")
            {
				cheatingPartner.gender = "Male";
			}
		}
        else if (player.sexuality == BasePerson._sexuality.bisexual)
        {
			int randomGender = Random.Range(0, 2);
			Debug.Log(randomGender);

			if (randomGender == 0)
            {
				cheatingPartner.gender = "Male";
			}
			else if (randomGender == 1)
            {
				cheatingPartner.gender = "Female";
			}
		}
        else if (player.sexuality == BasePerson._sexuality.homosexual)
        {
			if (player.gender == "Male")
            {
				cheatingPartner.gender = "Male";
			}
			else if (player.gender == "Female")
            {
				cheatingPartner.gender = "Female";
			}
		}

		if(Random.value > 0.95f && cheatingPartner.countryOfBirth.doubleBarrel)
		{
			cheatingPartner.firstName = cheatingPartner.GetName(cheatingPartner.gender) + " " + cheatingPartner.GetName(cheatingPartner.gender);
		}
		else
		{
			cheatingPartner.firstName = cheatingPartner.GetName(cheatingPartner.gender);
		}

		if(Random.value > 0.95f && cheatingPartner.countryOfBirth.doubleBarrel)
		{
			cheatingPartner.surname = cheatingPartner.GetSurname() + "-" + cheatingPartner.GetSurname();
		}
		else
		{
			cheatingPartner.surname = cheatingPartner.GetSurname();
		}

		if(!cheatingPartner.countryOfBirth.reversedName)
		{
			cheatingPartner.fullName = cheatingPartner.firstName + " " + cheatingPartner.surname;
		}
		else
		{
			cheatingPartner.firstName = cheatingPartner.GetSurname();
			cheatingPartner.surname = cheatingPartner.GetName(cheatingPartner.gender);
			cheatingPartner.fullName = cheatingPartner.firstName + " " + cheatingPartner.surname;
		}

		newPartner.name = cheatingPartner.fullName;

		if(player.age > 50)
		{
			cheatingPartner.age = Random.Range(player.age - 5, player.age + 5);
		}
		else if(player.age < 20)
		{
			cheatingPartner.age = Random.Range(player.age - 2, player.age + 2);
		}
		else
		{
			cheatingPartner.age = Random.Range(player.age / 2 + 7, player.age * 2 - 7);
		}

		cheatingPartner.happiness = Random.Range (15, 100);

		cheatingPartner.CountryLivingIn = player.CountryLivingIn;

		cheatingPartner.health = Random.Range (1, 100);
		cheatingPartner.unemployed = true;

        if (Random.Range(0, 100) <= 75)
        {
            cheatingPartnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        }
        else
        {
            cheatingPartnerPersonality = BasePerson.PartnerPersonalityType.Crazy;
        }
    }

    public void generatePartner()
    {
        GameObject newPartner = new GameObject();
        newPartner.AddComponent<Person>();

        tempPartner = newPartner.GetComponent<Person>();

        int randomCountryBornIn = Random.Range(0, 100);

        if (randomCountryBornIn < 90)
        {
            tempPartner.countryOfBirth = player.CountryLivingIn;
        }
        else
        {
            int randomCountryIndex = Random.Range(0, CountryHandler.instance.country.Count);
            tempPartner.countryOfBirth = CountryHandler.instance.country[randomCountryIndex];
        }

        tempPartner.nationality = tempPartner.countryOfBirth.nationality;

        if (player.sexuality == BasePerson._sexuality.heterosexual)
        {
            if (player.gender == "Male")
            {
                tempPartner.gender = "Female";
            }
            else if (player.gender == "Female")
            {
                tempPartner.gender = "Male";
            }
        }
        else if (player.sexuality == BasePerson._sexuality.bisexual)
        {
            int lottery = Random.Range(0, 2);
            
            if(lottery == 0)
            {
                tempPartner.gender = "Male";
            }
            else if(lottery == 1)
            {
                tempPartner.gender = "Female";
            }
        }
        else if (player.sexuality == BasePerson._sexuality.homosexual)
        {
            if (player.gender == "Male")
            {
                tempPartner.gender = "Male";
            }
            else if (player.gender == "Female")
            {
                tempPartner.gender = "Female";
            }
        }

        if (Random.value > 0.95f && tempPartner.countryOfBirth.doubleBarrel)
        {
			tempPartner.firstName = tempPartner.GetName(tempPartner.gender) + " " + tempPartner.GetName(tempPartner.gender);
        }
        else
        {
			tempPartner.firstName = tempPartner.GetName(tempPartner.gender);
        }

		if(Random.value > 0.95f && tempPartner.countryOfBirth.doubleBarrel)
		{
			tempPartner.surname = tempPartner.GetSurname() + "-" + tempPartner.GetSurname();
		}
		else
		{
			tempPartner.surname = tempPartner.GetSurname();
		}
        
        if(!tempPartner.countryOfBirth.reversedName)
        {
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }
        else
        {
            tempPartner.firstName = tempPartner.GetSurname();
			tempPartner.surname = tempPartner.GetName(tempPartner.gender);
            tempPartner.fullName = tempPartner.firstName + " " + tempPartner.surname;
        }

        newPartner.name = tempPartner.fullName;

        if(player.age > 50)
        {
            tempPartner.age = Random.Range(player.age - 5, player.age + 5);
        }
        else if(player.age < 20)
        {
            tempPartner.age = Random.Range(player.age - 2, player.age + 2);
        }
        else
        {
            tempPartner.age = Random.Range((player.age / 2 + 7), (player.age * 2 - 7));
        }

        tempPartner.happiness = Random.Range (15, 100);

        tempPartner.CountryLivingIn = player.CountryLivingIn;

        tempPartner.health = Random.Range (1, 100);
        tempPartner.unemployed = true;

        tempPartner.appearance = Random.Range (0, 100);

        if(Random.Range(0, 100) <= 90)
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Normal;
        }
        else
        {
            player.partnerPersonality = BasePerson.PartnerPersonalityType.Crazy;
        }
    }

    public void argument(string argumentReason)
    {
        // Stat changes
        player.happiness -= 5;
        player.timesArgued++;

        player.partner.happiness -= 5;
        player.partner.timesArgued++;

        player.relationshipStability -= 10;

        // Alert
        events.GeneralAlert(":(", "You and your partner had an argument.");
        EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " and I had an argument because " + argumentReason + ".");
    }

    public void partnerLeaves()
    {
        if (player.relationshipStatus != BasePerson.RelationshipStatus.Married)
        {
            events.GeneralAlert("</3", player.partner.name + " broke up with you.");
            EventHandler.instance.GenericEvent("\n" + player.partner.name + " broke up with me.");

			player.previousPartners.Add (player.partner);

            player.MakeSingle(player, false);

            PPH.LosePartner();
        }
        else
        {
            PartnerDivorce();
        }

        player.socialMediaFollowers--;
        player.happiness -= 25;
    }

    public void LeavePartnerButton()
    {
        string theAction = string.Empty;

        if (player.relationshipStatus == BasePerson.RelationshipStatus.Married)
        {
            theAction = "Divorce";
        }
        else
        {
            theAction = "Leave";
        }

        Dialog leaveCheckAlert = dialogBox.Template();

        leaveCheckAlert.Show(theAction + " Partner", "Are you sure you want to " + theAction.ToLower() + " " + player.partner.firstName + " ?", new DialogActions()
        {
            {"Yes", YesToLeave},
            {"No", Dialog.Close},
        }, "Yes", backdropColor: new Color(0, 0, 0, 0.8f));
    }

    bool YesToLeave()
    {
        youLeave();

        return true;
    }

    public void youLeave()
    {
        if (player.relationshipStatus != BasePerson.RelationshipStatus.Married)
        {
            events.GeneralAlert("</3", "You broke up with " + player.partner.name + ".");
            EventHandler.instance.GenericEvent("\nI broke up with " + player.partner.name + ".");

            player.previousPartners.Add(player.partner);

            player.MakeSingle(player, false);

            PPH.LosePartner();
        }
        else
        {
            Divorce();
        }

        player.socialMediaFollowers--;
        player.happiness -= 25;
    }

    public void propose()
    {
        int marriageProposal = Random.Range(0, 2);

        EventHandler.instance.GenericEvent("\nI proposed to " + player.partner.firstName + ".");

        if (marriageProposal == 0)
        {
            events.GeneralAlert("Maybe Next Time", "Your marriage proposal was rejected.");
            EventHandler.instance.GenericEvent("\nMy marriage proposal was rejected.");

            player.happiness -= 25;

            marriageRejections++;

            player.relationshipStability -= 10;

            if(marriageRejections == 2 && ageLastProposed == player.age)
            {
                argument("I keep proposing");
            }

            ageLastProposed = player.age;

            if(marriageRejections == 3)
            {
                EventHandler.instance.GenericEvent("\nI broke up with " + player.partner.name + ".");

                player.MakeSingle(player, false);

                PPH.LosePartner();
            }
        }
        else if (marriageProposal == 1)
        {
            events.GeneralAlert("Soulmates", player.partner.firstName + " accepted your marriage proposal!");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " accepted my marriage proposal!");

            player.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.partner.relationshipStatus = BasePerson.RelationshipStatus.Engaged;

            player.happiness += 25;
            player.relationshipStability += 10;

            PPH.ButtonCheck();
        }
    }

    public void proposedTo()
    {
        Dialog dialog = dialogBox.Template();

        dialog.Show("Love <3", "Your partner, " + player.partner.firstName + " has proposed.",
        new DialogActions()
        {
            {"Accept", acceptPropose},
            {"Decline", declinePropose},
        }, "Accept", backdropColor: new Color(0, 0, 0, 0.8f));
    }

    bool acceptPropose()
    {
        if (player.partner.alive)
        {
            events.GeneralAlert("<3", "You accepted " + player.partner.firstName + "'s marriage proposal.");
            EventHandler.instance.GenericEvent("\nI accepted " + player.partner.firstName + "'s marriage proposal.");

            player.relationshipStatus = BasePerson.RelationshipStatus.Engaged;
            player.partner.relationshipStatus = BasePerson.RelationshipStatus.Engaged;

            player.happiness += 25;
            player.relationshipStability += 10;

            PPH.ButtonCheck();
        }
        else if (!player.partner.alive)
        {
            events.GeneralAlert("</3", "Your partner died during their proposal.");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " passed away during their proposal.");

            player.happiness -= 25;
        }

        return true;
    }

    bool declinePropose()
    {
        EventHandler.instance.GenericEvent("\nI didn't accept " + player.partner.name + "'s marriage proposal.");

        player.relationshipStability -= 10;

        return true;
    }

    public void PlanWedding()
    {
        Dialog dialog = weddingPlanner.Template();

        dialog.Show("Tying the Knot", null, new DialogActions()
        {
            {"Get Married!", () => ValidateWedding(dialog.GetComponent<WeddingPlanner>(), dialog.GetComponent<WeddingPlanner>().cake, dialog.GetComponent<WeddingPlanner>().catering, dialog.GetComponent<WeddingPlanner>().entertainment, dialog.GetComponent<WeddingPlanner>().flowers, dialog.GetComponent<WeddingPlanner>().photographer, dialog.GetComponent<WeddingPlanner>().stationary, dialog.GetComponent<WeddingPlanner>().flightClass, dialog.GetComponent<WeddingPlanner>().honeymoonDestination, dialog.GetComponent<WeddingPlanner>().hotelRating, dialog.GetComponent<WeddingPlanner>().weddingCost)},
            {"Cancel!", Dialog.Close},
        }, "Get Married!", backdropColor: new Color(0, 0, 0, 0.8f));
    }

    bool ValidateWedding(WeddingPlanner weddingBook, bool cake, bool catering, bool entertainment, bool flowers, bool photographer, bool stationary, string flightClass, string honeymoon, int hotelRate, int cost)
    {
        if(!weddingBook.Validate())
        {
            return false;
        }

        if (player.bankBalance >= cost)
        {
            HaveWedding(cake, catering, entertainment, flowers, photographer, stationary, honeymoon, flightClass, hotelRate, cost);
        }
        else
        {
            MoneyHandler.instance.CantAfford(cost);
        }

        return true;
    }

    bool HaveWedding(bool cake, bool catering, bool entertainment, bool flowers, bool photographer, bool stationary, string honeymoon, string flightClass, int hotelRate, int cost)
    {
        weddingPlanner.Hide();

        int wedsInt = player.weddings.Length;
        System.Array.Resize<Wedding>(ref player.weddings, wedsInt + 1);

        player.weddings[wedsInt].marriedTo = player.partner;
        player.weddings[wedsInt].cake = cake;
        player.weddings[wedsInt].catering = catering;
        player.weddings[wedsInt].entertainment = entertainment;
        player.weddings[wedsInt].flowers = flowers;
        player.weddings[wedsInt].photographer = photographer;
        player.weddings[wedsInt].stationary = stationary;

        CountryHandler.Country tempCountry = new CountryHandler.Country();

        for (int i = 0; i < CountryHandler.instance.country.Count; i++)
        {
            if(CountryHandler.instance.country[i].countryName == honeymoon)
            {
                tempCountry = CountryHandler.instance.country[i];
            }
        }

        player.weddings[wedsInt].honeymoonDestination = tempCountry;
        player.weddings[wedsInt].hotelRating = hotelRate;

        player.weddings[wedsInt].weddingCost = cost;

        Marriage(player.weddings[wedsInt]);

		holiday.BookHoliday (honeymoon, flightClass, player.weddings [wedsInt].hotelRating, 1250 * player.weddings [wedsInt].hotelRating, false, false, player.age, true);

        return true;
    }

    public void Marriage(Wedding wedding)
    {
        events.GeneralAlert("Happy Ever After", "You are now married to " + player.partner.name + ".");
        EventHandler.instance.GenericEvent("\nI got married to " + player.partner.name + ".");

        EventHandler.instance.GenericEvent("\nThe wedding cost " + wedding.weddingCost.ToString("N0") + ".");

        if (player.gender == "Female")
        {
            player.fullName = player.firstName + " " + player.partner.surname;
        }
        else
        {
            player.partner.fullName = player.partner.firstName + " " + player.surname;
        }

        player.relationshipStatus = BasePerson.RelationshipStatus.Married;
        player.partner.relationshipStatus = BasePerson.RelationshipStatus.Married;

        player.bankBalance -= wedding.weddingCost;

        if (!CustomCharacterHandler.instance.disableAchievements)
        {
#if UNITY_ANDROID
            Social.ReportProgress("WEDDING_ACHIEVEMENT_ID", 100.0, (bool success) => { return; });
#endif
        }

		player.relationshipStability += 25;

        PPH.ButtonCheck();
    }

    public void PartnerDivorce()
    {
        events.GeneralAlert("</3", player.partner.firstName + " filed for divorce.");
        EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " filed for divorce.");

        player.previousPartners.Add(player.partner);

        BGDivorce();
    }

    public void Divorce()
    {
        events.GeneralAlert("</3", "You filed for divorce.");
        EventHandler.instance.GenericEvent("\nI filed for divorce.");

        player.previousPartners.Add(player.partner);

        BGDivorce();
    }

    void BGDivorce()
    {
        int randomDivorceEvent = Random.Range(0, 9);

        if (randomDivorceEvent < 3)
        {
        }
        else if (randomDivorceEvent >= 3 && randomDivorceEvent < 6)
        {
            long sharingMoney = 0;

            if (player.bankBalance > 0)
            {
                sharingMoney = player.bankBalance / 2;
            }

            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " was entitled to " + sharingMoney.ToString("N0") + ".");

            player.bankBalance -= sharingMoney;
            player.partner.bankBalance += sharingMoney;
        }
        else if (randomDivorceEvent >= 6 && randomDivorceEvent < 9)
        {
            if (player.children.Count > 0)
            {
            }
        }

        player.MakeSingle(player, false);

        PPH.LosePartner();
    }
    
    public void InvitePartner()
    {
        if (!player.livingWithPartner)
        {
            events.GeneralAlert("Roommates", "Your partner has moved in with you.");
            EventHandler.instance.GenericEvent("\n" + player.partner.firstName + " moved in with me.");
            player.livingWithPartner = true;

            player.happiness += 15;

            houseCheck.PanelCheck();

            player.relationshipStability += 5;
        }
        else if (player.livingWithPartner)
        {
            events.GeneralAlert(string.Empty, "Your partner is already living with you.");
        }
    }

    public void MoveBackToParents()
    {
        Dialog bankCheckAction = MoveBackToParentsDialog.Template();

        bankCheckAction.Show("Move Back Home", "Do you really want to move back to your parents?\n\nThis will sell all your houses.", new DialogActions()
        {
            {"Move Back", MoveToParents},
            {"Stay", Dialog.Close},
        }, "Move Back", backdropColor: new Color(0, 0, 0, 0.8f));
    }

    bool MoveToParents()
    {
        for(int i = player.houses.Count - 1; i >= 0; i--)
        {
            houseH.HouseSold(player.houses[i]);
        }

        if(player.livingWithPartner)
        {
            player.livingWithPartner = false;
        }

        events.GeneralAlert(string.Empty, "You have moved back to your parents.");
        EventHandler.instance.GenericEvent("\nI moved back to my parents.");

        player.movedOutOfParents = false;

        houseCheck.PanelCheck();

        return true;
    }

    void ParentalDisapproval()
    {
        string parentString = string.Empty;
        string partnerPronoun = string.Empty;

        if (player.father.alive && player.mother.alive)
        {
            parentString = "My parents do ";
        }
        else if(player.father.alive)
        {
            parentString = "My Father does ";
        }
        else if(player.mother.alive)
        {
            parentString = "My Mother does ";
        }

        if (player.partner.gender == "Male")
        {
            partnerPronoun = "he";
        }
        else if (player.partner.gender == "Female")
        {
            partnerPronoun = "she";
        }

        if (player.partner.nationality != player.nationality)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because " + partnerPronoun + " is not the same nationality.");
        }
        else if (player.partner.currentJob.annualSalary < player.currentJob.annualSalary)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because " + partnerPronoun + " does not earn the same money as me.");
        }
        else if (player.partner.university == false && player.partner.age >= 18)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because " + partnerPronoun + " does not have a university education.");
        }
        else if (player.sexuality == BasePerson._sexuality.homosexual)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of my homosexual relationship.");
        }
        else if (player.partner.appearance < 25)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because " + partnerPronoun + " is ugly.");
        }
        else if (player.partner.age > player.age || player.partner.age < player.age)
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because of the age difference.");
        }
        else
        {
            EventHandler.instance.GenericEvent("\n" + parentString + "not approve of " + player.partner.firstName + " because they had a bad first impression.");
        }

        player.happiness -= 10;
    }

    [System.Serializable]
    public struct Wedding
    {
        public Person marriedTo;
        public bool catering;
        public bool cake;
        public bool entertainment;
        public bool flowers;
        public bool photographer;
        public bool stationary;
        public CountryHandler.Country honeymoonDestination;
        public int hotelRating;
        public int weddingCost;

        public WeddingData ToData(System.Collections.Generic.List<Pair<BasePerson, PersonData>> processedPeople)
        {
            WeddingData weddingData = DefaultDataConverter.ToData<WeddingData, Wedding>(new WeddingData(), this, "marriedTo");
            if (marriedTo == null) return weddingData;
            weddingData.marriedTo = marriedTo.ToData(processedPeople: processedPeople);
            return weddingData;
        }

        public Wedding FromData(WeddingData data, System.Collections.Generic.List<Pair<BasePerson, PersonData>> processedPeople)
        {
            this = DefaultDataConverter.FromDataStruct<WeddingData, Wedding>(data, this, "marriedTo");
            if (data.marriedTo == null) return this;
            if (marriedTo == null) marriedTo = new GameObject().AddComponent<Person>();
            marriedTo = (Person)marriedTo.FromData(data.marriedTo, processedPeople);
            return this;
        }
    }
}
