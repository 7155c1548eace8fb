/*
 * Runs the game's yearly tick. Age increments the player's age, writes a year header into the
 * event log and then calls a fixed sequence of other handlers. While the player is in prison, it
 * runs a shorter sequence instead. Handlers are reached through inspector fields or their static
 * instance fields, and the player's state is read and changed through You.instance. MiscLifeStuff
 * runs in both the free and prison paths; it ends each year by clamping stats and clearing
 * once-per-year flags. The remaining methods switch navigation buttons for prison and death, and
 * clean up dialogs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AgeHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake with no check for an existing value, so the last AgeHandler to wake is the one
	/// other code reaches through this field.
	/// </summary>
	public static AgeHandler instance;

	[Header("Misc")]
	public Text events;
	public ScrollRect eventsScroll;
	public EventsLogMonitor eventsMonitor;
	public Button ageButton;
	public GameObject BiographyView;
	/// <summary>
	/// Colour for the year header, filled in Start; AgeHeader puts it directly after a '#' in a
	/// rich-text colour tag.
	/// </summary>
	string eventsHeaderTextColour;
    public Button goForADrive, askForRaise;

	[Header("Handlers")]
	public DrivingHandler driving;
	public JobsHandler jobs;
	public WorldHandler world;
	public IllnessHandler illnesses;
	public HolidayHandler holiday;
	public VicesHandler vice;
	public SocialHandler social;
	public DebtHandler debt;
	public PregnancyHandler preggers;
	public ColourSchemeManager cs;
	public BandHandler bandH;
	public LeisureHandler leisureH;
	public ArtistHandler artistH;
	public HouseEvents houseEvents;
	public FamilyManager familyManager;
	public DisasterHandler disasterHandler;
	public CarHandler carHandler;

	[Header("Nav Buttons")]
	public Button eduBut;
	public Button workBut, romanceBut, houseBut, personalBut;

	void Awake() {
		instance = this;
	}

	void Start() {
		// Takes the first colour scheme whose name contains the scheme name saved under "Colour
		// Scheme" in PlayerPrefs, and stores its event-log header colour as hex. This must run
		// before the first AgeHeader call.
		eventsHeaderTextColour = ColourSchemeManager.colorToHex(cs.colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme"))).eventLogHeader);
	}

	/// <summary>
	/// There are three cases. If the player is alive and free, the full year runs through
	/// LiveAYear. If alive in prison, a reduced list runs, with PrisonHandler.InJail and without
	/// education, jobs, romance, holiday, social or leisure steps. If dead, no age or yearly step
	/// happens. Band and artist careers are processed after either branch; the band loop needs the
	/// player alive, while the artist loop only needs at least one painting.
	/// </summary>
	public void Age() {
		if (You.instance.alive && !You.instance.prisoner)
		{
			You.instance.age++;
			// Equality means the centenarian achievement is reported only in the year age becomes
			// exactly 100, and only on the free path; the callback ignores the result.
			if (You.instance.age == 100 && !CustomCharacterHandler.instance.disableAchievements)
				Social.ReportProgress("ACHIEVEMENT_ID_CENTENARIAN", 100.0f, (bool success) => { });
			AgeHeader();
			LiveAYear();
		}
		else if (You.instance.alive && You.instance.prisoner)
		{
			You.instance.age++;
			AgeHeader();
			vice.ViceChance();
			illnesses.DurationChecker(You.instance);
			PrisonHandler.instance.InJail(You.instance);
			world.worldSim();
			preggers.BabyChanceCheck();
			MiscLifeStuff();
			familyManager.familyEvents();
			disasterHandler.disasterChance();
			WarHandler.instance.warChance();
		}

		//handle band career
		if (You.instance.bands.Count > 0 && You.instance.alive)
		{
			bandH.MusicCareerLoopThrough();
		}
		//handle artist career
		if (You.instance.paintings.Count > 0)
		{
			artistH.ArtistCareerLoopThrough();
		}
		
	}

	/// <summary>
	/// Sends two forms of the header: a bold, coloured rich-text version and a plain "N Years Old"
	/// string. The plain string is also recorded in the event array, and clearing
	/// eventsMonitor.updated marks the log as changed.
	/// </summary>
	public void AgeHeader() {
		EventHandler.instance.AgeHeader("\n\n<b><color=#" + eventsHeaderTextColour + ">" + You.instance.age + " Years Old</color></b>", (You.instance.age + " Years Old"));
		EventHandler.instance.AddEventToArray(You.instance.age + " Years Old");
		eventsMonitor.updated = false;
		// From age 7, the canvas layout is rebuilt before vertical velocity is added to the scroll
		// view, so the scroll acts on a layout that includes the new header. It is rebuilt again
		// afterwards.
		if (You.instance.age >= 7) {
			Canvas.ForceUpdateCanvases();
			eventsScroll.velocity += new Vector2(0, 250f);
			Canvas.ForceUpdateCanvases();
		}
	}

	/// <summary>
	/// Destroys and removes at most one dialog per call: the first one that is non-null and
	/// inactive. The break also stops the loop from continuing after Remove has shifted later
	/// entries down. Every modal is then deactivated but kept in its list.
	/// </summary>
	public void DialogCleanUp() {
		for (int i = 0; i < GarbageCollector.dialogs.Count; i++)
		{
			if (GarbageCollector.dialogs[i] != null && !GarbageCollector.dialogs[i].activeSelf) {
				Destroy(GarbageCollector.dialogs[i]);
				GarbageCollector.dialogs.Remove(GarbageCollector.dialogs[i]);
				break;
			}
		}
		for (int i = 0; i < GarbageCollector.modals.Count; i++)
		{
			GarbageCollector.modals[i].SetActive(false);
		}
	}

	/// <summary>
	/// worldSim runs even if the player has died; every later step needs the player alive. From age
	/// 2 (age &gt; 1), job names and the house and car markets are rebuilt every year, and
	/// CarsAvailable replaces the whole car list.
	/// </summary>
	public void LiveAYear() {
		world.worldSim();
        if (You.instance.alive)
        {
            EducationHandler.instance.Educate();
            HouseHandler.instance.UpdateHome();
			jobs.yearlyJobStuff();
			if (You.instance.age > 1)
			{
				jobs.ConstructJobNames();
				HouseHandler.instance.HousesAvailable();
				carHandler.CarsAvailable();
			}
			RomanceHandler.instance.Romance();
			jobs.retirementConditions();
			illnesses.DurationChecker(You.instance);
			holiday.HolidayCheck();
            MiscLifeStuff();
            social.SocialChance();
            preggers.BabyChanceCheck();
            leisureH.LeisureActivityBoosts();
            familyManager.familyEvents();
            disasterHandler.disasterChance();
            WarHandler.instance.warChance();
        }
	}

	public void MiscLifeStuff() {
		// In year one only, parents are assigned and homes are listed for them.
		if (You.instance.age == 1)
        {
            jobs.AssignParents();
            HouseHandler.instance.ParentHousesAvailable();
        }
        // Equality means the driving test comes up only in the year the age matches the country's
        // driving age, and it is skipped that year if the player is in prison.
        if (You.instance.age == You.instance.CountryLivingIn.drivingAge && !You.instance.prisoner) {
			driving.DrivingTest();
		}
        // This method only ever enables the drive and raise buttons; it never disables them.
        if (You.instance.age >= You.instance.CountryLivingIn.drivingAge)
        {
            goForADrive.interactable = true;
        }
        if (!You.instance.unemployed)
        {
            askForRaise.interactable = true;
        }
        StatCheck();
        debt.CheckDebt();
        houseEvents.HouseEventPicker();
    	SocialMediaHandler.instance.FluctuateFollowers();
		// The once-per-year flags are cleared last, so the lottery and a raise request become
		// available again for the coming year.
		LotteryHandler.instance.playedThisYear = false;
		JobsHandler.instance.askedForRaiseThisYear = false;
    }

    /// <summary>
    /// Clamps the seven stats to 0..100: for example, happiness 112 becomes 100 and -5 becomes 0.
    /// Because the perfect-score check runs after the clamp, a stat that went over 100 counts as
    /// exactly 100.
    /// </summary>
    void StatCheck() {
        if (You.instance.happiness > 100)
            You.instance.happiness = 100;
        else if (You.instance.happiness < 0)
            You.instance.happiness = 0;

        if (You.instance.intelligence > 100)
            You.instance.intelligence = 100;
        else if (You.instance.intelligence < 0)
            You.instance.intelligence = 0;

        if (You.instance.appearance > 100)
            You.instance.appearance = 100;
        else if (You.instance.appearance < 0)
            You.instance.appearance = 0;

        if (You.instance.fitness > 100)
            You.instance.fitness = 100;
        else if (You.instance.fitness < 0)
            You.instance.fitness = 0;

        if (You.instance.musical > 100)
            You.instance.musical = 100;
        else if (You.instance.musical < 0)
            You.instance.musical = 0;

        if (You.instance.artistic > 100)
            You.instance.artistic = 100;
        else if (You.instance.artistic < 0)
            You.instance.artistic = 0;

        if (You.instance.social > 100)
            You.instance.social = 100;
        else if (You.instance.social < 0)
            You.instance.social = 0;

        PerfectAchievementCheck();
    }

    /// <summary>
    /// Runs after every yearly clamp, with no record of an earlier unlock, so the achievement is
    /// reported again each year all seven stats stay at 100.
    /// </summary>
    void PerfectAchievementCheck() {
        if (You.instance.happiness == 100 && You.instance.intelligence == 100 && You.instance.appearance == 100 && You.instance.fitness == 100 && You.instance.musical == 100 && You.instance.artistic == 100 && You.instance.social == 100)
        {
            UnlockPerfectAchievement();
        }
    }

    void UnlockPerfectAchievement() {
        if (!CustomCharacterHandler.instance.disableAchievements)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_CHOSEN_ONE", 100.0f, (bool success) => { });
        }
    }

	/// <summary>
	/// The work button stays enabled in prison; only the other four navigation buttons are
	/// disabled.
	/// </summary>
	public void PrisonButtonDisable() {
		eduBut.interactable = false;
		romanceBut.interactable = false;
		houseBut.interactable = false;
		personalBut.interactable = false;
	}

	/// <summary>
	/// Turns the age button into an obituary button. It relabels the button, hides one image under
	/// it and replaces all its click listeners, so later presses only open BiographyView.
	/// </summary>
	public void DeadButtonDisable() {
		eduBut.interactable = false;
		workBut.interactable = false;
		romanceBut.interactable = false;
		houseBut.interactable = false;
		personalBut.interactable = false;
		BiographyView.SetActive(true);
		ageButton.GetComponentInChildren<Text>().text = "Open Obituary";
		var images = ageButton.GetComponentsInChildren<Image>();
		foreach (var image in images)
		{
			// Only the first Image whose parent object is named "Age Button" is affected.
			// GetComponentInChildren also checks the object itself, so it is that Image's own
			// object that gets deactivated.
			if (image.transform.parent.gameObject.name == "Age Button")
			{
				image.GetComponentInChildren<Image>(true).gameObject.SetActive(false);
				break;
			}
		}
		ageButton.onClick.RemoveAllListeners();
		ageButton.onClick.AddListener(ShowObituary);

	}

	void ShowObituary() {
		BiographyView.SetActive(true);
	}


	/// <summary>
	/// Re-enables only the five navigation buttons; the age button's label, image and listener
	/// changed by DeadButtonDisable stay as they are.
	/// </summary>
	public void DeadButtonEnable() {
		eduBut.interactable = true;
		workBut.interactable = true;
		romanceBut.interactable = true;
		houseBut.interactable = true;
		personalBut.interactable = true;
	}
}
