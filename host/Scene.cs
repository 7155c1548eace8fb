// The game's scene, built in code as the engine would load it from the editor's scene file: the
// objects the scripts look up by name or tag, one object for every other component class (pages
// and dashboards inactive until opened), the dialog templates with their content, every
// serialized field wired, the values the editor would have set, and each widget's handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Table keys are "Class.field", built from the owner's class name and a field name; handler values
/// are "Class.Method" or "Class.Method(argument)". Build reads every table to place components,
/// fill each empty serialized field and hook widgets to methods, and afterwards Placed and Buttons
/// serve the command host.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The folder beside the executable where LoadText looks for a file named after each TextAsset
    /// field.
    /// </summary>
    public static string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");

    /// <summary>The button that runs each "Type.Method", or "Type.Method argument".</summary>
    public static readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    /// <summary>The navigation button (an AgeHandler field) that opens each page.</summary>
    public static readonly Dictionary<string, string> NavButtons = new Dictionary<string, string>
    {
        ["EducationPage"] = "eduBut",
        ["JobPageHandler"] = "workBut", ["CurrentJobHandler"] = "workBut", ["JobHistoryPage"] = "workBut", ["CareerPage"] = "workBut",
        ["PartnerPageHandler"] = "romanceBut", ["ChildrenPageManager"] = "romanceBut",
        ["CarPageHandler"] = "houseBut", ["HousePageHandler"] = "houseBut", ["CountryPageDetails"] = "houseBut",
        ["FinanceHandler"] = "personalBut", ["StatsPageHandler"] = "personalBut", ["MiscActionsTab"] = "personalBut",
    };

    // Pages and dashboards, each an object of its own; components listed together share one.
    static readonly Type[][] pages =
    {
        new[] { typeof(EducationPage) }, new[] { typeof(JobPageHandler) }, new[] { typeof(CurrentJobHandler) },
        new[] { typeof(JobHistoryPage) }, new[] { typeof(CareerPage) }, new[] { typeof(PartnerPageHandler) },
        new[] { typeof(ChildrenPageManager) }, new[] { typeof(CarPageHandler), typeof(CurrentCarChecker) },
        new[] { typeof(HousePageHandler), typeof(CurrentHouseChecker) }, new[] { typeof(CountryPageDetails) },
        new[] { typeof(FinanceHandler) }, new[] { typeof(StatsPageHandler) }, new[] { typeof(LeisureDashboard) },
        new[] { typeof(CosmeticSurgeryDashboard) }, new[] { typeof(MiscActionsTab) }, new[] { typeof(SocialMediaDashboard) },
        new[] { typeof(MusicDashboardController) }, new[] { typeof(PrisonerDashboardController) },
        new[] { typeof(CEODashboardController) }, new[] { typeof(AppVersion) }, new[] { typeof(AdButtonHandler) },
        new[] { typeof(Changelog) }, new[] { typeof(BiographyGenerator) }, new[] { typeof(CustomCharacterDashboard) },
    };

    // The handlers the scripts fetch from the "Handlers" object; every other handler has an object
    // of its own.
    static readonly Type[] onHandlers =
    {
        typeof(ColourSchemeManager), typeof(AgeHandler), typeof(EducationHandler), typeof(JobsHandler), typeof(RomanceHandler),
        typeof(SaveHandler), typeof(SettingsHandler), typeof(SocialHandler), typeof(WorldHandler),
    };

    // Each kept across lives on an object of its own.
    static readonly Type[] ownObjects = { typeof(CountryHandler), typeof(CustomCharacterHandler), typeof(AdManager), typeof(GPGS) };

    // Dialog templates whose clone carries a content component.
    static readonly Dictionary<string, Type> dialogContents = new Dictionary<string, Type>
    {
        ["ArtistHandler.PaintingCreator_"] = typeof(PaintingCreator),
        ["HolidayHandler.holidayBookerD"] = typeof(HolidayBooker),
        ["SocialMediaHandler.onlineDatingD"] = typeof(OnlineDatingDialog),
        ["EmigrationHandler.emigrationDialog"] = typeof(EmigrationDialog),
        ["PregnancyHandler.babyNamer"] = typeof(BabyNamerDialog),
        ["You.nameChanger"] = typeof(NameChanger),
        ["EducationHandler.degreeSelector"] = typeof(DegreeSelectorHelper),
        ["JobsHandler.companyDetails"] = typeof(CurrentCompanyDetails),
        ["RomanceHandler.weddingPlanner"] = typeof(WeddingPlanner),
        ["BandHandler.recordCreatorD"] = typeof(RecordCreator),
    };

    // A field that holds the same widget as another component's field.
    static readonly Dictionary<string, string> sameWidget = new Dictionary<string, string>
    {
        ["AgeHandler.askForRaise"] = "CurrentJobHandler.askForRaiseButton",
        ["JobsHandler.raiseButton"] = "CurrentJobHandler.askForRaiseButton",
        ["JobsHandler.quitJob"] = "CurrentJobHandler.quitJobButton",
        ["JobsHandler.viewCompanyDeets"] = "CurrentJobHandler.ViewCompanyButton",
        ["JobsHandler.jobList"] = "JobPageHandler.jobList",
        ["JobsHandler.jobHistory"] = "JobHistoryPage.jobHistory",
        ["LotteryHandler.lotteryButton"] = "MiscActionsTab.lotteryButton",
        ["DrivingHandler.drivingTest"] = "MiscActionsTab.drivingTest",
        ["CareerHandler.careerList"] = "CareerPage.careerList",
        ["CareerHandler.openCareerDashboard"] = "CareerPage.openDashboard",
        ["CarHandler.ownedCarList"] = "CurrentCarChecker.ownedCarList",
        ["EducationHandler.quitSchool"] = "EducationPage.dropoutButton",
        ["EducationHandler.GoBackToUniversityButton"] = "EducationPage.GoBackToUniversityButton",
        ["RomanceHandler.findPartner"] = "PartnerPageHandler.findLove",
        ["RomanceHandler.leavePartner"] = "PartnerPageHandler.leavePartner",
        ["RomanceHandler.proposeParner"] = "PartnerPageHandler.propose",
        ["RomanceHandler.haveBabu"] = "PartnerPageHandler.tryBaby",
        ["PregnancyHandler.tryforBabyButton"] = "PartnerPageHandler.tryBaby",
        ["EducationHandler.qualList"] = "EducationPage.qualifications",
        ["DrivingHandler.qualList"] = "EducationPage.qualifications",
    };

    // A GameObject field that holds the object of a component.
    static readonly Dictionary<string, Type> objectOf = new Dictionary<string, Type>
    {
        ["AgeHandler.BiographyView"] = typeof(BiographyGenerator),
        ["BiographyGenerator.obituary"] = typeof(BiographyGenerator),
        ["CareerHandler.CEOCareerDashboard"] = typeof(CEODashboardController),
        ["JobsHandler.CEODashboard"] = typeof(CEODashboardController),
        ["CareerHandler.MusicCareerDashboard"] = typeof(MusicDashboardController),
        ["CareerHandler.PrisonerCareerDashboard"] = typeof(PrisonerDashboardController),
        ["SocialMediaHandler.socialMediaDashboard"] = typeof(SocialMediaDashboard),
        ["CosmeticHandler.CosmeticDashboard"] = typeof(CosmeticSurgeryDashboard),
        ["LuxuryPageHandler.carPage"] = typeof(CarPageHandler),
        ["LuxuryPageHandler.housePage"] = typeof(HousePageHandler),
        ["LuxuryPageHandler.countryPage"] = typeof(CountryPageDetails),
        ["CustomCharacterDashboard.CustomCharacterDesignerObj"] = typeof(CustomCharacterDashboard),
    };

    // Widget → the method its click, selection or change runs (a fixed argument in brackets).
    static readonly Dictionary<string, string> handlers = new Dictionary<string, string>
    {
        ["AgeHandler.ageButton"] = "AgeHandler.Age",
        ["AgeHandler.goForADrive"] = "CarEvents.GoForADriveCheck",
        ["EducationPage.dropoutButton"] = "EducationHandler.QuitSchool",
        ["EducationPage.GoBackToUniversityButton"] = "EducationHandler.GoBackToUniversity",
        ["JobPageHandler.jobList"] = "JobsHandler.SelectJob",
        ["JobPageHandler.applyJobs"] = "JobsHandler.ApplyForJob",
        ["JobPageHandler.viewJobReq"] = "JobsHandler.viewJobDetails",
        ["JobPageHandler.viewCompanyB"] = "JobsHandler.viewCompanyDetailsMarket",
        ["CurrentJobHandler.askForRaiseButton"] = "JobsHandler.AskForRaise",
        ["CurrentJobHandler.quitJobButton"] = "JobsHandler.QuitJobButton",
        ["CurrentJobHandler.ViewCompanyButton"] = "JobsHandler.viewCompanyDetails",
        ["CurrentJobHandler.retirementButton"] = "JobsHandler.retireButtonFunction",
        ["CurrentJobHandler.CEODashboardButton"] = "CareerHandler.OpenCEODashboard",
        ["JobHistoryPage.viewJobHistory"] = "JobHistoryPage.ViewJobHistoryDetails",
        ["CareerPage.careerList"] = "CareerHandler.SelectCareer",
        ["CareerPage.openDashboard"] = "CareerHandler.OpenDashboard",
        ["CEODashboardController.goPublicButton"] = "JobsHandler.CEOGoPublic",
        ["CEODashboardController.recruitmentDriveButton"] = "JobsHandler.CEO_RecruitmentDrive",
        ["ArtistHandler.CreatePaintingButton"] = "ArtistHandler.CreateAPaintingButton",
        ["ArtistHandler.paintingsList"] = "ArtistHandler.SelectPainting",
        ["MusicDashboardController.yourSelectedArtist"] = "MusicDashboardController.ReselectBand",
        ["MusicDashboardController.CreateRecord"] = "BandHandler.CreateRecord",
        ["MusicDashboardController.GoOnTour"] = "BandHandler.GoOnTour",
        ["MusicDashboardController.ViewArtistStats"] = "BandHandler.ViewArtistStats",
        ["MusicDashboardController.Disband"] = "BandHandler.Disband",
        ["MusicDashboardController.Revive"] = "BandHandler.Revive",
        ["PrisonHandler.criminalHistory"] = "PrisonHandler.ViewCrime",
        ["PrisonHandler.escapeJailButton"] = "PrisonHandler.AttemptToEscape",
        ["PrisonHandler.appealSentenceButton"] = "PrisonHandler.SentenceAppeal",
        ["PartnerPageHandler.findLove"] = "RomanceHandler.getPartner",
        ["PartnerPageHandler.leavePartner"] = "RomanceHandler.LeavePartnerButton",
        ["PartnerPageHandler.propose"] = "RomanceHandler.propose",
        ["PartnerPageHandler.wedding"] = "RomanceHandler.PlanWedding",
        ["PartnerPageHandler.tryBaby"] = "PregnancyHandler.TryForBaby",
        ["PartnerPageHandler.adopt"] = "PregnancyHandler.Adopt",
        ["ChildrenPageManager.childrenList"] = "ChildrenPageManager.SelectChild",
        ["CarHandler.carList"] = "CarHandler.SelectCar",
        ["CarPageHandler.buyCar"] = "CarHandler.buyCar",
        ["CurrentCarChecker.ownedCarList"] = "CarHandler.SelectOwnedCar",
        ["CurrentCarChecker.sellCar"] = "CarHandler.sellCar",
        ["HolidayHandler.holidayBut"] = "HolidayHandler.BookHolidayDialog",
        ["HousePageHandler.buyHouse"] = "HouseHandler.BuyHouse",
        ["CurrentHouseChecker.sellHouse"] = "HouseHandler.SellHouse",
        ["LeisureDashboard.publicSpeakingToggle"] = "LeisureDashboard.PublicSpeaking",
        ["LeisureDashboard.studyingToggle"] = "LeisureDashboard.Studying",
        ["LeisureDashboard.artClassToggle"] = "LeisureDashboard.artClass",
        ["LeisureDashboard.gymToggle"] = "LeisureDashboard.gym",
        ["LeisureDashboard.musicLessonsToggle"] = "LeisureDashboard.musicLessons",
        ["StatsPageHandler.cosmeticSurgeryButton"] = "CosmeticHandler.OpenCosmeticDashboard",
        ["CosmeticSurgeryDashboard.faceLiftToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Face Lift)",
        ["CosmeticSurgeryDashboard.neckLiftToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Neck Lift)",
        ["CosmeticSurgeryDashboard.browLiftToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Brow Lift)",
        ["CosmeticSurgeryDashboard.tummyTuckToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Tummy Tuck)",
        ["CosmeticSurgeryDashboard.scarTreatmentToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Scar Treatment)",
        ["CosmeticSurgeryDashboard.hairTransplantToggle"] = "CosmeticSurgeryDashboard.CosmeticProcedure(Hair Transplant)",
        ["MiscActionsTab.lotteryButton"] = "LotteryHandler.BuyLotteryTicket",
        ["MiscActionsTab.drivingTest"] = "DrivingHandler.ExaminationButton",
        ["MiscActionsTab.suicideButton"] = "SuicideHandler.SuicideConfirmation",
        ["MiscActionsTab.sexualityButton"] = "RomanceHandler.getSexuality",
        ["MiscActionsTab.emigrateButton"] = "EmigrationHandler.LoadEmigrationDialog",
        ["MiscActionsTab.socialMediaButton"] = "SocialMediaHandler.OpenSocialDashboard",
        ["MiscActionsTab.clubbingButton"] = "SocialHandler.Clubbing",
        ["MiscActionsTab.walkDownStreetButton"] = "SocialHandler.WalkDownStreet",
        ["SocialMediaDashboard.socialMediaJoinToggle"] = "SocialMediaDashboard.SocialMediaJoin",
        ["SocialMediaDashboard.onlineDatingButton"] = "SocialMediaHandler.OpenOnlineDating",
        ["SaveHandler.SaveGameButton"] = "SaveHandler.SaveViaButton",
        ["SettingsHandler.eventsLogSpeed"] = "SettingsHandler.ChangeSpeedInHeader",
        ["SettingsHandler.autoSave"] = "SettingsHandler.ToggleAutosave",
        ["SettingsHandler.warNofitications"] = "SettingsHandler.ToggleWarNotifications",
        ["SettingsHandler.disasterNofitications"] = "SettingsHandler.ToggleDisasterNotifications",
        ["SettingsHandler.familyNofitications"] = "SettingsHandler.ToggleFamilyNotifications",
        ["SettingsHandler.GDPRConsent"] = "SettingsHandler.ToggleGDPRConsent",
        ["ColourSchemeManager.schemeList"] = "ColourSchemeManager.SelectColourScheme",
        ["CustomCharacterDashboard.countryOfBirth"] = "CustomCharacterDashboard.PopulateNationality",
        ["CustomCharacterDashboard.startingBankBalance"] = "CustomCharacterDashboard.StartingBankBalanceChange",
        ["HolidayBooker.holidaySelector"] = "HolidayBooker.getCountry",
        ["HolidayBooker.classOfTravelSelector"] = "HolidayBooker.CruiseCheck",
        ["EmigrationDialog.emigrateSelector"] = "EmigrationDialog.getCountry",
        ["OnlineDatingDialog.minAgeSlider"] = "OnlineDatingDialog.UpdateMinAge",
        ["OnlineDatingDialog.maxAgeSlider"] = "OnlineDatingDialog.UpdateMaxAge",
    };

    // Buttons the scene starts disabled: the scripts enable them when they apply.
    static readonly HashSet<string> startDisabled = new HashSet<string>
    {
        "AgeHandler.goForADrive", "CurrentJobHandler.askForRaiseButton", "PartnerPageHandler.adopt", "PartnerPageHandler.findLove",
        "PartnerPageHandler.leavePartner", "PartnerPageHandler.propose", "PartnerPageHandler.wedding", "PartnerPageHandler.tryBaby",
        "LeisureDashboard.publicSpeakingToggle", "LeisureDashboard.studyingToggle", "LeisureDashboard.artClassToggle",
        "LeisureDashboard.gymToggle", "LeisureDashboard.musicLessonsToggle",
        "CosmeticSurgeryDashboard.faceLiftToggle", "CosmeticSurgeryDashboard.neckLiftToggle", "CosmeticSurgeryDashboard.browLiftToggle",
        "CosmeticSurgeryDashboard.tummyTuckToggle", "CosmeticSurgeryDashboard.scarTreatmentToggle", "CosmeticSurgeryDashboard.hairTransplantToggle",
        "MiscActionsTab.lotteryButton", "MiscActionsTab.clubbingButton", "MiscActionsTab.walkDownStreetButton", "MiscActionsTab.suicideButton",
        "MiscActionsTab.sexualityButton", "MiscActionsTab.emigrateButton", "MiscActionsTab.socialMediaButton",
        "StatsPageHandler.leisureTimeButton", "StatsPageHandler.cosmeticSurgeryButton", "StatsPageHandler.transitionButton",
        "PrisonHandler.criminalHistory", "HolidayHandler.holidayBut", "EducationPage.GoBackToUniversityButton",
    };

    // Widgets the scene starts hidden: the scripts show them when needed.
    static readonly HashSet<string> startHidden = new HashSet<string>
    {
        "HolidayBooker.warWarning", "EmigrationDialog.warWarning", "HolidayBooker.durationText", "HolidayBooker.durationSpinner",
        "CareerHandler.ArtistCareerDashboard",
    };

    // Widgets that sit on a dashboard (the object a GameObject field holds) rather than on their
    // owner's object.
    static readonly Dictionary<string, string> shownOn = new Dictionary<string, string>
    {
        ["ArtistHandler.CreatePaintingButton"] = "CareerHandler.ArtistCareerDashboard",
        ["ArtistHandler.paintingsList"] = "CareerHandler.ArtistCareerDashboard",
        ["PrisonHandler.escapeJailButton"] = "CareerHandler.PrisonerCareerDashboard",
        ["PrisonHandler.appealSentenceButton"] = "CareerHandler.PrisonerCareerDashboard",
    };

    // Dashboard buttons that no script holds in a field: the handler, and the dashboard it sits on.
    static readonly Dictionary<string, string> dashboardButtons = new Dictionary<string, string>
    {
        ["JobsHandler.SellCompanyDialog"] = "CareerHandler.CEOCareerDashboard",
        ["JobsHandler.StockSplitDialog"] = "CareerHandler.CEOCareerDashboard",
        ["JobsHandler.ReverseSplit"] = "CareerHandler.CEOCareerDashboard",
        ["PrisonHandler.StartPrisonRiot"] = "CareerHandler.PrisonerCareerDashboard",
        ["BandHandler.FormBand"] = "CareerHandler.MusicCareerDashboard",
        ["ArtistHandler.ViewPaintingDetails"] = "CareerHandler.ArtistCareerDashboard",
        ["ArtistHandler.SellPainting"] = "CareerHandler.ArtistCareerDashboard",
    };

    // Spinner ranges set in the editor.
    static readonly Dictionary<string, (int min, int max)> spinnerRanges = new Dictionary<string, (int, int)>
    {
        // NewWidget sets each listed spinner's Min and Max and starts its Value at Min, so the
        // hotel rating spinner starts at 1 within 1 to 5. Unlisted spinners keep their defaults.
        ["HolidayBooker.hotelRatingSpin"] = (1, 5), ["HolidayBooker.YearToGoSpin"] = (0, 5), ["HolidayBooker.daysForCruiseSpin"] = (1, 30),
        ["WeddingPlanner.hotelRatingSpin"] = (1, 5), ["PaintingCreator.yearsSpinner"] = (1, 10),
        ["RecordCreator.amountOfTracksSpinner"] = (1, 20), ["RecordCreator.productionTimeSpinner"] = (1, 5),
    };

    /// <summary>
    /// One component per class: Place overwrites the entry, so the last component placed of a class
    /// is the one Placed returns. Dialog content components are never entered here.
    /// </summary>
    static Dictionary<Type, Component> placed;
    /// <summary>
    /// Every component whose fields Wire has filled, in order, including the dialog content
    /// components that placed lacks. Hook hooks the widgets of all of them.
    /// </summary>
    static List<Component> wired;

    /// <summary>Every component placed in the scene, by its class.</summary>
    public static Component Placed(Type type) { return placed.TryGetValue(type, out var c) ? c : null; }

    public static void Build()
    {
        // Fresh dictionaries and a cleared Buttons each time, so a rebuilt scene keeps nothing
        // from the last one.
        placed = new Dictionary<Type, Component>();
        wired = new List<Component>();
        Buttons.Clear();

        // Each class kept across lives gets an object named after it.
        foreach (var type in ownObjects) Place(new GameObject(type.Name), type);

        // ColourSchemeManager first, so the colour schemes are parsed before EventHandler's Awake
        // reads them.
        var handlersObject = new GameObject("Handlers") { tag = "Handlers" };
        // The components are added in the order of onHandlers.
        foreach (var type in onHandlers) Place(handlersObject, type);
        // These are the classes placed by other steps of Build or, like Person and BasePerson, not
        // placed here at all. Every other MonoBehaviour class in the global namespace gets an
        // object of its own, added in name order so the build order is the same on each run.
        var elsewhere = ownObjects.Concat(onHandlers).Concat(pages.SelectMany(p => p)).Concat(dialogContents.Values)
            .Concat(new[] { typeof(EventHandler), typeof(EventsLogMonitor), typeof(You), typeof(Person), typeof(BasePerson) });
        foreach (var type in typeof(AgeHandler).Assembly.GetTypes()
                     .Where(t => t.Namespace == null && t.IsSubclassOf(typeof(MonoBehaviour)) && !elsewhere.Contains(t)).OrderBy(t => t.Name))
            Place(new GameObject(type.Name), type);

        // The log hierarchy is Events Page, then its EventsLogScrollView child holding the
        // EventsLog text tagged "EventsLog", with a sibling EventsText object holding the monitor.
        var eventsPage = new GameObject("Events Page");
        var scroll = Child(eventsPage, "EventsLogScrollView");
        var logObject = Child(scroll, "EventsLog");
        logObject.tag = "EventsLog";
        var log = logObject.AddComponent<Text>();
        var monitor = (EventsLogMonitor)Place(Child(eventsPage, "EventsText"), typeof(EventsLogMonitor));
        // EventHandler sits on an object named "EventSystem".
        var eventHandler = (EventHandler)Place(new GameObject("EventSystem"), typeof(EventHandler));
        // The player comes last of the active objects, so its Start runs after JobsHandler's and AgeHandler's.
        var player = (You)Place(new GameObject("Player") { tag = "Player" }, typeof(You));

        // Pages come after the player, and each object is made inactive before its components are
        // added, so every page starts closed until opened. MenuHandler later gets them in the
        // pages table's order.
        var pageObjects = new List<GameObject>();
        foreach (var page in pages)
        {
            var go = new GameObject(page[0].Name);
            go.SetActive(false);
            foreach (var type in page) Place(go, type);
            pageObjects.Add(go);
        }

        // The log's objects, and values the editor sets.
        var ageHandler = (AgeHandler)placed[typeof(AgeHandler)];
        // These fields are set before Wire runs, and Wire only fills fields that are still null,
        // so these values are kept.
        ageHandler.events = log;
        ageHandler.eventsScroll = scroll.AddComponent<ScrollRect>();
        monitor.EventsLogText = log;
        eventHandler.textTemplate = new GameObject("Page Template");
        eventHandler.textTemplate.AddComponent<Text>();
        var menu = (MenuHandler)placed[typeof(MenuHandler)];
        menu.eventsPage = eventsPage;
        menu.pages = pageObjects.ToArray();
        player._CVRank = "None";
        player.fitToWork = true;

        // Only now does every placed component get its remaining empty fields filled. The placed
        // values are copied to a list first, so the loop runs over a fixed list.
        foreach (var component in placed.Values.ToList()) Wire(component);

        ((CareerPage)placed[typeof(CareerPage)]).careerList.DataSource.AddRange(new[] { "Artist", "CEO", "Music", "Prisoner" });
        var designerGender = ((CustomCharacterDashboard)placed[typeof(CustomCharacterDashboard)]).gender;
        designerGender.options.Add(new Dropdown.OptionData { text = "Male" });
        designerGender.options.Add(new Dropdown.OptionData { text = "Female" });
        designerGender.RefreshShownValue();
        var settings = (SettingsHandler)placed[typeof(SettingsHandler)];
        settings.disasterNofitications.isOn = settings.familyNofitications.isOn = settings.warNofitications.isOn = true;

        // Hooking follows wiring because each hook reads its widget from a field that wiring
        // filled.
        foreach (var pair in handlers) Hook(pair.Key, pair.Value);
        // Each entry makes a button named after the method on the dashboard object its value
        // resolves to. The click calls that parameterless method directly, and the button is
        // registered in Buttons under the same key. "JobsHandler.SellCompanyDialog" thus becomes a
        // button on CEODashboardController's object, since objectOf maps
        // CareerHandler.CEOCareerDashboard there.
        foreach (var pair in dashboardButtons)
        {
            var call = pair.Key.Split('.');
            var button = (Button)NewWidget((GameObject)Widget(pair.Value), call[1], typeof(Button), pair.Key);
            button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), placed.Values.First(c => c.GetType().Name == call[0]), call[1]));
            Buttons[pair.Key] = button;
        }
    }

    /// <summary>
    /// Adds the component and records it as the one component of its class, replacing any earlier
    /// one.
    /// </summary>
    static Component Place(GameObject go, Type type)
    {
        var component = Add(go, type);
        placed[type] = component;
        return component;
    }

    /// <summary>
    /// AddComponent&lt;T&gt; is called through reflection because the class is only known at run
    /// time.
    /// </summary>
    static Component Add(GameObject go, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    /// <summary>
    /// A new object placed under the parent's transform.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Leaves the object active unless startHidden lists the key, and returns the same object so
    /// calls can nest.
    /// </summary>
    static GameObject Hidden(GameObject go, string key)
    {
        go.SetActive(!startHidden.Contains(key));
        return go;
    }

    /// <summary>
    /// Walks from the class up to, but not including, MonoBehaviour. DeclaredOnly reports each
    /// inherited field once, on the class that declares it, and only public fields or those marked
    /// SerializeField are kept.
    /// </summary>
    static IEnumerable<FieldInfo> SerializedFields(Type type)
    {
        for (; type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    yield return field;
    }

    // Gives every empty serialized field the value the engine's loader would.
    static void Wire(Component component)
    {
        // The component is recorded for Hook whether or not any field was empty. Value-type fields
        // never read as null, so they keep their defaults; only empty reference fields get a
        // value.
        wired.Add(component);
        foreach (var field in SerializedFields(component.GetType()))
            if (field.GetValue(component) == null)
                field.SetValue(component, Value(component, field));
    }

    static object Value(Component owner, FieldInfo field)
    {
        // The checks run in order and the first that applies wins. A shared widget from sameWidget
        // comes before anything else, so JobsHandler.jobList gets the very ListView that
        // JobPageHandler.jobList holds, made there if still empty.
        var key = owner.GetType().Name + "." + field.Name;
        var type = field.FieldType;
        if (sameWidget.TryGetValue(key, out var other)) return Widget(other);
        // Strings get empty text and arrays get zero elements. A TextAsset with no matching data
        // file stays null.
        if (type == typeof(string)) return "";
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type == typeof(TextAsset)) return LoadText(field.Name);
        if (type == typeof(Sprite)) return new Sprite { name = field.Name };
        if (type == typeof(GameObject))
            return objectOf.TryGetValue(key, out var holder) ? placed[holder].gameObject : Hidden(Child(owner.gameObject, field.Name), key);
        if (type == typeof(Dialog)) return Template(key, field.Name);
        // Only an exact class match finds a placed component; a field typed as a base class falls
        // through.
        if (placed.TryGetValue(type, out var live)) return live;
        if (typeof(Component).IsAssignableFrom(type))
            return type.Namespace == null ? null : NewWidget(shownOn.TryGetValue(key, out var host) ? (GameObject)Widget(host) : owner.gameObject,
                field.Name == "ageButton" ? "Age Button" : field.Name, type, key);
        // Lists start empty, and a Serializable class with a public parameterless constructor gets
        // a new instance. Anything else stays null.
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (type.IsClass && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null) return Activator.CreateInstance(type);
        return null;
    }

    // The widget a "Type.field" holds, made when it is still empty.
    static object Widget(string key)
    {
        // The owner is the first placed component whose class name matches the part before the
        // dot, and only public fields are looked up. Filling an empty field here lets two fields
        // share one widget: whichever owner is wired first makes it, and the other finds its own
        // field already set.
        var parts = key.Split('.');
        var owner = placed.Values.First(c => c.GetType().Name == parts[0]);
        var field = owner.GetType().GetField(parts[1]);
        if (field.GetValue(owner) == null) field.SetValue(owner, Value(owner, field));
        return field.GetValue(owner);
    }

    static Component NewWidget(GameObject parent, string name, Type type, string key)
    {
        // The widget is made as a child of the parent, hidden or disabled when startHidden or
        // startDisabled lists its key.
        var widget = Add(Hidden(Child(parent, name), key), type);
        if (widget is Selectable selectable && startDisabled.Contains(key)) selectable.interactable = false;
        // Buttons get Text and Icon child objects. Dropdowns, input fields and spinners get Text
        // children assigned to their text fields.
        if (widget is Button)
        {
            Add(Child(widget.gameObject, "Text"), typeof(Text));
            Add(Child(widget.gameObject, "Icon"), typeof(Image));
        }
        if (widget is Dropdown dropdown) dropdown.captionText = (Text)Add(Child(widget.gameObject, "Caption"), typeof(Text));
        if (widget is InputField input)
        {
            input.textComponent = (Text)Add(Child(widget.gameObject, "Text"), typeof(Text));
            input.placeholder = (Text)Add(Child(widget.gameObject, "Placeholder"), typeof(Text));
        }
        if (widget is Spinner spinner)
        {
            spinner.textComponent = (Text)Add(Child(widget.gameObject, "Text"), typeof(Text));
            if (spinnerRanges.TryGetValue(key, out var range))
            {
                spinner.Min = range.min;
                spinner.Max = range.max;
                spinner.Value = range.min;
            }
        }
        return widget;
    }

    static TextAsset LoadText(string name)
    {
        // Takes the first file in DataFolder named after the field with any extension, so a field
        // "names" matches "names.txt". A missing folder or file leaves the field null.
        var file = Directory.Exists(DataFolder) ? Directory.GetFiles(DataFolder, name + ".*").FirstOrDefault() : null;
        return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name };
    }

    // An inactive dialog template; its clones carry the content component, if any.
    static Dialog Template(string key, string name)
    {
        // The template object is inactive, and its Content child supplies the dialog's text. A
        // listed content class is added to the template object itself and wired at once, so
        // content components land in wired but never in placed.
        var go = new GameObject(name);
        go.SetActive(false);
        var dialog = go.AddComponent<Dialog>();
        dialog.contentText = Child(go, "Content").AddComponent<Text>();
        if (dialogContents.TryGetValue(key, out var contentType))
        {
            var content = Add(go, contentType);
            // Assigned before Wire so that Wire leaves the description on the dialog's content
            // text.
            if (content is BabyNamerDialog namer) namer.description = dialog.contentText;
            Wire(content);
        }
        return dialog;
    }

    // Hooks a widget of every wired component of that class to its handler.
    static void Hook(string widgetKey, string handlerKey)
    {
        // "CosmeticSurgeryDashboard.CosmeticProcedure(Face Lift)" splits into class
        // "CosmeticSurgeryDashboard", method "CosmeticProcedure" and argument "Face Lift". Without
        // brackets the argument is null.
        var widgetParts = widgetKey.Split('.');
        var call = handlerKey.Split('.', 2);
        var methodName = call[1].Split('(')[0];
        var argument = call[1].Contains('(') ? call[1].Split('(')[1].TrimEnd(')') : null;
        // Every wired component of the widget's class is hooked, so widgets of dialog content
        // components are hooked too.
        foreach (var owner in wired.Where(c => c.GetType().Name == widgetParts[0]).ToList())
        {
            // When the handler's class is the widget's own, each owner calls its own method.
            // Otherwise the call goes to the placed component of the handler's class.
            var target = call[0] == widgetParts[0] ? owner : placed.Values.First(c => c.GetType().Name == call[0]);
            // Takes the first method of that name, public or not, with one parameter when there is
            // an argument and none otherwise.
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
            // A parameterless void method becomes a direct delegate. Otherwise a closure invokes
            // it by reflection with the argument as a string and drops any return value. Either
            // way, the widget's new value is not passed on.
            UnityAction action = argument == null && method.ReturnType == typeof(void) && method.GetParameters().Length == 0
                ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method)
                : () => method.Invoke(target, argument == null ? null : new object[] { argument });
            var widget = owner.GetType().GetField(widgetParts[1]).GetValue(owner);
            switch (widget)
            {
                case Button button:
                    button.onClick.AddListener(action);
                    // Only widgets of placed components are registered as buttons, under the
                    // handler's key with any argument after a space, such as
                    // "JobsHandler.AskForRaise". A later hook with the same key replaces the
                    // earlier button, and widgets of other types in this switch get no listener.
                    if (placed.ContainsValue(owner)) Buttons[call[0] + "." + methodName + (argument == null ? "" : " " + argument)] = button;
                    break;
                case ListView list: list.OnSelect.AddListener(action); break;
                case Toggle toggle: toggle.onValueChanged.AddListener(action); break;
                case Slider slider: slider.onValueChanged.AddListener(action); break;
                case Dropdown dropdown: dropdown.onValueChanged.AddListener(action); break;
                case InputField input: input.onValueChanged.AddListener(action); break;
            }
        }
    }
}
