/*
 * Backs a record-creation form: it resets a name field and two spinners for track count and
 * production time when shown, copies their values into public fields every frame, checks that a
 * name was typed, and can fill the form with a random title plus random spinner values. Random
 * titles come from five patterns, each joining a word from one list with a word from one or two
 * others. A text asset of record names is split into recordNames at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
public class RecordCreator : MonoBehaviour
{
	public BandHandler bandH;
	/// <summary>
	/// Mirrors of the form widgets, written only by Update, so they lag the UI by at most one
	/// frame.
	/// </summary>
	public string recordName;
	public int amountOfTracks;
	public int productionTime;
	public InputField recordNameInput;
	public Spinner amountOfTracksSpinner, productionTimeSpinner;

	/// <summary>
	/// When assigned, its lines become recordNames in loadRecordNames; when null, recordNames keeps
	/// whatever was serialized into it.
	/// </summary>
	public TextAsset recordNamesText;
	public string[] recordNames;
	
	/// <summary>
	/// Pattern one pairs a names1 noun with a names2 phrase, e.g. Angel and Of Dreams give Angel Of
	/// Dreams.
	/// </summary>
	string[] names1 = new string[] { "A Way", "A Day", "A Picture", "A Song", "Agent", "All", "Angel", "Apology", "Beauty", "Because", "Best", "Best Day", "Call", "Celebration", "Choice", "City", "Crossroad", "Dance", "Darling", "Date", "Day", "Daydreams", "Days", "Devil", "Devotion", "Door", "Dreaming", "Dreams", "End", "Era", "Fantasy", "Friends", "Gamble", "Gift", "Heart", "Hour", "Images", "Kind", "Legend", "Lessons", "Life", "Light", "Love", "Lover", "Magic", "Man", "Matter", "Melody", "Memories", "Middle", "Minute", "Moment", "Music", "My Kind", "Mystery", "Night", "Out", "Party", "Passion", "Pictures", "Power", "Prayer", "Reflections", "Respect", "Rhythm", "Season", "Seconds", "Shapes", "Sky", "Smiles", "Song", "Songs", "Soul", "Sound", "Speak", "Spring", "Stairway", "Story", "Stranger", "Strings", "Style", "Summer", "Surprise", "Sweet Child", "Talk", "Taste", "The Scent", "Things", "Think", "Thoughts", "Time", "Tired", "Top", "Trip", "Tune", "Whispers", "Wish", "Woman", "World", "Yearning" };
	/// <summary>
	/// The four empty entries at the front let pattern one stop after the names1 word, leaving just
	/// that word and a trailing space.
	/// </summary>
	string[] names2 = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, "For A Girl Like You", "For A Thrill", "For An Angel", "For Everything", "For Forever", "For Love", "For Me", "For Money", "For My Baby", "For My Darling", "For No One", "For Old Times", "For Once", "For Sale", "For The Man", "For The Memories", "For The Road", "For Tomorrow", "For Two", "For Us", "For You", "For You And I", "For Yourself", "Of A Bad Romance", "Of A Chance", "Of A Dream", "Of A Man", "Of A Stranger", "Of A Woman", "Of Anything", "Of Dance", "Of Daylight", "Of Days", "Of Diamonds", "Of Dreams", "Of Everything", "Of Fame", "Of Fire", "Of Fireworks", "Of Forever", "Of Freedom", "Of Hearts", "Of Heaven", "Of Home", "Of Ice", "Of Joy", "Of Lazy Days", "Of Lies", "Of Life", "Of Love", "Of Madness", "Of Magic", "Of Me", "Of Mercy", "Of Midnight", "Of Mine", "Of Mirrors", "Of More", "Of My Affection", "Of My Dreams", "Of My Heart", "Of My Life", "Of My Obsession", "Of My Party", "Of My Thoughts", "Of Never", "Of Nothing", "Of Nowhere", "Of Old", "Of Our Time", "Of People", "Of Power", "Of Right Now", "Of Secrets", "Of Somebody", "Of Something", "Of Stars", "Of Style", "Of The Ages", "Of The City", "Of The Evening", "Of The First Time", "Of The Future", "Of The Good Life", "Of The Morning", "Of The Night", "Of The World", "Of Time", "Of Tomorrow", "Of Us", "Of What", "Of Yesterday", "Of You", "Of Your Beauty", "Of Your Smile" };
	/// <summary>
	/// Pattern two joins names3, names3b and names4, e.g. Dream Of, My and Heart give Dream Of My
	/// Heart.
	/// </summary>
	string[] names3 = new string[] { "Admiring", "Amused By", "Belong To", "Change", "Cling To", "Compete For", "Copy", "Dance With", "Don't Need", "Dream", "Dream Of", "Enjoy", "Finding", "Forget", "Forget About", "Forgot", "Get", "Getting", "Give", "Giving", "Having", "Imagine", "Joy Of", "Kiss", "Lose", "Love", "Loving", "Need", "Open", "Open Up To", "Out Of", "Reach For", "Reject", "Remember", "Rock", "Search For", "Sleep In", "Talk About", "Think About", "Tickle", "Troubles Of", "Wait For", "Walk With", "Warmth Of", "Whisper", "With", "Without" };
	/// <summary>
	/// My appears twice, so it is picked two times in five and each other pronoun one time in five.
	/// </summary>
	string[] names3b = new string[] { "My", "My", "His", "Her", "Your" };
	string[] names4 = new string[] { "Affection", "Arms", "Baby", "Bed", "Best Friend", "Dance", "Desire", "Door", "Dreams", "Echo", "Everything", "Eyes", "Fire", "Friends", "Heart", "Home", "Hometown", "Inner Fire", "Kiss", "Life", "Love", "Memory", "Mind", "Music", "Name", "Own", "Own Way", "Party", "Place", "Power", "Right", "Romance", "Shadow", "Smile", "Song", "Soul", "Strength", "Sugar", "Sunshine", "Tears", "Time", "Tomorrow", "Touch", "Troubles", "Voice", "Way", "World" };
	/// <summary>
	/// Pattern three pairs names5 with names6, e.g. Golden and Dreams give Golden Dreams.
	/// </summary>
	string[] names5 = new string[] { "Beautiful", "Best", "Birthday", "Brave", "Broken", "Crazy", "Dance", "Diamond", "Easy", "Fame", "Fantastic", "Female", "First", "Free", "Golden", "Good", "Goodbye", "Hard", "Home", "Last", "Lazy", "Light", "Love", "Magic", "Male", "Man", "Midnight", "More", "No", "Pretty", "Sleep", "Stop", "Super", "Sure", "Sweet", "Time", "Whatever", "Woman" };
	string[] names6 = new string[] { "Chance", "Chances", "Circus", "Crazy", "Dreams", "Feeling", "Fever", "Fireworks", "Forever", "Game", "Games", "Heart", "Kisses", "Life", "Machine", "Memories", "Mind", "Money", "Moves", "Obsession", "Power", "Promises", "Romance", "Rhythm", "Secrets", "Show", "Smile", "Song", "Story", "Tales", "Tomorrow", "Tonight" };
	/// <summary>
	/// Pattern four prefixes a names8 line with an endearment; the two empty entries mean one pick
	/// in four has no endearment and the title starts with a space.
	/// </summary>
	string[] names7 = new string[] { string.Empty, string.Empty, "Baby,", "Honey,", "Sweetie,", "Babe,", "Darling,", "Dear Idiot," };
	string[] names8 = new string[] { "Come Back", "I Love You", "I'll Love You Forever", "Let's Party", "Let's Go", "Let's Start This Party", "Get Out", "Love Me", "Love Me Like I Love You", "I Need You", "I Need Your Love", "You're My World", "Let's Rock This World", "Let's Do This", "Come With Me", "I'm With You", "I Think I Like You", "I Wish You Were Mine", "Let's Be Free Tonight", "Tonight's The Night", "You're On My Mind", "I Can't Take My Eyes Off You", "I'm Falling For You", "You Broke My Heart", "You're Crazy", "We're Crazy", "We're Crazy In Love", "Smile With Me", "Imagine The Future", "Come On", "Come With Me", "Dance With Me", "Sing With Me", "Stand By Me", "I Want You", "Maybe Tomorrow", "Remember Yesterday?", "Remember The Times", "Do You Remember?", "Do You Like Me?", "I Love You So", "I Miss You", "Let's Be Lazy", "You're My Number One", "You're My One And Only", "Never Let Me Go", "I'll Never Let You Go", "I'll Be There For You", "Nobody Knows", "You're Amazing", "Hold Me", "Oh Baby", "You're Strange", "You're Stange And I Like It", "I Like You A Lot", "Pretty Baby", "Remember Me", "Do You Feel The Rhythm", "You're My Everything", "Let's Be Silly", "Set Me Free", "Smile For Me", "You And I Forever", "Remember Tomorrow", "So Do I", "Take My Breath Away", "Take A Chance With Me", "Thank You", "You're My World", "This Love Of Mine", "Time After Time", "Until I Met You", "I Waited For You", "Wait And See", "We'Ve Only Just Begun", "When You're Smiling", "When You're Gone", "You're Wild", "Let's Go Wild", "Without You", "Wouldn't It Be Nice", "We Got It", "You Make Me Feel So.." };
	/// <summary>
	/// Pattern five prefixes a names10 clause with a phrase such as She said; four of the 22
	/// entries are empty, leaving no prefix.
	/// </summary>
	string[] names9 = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, "I think", "I Love", "She Loves", "He Loves", "He thinks", "She Thinks", "I know", "He knows", "She knows", "I hope", "He Hopes", "She Hopes", "I heard", "He heard", "She heard", "I said", "He said", "She said" };
	string[] names10 = new string[] { "I Like You", "I Am Crazy", "I Love You", "She Loves You", "She's Crazy", "He's Crazy", "He Likes You", "She Likes You", "He Loves You", "I Want You", "He Wants You", "She Wants You", "I Need You", "He Needs You", "She Needs You", "I'm In Love With You", "I Like To Party", "We Like To Party", "She Likes To Party", "He Likes To Party", "I Can Do This", "She Can Do This", "He Can Do This", "We Can Do This", "We're In Love", "I'll Love You Forever", "I'm Falling For You", "You're On My Mind", "She's On My Mind", "He's On My Mind", "You Miss Me", "You're My Everything", "I'm Madly In Love", "I'm A Troublemaker", "She's A Troublemaker", "He's A Troublemaker", "I Don't Care", "She Doesn't Care", "He Doesn't Care", "I'm Bad", "He's Bad", "She's Bad", "I Will Try", "He Will Try", "She Will Try", "I Love Somebody", "I Love It", "We Can't Stop", "I Won't Stop", "I Am Trouble", "You're Trouble", "She's Trouble", "He's Trouble", "They Can't Hold Us", "They Can't Hold Us Down", "We Know", "I Know", "She Knows", "He Knows"};

	/// <summary>
	/// Runs once per component lifetime, so the name list is loaded once however often the form is
	/// reopened.
	/// </summary>
	void Start()
	{
		loadRecordNames();
	}
	
	/// <summary>
	/// Resets the form each time it is shown so a previous entry does not carry over; both spinners
	/// start at 1.
	/// </summary>
	void OnEnable()
	{
		recordNameInput.text = string.Empty;
		amountOfTracksSpinner.Value = 1;
		productionTimeSpinner.Value = 1;
	}
	
	void loadRecordNames()
	{
		if (recordNamesText != null)
		{
			// Splits on the newline character, giving one array entry per line of the asset.
			recordNames = recordNamesText.text.Split('\n');
		}
		
		System.Array.Resize<string>(ref recordNames, recordNames.Length);
	}
	
	/// <summary>
	/// Copies the widget values into the public fields every frame, so code reading recordName,
	/// amountOfTracks or productionTime sees what the form held at the last Update.
	/// </summary>
	void Update()
	{
		recordName = recordNameInput.text;
		amountOfTracks = amountOfTracksSpinner.Value;
		productionTime = productionTimeSpinner.Value;
	}
	
	public bool Validate()
	{
		// Trim makes a name of only spaces count as empty, e.g. three spaces trim to length 0 and
		// fail; the input field then receives focus.
		bool isValid = recordNameInput.text.Trim().Length > 0;
		if (!isValid)
		{
			recordNameInput.Select();
		}
		return isValid;
	}
	
	/// <summary>
	/// Picks one of five title patterns, writes the result into the name field and sets both
	/// spinners to random values; Update copies all three into the public fields on the next frame.
	/// </summary>
	public void RandomRecord()
	{
		string randomRecord = string.Empty;

		// Unity's integer Random.Range excludes the upper bound, so i is 0 to 8: 0 to 1 picks
		// pattern one, 2 to 3 two, 4 to 5 three, 6 to 7 four and only 8 pattern five, giving the
		// first four 2 in 9 each and the last 1 in 9.
		int i = Random.Range(0, 9);
		if (i < 2)
		{
			// Each index is drawn over the full length of its list, so every entry, empty ones
			// included, is equally likely.
			int x = Random.Range(0, names1.Length);
			int y = Random.Range(0, names2.Length);

			randomRecord = names1[x] + " " + names2[y];
		}
		else if (i < 4)
		{
			int x = Random.Range(0, names3.Length);
			int b = Random.Range(0, names3b.Length);
			int y = Random.Range(0, names4.Length);


			randomRecord = names3[x] + " " + names3b[b] + " " + names4[y];
		}
		else if (i < 6)
		{
			int x = Random.Range(0, names5.Length);
			int y = Random.Range(0, names6.Length);


			randomRecord = names5[x] + " " + names6[y];
		}
		else if (i < 8)
		{
			int x = Random.Range(0, names7.Length);
			int y = Random.Range(0, names8.Length);

			randomRecord = names7[x] + " " + names8[y];
		}
		else
		{
            int x = Random.Range(0, names9.Length);
            int y = Random.Range(0, names10.Length);

			randomRecord = names9[x] + " " + names10[y];
		}

        // Overwrites anything already typed in the name field.
        recordNameInput.text = randomRecord;
        // The random range comes from each spinner's own Min and Max, so changing those limits
        // changes the values this can produce.
        amountOfTracksSpinner.Value = Random.Range(amountOfTracksSpinner.Min, amountOfTracksSpinner.Max);
        productionTimeSpinner.Value = Random.Range(productionTimeSpinner.Min, productionTimeSpinner.Max);
	}
}
