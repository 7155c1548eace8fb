/*
 * Builds and runs a simulated job market and company list for the player. Start finds the player
 * and loads the word lists. ConstructCompanyNames then fills companies and generates a CEO for
 * each one, and ConstructJobNames or GenerateJobs draws 30 job titles whose salary, role,
 * requirement and rank come from keywords in the title. Applying, promotion, raises, quitting,
 * firing, retirement and the CEO actions (sale, splits, IPO, recruitment) change player.currentJob
 * and the shared companies list. Job and Company are structs, so each change is made on a copy and
 * written back by index or matched by name. player.currentJob.company is a separate copy that
 * UpdatePlayerCompany refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UIWidgets;

/// <summary>
/// A single scene component that other handlers reach through the static instance. It reads and
/// writes the player's job, happiness and balance directly.
/// </summary>
public class JobsHandler : MonoBehaviour
{

	//////////// JOB LIST ////////////
	public List<Job> jobs = new List<Job>();

	/// <summary>
	/// A value type: assigning a Job, including into player.currentJob or jobHistory, stores a
	/// copy, so later changes to one copy don't reach the others.
	/// </summary>
	[System.Serializable]
    public struct Job
	{
		public string jobTitle;
		public Company company;
		public int annualSalary;
		public jobRequirements requirements;
		public Role role;
		/// <summary>
		/// Reset to 0 on every promotion. jobEvents only considers a promotion once this reaches 2.
		/// </summary>
		public int timeInRole;
		/// <summary>
		/// 0 means no rank keyword. 1 to 7 run from Team Leader up to CEO (see getInternalRank),
		/// and promotion code indexes promotionList with internalRank - 1.
		/// </summary>
		public int internalRank;

		/// <summary>
		/// The generic converter copies every field except "company". The company is then converted
		/// on its own through Company.ToData, with the same processedPeople list passed down to the
		/// CEO conversion.
		/// </summary>
		public JobData ToData(List<Pair<BasePerson, PersonData>> processedPeople)
		{
			JobData data = new JobData();
			data = DefaultDataConverter.ToData<JobData, Job>(data, this, "company");
			data.company = company.ToData(processedPeople);
			return data;
		}

		/// <summary>
		/// Assigning to this overwrites the whole struct with the converted fields, then rebuilds
		/// the company separately. The updated value is also returned, so callers that hold a copy
		/// should store the result.
		/// </summary>
		public Job FromData(JobData data, List<Pair<BasePerson, PersonData>> processedPeople)
		{
			this = DefaultDataConverter.FromDataStruct<JobData, Job>(data, this, "company");
			company = company.FromData(data.company, processedPeople);
			return this;
		}


		public enum Role {Non_Specific, Education, Financial_Services, Information_Technology, Machinery, Management, Manufacturing, Medical_Practice, Retail, Science, Transportation};
		/// <summary>
		/// Members are compared by name as strings against player._CVRank and in viewJobDetails, so
		/// renaming one changes who qualifies and what text is shown.
		/// </summary>
		public enum jobRequirements {None, Low, Medium, High, Experienced, Xtreme, Education, Science, Graduate, Computer, Medical};
	}

	/// <summary>
	/// A value type held in several places at once: companies, each Job.company and each CEO's
	/// currentJob.company. Only writes into companies[index] change the shared market state.
	/// </summary>
	[System.Serializable]
    public struct Company
	{
		public string name;
		public Industry industry;
		public int amountOfEmployees;
		public bool publicIPO;
		public bool privateIPO;
		/// <summary>
		/// Built by companyGoesPublic from the first letter of each word of the name, in upper
		/// case.
		/// </summary>
		public string stockTicker;
		public float sharePrice;
		public int sharesOutstanding;
		/// <summary>
		/// For public companies this is sharesOutstanding times the share price truncated to an
		/// int, computed in companyGoesPublic.
		/// </summary>
		public long value;
		/// <summary>
		/// A reference to a scene Person. null marks a vacant CEO seat, which is what lets someone
		/// be promoted to rank 7.
		/// </summary>
		public Person CEO;
		/// <summary>
		/// The value the board compares against during its periodic review in BoardCheckCompany.
		/// </summary>
		public long valueBenchmark;
		/// <summary>
		/// BoardCheckCompany adds 1 each year and runs the review when this passes 5, then resets
		/// it to 0. Starting from 0, that is every sixth call.
		/// </summary>
		public int fiveYearCheck;
		/// <summary>
		/// CEO is left out of the generic copy. With no CEO the data is returned without a CEO
		/// entry.
		/// </summary>
		public CompanyData ToData(List<Pair<BasePerson, PersonData>> processedPeople)
		{
			CompanyData data = new CompanyData();
			data = DefaultDataConverter.ToData<CompanyData, Company>(data, this, "CEO");
			if (CEO == null)
				return data;
			data.CEO = CEO.ToData(null, processedPeople);
			return data;
		}

		/// <summary>
		/// CEO is skipped by the generic copy. When the saved data has no CEO, the struct keeps the
		/// CEO reference it already had.
		/// </summary>
		public Company FromData(CompanyData data, List<Pair<BasePerson, PersonData>> processedPeople)
		{
			this = DefaultDataConverter.FromDataStruct<CompanyData, Company>(data, this, "CEO");
			if (data.CEO == null)
				return this;

			// A Person component needs a host GameObject, so one is created here when there is no
			// CEO to load the saved data into.
			if (CEO == null)
			{
				GameObject go = new GameObject();
				CEO = go.AddComponent<Person>();
			}

			// FromData's result is cast back to Person before it is stored.
			CEO = (Person)CEO.FromData(data.CEO, processedPeople);

			return this;
		}

		/// <summary>
		/// GetCompanyIndustry's random fallback casts Random.Range(0, 11), which gives 0 to 10
		/// (Non_Specific through Retail). Science and Transportation are only reached through a
		/// keyword match.
		/// </summary>
		public enum Industry {Non_Specific, Education, Financial_Services, Information_Technology, Machinery, Manufacturing, Marketing, Medical_Practice, Real_Estate, Recruitment, Retail, Science, Transportation};
	}

	/// <summary>
	/// The shared list of companies (15 after ConstructCompanyNames). Entries are found by name, so
	/// changes must be written back into this list to persist.
	/// </summary>
	public List<Company> companies = new List<Company>();
	/// <summary>
	/// Assigned in Awake. If several instances exist, the last one to wake wins.
	/// </summary>
	public static JobsHandler instance;
	public TextAsset jobNamesOne;
	public TextAsset jobNamesTwo;
	public TextAsset jobNamesThree;
	public Button quitJob;
	public Button raiseButton;
	public Button viewCompanyDeets;
	public Image qual;
	/// <summary>
	/// Word pools with one entry per non-blank line of the matching text asset. Job titles take one
	/// word from each of the three pools.
	/// </summary>
	public string[] FirstPart;
	public string[] SecondPart;
	public string[] ThirdPart;
	public ListView jobList;
	public ListView jobHistory;
	/// <summary>
	/// The selected listing's text with any " (…)" suffix removed. Lookups use it as a substring
	/// key into jobs and into the list view.
	/// </summary>
	public string selectedJobName;
	/// <summary>
	/// Found by tag in Start, so it is null for any call made before Start has run.
	/// </summary>
	You player;
	public JobPageHandler JPH;
	/// <summary>
	/// Set by AskForRaise. Nothing in this class clears it.
	/// </summary>
	public bool askedForRaiseThisYear;

	public TextAsset companyNamesOne;
	public TextAsset companyNamesTwo;
	public string[] companyFirstPart;
	public string[] companySecondPart;
	public TextAsset promotionTitles;
	/// <summary>
	/// Promotion titles indexed by internalRank - 1, so the CEO step needs at least seven lines in
	/// promotionTitles.
	/// </summary>
	public string[] promotionList;
	public Sprite tick;
	public Sprite cross;
	public Dialog dialogBox;
	public Dialog companyDetails;
	public Dialog jobPromotionDialog;
	public CurrentJobHandler CJH;

	//CEO STUFF
	[Header("CEO")]
	Person _CEO;
	public Dialog SellCompanyD;
	public GameObject CEODashboard;
	public Dialog stockSplit;
	public Dialog reverseSplit;
	public CEODashboardController CEODC;
	/// <summary>
	/// Set by CEO_RecruitmentDrive and cleared again by the yearly BoardCheckCompany.
	/// </summary>
	public bool recruitmentDriveUsed;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The player must be found first, because ConstructCompanyNames later reads
	/// player.CountryLivingIn. It needs an object tagged "Player" that has a You component.
	/// </summary>
	public void Start ()
	{
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<You> ();
		LoadJobNamesOne ();
		LoadJobNamesTwo ();
		LoadJobNamesThree ();
		LoadCompanyNamesOne ();
		LoadCompanyNamesTwo ();
		LoadPromotionTitles ();
		
	}

	/// <summary>
	/// If no asset is assigned, FirstPart keeps its previous contents.
	/// </summary>
	public void LoadJobNamesOne ()
    {

		if (jobNamesOne != null) {
			// Splitting on both line-end characters drops the '\r' of CRLF files and the empty
			// entries of blank lines and a trailing newline.
			FirstPart = jobNamesOne.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}					
	}

	/// <summary>
	/// Splits the same way as LoadJobNamesOne. An unassigned asset leaves SecondPart as it was.
	/// </summary>
	public void LoadJobNamesTwo ()
    {
		if (jobNamesTwo != null) {
			SecondPart = jobNamesTwo.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}	
	}
	
	/// <summary>
	/// An unassigned asset leaves ThirdPart as it was.
	/// </summary>
	public void LoadJobNamesThree ()
    {
		if (jobNamesThree != null) {
			ThirdPart = jobNamesThree.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}		
	}


	/// <summary>
	/// Each line becomes one promotion title. The line order sets which title belongs to which
	/// rank.
	/// </summary>
	public void LoadPromotionTitles ()
    {
		if (promotionTitles != null) {
			promotionList = promotionTitles.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}		
	}

	/// <summary>
	/// Company first words. Entries may hold the tokens that ConstructCompanyNames looks for,
	/// "&lt;randomSurname&gt;" and "&lt;nationality&gt;".
	/// </summary>
	public void LoadCompanyNamesOne ()
    {
		if (companyNamesOne != null)
        {
			companyFirstPart = companyNamesOne.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}	
			
	}
	
	/// <summary>
	/// Company second words. GetCompanyIndustry also uses these to pick the industry.
	/// </summary>
	public void LoadCompanyNamesTwo ()
    {
		if (companyNamesTwo != null)
        {
			companySecondPart = companyNamesTwo.text.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		}		
	}

	/// <summary>
	/// Replaces the openings with 30 random titles. Only the company name is filled, taken from
	/// companies through GetCompanyName, so companies must already hold entries. The other Company
	/// fields stay at their defaults.
	/// </summary>
	public void GenerateJobs ()
    {
		jobs.Clear ();
		
		for (int loop = 0; loop < 30; loop++) 
		{
			Job tempJob = new Job ();
			int firstPart = Random.Range (0, FirstPart.Length);
			int secondPart = Random.Range (0, SecondPart.Length);
			int thirdPart = Random.Range (0, ThirdPart.Length);

			// Re-rolls only once, so the same word can still appear twice after the re-roll.
			if (Equals (SecondPart.GetValue (secondPart), FirstPart.GetValue (firstPart))) {
				Debug.Log ("Repicking " + SecondPart.GetValue (secondPart));
				secondPart = Random.Range (0, SecondPart.Length);
			}
			if (Equals (ThirdPart.GetValue (thirdPart), SecondPart.GetValue (secondPart))) {
				Debug.Log ("Repicking " + ThirdPart.GetValue (thirdPart));
				thirdPart = Random.Range (0, ThirdPart.Length);
			}
			// A middle word containing "0" means the title has no middle word. For example, words
			// "A", "x0", "B" give "A B" rather than "A x0 B".
			if (SecondPart.GetValue (secondPart).ToString ().Contains ("0")) {
				
				tempJob.jobTitle = FirstPart.GetValue (firstPart) + " " + ThirdPart.GetValue (thirdPart);
			} else {
				tempJob.jobTitle = 
					FirstPart.GetValue (firstPart) + " " + 
					SecondPart.GetValue (secondPart) + " " + 
					ThirdPart.GetValue (thirdPart);
			}
			// Keyword lookup on the finished title. A title that matches no keyword gets a salary
			// of 0.
			tempJob.annualSalary = getSalary (tempJob.jobTitle);

			tempJob.company.name = GetCompanyName ();
			tempJob.role = GetJobRole (tempJob.jobTitle);
			tempJob.requirements = GetRoleRequirements (tempJob.jobTitle);
			tempJob.internalRank = getInternalRank (tempJob.jobTitle);
			jobs.Add (tempJob);
		}
	}

	/// <summary>
	/// Adds 30 more titles to jobs without clearing it or re-rolling repeated words. Each parent
	/// then gets a copy of a random entry from the whole list, and both parents can draw the same
	/// one.
	/// </summary>
	public void AssignParents ()
	{
		for (int loop = 0; loop < 30; loop++) 
		{
			Job tempJob = new Job ();
			int firstPart = Random.Range (0, FirstPart.Length);
			int secondPart = Random.Range (0, SecondPart.Length);
			int thirdPart = Random.Range (0, ThirdPart.Length);
			if (SecondPart.GetValue (secondPart).ToString ().Contains ("0")) {
				
				tempJob.jobTitle = FirstPart.GetValue (firstPart) + " " + ThirdPart.GetValue (thirdPart);
			} else {
				tempJob.jobTitle = 
					FirstPart.GetValue (firstPart) + " " + 
					SecondPart.GetValue (secondPart) + " " + 
					ThirdPart.GetValue (thirdPart);
			}
			tempJob.annualSalary = getSalary (tempJob.jobTitle);

			tempJob.company.name = GetCompanyName ();
			tempJob.role = GetJobRole (tempJob.jobTitle);
			tempJob.requirements = GetRoleRequirements (tempJob.jobTitle);
			tempJob.internalRank = getInternalRank (tempJob.jobTitle);
			jobs.Add (tempJob);
		}
		// A struct copy, so later edits to jobs don't reach the parents' jobs.
		player.father.currentJob = jobs [Random.Range (0, jobs.Count)];
		player.mother.currentJob = jobs [Random.Range (0, jobs.Count)];
	}

	/// <summary>
	/// Same title building as GenerateJobs, but each job gets a full copy of a random entry from
	/// companies, including CEO, industry and value. With an empty companies list, the index 0
	/// lookup throws.
	/// </summary>
	public void ConstructJobNames ()
	{
		jobs.Clear ();

		for (int loop = 0; loop < 30; loop++) 
		{
			Job tempJob = new Job ();
			int firstPart = Random.Range (0, FirstPart.Length);
			int secondPart = Random.Range (0, SecondPart.Length);
			int thirdPart = Random.Range (0, ThirdPart.Length);

			if (Equals (SecondPart.GetValue (secondPart), FirstPart.GetValue (firstPart))) {
				secondPart = Random.Range (0, SecondPart.Length);
			}
			if (Equals (ThirdPart.GetValue (thirdPart), SecondPart.GetValue (secondPart))) {
				thirdPart = Random.Range (0, ThirdPart.Length);
			}
			if (SecondPart.GetValue (secondPart).ToString ().Contains ("0")) {
				
				tempJob.jobTitle = FirstPart.GetValue (firstPart) + " " + ThirdPart.GetValue (thirdPart);
			} else {
				tempJob.jobTitle = 
					FirstPart.GetValue (firstPart) + " " + 
					SecondPart.GetValue (secondPart) + " " + 
					ThirdPart.GetValue (thirdPart);
			}

			tempJob.annualSalary = getSalary (tempJob.jobTitle);

			// A snapshot copy. Later changes to that entry in companies don't update this listing.
			tempJob.company = companies [Random.Range (0, companies.Count)];

			tempJob.role = GetJobRole (tempJob.jobTitle);
			tempJob.requirements = GetRoleRequirements (tempJob.jobTitle);
			tempJob.internalRank = getInternalRank (tempJob.jobTitle);
			jobs.Add (tempJob);
		}
	}
	
	/// <summary>
	/// Builds 15 companies from the two word pools. The size tier and ownership come from the name,
	/// then a CEO is generated. The result feeds the job lists and the CEO features.
	/// </summary>
	public void ConstructCompanyNames ()
    {
		companies.Clear ();
		for (int loop = 0; loop < 15; loop++) 
		{
			Company tempComp = new Company ();
			int firstPart = Random.Range (0, companyFirstPart.Length);
			int secondPart = Random.Range (0, companySecondPart.Length);
			// The surname token gives a 50/50 choice between "<surname> <second word>" and
			// "<surname> & Sons". The surname comes from the player's country.
			if (companyFirstPart.GetValue (firstPart).ToString ().Contains ("<randomSurname>")) 
			{
				if (Random.Range (0, 2) == 1) {
					tempComp.name = player.CountryLivingIn.surnames [Random.Range (0, player.CountryLivingIn.surnames.Count)] + " " + companySecondPart.GetValue (secondPart);
				} else {
					tempComp.name = player.CountryLivingIn.surnames [Random.Range (0, player.CountryLivingIn.surnames.Count)] + " & Sons";
				}
			} else if (companyFirstPart.GetValue (firstPart).ToString ().Contains ("<nationality>")) {
				tempComp.name = player.CountryLivingIn.nationality + " " + companySecondPart.GetValue (secondPart);
			} else { 
				// The default is "<first> <second>". A first word containing "Inst" is joined to
				// the second word without a space, and a first word containing "InstCoffee"
				// replaces the whole name with that exact text, which jobSuccess checks for.
				tempComp.name = companyFirstPart.GetValue (firstPart) + " " + companySecondPart.GetValue (secondPart);
				if (companyFirstPart.GetValue (firstPart).ToString ().Contains ("Inst")) {
					tempComp.name = companyFirstPart.GetValue (firstPart).ToString () + companySecondPart.GetValue (secondPart);
				}
				if (companyFirstPart.GetValue (firstPart).ToString ().Contains ("InstCoffee")) {
					tempComp.name = "InstCoffee";
				}				
			}
			// The industry comes from the second word only, so a surname or nationality first word
			// has no effect on it.
			tempComp.industry = GetCompanyIndustry (companySecondPart[secondPart]);

			// Tiers are checked in order. A name containing both "Ltd" and "Corp" is treated as a
			// small private firm: 5 to 15 employees (upper bound exclusive) and a value of 10 to
			// 749,999.
			if (tempComp.name.Contains("Ltd") || tempComp.name.Contains("Limited"))
			{
				tempComp.amountOfEmployees = Random.Range (5, 16);
				tempComp.privateIPO = true;
				tempComp.value = Random.Range(10,750000);
			}
			else if (tempComp.name.Contains("Airway") || tempComp.name.Contains("Corp") || tempComp.name.Contains("Corporation") || tempComp.name.Contains("Inc"))
			{
				// Large companies have 1,000 to 24,999 employees and go public straight away.
				tempComp.amountOfEmployees = Random.Range (1000, 25000);
				tempComp = companyGoesPublic(tempComp);
			}
			else
			{
				tempComp.amountOfEmployees = Random.Range (16, 1000);
				// Mid-size companies have 16 to 999 employees and a 50% chance of an IPO.
				// Otherwise they stay private with a value below their employee count.
				int randomIPO = Random.Range (0, 2);
				if (randomIPO == 0)
				{
					tempComp = companyGoesPublic(tempComp);
				}
				else
				{
					tempComp.privateIPO = true;
					tempComp.value = Random.Range(0,tempComp.amountOfEmployees);
				}
			}

			// Gen CEO
			tempComp.CEO = CEOGenerate(tempComp);

			// Applied after any IPO. It multiplies value but not valueBenchmark, so an "Inst"
			// company whose IPO set the benchmark starts at ten times that benchmark.
			if (tempComp.name.Contains("Inst")){
				tempComp.value = tempComp.value * 10; 
			}

			companies.Add (tempComp);
		}
	}

	void MakeCompaniesUnique ()
	{
		for (int loop = 0; loop < companies.Count; loop++) 
		{
			string[] tempName = companies [loop].name.Split (' ') ;
			if (companies[loop].name.Contains (tempName [0])) {
				companies.Remove (companies [loop]);
			} 
		}
	}

	/// <summary>
	/// The checks are else-ifs, so order matters. "SVP" and "EVP" contain "VP" and must be tested
	/// before it, and "Team Leader" wins over "Manager". For example, "Regional SVP" gives 5, and a
	/// title with no rank keyword gives 0.
	/// </summary>
	public int getInternalRank (string keyword)
		{
			int rank = 0;
			if (keyword.Contains ("Team Leader")) {
				rank = 1;
			} else if (keyword.Contains ("Manager")) {
				rank = 2;
			} else if (keyword.Contains ("Director")) {
				rank = 3;
			} else if (keyword.Contains ("SVP")) {
				rank = 5;
			} else if (keyword.Contains ("EVP")) {
				rank = 6;
			} else if (keyword.Contains ("VP")) {
				rank = 4;
			} else if (keyword.Contains ("CEO")) {
				rank = 7;
			}
			return rank;
		}
	
	/// <summary>
	/// Every check runs, so the last matching keyword sets the salary. For example, "Graduate
	/// Engineer" first draws 17,000 to 29,999 for Engineer, then is overwritten with 20,000 to
	/// 26,999 for Graduate. Range upper bounds are exclusive, and no match leaves 0.
	/// </summary>
	public int getSalary (string keyword) 
		{
			int salary = 0;
			if (keyword.Contains ("Administrator")) { salary =  Random.Range (19000, 23000); }
			if (keyword.Contains ("Aid")) { salary =  Random.Range (19000, 21000); }
			if (keyword.Contains ("Agent")) { salary =  Random.Range (14000, 23000); }
			if (keyword.Contains ("Analyst")) { salary =  Random.Range (35000, 50000); }
			if (keyword.Contains ("Cashier")) { salary =  Random.Range (10000, 12000); }
			if (keyword.Contains ("Counselor")) { salary =  Random.Range (30000, 40000); }
			if (keyword.Contains ("Director")) { salary =  Random.Range (45000, 80000); }
			if (keyword.Contains ("Doctor")) { salary =  Random.Range (55000, 80000); }
		if (keyword.Contains ("Engineer")) { salary = Random.Range (17000, 30000); }
		if (keyword.Contains ("Graduate")) { salary =  Random.Range (20000, 27000); }
		if (keyword.Contains ("Inspector")) { salary =  Random.Range (12000, 19000); }
		if (keyword.Contains ("Intern")) { salary =  Random.Range (10000, 14000); }
		if (keyword.Contains ("Manager")) { salary =  Random.Range (27000, 35000); }
		if (keyword.Contains ("Operator") || keyword.Contains ("Controller") || keyword.Contains ("Monitor")) { salary =  Random.Range (13000, 19000); }
		if (keyword.Contains ("Packer")) { salary =  Random.Range (10000, 15000); }
		if (keyword.Contains ("Practitioner")) { salary =  Random.Range (18000, 24000); }
		if (keyword.Contains ("Professor")) { salary =  Random.Range (35000, 50000); }
		if (keyword.Contains ("VP")) { salary =  Random.Range (65000, 104000); }
		if (keyword.Contains ("Programmer") || keyword.Contains ("Developer")) { salary =  Random.Range (42000, 62000); }
		if (keyword.Contains ("Representative")) { salary =  Random.Range (14000, 19000); }
		if (keyword.Contains ("Salesperson")) { salary =  Random.Range (35000, 45000); }
		if (keyword.Contains ("Scientist") || keyword.Contains("Biologist")) { salary =  Random.Range (37000, 46000); }
		if (keyword.Contains ("Specialist")) { salary =  Random.Range (15000, 21000); }
		if (keyword.Contains ("Technician")) { salary = Random.Range (20000, 29000); }
		if (keyword.Contains ("Teacher")) { salary =  Random.Range (25000, 30000); }
		if (keyword.Contains ("Team Leader")) { salary =  Random.Range (26000, 30000); }
		if (keyword.Contains ("Transporter")) { salary =  Random.Range (25000, 29000); }
		if (keyword.Contains ("Worker")) { salary =  Random.Range (15000, 19000); }
		return salary;	
	}

	/// <summary>
	/// Picks a random company name, trimmed. An empty companies list makes the lookup throw.
	/// </summary>
	public string GetCompanyName ()
	{
		int rand = Random.Range (0, companies.Count);
		string companyName = companies [rand].name;
		return companyName.Trim();
	}

	/// <summary>
	/// As in getSalary, every check runs and the last match wins. For example, "Programmer Manager"
	/// becomes Information_Technology because the Programmer check comes after Manager. No match
	/// leaves Non_Specific.
	/// </summary>
	public Job.Role GetJobRole (string keyword)
	{
		Job.Role role = Job.Role.Non_Specific;
		if (keyword.Contains ("Administrator"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Aid"))
			role = Job.Role.Medical_Practice;
		if (keyword.Contains ("Agent"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Analyst"))
			role = Job.Role.Information_Technology;
		if (keyword.Contains ("Cashier"))
			role = Job.Role.Retail;
		if (keyword.Contains ("Counselor"))
			role = Job.Role.Medical_Practice;
		if (keyword.Contains ("Director"))
			role = Job.Role.Management;
		if (keyword.Contains ("Doctor"))
			role = Job.Role.Medical_Practice;
		if (keyword.Contains ("Engineer"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Graduate"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Inspector"))
			role = Job.Role.Manufacturing;
		if (keyword.Contains ("Intern"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Manager"))
			role = Job.Role.Management;
		if (keyword.Contains ("Operator") || keyword.Contains ("Controller") || keyword.Contains ("Monitor"))
			role = Job.Role.Machinery;
		if (keyword.Contains ("Packer"))
			role = Job.Role.Manufacturing;
		if (keyword.Contains ("Practitioner"))
			role = Job.Role.Medical_Practice;
		if (keyword.Contains ("Professor"))
			role = Job.Role.Education;
		if (keyword.Contains ("VP"))
			role = Job.Role.Management;
		if (keyword.Contains ("Programmer") || keyword.Contains ("Developer"))
			role = Job.Role.Information_Technology;
		if (keyword.Contains ("Representative"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Salesperson"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Scientist") || keyword.Contains ("Biologist"))
			role = Job.Role.Science;
		if (keyword.Contains ("Specialist"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Technician"))
			role = Job.Role.Non_Specific;
		if (keyword.Contains ("Teacher"))
			role = Job.Role.Education;
		if (keyword.Contains ("Team Leader"))
			role = Job.Role.Management;
		if (keyword.Contains ("Transporter"))
			role = Job.Role.Transportation;
		if (keyword.Contains ("Worker"))
			role = Job.Role.Non_Specific;
		return role;
	}

	/// <summary>
	/// The last match wins here too. For example, "Doctor VP" gets Xtreme because VP is tested
	/// after Doctor. No branch sets High, so High only comes from other code. No match gives None.
	/// </summary>
	public Job.jobRequirements GetRoleRequirements (string keyword)
	{
		Job.jobRequirements req = Job.jobRequirements.None;
		if (keyword.Contains ("Administrator"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Aid"))
			req = Job.jobRequirements.Low;
		if (keyword.Contains ("Agent"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Analyst"))
			req = Job.jobRequirements.Computer;
		if (keyword.Contains ("Cashier"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("CEO"))
			req = Job.jobRequirements.Xtreme;
		if (keyword.Contains ("Counselor"))
			req = Job.jobRequirements.Medium;
		if (keyword.Contains ("Director"))
			req = Job.jobRequirements.Experienced;
		if (keyword.Contains ("Doctor"))
			req = Job.jobRequirements.Medical;
		if (keyword.Contains ("Engineer"))
			req = Job.jobRequirements.Medium;
		if (keyword.Contains ("Graduate"))
			req = Job.jobRequirements.Graduate;
		if (keyword.Contains ("Inspector"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Intern"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Manager"))
			req = Job.jobRequirements.Medium;
		if (keyword.Contains ("Operator") || keyword.Contains ("Controller") || keyword.Contains ("Monitor"))
			req = Job.jobRequirements.Low;
		if (keyword.Contains ("Packer"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Practitioner"))
			req = Job.jobRequirements.Medical;
		if (keyword.Contains ("Professor"))
			req = Job.jobRequirements.Education;
		if (keyword.Contains ("VP"))
			req = Job.jobRequirements.Xtreme;
		if (keyword.Contains ("Programmer") || keyword.Contains ("Developer"))
			req = Job.jobRequirements.Computer;
		if (keyword.Contains ("Representative"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Salesperson"))
			req = Job.jobRequirements.Medium;
		if (keyword.Contains ("Scientist") || keyword.Contains ("Biologist"))
			req = Job.jobRequirements.Science;
		if (keyword.Contains ("Specialist"))
			req = Job.jobRequirements.Low;
		if (keyword.Contains ("Technician"))
			req = Job.jobRequirements.Low;
		if (keyword.Contains ("Teacher"))
			req = Job.jobRequirements.Education;
		if (keyword.Contains ("Team Leader"))
			req = Job.jobRequirements.Low;
		if (keyword.Contains ("Transporter"))
			req = Job.jobRequirements.None;
		if (keyword.Contains ("Worker"))
			req = Job.jobRequirements.None;
		return req;
	}

	/// <summary>
	/// Unlike the job lookups, these are else-ifs, so the first matching group wins. "Tech Rail"
	/// becomes Transportation. Words matching no group get a random industry from 0 to 10.
	/// </summary>
	public Company.Industry GetCompanyIndustry (string keyword)
	{
		Company.Industry industry = Company.Industry.Non_Specific;
		if (keyword.Contains ("Airways") || keyword.Contains ("Motors") || keyword.Contains ("Rail") || keyword.Contains ("Mechanics"))
			industry = Company.Industry.Transportation;
		else if (keyword.Contains ("Finance") || keyword.Contains ("Money") || keyword.Contains ("Capital"))
			industry = Company.Industry.Financial_Services;
		else if (keyword.Contains ("Labs") || keyword.Contains ("Research"))
			industry = Company.Industry.Science;
		else if (keyword.Contains ("Marketing"))
			industry = Company.Industry.Marketing;
		else if (keyword.Contains ("Real Estate"))
			industry = Company.Industry.Real_Estate;
		else if (keyword.Contains ("Recruitment"))
			industry = Company.Industry.Recruitment;
		else if (keyword.Contains ("Retail") || keyword.Contains ("Supermarket") || keyword.Contains ("Vape"))
			industry = Company.Industry.Retail;
		else if (keyword.Contains ("Steel") || keyword.Contains ("Electronics"))
			industry = Company.Industry.Manufacturing;
		else if (keyword.Contains ("Tech") || keyword.Contains ("Games") || keyword.Contains ("Systems") || keyword.Contains ("Digital") || keyword.Contains ("Computers"))
			industry = Company.Industry.Information_Technology;
		else
			industry = (Company.Industry)Random.Range(0,11);
		return industry;
	}

	/// <summary>
	/// Reads the displayed string of the selected row and cuts it at the first "(" when that is not
	/// at index 0. For example, "Data Analyst (Acme)" becomes "Data Analyst". It then refreshes the
	/// qualification icon. It expects a row to be selected.
	/// </summary>
	public void SelectJob ()
    {
		selectedJobName = jobList.DataSource [jobList.SelectedIndex];
		int indexPos = selectedJobName.IndexOf ("(");
		if (indexPos > 0) {
			selectedJobName = selectedJobName.Substring(0, indexPos).Trim ();
		}
		qualJob ();
	}
	

	/// <summary>
	/// A title containing "Transporter" needs a driving licence whatever the CV says. Otherwise the
	/// tick needs _CVRank to contain the requirement's enum name, such as "Medium" or "Computer".
	/// </summary>
	public void qualJob ()
	{
		if (selectedJobName.Contains("Transporter") && !player.drivingLicense)
		{
			qual.sprite = cross;
		}
		else if (player._CVRank.Contains (GetRoleRequirements (selectedJobName).ToString()))
        {
			qual.sprite = tick;
		}
        else
        {
			qual.sprite = cross;
		}

	}

	/// <summary>
	/// Checks run in order: no selection, then fugitive recognition, then fitness, then licence,
	/// then drunk photos, then the interview. Only the first case that applies fires. A listing
	/// that passes the earlier checks is removed from both jobs and the list view whatever the
	/// outcome, so each opening can be tried once.
	/// </summary>
	public void ApplyForJob ()
	{
		// Substring match on the stored title. It takes the first listing whose title contains the
		// selected name.
		Job tempJob = jobs.Find (x => x.jobTitle.Contains (selectedJobName));

		// Drawn before the checks. A value of 25 or more, 75% of draws, is the interview half of
		// the success test below.
		int interviewing = Random.Range (0, 100);

		bool fugitiveFlag = false;
		// Random.Range(0, 10) gives 0 to 9, so a fugitive is recognised on 0 to 3, a 40% chance.
		if (You.instance.fugitive && Random.Range (0, 10) <= 3)
			fugitiveFlag = true;

		if (jobList.SelectedIndex == -1) {
			EventHandler.instance.GeneralAlert ("Try Again", "You haven't selected a job...");
		} else if (fugitiveFlag) {
			EventHandler.instance.GenericEvent ("\nThe interviewer recognised me, and called the police.");
			EventHandler.instance.GeneralAlert ("Fugitive", "The interviewer recognised you, and called the police.");	
			PrisonHandler.instance.Arrested (You.instance, "fugitive");

		} else if (!player.fitToWork) {
			EventHandler.instance.GeneralAlert ("Health Issues", "You are not fit to work.");
		} else if (jobList.SelectedIndex != -1 && tempJob.jobTitle.Contains ("Transporter") && !player.drivingLicense) {
			EventHandler.instance.GeneralAlert ("No License", "You need a driving license for this job.");
		} else if (Random.Range(0,100) <= 3 && player.timesPicturesOfYouDrunk >= 1 && player.onSocialMedia){
			EventHandler.instance.GeneralAlert ("Whoops!", "The company saw your drunk pictures on social media and decided not to go ahead with an interview.");

			// Removes the first entry equal to tempJob by value.
			jobs.Remove (tempJob);
			// The list rows can carry extra text, so the row is found by substring rather than by
			// exact match.
			var foundIndex =  jobList.DataSource.Find (x => x.Contains (tempJob.jobTitle));
			jobList.DataSource.Remove (foundIndex);
			jobList.UpdateItems ();

		} else
        {
			int findingOut = Random.Range (0, 100);
			// Only someone who currently has a job can be caught applying: 11% (0 to 10 out of 0
			// to 99). Being caught can lead to being fired before the interview result below.
			if (!player.unemployed && !player.retired)
            {
				if (findingOut <= 10) {
					findOutAboutInterview ();
				}
			}
			// Success needs both a qualification match and the interview roll.
			if (player._CVRank.Contains (GetRoleRequirements (tempJob.jobTitle).ToString ()) && interviewing >= 25) {
				jobSuccess (tempJob);
				jobs.Remove (tempJob);
				var foundIndex =  jobList.DataSource.Find (x => x.Contains (tempJob.jobTitle));
				jobList.DataSource.Remove (foundIndex);
				jobList.UpdateItems ();

			} else
            {
				EventHandler.instance.GeneralAlert ("Bad News", "You didn't get an interview.");

				jobs.Remove (tempJob);
				var foundIndex =  jobList.DataSource.Find (x => x.Contains (tempJob.jobTitle));
				jobList.DataSource.Remove (foundIndex);
				jobList.UpdateItems ();
			}
		}
	}

	/// <summary>
	/// Makes tempJob the player's job. The old title is saved only if the player was employed, a
	/// retired player is brought back, and the job is added to jobHistory, which UpdateJobHistory
	/// later rewrites through its last entry.
	/// </summary>
	void jobSuccess (Job tempJob)
	{
		if (!player.unemployed) {
			player.previousJob = player.currentJob.jobTitle;
		}
		if (player.retired) {
			player.retired = false;
			EventHandler.instance.GenericEvent ("\nI have come out of retirement.");
		}
		player.currentJob = tempJob;

		EventHandler.instance.GeneralAlert ("Nice One", "You got the job as a " + player.currentJob.jobTitle + " at " + player.currentJob.company.name + ".");
		EventHandler.instance.GenericEvent ("\nI started my new job as a " + player.currentJob.jobTitle + " at " + player.currentJob.company.name + ".");
		player.jobHistory.Add (tempJob);
		player.unemployed = false;
		// Raise, quit and company-details buttons only work while employed. QuitJob and GetFired
		// turn them off again.
		raiseButton.interactable = true;
		quitJob.interactable = true;
		viewCompanyDeets.interactable = true;
		JPH.UpdateJobPageSalary ();

		if (!CustomCharacterHandler.instance.disableAchievements) {
			Social.ReportProgress ("ACHIEVEMENT_ID_WORKING_CLASS_HERO", 100.0f, (bool success) => {
			});
		}
		// Exact name match. Only the company named exactly "InstCoffee" by ConstructCompanyNames
		// qualifies.
		if (tempJob.company.name == "InstCoffee" && !CustomCharacterHandler.instance.disableAchievements) {
			Social.ReportProgress ("ACHIEVEMENT_ID_IT_ME", 100.0f, (bool success) => {
			});
		}
	}

	/// <summary>
	/// Costs 5 happiness, then gives a 10% chance (0 to 9 out of 0 to 99) of being fired on the
	/// spot.
	/// </summary>
	void findOutAboutInterview ()
	{
		EventHandler.instance.GeneralAlert ("Bad News", "Your manager has found out about your job application!");
		EventHandler.instance.GenericEvent ("\nMy manager found out about my job application for another role!");
		player.happiness -= 5;
		int getFired = Random.Range (0, 100);
		if (getFired < 10) {
			GetFired (player);
		}
	}

	/// <summary>
	/// Promotes any Person without a dialog. The rank is raised first and the branches test the new
	/// value. Below 7, the pay rise is 5 to 24% and the last word of the title is swapped for the
	/// matching promotion title. Reaching 7 needs an empty CEO seat on the person's own company
	/// copy. Any other case undoes the increment.
	/// </summary>
	public void jobPromotion (Person person)
	{
		string newJobTitle = string.Empty;
		int payRiseBracket = 0;

		person.currentJob.internalRank += 1;

		if (person.currentJob.internalRank < 7) {
			payRiseBracket = Random.Range (5, 25);
			// String.Replace swaps every occurrence of the last word, not just the final one. For
			// example, with promotionList[0] = "P", "Sales Assistant" becomes "Sales P".
			newJobTitle = person.currentJob.jobTitle.Replace (person.currentJob.jobTitle.Substring (person.currentJob.jobTitle.LastIndexOf (' ') + 1).Trim (), promotionList [person.currentJob.internalRank - 1]).Trim ();
			// At rank 3, "Team" is stripped, so a title built on "Team Leader" loses that word.
			if (person.currentJob.internalRank == 3) {
				newJobTitle = newJobTitle.Replace ("Team", null).Trim ();
			}
			person.currentJob.jobTitle = newJobTitle;
			PromoteMSG (person, payRiseBracket);

		} else if (person.currentJob.internalRank == 7 && person.currentJob.company.CEO == null) {
			payRiseBracket = 50;

			// The CEO title is the company name followed by the top promotion title, like the
			// "<name> CEO" titles that CEOGenerate gives.
			person.currentJob.jobTitle = person.currentJob.company.name + " " + promotionList [person.currentJob.internalRank - 1].Trim ();

			// Sets the person as CEO on every companies entry with the exact company name. The
			// person's own currentJob.company copy is not updated here.
			for (int loop = 0; loop < companies.Count; loop++) {
				if (companies [loop].name == person.currentJob.company.name) {
					Company tempComp = companies [loop];
					tempComp.CEO = person;
					companies [loop] = tempComp;
				}
			}
			if (person.name == "Player" && !CustomCharacterHandler.instance.disableAchievements) {
				Social.ReportProgress ("ACHIEVEMENT_ID_WORK_RISE", 100.0f, (bool success) => {
				});
			}

			PromoteMSG (person, payRiseBracket);
		} else {
			person.currentJob.internalRank -= 1;

		}
	}

	/// <summary>
	/// Only previews the next title, using rank + 1, and offers it. Nothing changes unless the
	/// player picks Accept, which runs acceptJobPromotion.
	/// </summary>
	public void jobPromotionPlayer ()
	{
		int newRank = player.currentJob.internalRank + 1;
		string newJobTitle = player.currentJob.jobTitle.Replace (player.currentJob.jobTitle.Substring (player.currentJob.jobTitle.LastIndexOf (' ') + 1).Trim (), promotionList [newRank - 1]).Trim ();
		if (newRank == 3) {
			newJobTitle = newJobTitle.Replace ("Team", null).Trim ();
		}
		Dialog dialog = jobPromotionDialog.Template ();
		dialog.Show (
			"Promotion!",
			"You have been offered a promotion! \n\nYour new job role will be <b>" + newJobTitle + "</b>.",
			new DialogActions ()
			.Add ("Accept", acceptJobPromotion)
			.Add ("Decline", Dialog.Close),
			"Accept", background_color: new Color (0f, 0f, 0f, 0.8f)
		);
	}
	
	/// <summary>
	/// Accept handler for the promotion dialog. It repeats jobPromotion's steps for the player,
	/// then returns true to the dialog.
	/// </summary>
	bool acceptJobPromotion ()
	{
		string newJobTitle = string.Empty;
		int payRiseBracket = 0;

		player.currentJob.internalRank += 1;

		if (player.currentJob.internalRank < 7) {
			payRiseBracket = Random.Range (5, 25);
			newJobTitle = player.currentJob.jobTitle.Replace (player.currentJob.jobTitle.Substring (player.currentJob.jobTitle.LastIndexOf (' ') + 1), promotionList [player.currentJob.internalRank - 1]).Trim ();
			if (player.currentJob.internalRank == 3) {
				newJobTitle = newJobTitle.Replace ("Team", null).Trim ();
			}
			player.currentJob.jobTitle = newJobTitle;
			PromoteMSG (player, payRiseBracket);

		} else if (player.currentJob.internalRank == 7 && player.currentJob.company.CEO == null) {
			payRiseBracket = 50;

			player.currentJob.jobTitle = player.currentJob.company.name + " " + promotionList [player.currentJob.internalRank - 1].Trim ();

			for (int loop = 0; loop < companies.Count; loop++) {
				if (companies [loop].name == player.currentJob.company.name) {
					Company tempComp = companies [loop];
					tempComp.CEO = player;
					companies [loop] = tempComp;
				}
			}
			if (player.name == "Player" && !CustomCharacterHandler.instance.disableAchievements) {
				Social.ReportProgress ("ACHIEVEMENT_ID_WORK_RISE", 100.0f, (bool success) => {
				});
			}

			PromoteMSG (player, payRiseBracket);
		} else {
			player.currentJob.internalRank -= 1;

		}
		return true;	
	}

	/// <summary>
	/// Applies the pay rise and resets the role data, and logs the promotion text only for the
	/// object named "Player". The rise multiplies before dividing in int arithmetic. For example,
	/// 30,000 at 12% adds 12 * 30,000 / 100 = 3,600, giving 33,600.
	/// </summary>
	void PromoteMSG (Person person, int payriseBracket)
	{
		if (person.name == "Player") {
			EventHandler.instance.GeneralAlert ("Nice One", "You have been promoted!");
			player.previousJob = player.currentJob.jobTitle;
			EventHandler.instance.GenericEvent ("\nI have been promoted to " + person.currentJob.jobTitle + ", with a payrise of " + payriseBracket + "%.");
		}	
		person.currentJob.annualSalary += payriseBracket * person.currentJob.annualSalary / 100;
		person.currentJob.timeInRole = 0;
		// Every promotion sets the role to Management, whatever the job's original role.
		person.currentJob.role = Job.Role.Management;
		person.happiness += 5;
		// Adds a copy of the promoted job, so history keeps each step.
		person.jobHistory.Add (person.currentJob);

	}

	/// <summary>
	/// Random.Range(0, 8) gives 0 to 7, and 0 or 1 approves, a 25% chance. The button is disabled
	/// whatever the outcome and the yearly flag is set.
	/// </summary>
	public void AskForRaise ()
	{
		int raiseOrNot = Random.Range (0, 8);
		askedForRaiseThisYear = true; 
		
		if (raiseOrNot <= 1) {
			if (player.currentJob.jobTitle.Contains ("CEO")) {
				EventHandler.instance.GeneralAlert ("Work Raise", "Your raise request was approved by the board of directors.");
			} else {
				EventHandler.instance.GeneralAlert ("Work Raise", "Your raise request was approved by your manager.");
			}

			GetARaise();
		} else {
			if (player.currentJob.jobTitle.Contains ("CEO")) {
				EventHandler.instance.GeneralAlert ("Work Raise", "Your raise request was dismissed by the board of directors.");
			} else {
				EventHandler.instance.GeneralAlert ("Work Raise", "Your raise request was dismissed by your manager.");
			}
		}

		raiseButton.interactable = false;
	}


	/// <summary>
	/// A 1 to 4% rise, with twice that percentage added to happiness. For example, 20,000 at 3%
	/// adds 600.
	/// </summary>
	void GetARaise ()
	{
		int raiseBracket = Random.Range (1, 5);
		EventHandler.instance.GenericEvent ("\nI got a raise of " + raiseBracket + "% at work.");
		player.currentJob.annualSalary += raiseBracket*player.currentJob.annualSalary/100;
		player.happiness += raiseBracket*2;

		if (!CustomCharacterHandler.instance.disableAchievements) {
			Social.ReportProgress ("ACHIEVEMENT_ID_WORKING_HARD", 100.0f, (bool success) => {
			});
		}
	}

	/// <summary>
	/// Asks for confirmation first. Only "Yes" goes on to QuitJob.
	/// </summary>
	public void QuitJobButton ()
    {
		Dialog dialog = dialogBox.Template();
		dialog.Show(
			"Quit Job", "Are you sure you want to quit your job?",	new DialogActions()
			.Add("Yes", YesQuitJob)
			.Add("No", Dialog.Close),
			"Yes", background_color: new Color(0f, 0f, 0f, 0.8f)
		);
	}

	/// <summary>
	/// Adapts QuitJob to the bool-returning form that DialogActions expects.
	/// </summary>
	private bool YesQuitJob ()
	{
		QuitJob ();
		return true;
	}
	
	/// <summary>
	/// Does nothing for an unemployed player. Otherwise it records the old title, sets the player
	/// unemployed and turns off the job controls.
	/// </summary>
	public void QuitJob ()
	{
		if (!player.unemployed) {
			EventHandler.instance.GeneralAlert ("Finally", "You quit your job.");
			player.previousJob = player.currentJob.jobTitle;
			EventHandler.instance.GenericEvent ("\nI left my job working as a " + player.currentJob.jobTitle + ".");
			player.SetUnemployed (player);

			quitJob.interactable = false;
			raiseButton.interactable = false;
			viewCompanyDeets.interactable = false;
			CJH.HidePanel ();
		}
	}
	/// <summary>
	/// fitToWork is cleared even for an unemployed player, which blocks ApplyForJob until something
	/// sets it back.
	/// </summary>
	public void QuitJobHealth ()
	{
		player.fitToWork = false;
		if (!player.unemployed) {
			player.previousJob = player.currentJob.jobTitle;
			EventHandler.instance.GeneralAlert ("Health Issues", "You are no longer fit for work due to health issues.");
			EventHandler.instance.GenericEvent ("\nI left my job working as a " + player.currentJob.jobTitle + " because of my health.");
			player.SetUnemployed (player);

			quitJob.interactable = false;
			raiseButton.interactable = false;
			viewCompanyDeets.interactable = false;
			CJH.HidePanel ();
		}
	}



	/// <summary>
	/// The alert and journal line appear only when the person is the player object. Happiness loss
	/// and unemployment apply to whoever is passed.
	/// </summary>
	public void GetFired (Person person)
	{
		if (person.name == "Player") {
			EventHandler.instance.GeneralAlert ("Bad News", "You have been fired!");
			EventHandler.instance.GenericEvent ("\nI was fired from my job as a " + person.currentJob.jobTitle + ".");

		}
		player.previousJob = player.currentJob.jobTitle;
		person.happiness -= 10;
		person.SetUnemployed (person);

		// Resets the player's job controls and panel in the same way QuitJob does.
		quitJob.interactable = false;
		raiseButton.interactable = false;
		viewCompanyDeets.interactable = false;
		CJH.HidePanel ();

		if (player.partner != null){
			// A partner with the Crazy personality always argues, and any other partner argues
			// about 91% of the time.
			if(player.partnerPersonality == BasePerson.PartnerPersonalityType.Crazy){
				RomanceHandler.instance.argument("I was fired from my job");
			}else if (Random.Range(0,100)<=90){
				RomanceHandler.instance.argument("I was fired from my job");
			}
		}


	}

	/// <summary>
	/// The board review runs every year for all companies. It can fire the player, which is why it
	/// comes before the employment check that controls history updates and job events.
	/// </summary>
	public void yearlyJobStuff ()
	{
		BoardCheckCompany ();
		if (!player.unemployed && !player.retired && player.fitToWork) {
			UpdateJobHistory ();
			jobEvents ();
		}
	}

	/// <summary>
	/// Turns the copy public: the ticker comes from the initials of the name's words, and share
	/// count and price are random. For example, "Acme Digital Labs" gives "ADL". The modified copy
	/// is returned, so callers must store it.
	/// </summary>
	public Company companyGoesPublic (Company _company)
	{
		_company.publicIPO = true;
		string[] tempString = _company.name.Split (' ');
		foreach (string words in tempString) 
		{
			_company.stockTicker += words.Substring (0,1);
		}
		_company.stockTicker = _company.stockTicker.ToUpper ();
		// tempShares is the employee count times 1 to 74. Subtracting it from a draw in [t, 2t)
		// leaves 0 to t - 1 shares. For example, 100 employees times 10 gives 0 to 999 shares.
		int tempShares = _company.amountOfEmployees * Random.Range (1, 75);
		_company.sharesOutstanding = Random.Range (tempShares, tempShares * 2) - tempShares;
		if (_company.name.Contains ("Inst")) {
			_company.sharePrice = Random.Range (150f, 300f);
		} else {
			_company.sharePrice = Random.Range (1f, 150f);
		}
		// The price is truncated before multiplying. For example, 500 shares at 12.9 gives a value
		// of 6,000. The benchmark starts equal to this value.
		_company.value = _company.sharesOutstanding * (int)_company.sharePrice;
		_company.valueBenchmark = _company.value;
		_company.fiveYearCheck = 0;
		return _company;
	}

	/// <summary>
	/// One roll from 0 to 99 decides the year's work event. A promotion is possible on a roll below
	/// 15 (Business CV or a "Corp" employer) or below 10 (High or Experienced requirement), but
	/// only with 2 or more years in the role and rank below 7.
	/// </summary>
	public void jobEvents ()
	{
		int randomEvent = Random.Range (0, 100);
		if (((randomEvent < 15 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player._CVRank.Contains("Business"))
			|| (randomEvent < 10 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.requirements == Job.jobRequirements.High)
			|| (randomEvent < 10 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.requirements == Job.jobRequirements.Experienced) 
			|| (randomEvent < 15 && player.currentJob.timeInRole >= 2 && player.currentJob.internalRank < 7 && player.currentJob.company.name.Contains("Corp"))))
 {
			// The bar is 10 social points per current rank. For example, rank 3 needs social of 30
			// or more. Rank 6 can only move up while the player's company copy shows no CEO.
			if (player.social >= player.currentJob.internalRank*10) {
				// Promtions are based upon social score. 10 per rank to reach EVP. IF CEO make sure there isn't a VP empty posistion to fill. 
				if (player.currentJob.internalRank < 6) {
					jobPromotionPlayer ();
				} else if (player.currentJob.internalRank == 6 && player.currentJob.company.CEO == null) {
					jobPromotionPlayer ();
				}
			}
		} else if (randomEvent == 13) {
			GetARaise ();
		} else if (randomEvent >= 95 && !player.currentJob.jobTitle.Contains ("CEO")) {
			RandomDrugTest ();
		}
		// Runs every year whatever the event roll: 2 to 9 new followers.
		player.socialMediaFollowers += Random.Range(2,10);
	}

	/// <summary>
	/// Offers retirement only in the exact year the player reaches the country's retirement age for
	/// their gender, and only with a positive balance while working and not retired. Either dialog
	/// option leads to retire or notRetire.
	/// </summary>
	public void retirementConditions ()
	{
		if (player.bankBalance > 0) {
			if ((player.gender == "Male" && player.age == player.CountryLivingIn.retirementAgeMale) || (player.gender == "Female" && player.age == player.CountryLivingIn.retirementAgeFemale)) {
				if (!player.retired && !player.unemployed) {
					long retirementAge = 0;
					if (player.monthlyOutgoings > 0) 
					{
						// Years of savings, using integer division, added to age. For example, a
						// balance of 120,000 with outgoings of 1,000 a month gives 120,000 /
						// 12,000 = 10, so age 65 shows 75.
						retirementAge = player.bankBalance / (player.monthlyOutgoings * 12) + player.age;

						Dialog dialog = dialogBox.Template();
						dialog.Show(
							"Hard Work Pays Off!", "You're old enough to retire.\n\nYou have enough savings to live comfortably until you're " + retirementAge.ToString("N0") + " years old.",
							new DialogActions()
							.Add ("Retire", retire)
							.Add ("Keep Working", notRetire),
							"Retire",
							background_color: new Color (0f, 0f, 0f, 0.8f));

					}
					else {
						Dialog dialog = dialogBox.Template();
						dialog.Show(
							"Hard Work Pays Off!", "You're old enough to retire.\n\nYou do not have enough money to live comfortably.",
							new DialogActions()
							.Add ("Retire Anyway", retire)
							.Add ("Keep Working", notRetire),
							"Retire Anyway",
							background_color: new Color (0f, 0f, 0f, 0.8f));
						
					}

				}
			}
		} 
	}

	/// <summary>
	/// The manual retire path. It also refreshes the current-job panel buttons and blocks retiring
	/// again.
	/// </summary>
	public void retireButtonFunction ()
	{
		retire ();
		CJH.ButtonCheck ();
		CJH.HidePanel ();
		CJH.retirementButton.interactable = false;
	}
	/// <summary>
	/// QuitJob runs first and sets the player unemployed. The flags set after it then mark the
	/// player as retired and not unemployed, so the order matters.
	/// </summary>
	public bool retire ()
	{
		EventHandler.instance.GenericEvent ("\nI decided to retire.");
		if (!player.unemployed) {
			QuitJob ();
		}
		player.retired = true;
		player.unemployed = false;
		player.happiness += 25;
		return true;
	}
	
	public bool notRetire ()
	{
		EventHandler.instance.GenericEvent ("\nI decided not to retire.");
		return true;
	}	


	/// <summary>
	/// Looks up the live entry in companies, because the player's own copy can be out of date. The
	/// first company whose name contains the player's company name is used. The dialog is shown
	/// first and its CurrentCompanyDetails component is filled in after.
	/// </summary>
	public void viewCompanyDetails ()
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));
		Dialog dialog = companyDetails.Template();
		dialog.Show(
			companyAtIndex.name, 
			null,
			new DialogActions().Add ("Close", Dialog.Close),
			"Close",
			background_color: new Color(0f, 0f, 0f, 0.8f)
		);
		if (companyAtIndex.CEO != null) {
			dialog.GetComponent<CurrentCompanyDetails>().CEOName = companyAtIndex.CEO.fullName;
		} else {
			dialog.GetComponent<CurrentCompanyDetails>().CEOName = "No CEO";
		}
		dialog.GetComponent<CurrentCompanyDetails>().industry = companyAtIndex.industry.ToString();
		dialog.GetComponent<CurrentCompanyDetails>().amountEmployees = companyAtIndex.amountOfEmployees;
		dialog.GetComponent<CurrentCompanyDetails>().publicIPO = companyAtIndex.publicIPO;
		dialog.GetComponent<CurrentCompanyDetails>().stockTicker = companyAtIndex.stockTicker;
		dialog.GetComponent<CurrentCompanyDetails>().sharePrice = companyAtIndex.sharePrice;
		dialog.GetComponent<CurrentCompanyDetails>().value = companyAtIndex.value;

	}

	/// <summary>
	/// Turns the selected title's requirement into readable text. A Transporter title needs a
	/// licence whatever else it asks for. The degree-type requirements fall to the last branch, so
	/// Computer reads as "a Computer degree".
	/// </summary>
	public void viewJobDetails ()
	{
		string jobRequirement = string.Empty;
		if (jobList.SelectedIndex != -1) {
			if (selectedJobName.Contains("Transporter"))
			{
				jobRequirement = "a driving license";
			}
			else if (GetRoleRequirements (selectedJobName).ToString () == "None") {
				jobRequirement = "no qualifications or experience";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "Low") {
				jobRequirement = "a secondary school education";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "Medium") {
				jobRequirement = "a college and university education";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "High") {
				jobRequirement = "a college and university education + 10 years of working experience";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "Experienced") {
				jobRequirement = "a college and university education + 10 years of working experience";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "Xtreme") {
				jobRequirement = "a college and university education + 25 years of working experience";
			} else if (GetRoleRequirements (selectedJobName).ToString () == "Graduate") {
				jobRequirement = "a university education";
			} else {
				jobRequirement = "a " + GetRoleRequirements (selectedJobName).ToString () + " degree";
			}
			EventHandler.instance.GeneralAlert (selectedJobName, "This job requires " + jobRequirement + ".");

		} else {
			EventHandler.instance.GeneralAlert ("Try Again", "You haven't selected a job...");
		}
	}

	/// <summary>
	/// Same as viewCompanyDetails, but for the company of the selected listing, found through the
	/// listing's stored company name.
	/// </summary>
	public void viewCompanyDetailsMarket ()
	{
		if (jobList.SelectedIndex != -1) {
			Job tempJob = jobs.Find (x => x.jobTitle.Contains (selectedJobName));
			Company companyAtIndex = companies.Find (x => x.name.Contains (tempJob.company.name));

			Dialog dialog = companyDetails.Template();
			dialog.Show(
				companyAtIndex.name, 
				null, 
				new DialogActions().Add ("Close", Dialog.Close),
				"Close",
				background_color: new Color(0f, 0f, 0f, 0.8f)
			);
			if (companyAtIndex.CEO != null) {
				dialog.GetComponent<CurrentCompanyDetails>().CEOName = companyAtIndex.CEO.fullName;
			} 
			else {
				dialog.GetComponent<CurrentCompanyDetails>().CEOName = "No CEO";
			}
			dialog.GetComponent<CurrentCompanyDetails>().industry = companyAtIndex.industry.ToString();
			dialog.GetComponent<CurrentCompanyDetails>().amountEmployees = companyAtIndex.amountOfEmployees;
			dialog.GetComponent<CurrentCompanyDetails>().publicIPO = companyAtIndex.publicIPO;
			dialog.GetComponent<CurrentCompanyDetails>().stockTicker = companyAtIndex.stockTicker;
			dialog.GetComponent<CurrentCompanyDetails>().sharePrice = companyAtIndex.sharePrice;
			dialog.GetComponent<CurrentCompanyDetails>().value = companyAtIndex.value;
		} else {
			EventHandler.instance.GeneralAlert ("Try Again", "You haven't selected a job...");
		}
	}

	/// <summary>
	/// Only the most recently taken drug is checked. It causes a firing when taken within the last
	/// two years of age and marked detectable, and an empty drug list gives a clear result.
	/// </summary>
	public void RandomDrugTest ()
	{
		EventHandler.instance.GeneralAlert("Drug Test", "You had to take a drug test at work.");
		EventHandler.instance.GenericEvent ("\nI had to take a drug test at work.");
		if (player.drugsTaken.Length > 0) {
			VicesHandler.Drug drugTaken = player.drugsTaken.Last ();
			if ((player.age - drugTaken.ageTaken <= 2) && drugTaken.detectable) {
				EventHandler.instance.GenericEvent ("\nThe drug test results found " + drugTaken.name + " in my body.");
				GetFired (player);
			} else {
				EventHandler.instance.GenericEvent ("\nThe drug test results were clear.");
			}
		} else {
			EventHandler.instance.GenericEvent ("\nThe drug test results were clear.");
		}
		
	}

	/// <summary>
	/// Announces the death only to a player at the same company, and never for the player
	/// themselves. It then empties the CEO seat on every companies entry with that exact name,
	/// which opens the seat for promotion.
	/// </summary>
	public void CEODeath (Person person)
	{
		if (person.currentJob.company.name == player.currentJob.company.name) {
			if (person.name != "Player") {
				EventHandler.instance.GenericEvent ("\n" + person.fullName + ", CEO of " + person.currentJob.company.name + ", has passed away from " + person.causeOfDeath + " at the age of " + person.age + ".");
			}
		}
		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == person.currentJob.company.name) {
				Company tempComp = companies [loop];
				tempComp.CEO = null;
				companies [loop] = tempComp;
			}
		}
	}

	/// <summary>
	/// Only announces the new CEO. Company records are not changed.
	/// </summary>
	public void NewCEO (Person person)
	{
		if (person.currentJob.company.name == player.currentJob.company.name) {
			if (person.name != "Player")
				EventHandler.instance.GenericEvent ("\n" + person.fullName + ", has become CEO of " + person.currentJob.company.name + ".");
		}
	}

	/// <summary>
	/// Clears the company's CEO seat, then marks the person unemployed before setting retired, in
	/// the same order as retire.
	/// </summary>
	public void CEORetire (Person person)
	{
		if (person.currentJob.company.name == player.currentJob.company.name) {
			if (person.name != "Player") {
				EventHandler.instance.GenericEvent ("\n" + person.fullName + ", CEO of " + person.currentJob.company.name + ", has retired.");
			}
		}
		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == person.currentJob.company.name) {
				Company tempComp = companies [loop];
				tempComp.CEO = null;
				companies [loop] = tempComp;
			}
		}
		person.SetUnemployed (person);
		person.retired = true;
		person.happiness += 25;
	}
	
	/// <summary>
	/// Clears the seat and sets the person unemployed. The message differs depending on whether the
	/// player is the one stepping down.
	/// </summary>
	public void CEOHealthResign (Person person)
	{
		if (person.currentJob.company.name == player.currentJob.company.name) {
			if (person.name != "Player") {
				EventHandler.instance.GenericEvent ("\n" + person.fullName + " has stepped down as CEO of " + person.currentJob.company.name + " due to their health.");
			} else if (person.currentJob.company.name == player.currentJob.company.name && person.name == "Player") {
				EventHandler.instance.GenericEvent ("\nI was forced to step down as CEO of " + person.currentJob.company.name + " because of my health.");
			}
		}
		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == person.currentJob.company.name) {
				Company tempComp = companies [loop];
				tempComp.CEO = null;
				companies [loop] = tempComp;
			}
		}
		person.SetUnemployed (person);
	}

	void RemoveCEO (Person person)
	{
		Company companyAtIndex = companies.Find (x => x.CEO.fullName.Contains (person.fullName));
		companyAtIndex.CEO = null;
	}

	/// <summary>
	/// Rolls 1 to 4. Reasons 1 to 3 also need their condition: age 55 or older, any crime, or any
	/// illness. A roll whose condition fails falls through to the last text. For example, roll 1 at
	/// age 40 gives "not the right person for the job".
	/// </summary>
	string ResignReason (Person person)
	{
		int randomReason = Random.Range (1, 5);
		string resignReason = string.Empty;
		string gender = string.Empty;
		if (person.name != "Player") {
			if (person.gender == "Male") {
				gender = "he";
			} else if (person.gender == "Female") {
				gender = "she";
			}
			if (randomReason == 1 && person.age >= 55) {
				resignReason = gender + " is too old";
			} else if (randomReason == 2 && person.crimes.Count > 0) {
				resignReason = gender + " has a criminal record";
			} else if (randomReason == 3 && person.illnesses.Count > 0) {
				resignReason = gender + " is ill";
			} else if (randomReason == 4) {
				resignReason = " of personal reasons";
			} else {
				resignReason = gender + " is not the right person for the job";
			}
		} else {
			if (randomReason == 1 && person.age >= 55) {
				resignReason = "I am too old";
			} else if (randomReason == 2 && person.crimes.Count > 0) {
				resignReason = "I have a criminal record";
			} else if (randomReason == 3 && person.illnesses.Count > 0) {
				resignReason = "I am ill";
			} else if (randomReason == 4) {
				resignReason = " of personal reasons";
			} else {
				resignReason = gender + " I am not the right person for the job";
			}
		}	
		return resignReason;
	}

	/// <summary>
	/// Creates a new scene object carrying a Person, fills in a random identity and a rank 7 CEO
	/// job at the given company, and writes it into companies entries with the same name. _CEO is
	/// overwritten on each call.
	/// </summary>
	public Person CEOGenerate (Company company)
	{
		GameObject tempPerson = new GameObject ();
		_CEO = tempPerson.AddComponent<Person> ();

		int birthCountry = Random.Range (0, CountryHandler.instance.country.Count);

		_CEO.countryOfBirth = CountryHandler.instance.country [birthCountry];
		_CEO.CountryLivingIn = player.CountryLivingIn;
		int newGender = Random.Range (0, 2);
		if (newGender == 0) {
			_CEO.gender = "Male";
		} else if (newGender == 1) {
			_CEO.gender = "Female";
		}
		// Random.value > 0.95 is about a 5% chance, and only for countries that allow double
		// names. The surname draw below works the same way, joined with "-".
		if (Random.value > 0.95f && _CEO.countryOfBirth.doubleBarrel) {
			_CEO.firstName = _CEO.GetName (_CEO.gender) + " " + _CEO.GetName (_CEO.gender);
		} else {
			_CEO.firstName = _CEO.GetName (_CEO.gender);
		}
		if (Random.value > 0.95f && _CEO.countryOfBirth.doubleBarrel) {
			_CEO.surname = _CEO.GetSurname () + "-" + _CEO.GetSurname ();
		} else {
			_CEO.surname = _CEO.GetSurname ();
		}
		if (!_CEO.countryOfBirth.reversedName) {
			_CEO.fullName = _CEO.firstName + " " + _CEO.surname;
		} else {
			_CEO.fullName = _CEO.surname + " " + _CEO.firstName;
		}

		tempPerson.name = _CEO.fullName;
		// Age 25 to 54, happiness 15 to 99 and health 1 to 99, since the int upper bounds are
		// exclusive.
		_CEO.age = Random.Range (25, 55);
		_CEO.happiness = Random.Range (15, 100);
		_CEO.nationality = _CEO.countryOfBirth.nationality;
		_CEO.health = Random.Range (1, 100);
		_CEO.unemployed = false;

		_CEO.currentJob.company = company;			
		_CEO.currentJob.annualSalary = Random.Range (100000, 175000);
		_CEO.currentJob.internalRank = 7;
		_CEO.currentJob.jobTitle = company.name + " CEO";
		_CEO.currentJob.requirements = Job.jobRequirements.Xtreme;
		_CEO.currentJob.role = Job.Role.Management;
		_CEO.currentJob.timeInRole = Random.Range (0, 5);

		// For example, age 42 with 3 years in the role gives 3 + 42 / 5 = 3 + 8 = 11 years, using
		// integer division.
		_CEO.yearsOfExperience = _CEO.currentJob.timeInRole + (_CEO.age /5);

		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == company.name) {
				Company tempComp = companies [loop];
				tempComp.CEO = _CEO;
				companies [loop] = tempComp;
			}
		}
		// Also points the CEO's own company copy at itself, so checks on
		// person.currentJob.company.CEO see a filled seat.
		_CEO.currentJob.company.CEO = _CEO;
		return _CEO;
	}

	/// <summary>
	/// Offers the sale at the live company value. Each option passes a fixed string that
	/// SellCompany matches exactly.
	/// </summary>
	public void SellCompanyDialog ()
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));

		Dialog dialog = SellCompanyD.Template();
		dialog.Show(
			"Time To Sell?",
			"Do you want to sell your company for " +  companyAtIndex.value.ToString("N0") + "?", 
			new DialogActions()
			.Add ("Keep Profit", delegate {  return SellCompany ("Keep Profit"); })
			.Add ("Split Profit", delegate {  return SellCompany ("Split With Employees"); })
			.Add ("Retract Sale", Dialog.Close),
			"Yes",
			background_color: new Color (0f, 0f, 0f, 0.8f));
	}

	/// <summary>
	/// Logs the sale and generates a replacement CEO, who is written into companies by name. The
	/// proceeds are then paid out according to the chosen option, and the player becomes unemployed
	/// and the CEO dashboard closes.
	/// </summary>
	public bool SellCompany (string sellSituation)
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));

		EventHandler.instance.GenericEvent ("\nI have sold, and stepped down as CEO of " + companyAtIndex.name + ".");
		EventHandler.instance.GenericEvent ("\n" + CEOGenerate (companyAtIndex).fullName + " has been appointed CEO of " + companyAtIndex.name + " after the sale.");
		if (sellSituation == "Keep Profit") {
			EventHandler.instance.GenericEvent ("\nI kept all of the profit and made " + companyAtIndex.value.ToString("N0") + ".");
			player.bankBalance += companyAtIndex.value;
		} else if (sellSituation == "Split With Employees") {
			int newProfit = 0;
			if (player.currentJob.company.value > 0) {
				// Value divided by headcount, in integers. For example, 1,000,000 with 250
				// employees gives 4,000 each to the player.
				newProfit = ((int)companyAtIndex.value / companyAtIndex.amountOfEmployees);
			} else {
				newProfit = 0;
			}
			EventHandler.instance.GenericEvent ("\nI split the profit with all of the employees, we made " + newProfit.ToString("N0") + " each.");
			player.bankBalance += newProfit;
			player.happiness += 25;
		}
		player.SetUnemployed (player);
		CJH.ButtonCheck ();
		CJH.HidePanel ();
		CEODashboard.SetActive (false);
		return true;
	}

	/// <summary>
	/// Copies CEO, headcount, shares, price and value from the live entry into the player's job
	/// copy. Fields not listed here, such as the ticker, publicIPO and valueBenchmark, keep
	/// whatever the player's copy had.
	/// </summary>
	public void UpdatePlayerCompany ()
	{		
		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == player.currentJob.company.name) {
				Company tempComp = player.currentJob.company;
				tempComp.CEO = companies [loop].CEO;
				tempComp.amountOfEmployees = companies [loop].amountOfEmployees;
				tempComp.sharesOutstanding = companies [loop].sharesOutstanding;
				tempComp.sharePrice = companies [loop].sharePrice;
				tempComp.value = companies [loop].value;
				player.currentJob.company = tempComp;
			}
		}
	}

	/// <summary>
	/// Yearly market drift for every company, written back by index.
	/// </summary>
	public void UpdateAllCompanies ()
	{		
		for (int loop = 0; loop < companies.Count; loop++) {
			Company tempComp = companies [loop];
			if (tempComp.amountOfEmployees <= 50) {
				// Small companies grow by 33%, rounded by Convert.ToInt32 (half to even). For
				// example, 12 employees plus 3.96 rounded to 4 gives 16.
				int upOrDown = System.Convert.ToInt32 (tempComp.amountOfEmployees * 0.33);
				tempComp.amountOfEmployees += upOrDown;
			} else {
				// Larger companies drift by up to 2% either way. For example, 1,000 has a window
				// of 980 to 1,019 because the upper bound is exclusive.
				int upOrDown = System.Convert.ToInt32 (tempComp.amountOfEmployees * 0.02);
				tempComp.amountOfEmployees = Random.Range (tempComp.amountOfEmployees - upOrDown, tempComp.amountOfEmployees + upOrDown);
			}
			if (companies [loop].publicIPO) {
				int upOrDownShares = System.Convert.ToInt32 (tempComp.sharesOutstanding * 0.01);
				// A 30% chance (0 to 2 out of 0 to 9) of a buyback of 2% of shares. Otherwise 1%
				// more shares are issued.
				if (Random.Range (0, 10) <= 2) {
					tempComp.sharesOutstanding -= upOrDownShares * 2;
				} else {
					tempComp.sharesOutstanding += upOrDownShares; 
				}
				
				// The price step is 2% rounded to a whole number. A price of 25 or less rounds to
				// a step of 0 and does not move. For example, 40 moves by 1 either way.
				int upOrDownSharePrice = System.Convert.ToInt32 (tempComp.sharePrice * 0.02);
				float tempSharePrice = 0;
				if (Random.Range (0, 2) == 0) {
					tempSharePrice = tempComp.sharePrice - upOrDownSharePrice;
				} else {
					tempSharePrice = tempComp.sharePrice + upOrDownSharePrice;
				}
				tempComp.sharePrice = tempSharePrice;
				tempComp.value = companies [loop].sharesOutstanding * (int)companies [loop].sharePrice;
			}
			companies [loop] = tempComp;
		}

	}

	public void StockSplitDialog ()
	{
		Dialog dialog = stockSplit.Template();
		dialog.Show(
			"Stock Split",
			"Choose your stock split.",
			new DialogActions()
			.Add ("2-for-1", delegate {  return SplitStock ("2-for-1"); })
			.Add ("3-for-1", delegate {  return SplitStock ("3-for-1"); })
			.Add ("3-for-2", delegate {  return SplitStock ("3-for-2"); }),
			"2-for-1",
			background_color: new Color (0f, 0f, 0f, 0.8f));
	}

	/// <summary>
	/// The board approves one time in three. Price is divided and share count multiplied by the
	/// ratio. For example, 3-for-2 truncates 1,001 shares to 1,501, and value is not recalculated
	/// here. Returns true to the dialog whatever the board decides.
	/// </summary>
	public bool SplitStock (string splitSituation)
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));

		if (Random.Range (0, 3) == 0) {
			if (splitSituation == "2-for-1") {
				companyAtIndex.sharePrice = companyAtIndex.sharePrice / 2;
				companyAtIndex.sharesOutstanding = companyAtIndex.sharesOutstanding * 2;
			} else if (splitSituation == "3-for-1") {
				companyAtIndex.sharePrice = companyAtIndex.sharePrice / 3;
				companyAtIndex.sharesOutstanding = companyAtIndex.sharesOutstanding * 3;
			} else if (splitSituation == "3-for-2") {
				companyAtIndex.sharePrice = companyAtIndex.sharePrice / 1.5f;
				companyAtIndex.sharesOutstanding = (int) (companyAtIndex.sharesOutstanding * 1.5f);
			}
			EventHandler.instance.GeneralAlert ("Approved", "The board of directors approved a " + splitSituation + " stock split.");
			EventHandler.instance.GenericEvent ("\nThe board of directors approved a " + splitSituation + " stock split.");
			// companyAtIndex is a copy, so the new figures only persist once they are written back
			// into every entry with the same name.
			for (int loop = 0; loop < companies.Count; loop++) {
				if (companies [loop].name == companyAtIndex.name) {
					Company tempComp = companies [loop];
					tempComp.sharePrice = companyAtIndex.sharePrice;
					tempComp.sharesOutstanding = companyAtIndex.sharesOutstanding;
					companies [loop] = tempComp;
				}
			}
			CEODC.updateCompanyStats ();
		} else {
			EventHandler.instance.GeneralAlert ("Not Approved", "The board of directors did not approve a " + splitSituation + " stock split.");
		}
		return true;	


	}
	
	/// <summary>
	/// A one-in-three approval that doubles the price and halves the shares with integer division.
	/// For example, 1,001 shares become 500.
	/// </summary>
	public void ReverseSplit ()
	{
		string splitSituation = "1-for-2";
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));
		
		if (Random.Range (0, 3) == 0) {

			companyAtIndex.sharePrice = companyAtIndex.sharePrice * 2;
			companyAtIndex.sharesOutstanding = companyAtIndex.sharesOutstanding / 2;
			

			EventHandler.instance.GeneralAlert ("Approved", "The board of directors approved a " + splitSituation + " reverse stock split.");
			EventHandler.instance.GenericEvent ("\nThe board of directors approved a " + splitSituation + " reverse stock split.");
			for (int loop = 0; loop < companies.Count; loop++) {
				if (companies [loop].name == companyAtIndex.name) {
					Company tempComp = companies [loop];
					tempComp.sharePrice = companyAtIndex.sharePrice;
					tempComp.sharesOutstanding = companyAtIndex.sharesOutstanding;
					companies [loop] = tempComp;
				}
			}
			CEODC.updateCompanyStats ();
		} else {
			EventHandler.instance.GeneralAlert ("Not Approved", "The board of directors did not approve a " + splitSituation + " reverse stock split.");
		}
		
		
	} 

	/// <summary>
	/// A one-in-three approval. companyGoesPublic is applied to each matching entry, then the entry
	/// is looked up again, because the first copy doesn't have the new ticker.
	/// </summary>
	public void CEOGoPublic ()
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));

		if (Random.Range (0, 3) == 0) {
			for (int loop = 0; loop < companies.Count; loop++) {
				if (companies [loop].name == companyAtIndex.name) {
					companies [loop] = companyGoesPublic (companies [loop]);
				}
			}
			companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));

			EventHandler.instance.GeneralAlert ("Approved", "The board of directors approved an IPO. \n\nYou now run a public company under the stock ticker " + companyAtIndex.stockTicker + ".");
			EventHandler.instance.GenericEvent ("\nThe board of directors approved an IPO.");
			EventHandler.instance.GenericEvent ("\n" + companyAtIndex.name +  " has gone public with the stock ticker " + companyAtIndex.stockTicker + ".");

			CEODC.updateCompanyStats ();
		} else {
			EventHandler.instance.GeneralAlert ("Not Approved", "The board of directors did not approve an IPO.");
		}
	}


	/// <summary>
	/// Runs the board review for each company. The recruitment flag is cleared here, which makes
	/// the drive available again each year.
	/// </summary>
	public void BoardCheckCompany ()
	{
		for (int loop = 0; loop < companies.Count; loop++) {
			Company tempComp = companies [loop];
			recruitmentDriveUsed = false;
			tempComp.fiveYearCheck += 1;
			if (tempComp.fiveYearCheck > 5) {
				tempComp.fiveYearCheck = 0;
				// A company below its benchmark loses its CEO, and the player is fired when they
				// hold the seat. The new benchmark is drawn between the current value and the old
				// benchmark. For example, a value of 800,000 against a benchmark of 1,000,000
				// gives something in that range.
				if (tempComp.value < tempComp.valueBenchmark) {
					if (tempComp.CEO != null && tempComp.CEO.currentJob.company.name == player.currentJob.company.name && tempComp.CEO == player) {
						EventHandler.instance.GenericEvent ("\nI was forced to step down as CEO of " + player.currentJob.company.name + " because I failed to keep the value of the company in line with the board's expectations.");
						GetFired (player);
					} else if (tempComp.CEO != null && tempComp.name == player.currentJob.company.name) {
						EventHandler.instance.GenericEvent ("\n" + tempComp.CEO.fullName + ", CEO of " + tempComp.CEO.currentJob.company.name + ", was forced to step down due to failing to keep the value of the company in line with the board's expectations.");
					}
					if (tempComp.CEO != null) {
						tempComp.CEO.SetUnemployed (tempComp.CEO);
						tempComp.CEO = null;
					}
					// The long arguments go through Random.Range's float overload, so large values
					// are rounded to float precision before the cast back to long.
					tempComp.valueBenchmark = (long)Random.Range (tempComp.value, tempComp.valueBenchmark);

				} else {
					// A company that met its benchmark gets a new one between the old benchmark
					// and the current value, so the bar rises.
					tempComp.valueBenchmark = (long)Random.Range (tempComp.valueBenchmark, tempComp.value);
				}
			}
			companies [loop] = tempComp;
		}
	}

	/// <summary>
	/// Adds 10% of headcount, truncated, and cuts the share price by 5% of it truncated to a whole
	/// number. For example, 1,234 employees gain 123, and a price of 37.8 drops by 1 to 36.8.
	/// </summary>
	public void CEO_RecruitmentDrive ()
	{
		Company companyAtIndex = companies.Find (x => x.name.Contains (player.currentJob.company.name));
		int newHires = 0;

		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == companyAtIndex.name) {
				Company tempComp = companies [loop];
				newHires = (int) (tempComp.amountOfEmployees * 0.1f);
				tempComp.amountOfEmployees += (int)(tempComp.amountOfEmployees * 0.1f);
				tempComp.sharePrice -= (int)(tempComp.sharePrice * 0.05f);
				companies [loop] = tempComp;
			}
		}

		EventHandler.instance.GenericEvent ("\nWe hired " + newHires.ToString("N0") + " staff.");
		EventHandler.instance.GeneralAlert ("Recruitment", "You hired " + newHires.ToString("N0") + " staff.");
		recruitmentDriveUsed = true;
		CEODC.updateCompanyStats ();




	}

	/// <summary>
	/// After loading, fixes the CEO reference on entries matching the person's company name. The
	/// seat is cleared unless You.instance holds rank 7, in which case the player is set as CEO.
	/// </summary>
	public void GameLoadCEOCheck (Person person)
	{
		for (int loop = 0; loop < companies.Count; loop++) {
			if (companies [loop].name == person.currentJob.company.name) {
				if (You.instance.currentJob.internalRank < 7) {
					Company tempComp = companies [loop];
					tempComp.CEO = null;
					companies [loop] = tempComp;
					}
				else
				{
					Company tempComp = companies [loop];
					tempComp.CEO = You.instance;
					companies [loop] = tempComp;
				}
			}
		}
	}

	/// <summary>
	/// Overwrites the last history entry with the current job, so that entry follows in-role
	/// changes such as timeInRole. jobHistory must hold at least one entry, or the Count - 1 index
	/// throws.
	/// </summary>
	void UpdateJobHistory ()
	{
		You.instance.jobHistory [You.instance.jobHistory.Count - 1] = You.instance.currentJob;


	}
}
