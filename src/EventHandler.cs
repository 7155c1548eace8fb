/*
 * Keeps a scrolling events log split into text pages named "Page N", cloned from textTemplate
 * under the EventsLog object, and starts a new page once the current one reaches 2900 characters.
 * GenericEvent also records each trimmed message in eventLog and pushes the scroll view. While the
 * ScrollRect is disabled that push is banked until OnEnable applies it. SaveEventLog and
 * LoadEventLog turn the pages into strings and back, and the class also shows alert and tweet
 * dialogs. Awake must run first, because the other methods depend on the objects it looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;

public class EventHandler : MonoBehaviour {
	public Dialog dialogBox;

	/// <summary>
	/// Single shared instance; a second EventHandler destroys its own GameObject in Awake.
	/// </summary>
	public static EventHandler instance;

	public You player;
	private Text events;

	private ScrollRect eventsScroll;

	public EventsLogMonitor eventsMonitor;

	private SettingsHandler settingsH;

	private ColourSchemeManager cs;
	/// <summary>
	/// Hex colour from the saved colour scheme, wrapped round each GenericEvent message as a
	/// rich-text color tag.
	/// </summary>
	public string eventsTextColour;
	private Vector2 storedEventVelocity;

	/// <summary>
	/// Plain messages added by GenericEvent with leading whitespace trimmed, kept apart from the
	/// page text.
	/// </summary>
	public List<string> eventLog = new List<string>();
	public List<GameObject> EventLogTextObjects = new List<GameObject>();

	public GameObject textTemplate;
	/// <summary>
	/// Index of the page currently written to; pages are named "Page " + section.
	/// </summary>
	public int section = 0;

	public void Awake() {
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy(gameObject);
		}

		//Get the event objects

		events = GameObject.FindGameObjectWithTag("EventsLog").GetComponent<Text>();

		eventsScroll = GameObject.Find("EventsLogScrollView").GetComponent<ScrollRect>();

		eventsMonitor = GameObject.Find("EventsText").GetComponent<EventsLogMonitor>();

		cs = GameObject.Find("Handlers").GetComponent<ColourSchemeManager>();

		eventsTextColour = ColourSchemeManager.colorToHex(cs.colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme")))._text);

		settingsH = GameObject.Find("Handlers").GetComponent<SettingsHandler>();

		eventLog.Clear();
	}

	private void OnEnable() {
		Canvas.ForceUpdateCanvases();
		// Applies scroll pushes banked while the view was disabled, once.
		eventsScroll.velocity = eventsScroll.velocity + storedEventVelocity;
		storedEventVelocity = new Vector2(0f, 0f);
		Canvas.ForceUpdateCanvases();
    }

    public void AgeHeader(string eventMessage, string age)
	{
		GameObject checker = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();

		// The length is checked before appending, so a page can pass 2900: a page at 2890 takes a
		// 50-character message to 2940, and the next call starts Page N+1.
		if (checker != null && checker.GetComponentInChildren<Text>().text.Length >= 2900)
        {
			section++;
        }

		// Looked up again because section may have just moved on; no match means the page is
		// created below.
		GameObject textTest = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();

		if (textTest != null)
        {
			textTest.GetComponent<Text>().text += eventMessage;
        }
		else
        {
			GameObject newText = Instantiate(textTemplate);
			newText.name = "Page " + section;
			newText.GetComponent<Text>().text = eventMessage;
			newText.transform.SetParent(events.transform);
			newText.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			EventLogTextObjects.Add(newText);
		}
	}

    /// <summary>
    /// Unlike AgeHeader, wraps the message in the scheme colour, records it in eventLog and, unless
    /// the eventLog flag is set, nudges the scroll view; the flag shadows the field of the same
    /// name.
    /// </summary>
    public void GenericEvent(string eventMessage, bool eventLog = false) {
		GameObject checker = EventLogTextObjects.Where(obj => obj.name == "Page " + section).SingleOrDefault();

		if (checker != null && checker.GetComponentInChildren<Text>().text.Length >= 2900)
		{
			section++;
		}

		GameObject textTest = EventLogTextObjects.Where(obj => obj.name == "Page "  + section).SingleOrDefault();

		if (textTest != null)
        {
			Text t = textTest.GetComponent<Text>();
			t.text += "\n<color=#" + eventsTextColour + ">" + eventMessage + "</color>";
        }
		else
        {
			GameObject newText = Instantiate(textTemplate);
			newText.name = "Page " + section;
			newText.GetComponent<Text>().text = "\n<color=#" + eventsTextColour + ">" + eventMessage + "</color>";
			newText.transform.SetParent(events.transform);
			newText.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			EventLogTextObjects.Add(newText);
		}

		instance.AddEventToArray(eventMessage.TrimStart());

        if(!eventLog)
        {
			if (eventsScroll.enabled)
			{
				Canvas.ForceUpdateCanvases();
				// ForceUpdateCanvases around the push rebuilds the layout so the scroll content
				// includes the new text.
				eventsScroll.velocity = eventsScroll.velocity + new Vector2(0f, settingsH.eventsLogSpeed.value);
				Canvas.ForceUpdateCanvases();
			}
			else
			{
				// With the scroll view disabled, the push is banked for OnEnable.
				storedEventVelocity = storedEventVelocity + new Vector2(0f, settingsH.eventsLogSpeed.value);
			}
        }
	}


	public void GeneralAlert(string title, string msg) {
		dialogBox.Template().Show(title, msg, new DialogActions {
			{ "Okay", Dialog.Close }
		}, "Okay", color: new Color(0, 0, 0, 0.8f));
	}

	public void AddEventToArray(string eventMessage) {
		eventLog.Add(eventMessage);
	}

	public void TweetAlert(string title, string msg, string twittermsg) {
		dialogBox.Template().Show(title, msg, new DialogActions {
			{ "Okay", Dialog.Close },
			{ "Tweet", () => sendTweet(twittermsg) },
		}, "Okay", color: new Color(0, 0, 0, 0.8f));
	}

	bool sendTweet (string twittermsg) {
		OptionsHandler.instance.SendTweet(twittermsg, string.Empty, string.Empty, "en");
		return true;
	}

    /// <summary>
    /// Returns one string per page in creation order, colour tags included; the local list shadows
    /// the eventLog field.
    /// </summary>
    public List<string> SaveEventLog()
    {
        List<string> eventLog = new List<string>();

        foreach(GameObject obj in EventLogTextObjects)
        {
            eventLog.Add(obj.GetComponent<Text>().text);
        }

        return eventLog;
    }

    public void LoadEventLog(List<string> eventList)
    {
        for (int i = 0; i < EventLogTextObjects.Count; i++)
        {
            Destroy(EventLogTextObjects[i]);
        }

        EventLogTextObjects.Clear();

        int j = 0;
        foreach(string eventString in eventList)
        {
            GameObject newText = Instantiate(textTemplate);
            newText.name = "Page " + j;
            newText.GetComponent<Text>().text = eventString;
            newText.transform.SetParent(events.transform);
            newText.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            EventLogTextObjects.Add(newText);
            j++;
        }

        // section ends at the last page index, for example three strings give Pages 0 to 2 and
        // section 2; an empty list gives -1.
        section = j -= 1;
    }
}
