/*
 * Loads named UI colour themes from an XML asset and paints them onto the scene's UI elements.
 * Awake parses every scheme into colourSchemes before Start runs. Start fills the list view with
 * the scheme names, picks the scheme saved in PlayerPrefs under "Colour Scheme" (or one whose name
 * contains "InstCoffee"), and applies it. Picking a row and applying it only stores the name in
 * PlayerPrefs, so the new theme takes effect the next time Start runs. Each inspector array holds
 * one group of widgets that share one role in the scheme.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using System.Xml;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Globalization;

public class ColourSchemeManager : MonoBehaviour {
	public string selectedColourScheme;
	public TextAsset colourSchemeXML;
	public ListView schemeList;
	public EventHandler EH;

	public Image NavBar, educationRank;
	public Button[] NavBarButtons;
	public Image[] Pages, Panels;
	public Button[] Buttons;
	public Slider[] Sliders;
	public Scrollbar[] Scrollbars;
	public ListView[] Lists;
	public Button[] listTabs, activeTabs;
	public Text[] Texts;
	public Dropdown[] Dropdowns;
	public Image[] ProgressbarBackgrounds, Progressbars;
	public Toggle[] Checkboxes;
	public UIWidgets.Spinner[] PlusMinus;
	public InputField[] textFields;
	public Image[] textboxes;

	private void Awake(){
		loadSchemeXML ();
	}

	private void Start(){
		// The list view is started here, before LoadSchemes adds names to its DataSource.
		schemeList.Start ();

		ColourScheme CS;

		if (PlayerPrefs.HasKey ("Colour Scheme")) {
			// Find returns the first scheme whose name contains the saved text, not an exact
			// match. If no name contains it, CS is null and UpdateColourScheme fails on its first
			// field.
			CS = colourSchemes.Find(x => x.schemeName.Contains(PlayerPrefs.GetString("Colour Scheme")));
		} else {
			CS = colourSchemes.Find(x => x.schemeName.Contains("InstCoffee"));
		}

		LoadSchemes ();
		UpdateColourScheme (CS);
	}

	[Serializable]
	public class ColourScheme{
		public string schemeName;
		[Header("Starters")]
		public Color32 NavBar;
		public Color32 PageBackground, eventLogHeader, _text;
		[Header("Buttons / Scrollbar / Sliders")]
		public Color32 NormalButton;
		public Color32 HighlightedButton, PressedButton, DisabledButton;		
		[Header("Tabs")]
		public Color32 TabBackground;
		public Color32 TabHighlighted, TabSelected;
		[Header("Lists")]
		public Color32 ListBackground;
		public Color32 ListHighlighted, ListSelected;
		[Header("Progress Bars")]
		public Color32 BarBackground;
		public Color32 BarMain;
		[Header("Background Panels")]
		public Color32 PanelBackground;
		[Header("Textboxes")]
		public Color32 TextboxBackground;
	}

	public List<ColourScheme> colourSchemes = new List<ColourScheme>();

	/// <summary>
	/// Reads the 19 children of each colourScheme node by position: the name first, then 18 colours
	/// in exactly the order assigned below. Element names are not checked, so a missing or
	/// reordered child shifts every later colour or ends in a null reference.
	/// </summary>
	private void loadSchemeXML(){
		XmlDocument xmldoc = new XmlDocument ();
		xmldoc.Load (new System.IO.StringReader (colourSchemeXML.text));

		string myXPath = "//colourSchemes/colourScheme";
		XmlNodeList xmlNodeList = xmldoc.SelectNodes (myXPath);

		foreach (XmlNode colourScheme in xmlNodeList) {
			XmlNode Name = colourScheme.FirstChild;
			XmlNode nav = Name.NextSibling;
			XmlNode Page = nav.NextSibling;
			XmlNode evLog = Page.NextSibling;
			XmlNode text_ = evLog.NextSibling;

			XmlNode normBtn = text_.NextSibling;
			XmlNode highBtn = normBtn.NextSibling;
			XmlNode pressBtn = highBtn.NextSibling;
			XmlNode disBtn = pressBtn.NextSibling;

			XmlNode tabBackg = disBtn.NextSibling;
			XmlNode tabHigh = tabBackg.NextSibling;
			XmlNode tabSel = tabHigh.NextSibling;

			XmlNode listBack = tabSel.NextSibling;
			XmlNode listHigh = listBack.NextSibling;
			XmlNode listSel = listHigh.NextSibling;

			XmlNode progresbarBackground = listSel.NextSibling;
			XmlNode progresbarMain = progresbarBackground.NextSibling;

			XmlNode panel = progresbarMain.NextSibling;
			XmlNode textbox = panel.NextSibling;

			ColourScheme colSch = new ColourScheme ();
			colSch.schemeName = Name.InnerText;
			colSch.NavBar = HexToColor (nav.InnerText);
			colSch.PageBackground = HexToColor (Page.InnerText);
			colSch.eventLogHeader = HexToColor (evLog.InnerText);
			colSch._text = HexToColor (text_.InnerText);
			colSch.NormalButton = HexToColor (normBtn.InnerText);
			colSch.HighlightedButton = HexToColor (highBtn.InnerText);
			colSch.PressedButton = HexToColor (pressBtn.InnerText);
			colSch.DisabledButton = HexToColor (disBtn.InnerText);
			colSch.TabBackground = HexToColor (tabBackg.InnerText);
			colSch.TabHighlighted = HexToColor (tabHigh.InnerText);
			colSch.TabSelected = HexToColor (tabSel.InnerText);
			colSch.ListBackground = HexToColor (listBack.InnerText);
			colSch.ListHighlighted = HexToColor (listHigh.InnerText);
			colSch.ListSelected = HexToColor (listSel.InnerText);
			colSch.BarBackground = HexToColor (progresbarBackground.InnerText);
			colSch.BarMain = HexToColor (progresbarMain.InnerText);
			colSch.PanelBackground = HexToColor (panel.InnerText);
			colSch.TextboxBackground = HexToColor (textbox.InnerText);
			colourSchemes.Add (colSch);
		}
	}

	/// <summary>
	/// ColorBlock is a struct, so each loop copies colors, edits the copy and assigns it back;
	/// without the assignment the widget would not change.
	/// </summary>
	public void UpdateColourScheme(ColourScheme cs){
		NavBar.color = cs.NavBar;

		foreach (Image page in Pages) {
			page.color = cs.PageBackground;
		}
		educationRank.color = cs.PageBackground;

		foreach (Button b in Buttons) {
			ColorBlock colours = b.colors;
			colours.normalColor = cs.NormalButton;
			colours.highlightedColor = cs.HighlightedButton;
			colours.pressedColor = cs.PressedButton;
			colours.disabledColor = cs.DisabledButton;
			b.colors = colours;
		}

		// Nav bar buttons take the page background as their normal colour, not the button colour.
		foreach (Button b in NavBarButtons) {
			ColorBlock colours = b.GetComponent<Button>().colors;
			colours.normalColor = cs.PageBackground;
			colours.highlightedColor = cs.HighlightedButton;
			colours.pressedColor = cs.PressedButton;
			colours.disabledColor = cs.DisabledButton;
			b.GetComponent<Button>().colors = colours;
		}

		foreach (Slider s in Sliders) {
			ColorBlock colours = s.colors;
			colours.normalColor = cs.NormalButton;
			colours.highlightedColor = cs.HighlightedButton;
			colours.pressedColor = cs.PressedButton;
			colours.disabledColor = cs.DisabledButton;
			s.colors = colours;
		}

		foreach (Button b in listTabs) {
			ColorBlock colours = b.colors;
			colours.normalColor = cs.TabBackground;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			b.colors = colours;
		}

		// Active tabs use TabSelected as their normal colour, so they look selected even when
		// idle.
		foreach (Button b in activeTabs) {
			ColorBlock colours = b.colors;
			colours.normalColor = cs.TabSelected;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			b.colors = colours;
		}
			
		foreach (ListView l in Lists) {
			l.BackgroundColor = cs.ListBackground;
			l.HighlightedBackgroundColor = cs.ListHighlighted;
			l.SelectedBackgroundColor = cs.ListSelected;
			l.TextColor = cs._text;
		}

		// Scrollbars use the disabled button colour for both normal and highlighted, so only
		// pressing changes their look.
		foreach (Scrollbar s in Scrollbars) {
			ColorBlock colours = s.colors;
			colours.normalColor = cs.DisabledButton;
			colours.highlightedColor = cs.DisabledButton;
			colours.pressedColor = cs.PressedButton;
			colours.disabledColor = cs.DisabledButton;
			s.colors = colours;
		}

		foreach (Image p in Panels) {
			p.color = cs.PanelBackground;
		}

		foreach (Text t in Texts) {
			t.color = cs._text;
		}

		foreach (Image p in ProgressbarBackgrounds) {
			p.color = cs.BarBackground;
		}
			
		foreach (Image p in Progressbars) {
			p.color = cs.BarMain;
		}

		// Dropdowns, checkboxes, spinners and input fields share the tab palette, and any text
		// they carry takes the scheme's text colour.
		foreach (Dropdown d in Dropdowns) {
			ColorBlock colours = d.colors;
			colours.normalColor = cs.TabBackground;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			d.captionText.color = cs._text;
			d.colors = colours;
		}
		foreach (Toggle t in Checkboxes) {
			ColorBlock colours = t.colors;
			colours.normalColor = cs.TabBackground;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			t.colors = colours;
		}

		foreach (UIWidgets.Spinner s in PlusMinus) {
			ColorBlock colours = s.colors;
			colours.normalColor = cs.TabBackground;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			s.textComponent.color = cs._text;
			s.colors = colours;
		}

		foreach (InputField i in textFields) {
			ColorBlock colours = i.colors;
			colours.normalColor = cs.TabBackground;
			colours.highlightedColor = cs.TabHighlighted;
			colours.pressedColor = cs.TabSelected;
			colours.disabledColor = cs.DisabledButton;
			i.textComponent.color = cs._text;
			i.placeholder.color = cs._text;
			i.colors = colours;
		}

		foreach (Image i in textboxes) {
			i.color = cs.TextboxBackground;
		}
	}

	/// <summary>
	/// Names are added in XML order, so while the list starts empty a row index in schemeList
	/// matches the same index in colourSchemes.
	/// </summary>
	public void LoadSchemes(){
		for (int i = 0; i < colourSchemes.Count; i++) {
			schemeList.DataSource.Add (colourSchemes [i].schemeName);
		}
	}

	/// <summary>
	/// Needs a selected row, since a SelectedIndex of -1 would throw. Text from the first "("
	/// onward is cut and the rest trimmed, so "Name (extra)" becomes "Name". A name starting with
	/// "(" is kept whole because bracket must be above 0.
	/// </summary>
	public void SelectColourScheme(){
		selectedColourScheme = schemeList.DataSource [schemeList.SelectedIndex];
		int bracket = selectedColourScheme.IndexOf ("(");
		if (bracket > 0) {
			selectedColourScheme = selectedColourScheme.Substring (0, bracket).Trim ();
		}
	}

	/// <summary>
	/// Only the name is saved here; the scene keeps its current colours until Start applies the
	/// saved name.
	/// </summary>
	public void ApplyColourScheme(){
		PlayerPrefs.SetString ("Colour Scheme", selectedColourScheme);
		EH.GeneralAlert ("Colour Scheme", "The theme '" + this.selectedColourScheme + "' will be applied on your next life.");
	}

	/// <summary>
	/// Writes red, green and blue as two uppercase hex digits each, with no alpha; for example,
	/// (255, 128, 0) becomes "FF8000".
	/// </summary>
	public static String colorToHex(Color32 color){  
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");  
		return hex;  
	}

	/// <summary>
	/// Expects eight hex digits, drops the last two and reads red, green and blue from the rest;
	/// "FF8000CC" gives (255, 128, 0) with alpha forced to 255. A leading "#" or a shorter string
	/// would throw.
	/// </summary>
	private Color HexToColor(string hex){  
		hex = hex.Substring(0, hex.Length-2);
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);  
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);  
		return new Color32(r,g,b, 255);  
	} 
}
