/*
 * Runs a character's prison life: arrest, sentencing, yearly prison events, riots, escapes,
 * appeals and release. Arrested removes the person from their job, education and sometimes their
 * partner, then calls GetJailTime, which appends a PrisonSentence to the person's crimes list.
 * InJail then works on that last entry, counting down the sentence and releasing the person once
 * the release age is reached. Riot, escape and appeal actions change the same last entry. They
 * share currentGoodBehaviourYears and the player's policeWarnings counter, which decides whether
 * an offence inside gets a warning or a longer sentence.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using UIWidgets;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SocialPlatforms;

public class PrisonHandler : MonoBehaviour {
	/// <summary>
	/// Set in Awake to the most recent instance, so other components can reach the handler through
	/// a static.
	/// </summary>
	public static PrisonHandler instance = null;

	void Awake(){
		instance = this;
	}

	// Use this for initialization
	public void Start () {
		LoadCrimes ();
		ageH = GameObject.FindGameObjectWithTag ("Handlers").GetComponent<AgeHandler> ();
		// Needs You.instance to be assigned already; most player-only branches below use this
		// cached reference or You.instance.
		player = You.instance;
	}

	public DamageHandler damage;
	public JobsHandler job;
	public TextAsset _crimes;
	public string[] crimes;
	public Text CVRank;
	public Button criminalHistory;
	AgeHandler ageH;
	You player;
	public EmigrationHandler emigrationH;
	/// <summary>
	/// Counts years served while a sentence is off good behaviour. It is reset to 0 each time a
	/// riot extension, an escape extension or an escape takes good behaviour away.
	/// </summary>
	int currentGoodBehaviourYears;
	/// <summary>
	/// Number of such years after which InJail restores good behaviour on the current sentence.
	/// </summary>
	int goodBehaviourYears = 2;

	[Serializable]
	public struct PrisonSentence {
		public string crime;
		public int prisonTime;
		/// <summary>
		/// Age at sentencing plus the jail time. Extensions and appeals move it by the same amount
		/// as prisonTime, so releaseAge minus prisonTime stays the starting age.
		/// </summary>
		public int releaseAge;
		public bool goodBehaviour;
		public bool canAppeal;
		public bool escaped;
		public int yearsRemaining;
	}

	[Header ("Dialogs")]
	public Dialog convictionsD;
	public Dialog joinRiotD;

	public void LoadCrimes(){
		if (_crimes != null) {
			// Each line of the text asset becomes one entry.
			crimes = _crimes.text.Split ('\n');
		}
		Array.Resize (ref crimes, crimes.Length);
	}

	public void InJail(Person person){
		person.happiness -= 5;
		// The integer Range excludes its upper bound, so there are 35 outcomes and each of the
		// events below has a 1 in 35 chance.
		int rnd = UnityEngine.Random.Range (0, 35);
		// Re-enables the escape and appeal buttons that AttemptToEscape and SentenceAppeal switch
		// off after use.
		escapeJailButton.interactable = true;
		appealSentenceButton.interactable = true;
		person.yearsInPrison++;
		// PrisonSentence is a struct, so Last returns a copy and the edits below only take effect
		// once the copy is written back into the final list slot.
		PrisonSentence sentence = You.instance.crimes.Last ();
		if (!sentence.goodBehaviour) {
			currentGoodBehaviourYears++;
			// Good behaviour is restored after two such years. A sentence extended at age 30 is
			// back on good behaviour after the years counted at 31 and 32.
			if (currentGoodBehaviourYears >= goodBehaviourYears) {
				sentence.goodBehaviour = true;
			}
		}
		sentence.yearsRemaining --;
		You.instance.crimes[You.instance.crimes.Count-1] = sentence;
		if(rnd == 2){
			PrisonFight (person);
		}else if(rnd == 4){
			PrisonRiot (person);
		}else if (rnd == 6 && person.partner != null) {
			GameObject.Find ("Handlers").GetComponent<RomanceHandler> ().partnerLeaves ();
		}
		// An appeal can bring releaseAge below the current age, which also releases.
		if (person.crimes.Last ().releaseAge <= person.age) {
			ReleasedFromJail (person);
		}
		// Marks the move from the young offender institute chosen for under-18s in GetJailTime to
		// an adult prison.
		if (player.age == 18 && player.prisoner == true) {
			EventHandler.instance.GenericEvent ("\nI was transferred to a prison.",false);
			You.instance.prisonerReputation += 5;
		}
	}

	public void PoliceWarning(Person person, string arrestReason, string situation){
		// A first detention with no warnings on record ends in a warning. Any later one leads to
		// Arrested, whether or not the person has earlier convictions.
		if (person.policeWarnings == 0) {
			EventHandler.instance.GenericEvent ("\nI was detained by police, and released with a warning.",false);
			person.policeWarnings++;
		} else {
			if (person.crimes.Count > 0) {
				EventHandler.instance.GenericEvent ("\nI was detained by police.",false);
				EventHandler.instance.GenericEvent ("\nMy previous crimes have gone against me.",false);
				Arrested (person, arrestReason, null);
			} else {
				EventHandler.instance.GenericEvent ("\nI was detained by police.",false);
				EventHandler.instance.GenericEvent ("\nMy previous warnings have gone against me.",false);
				Arrested (person, arrestReason, null);
			}
		}
	}

	public void Arrested(Person person, string arrestReason, string situation = null){
		// The sentence is recorded before any job, education or partner consequences are applied.
		person.prisoner = true;
		GetJailTime (person, arrestReason, situation);
		if (person.name == "Player") {
			ageH.PrisonButtonDisable ();
			MenuHandler.instance.OpenEventsPage ();
		}
		if (!person.unemployed && !person.retired) {
			job.GetFired (person);
		}
		// Under 16 counts as school and 16 to 18 inclusive as college, unless at university,
		// which is checked separately afterwards.
		if (person.inEducation == true && person.age < 16) {
			person.inEducation = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked out of school.",false);
				CVRank.text = "You went to prison before finishing school.";
				GameObject.Find ("Handlers").GetComponent<EducationHandler> ().quitSchool.interactable = false;
				player.secondarySchool = false;
			}
		} else if (person.inEducation == true && !person.university && (person.age >= 16 && person.age <= 18)) {
			person.inEducation = false;
			person.college = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked out of college.",false);
				GameObject.Find ("Handlers").GetComponent<EducationHandler> ().quitSchool.interactable = false;
			}
		}
		if (person.inEducation == true && person.university == true) {
			person.inEducation = false;
			person.university = false;
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was kicked off of my " + person.degree + " university course.",false);
			}
			person.degree = "";
			person.degreeClassification = "";
		}
		// Range(1, 3) yields 1 or 2, so a partner leaves half the time.
		if (person.partner != null && UnityEngine.Random.Range (1, 3) == 1) {
			GameObject.Find ("Handlers").GetComponent<RomanceHandler> ().partnerLeaves ();
		}
		// Closes every open dialog so that no earlier choice stays on screen after the arrest.
		Dialog[] dialogs = FindObjectsOfType(typeof(Dialog)) as Dialog[];
		foreach (Dialog dialog in dialogs) {
			if (dialog.gameObject.activeSelf) {
				dialog.Hide ();
			}
		}
		if (person.name == "Player") {
			job.jobs.Clear ();
		}
		// Warnings start from zero for each arrest, so the counter also starts fresh in prison for
		// riot and escape offences.
		person.policeWarnings = 0;
		if (person.name == "Player") {
			You.instance.fugitive = false;
		}
	}

	/// <summary>
	/// Maps the arrest reason to a sentence length, a message and an appeal flag, then appends a
	/// new sentence record to the person's crimes. An unmatched reason leaves a zero-year sentence
	/// with an empty message, so releaseAge equals the current age and InJail's release check is
	/// already met.
	/// </summary>
	public void GetJailTime(Person person, string arrestReason, string situation){
		int jailTime = 0;
		string prisonType = "";
		string prisonTime = "";
		bool canAppeal = true;
		// Only the wording changes with age; under 18 the sentence is served in a young offender
		// institute.
		if (person.age < 18)
			prisonType = "young offender institute";
		else if (person.age >= 18)
			prisonType = "prison";
		if (arrestReason == "assault") {
			// Integer bounds are exclusive at the top, so this gives 1 to 4 years. Ranges like (1,
			// 2) or (1, 1) always give exactly 1 year.
			jailTime = UnityEngine.Random.Range (1, 5);
			prisonTime = "I was caught fighting and I was jailed for " + jailTime + " years.";
			canAppeal = true;
		} else if (arrestReason == "arguing") {
			jailTime = UnityEngine.Random.Range (1, 2);
			prisonTime = "I was jailed for " + jailTime + " year(s) for being a public nuisance.";
			canAppeal = true;
		} else if (arrestReason == "burglary") {
			jailTime = UnityEngine.Random.Range (2, 10);
			prisonTime = "I was jailed for " + jailTime + " year(s) for burglary.";
			canAppeal = true;
		} else if (arrestReason == "defecting") {
			// Equal bounds return that value, so the sentence equals the person's current age.
			jailTime = UnityEngine.Random.Range (person.age, person.age);
			prisonTime = "I was jailed for " + jailTime + " year(s) for defecting.";
			canAppeal = false;
		} else if (arrestReason == "drug dealing") {
			// Any earlier conviction makes this the age-length sentence that the message calls
			// life. A first offence gets 1 to 13 years.
			if (person.crimes.Count > 0) {
				jailTime = UnityEngine.Random.Range (person.age, person.age);
				prisonTime = "I was jailed for life for dealing drugs because of my previous offences.";
				canAppeal = true;
			} else {
				jailTime = UnityEngine.Random.Range (1, 14);
				prisonTime = "I was jailed for " + jailTime + " year(s) for dealing drugs.";
				canAppeal = true;
			}
		} else if (arrestReason == "drug possession") {
			jailTime = UnityEngine.Random.Range (1, 2);
			prisonTime = "I was jailed for " + jailTime + " year(s) for the possession of drugs.";
			canAppeal = true;
		} else if (arrestReason == "fugitive") {
			// Reads the escaped sentence before the new one is appended and adds 1 or 2 years. An
			// escape with 3 years left gives 4 or 5.
			jailTime = You.instance.crimes.Last().yearsRemaining + UnityEngine.Random.Range(1, 3);
			prisonTime = "I was jailed for " + jailTime + " year(s) for my previous crime and escaping.";
			canAppeal = false;
		} else if (arrestReason == "immigration") {
			jailTime = UnityEngine.Random.Range (4, 10);
			prisonTime = "I was caught trying to immigrate to " + emigrationH.immigrationCountry + " and I was jailed for " + jailTime + " years.";
			canAppeal = true;
		} else if (arrestReason == "manslaughter") {
			jailTime = UnityEngine.Random.Range (1, 10);
			prisonTime = "I was jailed for " + jailTime + " years for manslaughter.";
			canAppeal = true;
		} else if (arrestReason == "murder") {
			// Range(0, 3) <= 1 starts an argument with the partner two times in three.
			if (player.partner != null && UnityEngine.Random.Range (0, 3) <= 1) {
				GameObject.Find ("Handlers").GetComponent<RomanceHandler> ().argument ("I murdered someone");
			}
			// Gives 10 to 28 years.
			jailTime = UnityEngine.Random.Range (10, 29);
			prisonTime = "I was jailed for " + jailTime + " years for murder.";
			canAppeal = false;
		} else if (arrestReason == "noise complaint") {
			jailTime = UnityEngine.Random.Range (1, 1);
			prisonTime = "I was jailed for " + jailTime + " year for a noise complaint.";
			canAppeal = true;
		} else if (arrestReason == "obstruction of justice") {
			jailTime = UnityEngine.Random.Range (4, 10);
			prisonTime = "I was jailed for " + jailTime + " years for the obstruction of justice.";
			canAppeal = false;
		} else if (arrestReason == "protesting") {
			jailTime = UnityEngine.Random.Range (5, 10);
			prisonTime = "I was jailed for " + jailTime + " years for protesting against the Government.";
			canAppeal = true;
		} else if (arrestReason == "soliciting a prostitute") {
			jailTime = UnityEngine.Random.Range (1, 2);
			prisonTime = "I was jailed for " + jailTime + " years for soliciting a prostitute.";
			canAppeal = true;
		}

		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\n" + prisonTime,false);
			EventHandler.instance.GenericEvent ("\nI started serving my sentence in a " + prisonType + ".",false);
		}
		// Narrates another person's sentence, used when someone burgles the player rather than
		// when the player is arrested.
		if (situation == "burglary") {
			EventHandler.instance.GenericEvent ("\nThe burglar was jailed for " + jailTime + " years.",false);
		}

		// Happiness drops one point per year of sentence.
		person.happiness -= jailTime;

		PrisonSentence newCrime = new PrisonSentence ();
		newCrime.crime = arrestReason;
		newCrime.prisonTime = jailTime;
		newCrime.releaseAge = person.age + jailTime;
		// Every new sentence starts on good behaviour and loses it only through riot or escape
		// penalties.
		newCrime.goodBehaviour = true;
		newCrime.canAppeal = canAppeal;
		newCrime.yearsRemaining = jailTime;
		person.crimes.Add (newCrime);
		criminalHistory.interactable = true;
	}

	void PrisonFight(Person person){
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI was involved in a fight.",false);
		}
		// Fight damage is 1 to 4, passed to the damage handler as an assault.
		int damagePrison = UnityEngine.Random.Range (1, 5);
		damage.getDamage (person, damagePrison, "BeAssaulted", "prison fight", false);
	}

	public void PrisonRiot(Person person){
		string prisonType = "";
		if (person.age < 18)
			prisonType = "young offender institute";
		else if (person.age >= 18)
			prisonType = "prison";
		// The Join action calls JoinPrisonRiot for this person, and Ignore simply closes the
		// dialog.
		Dialog dialog = joinRiotD.Template ();
		dialog.Show (
			"Riot!",
			"There is a riot in the " + prisonType + ".\n\nWhat will you do?",
			new DialogActions{
				{"Join", () => JoinPrisonRiot(person)},
				{"Ignore", Dialog.Close}
			},
			"Join",
			default(Vector3?),
			null,
			true,
			null,
			new Color (0, 0, 0, 0.8f)
		);
	}

	/// <summary>
	/// Returns bool to fit the dialog action signature. The outcome is decided only by the random
	/// rolls below.
	/// </summary>
	bool JoinPrisonRiot(Person person){
		int riotRnd = UnityEngine.Random.Range (0,15);
		int damageRiot = UnityEngine.Random.Range (2, 8);
		int damageRiotMin = UnityEngine.Random.Range (1, 5);
		int death = 0;
		// A random injured count of 1 to 24 used only in the summary message.
		int playersInRiot = UnityEngine.Random.Range (1, 25);
		int deathRnd = UnityEngine.Random.Range (1, 10);
		// deathRnd runs from 1 to 9, so only 5 or 6 gives others' deaths (0 to 2), a 2 in 9
		// chance.
		if (deathRnd >= 5 && deathRnd < 7) {
			death = UnityEngine.Random.Range (0, 3);
		}
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI was involved in a prison riot.",false);
			You.instance.prisonerReputation += 10;
		}

		// riotRnd has 15 values split into three bands of five. The lowest band takes 1 to 4
		// health directly instead of going through the damage handler.
		if (riotRnd < 5) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been beaten but suffered no serious injuries.",false);
			}
			person.health -= damageRiotMin;
		} else if (riotRnd >= 5 & riotRnd < 10) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been attacked with a " + damage.GetRandomWeapon ("melee") + ".",false);
			}
			damage.getDamage (person, damageRiot, "BeAssaulted", "prison riot", false);
		} else if (riotRnd >= 10 & riotRnd < 15) {
			if (person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI have been beaten by a gang of people.",false);
			}
			damage.getDamage (person, damageRiot, "BeAssaulted", "fight", false);
		}
		// The person's own death is added to the reported toll.
		if (person.alive == false) {
			death += 1;
		}
		EventHandler.instance.GenericEvent ("\n" + death.ToString ("N0") + " people have died, and " + playersInRiot.ToString ("N0") + " have been injured by the prison riot.",false);
		return true;
	}

	public void ReleasedFromJail(Person person){
		// Release always leaves the person unemployed and then rebuilds the job list.
		person.SetUnemployed(person);
		person.prisoner = false;
		JobsHandler.instance.GenerateJobs ();
		if (person.name == "Player") {
			EventHandler.instance.GenericEvent ("\nI finished serving my sentence after " + person.crimes.Last().prisonTime + " year(s).",false);
			// An immigrant is sent back to the stored previous country and stops counting as an
			// immigrant.
			if (player.immigrant == true) {
				EventHandler.instance.GenericEvent ("\nI was deported back to " + player.previousCountry.countryName + ".",false);
				player.CountryLivingIn = player.previousCountry;
				player.immigrant = false;
			}
			if (!CustomCharacterHandler.instance.disableAchievements) {
				Social.ReportProgress ("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {
				});
			}
			// The leaderboard score is the length in years of the sentence just finished.
			Social.ReportScore (person.crimes.Last().prisonTime, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {});
		}
		// Undoes the PrisonButtonDisable from Arrested; SuccessfulEscape calls it too.
		ageH.DeadButtonEnable ();
	}

	public void ViewCrime(){
		string prisonText = string.Empty;
		int x;
		for (x = 0; x < player.crimes.Count; x++) {
			if (!player.crimes [x].escaped) {
				// The age shown is releaseAge minus prisonTime. Jailed at 20 for 5 years and then
				// extended by 2, the record holds 27 and 7, which still gives 20.
				prisonText = prisonText + "Served " + player.crimes [x].prisonTime + " year(s) for " + player.crimes [x].crime + " at age " + (player.crimes [x].releaseAge - player.crimes [x].prisonTime) + ".\n";
			} else {
				prisonText = prisonText + "Escaped from a " + player.crimes [x].prisonTime + " year sentence for " + player.crimes [x].crime + ".\n";

			}
		}
		Dialog dialog = convictionsD.Template ();
		dialog.Show (
			"Convictions",
			prisonText,
			new DialogActions{
				{"Close", Dialog.Close}
			},
			"Yes",
			default(Vector3?),
			null,
			true,
			null,
			new Color (0, 0, 0, 0.8f)
		);
	}

	/// <summary>
	/// Runs a riot started by the player. It uses the same rolls as JoinPrisonRiot, but injury only
	/// happens one time in three.
	/// </summary>
	public void StartPrisonRiot(){
		int damageChance = UnityEngine.Random.Range (1, 10);
		int riotRnd = UnityEngine.Random.Range (0,15);
		int damageRiot = UnityEngine.Random.Range (2, 8);
		int damageRiotMin = UnityEngine.Random.Range (1, 5);
		int death = 0;
		int playersInRiot = UnityEngine.Random.Range (1, 25);
		int deathRnd = UnityEngine.Random.Range (1, 10);
		if (deathRnd >= 5 && deathRnd < 7) {
			death = UnityEngine.Random.Range (0, 3);
		}
		MenuHandler.instance.OpenEventsPage ();
		EventHandler.instance.GenericEvent ("\nI started a prison riot.", false);
		You.instance.prisonerReputation += 25;
		// Range(0, 3) == 0 means only one riot in three injures the player.
		if (UnityEngine.Random.Range(0,3) == 0) {
			if (riotRnd < 5) {
				EventHandler.instance.GenericEvent ("\nI have been beaten but suffered no serious injuries.",false);
				player.health -= damageRiotMin;
			} else if (riotRnd >= 5 & riotRnd < 10) {
				EventHandler.instance.GenericEvent ("\nI have been attacked with a " + damage.GetRandomWeapon ("melee") + ".",false);
				damage.getDamage (player, damageRiot, "BeAssaulted", "prison riot", false);
			} else if (riotRnd >= 10 & riotRnd < 15) {
				EventHandler.instance.GenericEvent ("\nI have been beaten by a gang of people.",false);
				damage.getDamage (player, damageRiot, "BeAssaulted", "fight", false);
			}
		}
		if (You.instance.alive == false) {
			death += 1;
		}
		EventHandler.instance.GenericEvent ("\n" + death.ToString ("N0") + " people have died, and " + playersInRiot.ToString ("N0") + " have been injured by the prison riot.",false);
		// damageChance runs from 1 to 9, so a value of 5 or 6 gets the player caught, a 2 in 9
		// chance.
		if (damageChance >= 5 && damageChance < 7) {
			StartRiotCaught ();
		}
	}

	void StartRiotCaught(){
		// A warning count of 0 or 1 still earns a warning. A third riot caught after two warnings
		// adds one year, cancels good behaviour and clears the warnings.
		if (You.instance.policeWarnings <= 1) {
			InJailWarning (You.instance, "starting a prison riot");
		} else {
			PrisonSentence sentence = You.instance.crimes.Last ();
			sentence.releaseAge++;
			sentence.prisonTime++;
			sentence.yearsRemaining++;
			sentence.goodBehaviour = false;
			You.instance.crimes[You.instance.crimes.Count-1] = sentence;
			EventHandler.instance.GenericEvent ("\nMy sentence was extended for another year because I was caught starting a riot.",false);
			currentGoodBehaviourYears = 0;
			You.instance.policeWarnings = 0;
		}
	}

	void InJailWarning(Person person, string situation){
		EventHandler.instance.GenericEvent ("\nI was detained by the prison guards, and released with a warning for " + situation + ".",false);
		// Shares the same counter that PoliceWarning uses outside prison, so riot and escape
		// warnings add up together.
		person.policeWarnings++;
		You.instance.prisonerReputation += 1;
	}

	[Header ("Career Buttons")]
	public Button escapeJailButton;

	public void AttemptToEscape(){
		int escapeNum;
		// Only 0 or 1 out of 80 values succeed, a 2.5% chance.
		escapeNum = UnityEngine.Random.Range (0, 80);
		MenuHandler.instance.OpenEventsPage ();
		// The button stays off until InJail runs again.
		escapeJailButton.interactable = false;
		if (escapeNum < 2) {
			SuccessfulEscape ();
		} else {
			UnsuccessfulEscape ();
		}
	}

	void SuccessfulEscape(){
		You.instance.prisoner = false;
		You.instance.prisonerReputation += 100;
		You.instance.SetUnemployed (You.instance);
		PrisonSentence sentence = You.instance.crimes.Last ();
		// The escaped flag permanently blocks appeals in SentenceAppeal. fugitive later lets a
		// "fugitive" arrest reuse this sentence's yearsRemaining.
		sentence.escaped = true;
		sentence.goodBehaviour = false;
		You.instance.crimes [You.instance.crimes.Count - 1] = sentence;
		EventHandler.instance.GenericEvent ("\nI escaped from prison!",false);
		currentGoodBehaviourYears = 0;
		ageH.DeadButtonEnable ();
		You.instance.fugitive = true;
	}

	void UnsuccessfulEscape(){
		List<string> escapeList = new List<string> ();
		escapeList.Add ("motion sensors");
		escapeList.Add ("CCTV");
		escapeList.Add ("guards in towers");
		escapeList.Add ("guards patrolling");
		escapeList.Add ("floodlights");
		escapeList.Add ("microwave sensors");
		// Low fitness or intelligence adds extra failure causes, so the random pick is spread over
		// six to nine entries.
		if (You.instance.fitness <= 25) {
			escapeList.Add ("not being able to climb the high walls");
		}
		if (You.instance.intelligence <= 25) {
			escapeList.Add ("getting stuck on barbed wire");
			escapeList.Add ("getting shocked on electric fencing");
		}
		string capturedList = escapeList [UnityEngine.Random.Range (0, escapeList.Count)];
		EventHandler.instance.GenericEvent ("\nI was caught trying to escape prison by " + capturedList + ".",false);
		// As with riots, two warnings are allowed, and a third failed attempt extends the
		// sentence.
		if (You.instance.policeWarnings < 2) {
			InJailWarning (You.instance, "trying to escape");
		} else if (You.instance.policeWarnings >= 2) {
			EscapeCapture ();
		}
	}

	void EscapeCapture(){
		// Adds 1 to 3 years to release age, total time and years remaining together, so the
		// starting age shown in ViewCrime stays the same.
		int extraTime = UnityEngine.Random.Range (1, 4);
		PrisonSentence sentence = You.instance.crimes.Last ();
		sentence.releaseAge += extraTime;
		sentence.prisonTime += extraTime;
		sentence.yearsRemaining += extraTime;
		sentence.goodBehaviour = false;
		You.instance.crimes [You.instance.crimes.Count - 1] = sentence;
		You.instance.prisonerReputation += 3;
		currentGoodBehaviourYears = 0;
		EventHandler.instance.GenericEvent ("\nMy sentence was extended for " + extraTime.ToString ("N0") + " year(s) because I was caught trying to escape.",false);
	}

	public Button appealSentenceButton;

	public void SentenceAppeal(){
		PrisonSentence sentence = You.instance.crimes.Last ();
		bool escapedBefore = false;
		// Range(1, 10) gives 1 to 9; 5 or 6 means inmates learn of the appeal, a 2 in 9 chance
		// whatever the ruling.
		int gossipRnd = UnityEngine.Random.Range (1, 10);
		appealSentenceButton.interactable = false;
		EventHandler.instance.GenericEvent ("\nI attempted to appeal my sentence.",false);
		// Checks the whole history, the current sentence included, so one escape ever blocks all
		// later appeals.
		foreach (PrisonSentence crime in You.instance.crimes) {
			if (crime.escaped == true) {
				escapedBefore = true;
			}
		}
		// Checks run in this order: more than 3 years left, an appealable crime, no past escape,
		// then good behaviour. The first one that fails sets the decline reason.
		if (sentence.yearsRemaining > 3) {
			if (sentence.canAppeal) {
				if (!escapedBefore) {
					if (sentence.goodBehaviour) {
						// The bounds are a quarter and a sixth of the total sentence, using
						// integer division. A 12-year sentence gives 3 and 2.
						int yearsRemoved = UnityEngine.Random.Range (sentence.prisonTime / 4, sentence.prisonTime / 6);
						sentence.releaseAge -= yearsRemoved;
						sentence.prisonTime -= yearsRemoved;
						sentence.yearsRemaining -= yearsRemoved;
						// Writes the reduced copy back. A lower releaseAge can already be at or
						// below the current age, which InJail treats as release.
						You.instance.crimes[You.instance.crimes.Count-1] = sentence;
						EventHandler.instance.GeneralAlert ("Granted", "Your appeal was approved, and your sentence has been reduced by " + yearsRemoved.ToString ("N0") + " year(s).");
						EventHandler.instance.GenericEvent ("\nMy appeal was approved, and my sentence has been reduced by " + yearsRemoved.ToString ("N0") + " year(s).",false);
					} else {
						EventHandler.instance.GeneralAlert ("Declined", "Your appeal was declined due to recent bad behaviour.");
					}
				} else {
					EventHandler.instance.GeneralAlert ("Declined", "Your appeal was declined because you have escaped from prison in the past.");
				}
			} else {
				EventHandler.instance.GeneralAlert ("Declined", "Your appeal was declined because your crime is too severe.");
			}
		} else {
			EventHandler.instance.GeneralAlert ("Declined", "Your appeal was declined because your sentence ends soon.");
		}
		if (gossipRnd >= 5 && gossipRnd < 7) {
			You.instance.prisonerReputation -= 10;
			EventHandler.instance.GenericEvent ("\nSome inmates discovered I appealed my sentence.",false);
		}
	}
}
