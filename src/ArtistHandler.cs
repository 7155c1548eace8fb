/*
 * Runs the artist career. At start it loads art styles, quantifiers and fruit names from text
 * assets. The player starts a painting through a dialog, and the paintings kept in
 * You.instance.paintings are later finished, listed, shown and sold. CreatingPainting rolls a
 * painting's quality, builds a random description through one subject-specific builder plus the
 * shared colour and quality helpers, and fixes its value from quality, years and reputation.
 * ArtistCareerLoopThrough finishes each painting whose finish age equals the current age and
 * sometimes offers a company deal for copies. The list view shows only finished paintings, and the
 * create button stays off from the start of a painting until FinishPainting turns it back on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UIWidgets;

/// <summary>
/// Unity runs Awake before Start, so instance is published before the word lists are filled. Code
/// that reaches instance between the two calls sees empty lists.
/// </summary>
public class ArtistHandler : MonoBehaviour
{
    //________________________________CLASSES AND VARIABLES_____________________________________
    //Singleton Instance
    public static ArtistHandler instance;
    //Damage Types
    public DamageHandler damageH;
    //Art Styles
    public TextAsset artStyleText;
    /// <summary>
    /// Filled by LoadArtStyles with one entry per non-blank line of artStyleText.
    /// </summary>
    public string[] artStyles;
    //Quantifiers (for fruit and similar)
    public TextAsset quantifiersText;
    /// <summary>
    /// Filled by LoadQuantifiers the same way. A random entry stands before plural fruit names, so
    /// it must hold at least one line before a plural fruit painting is described.
    /// </summary>
    public string[] quantifiers;
    //Fruit
    [Header("Fruits")]
    public TextAsset fruitXML;
    /// <summary>
    /// Filled from fruitXML by LoadFruits during Start. Each entry carries both the singular and
    /// the plural form, because the fruit builder picks either one at random.
    /// </summary>
    public List<fruit> fruits = new List<fruit>();
    //Painting Creator
    public Dialog PaintingCreator_;
    /// <summary>
    /// Template for the company offer dialog; CompanyArtForOffice calls Template() on it for each
    /// offer.
    /// </summary>
    public Dialog dialogTemplate;
    //Is Still Painting
    public bool stillPainting;
    //Paiting List
    public ListView paintingsList;
    //Selected Painting Name
    public string selectedPaintingName;
    //Create Painting Button
    public Button CreatePaintingButton;
    private int monthsInGallery;

    //Grammar
    private char[] vowels = new char[] { 'a', 'e', 'i', 'o', 'u' };
    /// <summary>
    /// Shared scratch value, "a " or "an " for the fruit name, set in PaintingDescriptionFruit just
    /// before it is read.
    /// </summary>
    private string grammarAorAnSubject = string.Empty;
    /// <summary>
    /// Holds "is " or "are " to agree with a singular or plural fruit. The trailing space is part
    /// of the value, so the sentences concatenate without adding another space.
    /// </summary>
    private string grammarIsOrAre = string.Empty;
    /// <summary>
    /// Article for the art style. Each builder that names the style sets it first, so a value left
    /// over from an earlier painting is overwritten before use.
    /// </summary>
    private string grammarAorAnArtStyle = string.Empty;
    //Painting Words
    private string[] coloursUsedDescriptor = new string[] { "interesting shades of", "obscure shades of" };
    /// <summary>
    /// Optional prefix for the first colour in PaintingDescriptionColours and in the blank-canvas
    /// texts, giving for example "dark red".
    /// </summary>
    private string[] coloursUsedShade = new string[] { "light", "dark" };
    /// <summary>
    /// Sixteen base colours. PaintingDescriptionColours picks two of them independently, so both
    /// picks can be the same colour.
    /// </summary>
    private string[] coloursUsed = new string[] { "black", "white", "grey", "red", "blue", "green", "orange", "yellow", "indigo", "purple", "beige", "aqua", "crimson", "cyan", "violet", "brown" };
    /// <summary>
    /// Frame material named by the Medium and High quality details.
    /// </summary>
    private string[] frameType = new string[] { "hardwood", "gold", "tinted metal", "white wood", "rustic wood", "white", "light wood", "neutral wood", "natural wood", "traditional", "black metal", "white metal", "plastic", "flesh" };
    /// <summary>
    /// Used only by the Low quality detail that describes a damaged canvas.
    /// </summary>
    private string[] canvasDamageType = new string[] { "ripped", "torn", "stretched too much" };
    /// <summary>
    /// Adverb for the optional sentence saying the fruit was eaten.
    /// </summary>
    private string[] fruitEatenType = new string[] { "partially", "gently", "delicately", "aggresively" };
    /// <summary>
    /// Used in the birth scene for what the family is doing in the background.
    /// </summary>
    private string[] familyCommType = new string[] { "screaming", "shouting", "crying", "whispering" };
    /// <summary>
    /// Shared emotion list, read by the birth, music, painting and partner builders and by every
    /// blank-canvas fallback.
    /// </summary>
    private string[] familyEmotion = new string[] {"joy", "anger", "frustration", "laughter", "happiness", "sadness", "fear", "rage", "hope"};
    /// <summary>
    /// Container named in the optional background clause of a drug painting.
    /// </summary>
    private string[] drugContainer = new string[] { "bag", "coat", "cupboard", "drawer", "sock", "tube" };
    /// <summary>
    /// Word for the atmosphere clause of a birthday painting.
    /// </summary>
    private string[] partyVibe = new string[] { "bad", "good", "great", "rubbish", "horrible", "fantastic" };

    //_________________________________CAREER_FUNCTIONS_________________________________________
    void Awake()
    {
        // If more than one ArtistHandler exists, the one whose Awake runs last is kept as
        // instance.
        instance = this;
        paintingsList.Start();    //For some reason Start() doesn't get called when first entering the scene, so to allow adding list items when we enter the Artist scene we have to do this to enable the list view Prefab.
    }

    //Use this for initialization
    void Start()
    {
        //Load the Art Styles
        LoadArtStyles();
        //Load the Quantifiers that can be used in paintings
        LoadQuantifiers();
        //Load Fruit that can be painted
        LoadFruits();
    }

    /// <summary>
    /// Leaves artStyles unchanged when no asset is assigned.
    /// </summary>
    private void LoadArtStyles()
    {
        if (artStyleText != null)
        {
            // Splitting on both line-end characters drops the '\r' of CRLF files and the empty
            // entries of blank lines and a trailing newline.
            artStyles = artStyleText.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }

    /// <summary>
    /// Splits the same way as LoadArtStyles, so blank lines and carriage returns do not become
    /// quantifiers.
    /// </summary>
    private void LoadQuantifiers()
    {
        if (quantifiersText != null)
        {
            quantifiers = quantifiersText.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
    }

    /// <summary>
    /// Appends to fruits, which starts empty, so after Start the list holds one entry per matched
    /// fruit element.
    /// </summary>
    private void LoadFruits()
    {
        XmlDocument xmldoc = new XmlDocument();

        // Reads through a StringReader over the asset's text. fruitXML must be assigned, because
        // .text is read without a null check.
        xmldoc.Load(new System.IO.StringReader(fruitXML.text));
        // The leading // matches a fruits element at any depth, and each fruit child of it yields
        // one entry.
        string xmlPathPattern = "//fruits/fruit";

        XmlNodeList nodeList = xmldoc.SelectNodes(xmlPathPattern);

        foreach (XmlNode element in nodeList)
        {
            // The read is by position: the first child node is taken as the singular name and the
            // node after it as the plural. Element names inside fruit are not checked, so their
            // order matters.
            XmlNode fruitNode = element.FirstChild;
            XmlNode fruitPlural = fruitNode.NextSibling;
            fruit Fruit = new fruit();
            Fruit.fruitName = fruitNode.InnerText;
            Fruit.fruitNamePlural = fruitPlural.InnerText;
            fruits.Add(Fruit);
        }

    }

    /// <summary>
    /// Finishing happens before the office-deal roll. A painting that finishes in this pass can
    /// therefore already be chosen for a deal in the same pass.
    /// </summary>
    public void ArtistCareerLoopThrough()
    {
        //Check paintings are ready to be finished if you're alive
        if (You.instance.alive)
        {
            // Indexed loop over You.instance.paintings. FinishPainting does not remove items, so
            // the indices stay valid while the loop runs.
            for (int p = 0; p < You.instance.paintings.Count; p++)
            {
                //Check to see if finish time has come
                if (You.instance.paintings[p].paintingFinishDate == You.instance.age)
                {
                    // Uses exact equality: a painting finishes only in the pass where the age
                    // equals its finish age.
                    FinishPainting(You.instance.paintings[p]);
                }
            }
        }

        //Offices art
        int chanceToBuy = UnityEngine.Random.Range(0, 15);
        // Random.Range with int arguments excludes the maximum, so 0 comes up one time in 15. An
        // offer also needs a reputation of at least 25000 and at least one painting, because
        // CompanyArtForOffice indexes into that list.
        if (chanceToBuy == 0 && You.instance.artistReputation >= 25000 && You.instance.paintings.Count > 0)
        {
            CompanyArtForOffice();
        }
    }

    //Open up Painting Creator Window
    public void CreateAPaintingButton()
    {
        // Wraps createAPainting so a UI button event can call it without using the bool result.
        createAPainting();
    }

    /// <summary>
    /// Builds a dialog from PaintingCreator_, whose PaintingCreator component holds the player's
    /// inputs. The "Create Painting" action reads those inputs when it is pressed, not when the
    /// dialog opens, so it uses whatever the player entered.
    /// </summary>
    private bool createAPainting()
    {
        Dialog createPaintingD = PaintingCreator_.Template();
        createPaintingD.Show(null, null, new DialogActions().
            Add("Create Painting", () =>
            {
                // Returns ValidatePainting's result to the dialog action. False means Validate
                // rejected the inputs and no painting was made.
                return ValidatePainting(createPaintingD.GetComponent<PaintingCreator>(), createPaintingD.GetComponent<PaintingCreator>().paintingName, createPaintingD.GetComponent<PaintingCreator>().artStyle, createPaintingD.GetComponent<PaintingCreator>().subject, createPaintingD.GetComponent<PaintingCreator>().yearsToSpendPainting);
            }).
            Add("Back Out", Dialog.Close),
            dialogName: "Create Painting", backgroundColor: new Color(0, 0, 0, 0.8f));
        // Returns true in every case; whether a painting is made is decided later by the button
        // callback.
        return true;
    }

    /// <summary>
    /// Sits between the dialog and CreatingPainting. Validate runs first, so rejected inputs leave
    /// the player's state and the paintings list untouched.
    /// </summary>
    private bool ValidatePainting(PaintingCreator paintingCreator, string name, string style, string subject, int paintingTime)
    {
        if (!paintingCreator.Validate())
            return false;
        CreatingPainting(name, style, subject, paintingTime);
        return true;
    }

    private void CreatingPainting(string name, string style, string subject, int paintingTime)
    {
        // Set here and cleared again in FinishPainting.
        stillPainting = true;
        Painting painting = new Painting();
        painting.paintingName = name;
        painting.artStyle = style;
        painting.subject = subject;
        //Set time to spend painting
        painting.yearsToSpendPainting = paintingTime;
        // The finish date is an age, not a calendar date. For example, age 30 with 3 years gives
        // 33, which ArtistCareerLoopThrough compares with You.instance.age.
        painting.paintingFinishDate = You.instance.age + paintingTime;
        //Set painting quality
        int randomPaintingQuality = UnityEngine.Random.Range(0, 200);
        if (You.instance.artistic >= randomPaintingQuality)
        {
            painting.quality = Painting.paintingQuality.Perfect;
        }
        else if (You.instance.artistic <= 100 && You.instance.artistic > 85)
        {
            painting.quality = Painting.paintingQuality.High;
        }
        else if (You.instance.artistic <= 85 && You.instance.artistic > 25)
        {
            painting.quality = Painting.paintingQuality.Medium;
        }
        else if (You.instance.artistic <= 25 && You.instance.artistic > 0)
        {
            painting.quality = Painting.paintingQuality.Low;
        }

        //Set the painting description
        if (painting.subject == "Fruit")
        {
            // Subject strings must match these literals exactly, including case and the "Personal:
            // " prefix.
            PaintingDescriptionFruit(painting);
        }
        else if (painting.subject == "Personal: Birth")
        {
            PaintingPersonalBirth(painting);
        }
        else if (painting.subject == "Personal: Birthday")
        {
            PaintingPersonalBirthday(painting);
        }
        else if (painting.subject == "Personal: Crime")
        {
            PaintingPersonalCrime(painting);
        }
        else if (painting.subject == "Personal: Depression")
        {
            PaintingPersonalDepression(painting);
        }
        else if (painting.subject == "Personal: Drugs")
        {
            PaintingPersonalDrugs(painting);
        }
        else if (painting.subject == "Personal: Illness")
        {
            PaintingPersonalIllness(painting);
        }
        else if (painting.subject == "Personal: Injuries")
        {
            PaintingPersonalInjuries(painting);
        }
        else if (painting.subject == "Personal: Music")
        {
            PaintingPersonalMusic(painting);
        }
        else if (painting.subject == "Personal: Painting")
        {
            // This runs before the new painting is added to You.instance.paintings, so "Personal:
            // Painting" can only name an earlier painting. With no earlier painting it produces
            // the blank-canvas text.
            PaintingPersonalPainting(painting);
        }
        else if (painting.subject == "Personal: Partner")
        {
            PaintingPersonalPartner(painting);
        }
        //Add the painting to your list
        You.instance.paintings.Add(painting);

        EventHandler.instance.GenericEvent("\nI started painting \"" + painting.paintingName + "\".", false);

        // A reputation of 0 is seeded with the artistic stat, so the first painting's value is not
        // multiplied by zero.
        if (You.instance.artistReputation == 0)
        {
            You.instance.artistReputation = You.instance.artistic;
        }
        // Value is (quality index + years) × reputation. For example, Medium (1) over 3 years at
        // reputation 40 gives 4 × 40 = 160.
        painting.value = ((int)painting.quality + painting.yearsToSpendPainting) * You.instance.artistReputation;
        //Quality Details: after the value, so a Perfect painting's doubling applies to it
        PaintingDescriptionQuality(painting);
        // Reputation grows only after the value is fixed, so the gain benefits later paintings.
        // With artistic 40, the same painting adds 4 × 400 = 1600.
        You.instance.artistReputation += ((int)painting.quality + painting.yearsToSpendPainting) * (10 * You.instance.artistic);
        // FinishPainting turns this button back on.
        CreatePaintingButton.interactable = false;    //Stop creation of a second painting
    }

    /// <summary>
    /// Builds the sentence in this order: an opening with quantity or article and style, an
    /// arrangement, optional eaten and rotten sentences, the setting, then colours. fruits must
    /// hold at least one entry before this runs.
    /// </summary>
    private void PaintingDescriptionFruit(Painting painting)
    {
        string fruitName = string.Empty;
        bool fruitPlural = false;
        //Random art object (they can be singular or plural)
        int randomFruit = UnityEngine.Random.Range(0, 2);
        if (randomFruit == 0)
        {
            fruitName = fruits[UnityEngine.Random.Range(0, fruits.Count)].fruitNamePlural.ToLower();
            fruitPlural = true;
            grammarIsOrAre = "are ";
        }
        else
        {
            fruitName = fruits[UnityEngine.Random.Range(0, fruits.Count)].fruitName.ToLower();
            grammarIsOrAre = "is ";
        }
        //Correct grammar
        //Subject
        if (vowels.Contains(fruitName.ToLower()[0]))
        {
            // Only the first letter is checked against the five vowels. A name starting with a, e,
            // i, o or u gets "an ", and any other name gets "a ".
            grammarAorAnSubject = "an ";
        }
        else
        {
            grammarAorAnSubject = "a ";
        }
        //Art Style
        if (vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        //Create Description:
        //Add description
        if (fruitPlural)
        {
            // A plural fruit takes a random quantifier in place of the article that the singular
            // form gets from grammarAorAnSubject.
            painting.description = "You painted " + quantifiers[UnityEngine.Random.Range(0, quantifiers.Length)].ToLower() + " " + fruitName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        }
        else
        {
            painting.description = "You painted " + grammarAorAnSubject + fruitName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        }
        //Add arrangement
        int randomArrangement = UnityEngine.Random.Range(0, 8);
        if (randomArrangement == 0)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a bowl.";
        }
        else if (randomArrangement == 1 && fruitPlural)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "all over the ground.";
        }
        else if (randomArrangement == 1 && fruitPlural == false)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "on the ground.";
        }
        else if (randomArrangement == 2)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a refrigerator.";
        }
        else if (randomArrangement == 3)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a crate.";
        }
        else if (randomArrangement == 4)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a chest.";
        }
        else if (randomArrangement == 5 && fruitPlural)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in bags.";
        }
        else if (randomArrangement == 5 && fruitPlural == false)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a bag.";
        }
        else if (randomArrangement == 6)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a car.";
        }
        else if (randomArrangement == 7)
        {
            painting.description += ", the " + fruitName + " " + grammarIsOrAre + "in a cupboard.";
        }
        //Chance to eat Fruit
        if (UnityEngine.Random.Range(0, 10) <= 3)
        {
            // Reached when Range(0, 10) gives 0 to 3, four times in ten. When the fruit is plural,
            // the wording says "one of" them was eaten.
            if (fruitPlural)
            {
                painting.description += " Someone has " + fruitEatenType[UnityEngine.Random.Range(0, fruitEatenType.Length)] + " eaten one of the " + fruitName + ".";
            }
            else
            {
                painting.description += " Someone has " + fruitEatenType[UnityEngine.Random.Range(0, fruitEatenType.Length)] + " eaten the " + fruitName + ".";
            }
        }
        //Chance to be rotten
        if (UnityEngine.Random.Range(0, 10) <= 1)
        {
            // A roll of at most 1 gives a two-in-ten chance, independent of the eaten roll, so
            // both sentences can appear together.
            painting.description += " The " + fruitName + " " + grammarIsOrAre + "rotten.";
        }
        //Setting
        painting.description += " The scene is set in";
        // Sixteen settings, 0 to 15. Settings 3 and 10 use the capital of the country lived in,
        // and 15 uses any loaded country's capital. The sentence is left open, because
        // PaintingDescriptionColours appends ", the colours used were ..." and the closing full
        // stop.
        int randomSetting = UnityEngine.Random.Range(0, 16);
        //Event Descriptions
        if (randomSetting == 0)
        {
            painting.description += " the interior of a shop";
        }
        else if (randomSetting == 1)
        {
            painting.description += " the interior of a house";
        }
        else if (randomSetting == 2)
        {
            painting.description += " a harsh desert";
        }
        else if (randomSetting == 3)
        {
            painting.description += " " + You.instance.CountryLivingIn.capital;
        }
        else if (randomSetting == 4)
        {
            painting.description += " a garden";
        }
        else if (randomSetting == 5)
        {
            painting.description += " a forest";
        }
        else if (randomSetting == 6)
        {
            painting.description += " a sewer";
        }
        else if (randomSetting == 7)
        {
            painting.description += " a tundra";
        }
        else if (randomSetting == 8)
        {
            painting.description += " a field";
        }
        else if (randomSetting == 9)
        {
            painting.description += " your neighbor's house";
        }
        else if (randomSetting == 10)
        {
            painting.description += " the " + You.instance.CountryLivingIn.capital + " backstreets";
        }
        else if (randomSetting == 11)
        {
            painting.description += " your neighbor's house";
        }
        else if (randomSetting == 12)
        {
            painting.description += " a palace";
        }
        else if (randomSetting == 13)
        {
            painting.description += " a castle";
        }
        else if (randomSetting == 14)
        {
            painting.description += " a cave";
        }
        else if (randomSetting == 15)
        {
            // Picks from every country in CountryHandler, which may include the one lived in.
            painting.description += " " + CountryHandler.instance.country[UnityEngine.Random.Range(0, CountryHandler.instance.country.Count)].capital;
        }
        //Colour
        PaintingDescriptionColours(painting);
    }

    /// <summary>
    /// Appends one clause that finishes the current sentence. The two prefix rolls are separate:
    /// one time in three the first colour gets a shade. Otherwise a second roll adds a descriptor
    /// one time in three, which is 2 in 9 overall, and the other 4 in 9 get no prefix.
    /// </summary>
    private void PaintingDescriptionColours(Painting painting)
    {
        string colourFirst = string.Empty;
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
        }
        else if (UnityEngine.Random.Range(0, 3) == 1)
        {
            colourFirst = coloursUsedDescriptor[UnityEngine.Random.Range(0, coloursUsedDescriptor.Length)] + " ";
        }
        colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
        //Add colour
        painting.description += ", the colours used were " + colourFirst + " and " + coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)] + ".";
    }

    /// <summary>
    /// Adds one detail by quality, each option equally likely: Low picks from six, Medium from
    /// three, High from four. Perfect has one fixed sentence and doubles the value already set, so
    /// 160 becomes 320.
    /// </summary>
    private void PaintingDescriptionQuality(Painting painting)
    {
        if (painting.quality == Painting.paintingQuality.Low)
        {
            int randomLowDesc = UnityEngine.Random.Range(0, 6);
            if (randomLowDesc == 0)
            {
                painting.description += " The canvas is " + canvasDamageType[UnityEngine.Random.Range(0, canvasDamageType.Length)] + ".";
            }
            else if (randomLowDesc == 1)
            {
                painting.description += " The paint has smudged.";
            }
            else if (randomLowDesc == 2)
            {
                painting.description += " The paint has run.";
            }
            else if (randomLowDesc == 3)
            {
                painting.description += " The shading is out of place.";
            }
            else if (randomLowDesc == 4)
            {
                painting.description += " The artist's signature has smudged.";
            }
            else if (randomLowDesc == 5)
            {
                painting.description += " There are no standout features.";
            }
        }
        else if (painting.quality == Painting.paintingQuality.Medium)
        {
            int randomMedDesc = UnityEngine.Random.Range(0, 3);
            if (randomMedDesc == 0)
            {
                painting.description += " The colour scheme fits well.";
            }
            else if (randomMedDesc == 1)
            {
                painting.description += " The " + frameType[UnityEngine.Random.Range(0, frameType.Length)] + " frame accents the scene.";
            }
            else if (randomMedDesc == 2)
            {
                painting.description += " There are no standout features.";
            }
        }
        else if (painting.quality == Painting.paintingQuality.High)
        {
            int randomHighDesc = UnityEngine.Random.Range(0, 4);
            if (randomHighDesc == 0)
            {
                painting.description += " The colour scheme is excellent.";
            }
            else if (randomHighDesc == 1)
            {
                painting.description += " A high quality canvas has been used.";
            }
            else if (randomHighDesc == 2)
            {
                painting.description += " The shading has blended well.";
            }
            else if (randomHighDesc == 3)
            {
                painting.description += " The " + frameType[UnityEngine.Random.Range(0, frameType.Length)] + " frame accents the scene.";
            }
        }
        else if (painting.quality == Painting.paintingQuality.Perfect)
        {
            painting.description += " The painting is in perfect condition.";
            painting.value = painting.value * 2;
        }
    }

    //Finish Painting
    public void FinishPainting(Painting painting)
    {
        // Clears stillPainting; together with turning the create button back on below, this lets
        // the next painting be started.
        stillPainting = false;
        EventHandler.instance.GenericEvent("\nI finished painting \"" + painting.paintingName + "\".", false);
        DrugInfluenceCheck(painting);   //See if a drug has been taken recently to influence the painting
        // Shown after DrugInfluenceCheck, so the alert includes any drug sentence and the doubled
        // or halved value. N0 formats the value with group separators and no decimals.
        EventHandler.instance.GeneralAlert(painting.paintingName, painting.description + "\n\n <b>Value:</b> " + painting.value.ToString("N0"));
        // Marks the painting finished, which lets LoadPaintings list it and lets
        // CompanyArtForOffice offer copies of it.
        painting.finished = true;
        CreatePaintingButton.interactable = true;
        // Appends a row to the list view. The painting itself stays at its position in
        // You.instance.paintings.
        paintingsList.Add(painting.paintingName);
        You.instance.totalPaintingsPainted++;
    }

    /// <summary>
    /// Copies the name shown at the selected row. DataSource holds names only, not Painting
    /// objects.
    /// </summary>
    public void SelectPainting()
    {
        selectedPaintingName = paintingsList.DataSource[paintingsList.SelectedIndex];
    }

    public void ViewPaintingDetails()
    {
        // A SelectedIndex of -1 means no row is selected.
        if (paintingsList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a work of art...");
        }
        else if (paintingsList.SelectedIndex != -1)
        {
            // The row index is used directly as an index into You.instance.paintings.
            Painting p = You.instance.paintings.ElementAt(paintingsList.SelectedIndex);
            EventHandler.instance.GeneralAlert(p.paintingName, p.description + "\n\n <b>Value:</b> " + p.value.ToString("N0"));
        }
    }
    //Sell Painting button
    public void SellPainting()
    {
        if (paintingsList.SelectedIndex == -1)
        {
            EventHandler.instance.GeneralAlert("Try Again", "You haven't selected a work of art...");
        }
        else if (paintingsList.SelectedIndex != -1)
        {
            // As in ViewPaintingDetails, the selected row index is used directly as an index into
            // You.instance.paintings.
            Painting painting = You.instance.paintings[paintingsList.SelectedIndex];

            //Notification
            You.instance.bankBalance += painting.value;
            EventHandler.instance.GenericEvent("\nI sold my painting, \"" + painting.paintingName + "\", for " + painting.value.ToString("N0") + ".", false);
            EventHandler.instance.GeneralAlert(painting.paintingName, "You sold " + painting.paintingName + " for " + painting.value.ToString("N0"));
            // Selling adds the value to bankBalance and to the sold-value total, and counts the
            // sale.
            You.instance.totalPaintingsSold++;
            You.instance.totalPaintingsSoldValue += painting.value;
            // Happiness rises by the quality index, from 0 for Low up to 3 for Perfect.
            You.instance.happiness += (int)painting.quality;
            //Update Paintings
            You.instance.paintings.RemoveAt(paintingsList.SelectedIndex);
            // Both lists drop the same index, so the painting and its row are removed together.
            paintingsList.DataSource.RemoveAt(paintingsList.SelectedIndex);
            // Selects the last remaining row. With no rows left, the index passed is -1.
            paintingsList.Select(paintingsList.DataSource.Count - 1);
        }
    }

    /// <summary>
    /// Birth needs no recorded history, so unlike most personal subjects it has no blank-canvas
    /// fallback.
    /// </summary>
    private void PaintingPersonalBirth(Painting painting)
    {
        //Correct grammar
        //Art Style
        if (vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        //Create Description:
        //Add description
        painting.description = "You painted your birth in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
        //Add Event
        int randomEvent = UnityEngine.Random.Range(0, 3);
        // One time in three the background shows the mother, using an artist damage term and a
        // female body part from damageH. Otherwise it shows the family with a communication word
        // and an emotion.
        if (randomEvent == 0)
        {
            painting.description += ", in the background you can see your Mother " + damageH.damageTypesArtist[UnityEngine.Random.Range(0, damageH.damageTypesArtist.Length)] + " her " + damageH.femaleBodyParts[UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length)];
        }
        else
        {
            painting.description += ", in the background you can see your family " + familyCommType[UnityEngine.Random.Range(0, familyCommType.Length)] + " with " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)];
        }
        PaintingDescriptionColours(painting);
    }

    /// <summary>
    /// Has no fallback. After the cake, up to three optional clauses are added, each rolled on its
    /// own: atmosphere one time in three, sitting alone one time in five, and the mother absent one
    /// time in five.
    /// </summary>
    private void PaintingPersonalBirthday(Painting painting)
    {
        //Art Style
        if (vowels.Contains(painting.artStyle.ToLower()[0]))
        {
            grammarAorAnArtStyle = "an ";
        }
        else
        {
            grammarAorAnArtStyle = "a ";
        }
        //Create Description:
        //Description
        painting.description = "You painted one of your birthday parties in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style, the cake has '" + (UnityEngine.Random.Range(2,You.instance.age-1)).ToString("N0") + " years old' written on it in icing";
        if(UnityEngine.Random.Range(0,3) == 0)
        {
            painting.description += ", the atmosphere of the painting suggests that the people who attended were having a " + partyVibe[UnityEngine.Random.Range(0, partyVibe.Length)] + " time";
        }
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            painting.description += ", you are sat alone at a table";
        }
        // The mother-absent clause is possible only while You.instance.mother.alive is true.
        if (UnityEngine.Random.Range(0, 5) == 0 && You.instance.mother.alive)
        {
            painting.description += ", your mother is nowhere to be found";
        }
        PaintingDescriptionColours(painting);
    }

    /// <summary>
    /// Needs at least one recorded crime. Otherwise the description becomes a blank-canvas sentence
    /// built inline, which names its own colour and does not call PaintingDescriptionColours.
    /// </summary>
    private void PaintingPersonalCrime(Painting painting)
    {
        if (You.instance.crimes.Count >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            PrisonHandler.PrisonSentence randomCrime = You.instance.crimes[UnityEngine.Random.Range(0, You.instance.crimes.Count)];
            // The arrest age is derived as releaseAge minus prisonTime. For example, release at 30
            // after 5 years gives 25.
            painting.description = "You painted yourself being arrested for " + randomCrime.crime + " at age " + (randomCrime.releaseAge - randomCrime.prisonTime).ToString("N0") + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                // The officer's surname is taken from the surnames of the country lived in.
                painting.description += ", it illustrates how much Officer " + You.instance.CountryLivingIn.surnames[UnityEngine.Random.Range(0, You.instance.CountryLivingIn.surnames.Count)] + " struggled to arrest you";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            // The fallback colour can only get the shade prefix, one time in three, and never the
            // descriptor.
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember committing a crime. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    /// <summary>
    /// Depends only on the depressed flag. Neither branch adds style or colours; CreatingPainting
    /// appends the quality text afterwards.
    /// </summary>
    private void PaintingPersonalDepression(Painting painting)
    {
        if (You.instance.depressed)
        {
            painting.description = "You painted the whole canvas black to illustrate how you feel inside.";
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you are not depressed. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalDrugs(Painting painting)
    {
        // drugsTaken is an array, so its Length is checked. A random drug supplies the name and
        // ageTaken used in the sentence.
        if (You.instance.drugsTaken.Length >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            VicesHandler.Drug randomDrug = You.instance.drugsTaken[UnityEngine.Random.Range(0, You.instance.drugsTaken.Length)];
            painting.description = "You painted the time you took " + randomDrug.name + " at age " + randomDrug.ageTaken + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", in the background you can see more drugs in a " + drugContainer[UnityEngine.Random.Range(0, drugContainer.Length)];
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember ever taking drugs. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalIllness(Painting painting)
    {
        // Needs at least one recorded illness. A random one supplies the name and ageContracted,
        // and the optional doctor's surname comes from the country lived in.
        if (You.instance.illnesses.Count >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            IllnessHandler.Illness randomIllness = You.instance.illnesses[UnityEngine.Random.Range(0, You.instance.illnesses.Count)];
            painting.description = "You painted the time you were diagnosed with " + randomIllness.name + " at age " + randomIllness.ageContracted + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", the painting is so detailed you can make out the Doctor's surname on their badge, \"" + You.instance.CountryLivingIn.surnames[UnityEngine.Random.Range(0, You.instance.CountryLivingIn.surnames.Count)] + "\"";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being ill. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalInjuries(Painting painting)
    {
        // Needs at least one recorded injury. A second article is chosen for the injury name,
        // using the same first-letter vowel check.
        if (You.instance.injuries.Count >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            IllnessHandler.Injuries randomInjury = You.instance.injuries[UnityEngine.Random.Range(0, You.instance.injuries.Count)];
            string grammarAorAnInjury = string.Empty;
            if (vowels.Contains(randomInjury.name.ToLower()[0]))
            {
                grammarAorAnInjury = "an ";
            }
            else
            {
                grammarAorAnInjury = "a ";
            }
            painting.description = "You painted the time you suffered " + grammarAorAnInjury + randomInjury.name + " at age " + randomInjury.ageInjured + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                // Only the exact string "Male" selects male body parts; any other gender value
                // uses the female list.
                if (You.instance.gender == "Male")
                {
                    painting.description += ", the painting illustrates the moment your " + damageH.maleBodyParts[UnityEngine.Random.Range(0, damageH.maleBodyParts.Length)] + " " + damageH.damageTypes[UnityEngine.Random.Range(0, damageH.damageTypes.Length)];
                }
                else
                {
                    painting.description += ", the painting illustrates the moment your " + damageH.femaleBodyParts[UnityEngine.Random.Range(0, damageH.femaleBodyParts.Length)] + " " + damageH.damageTypes[UnityEngine.Random.Range(0, damageH.damageTypes.Length)];
                }
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being injured. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalMusic(Painting painting)
    {
        // Needs at least one band. A band with records yields a release-party scene for a random
        // record; a band with none yields its formation.
        if (You.instance.bands.Count >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            BandHandler.Artist randomBand = You.instance.bands[UnityEngine.Random.Range(0, You.instance.bands.Count)];
            if (randomBand.records.Count > 0)
            {
                BandHandler.Record randomRecord = randomBand.records[UnityEngine.Random.Range(0, randomBand.records.Count)];
                painting.description = "You painted the " + randomRecord.recordType + " release party for '" + randomRecord.recordName + "' by " + randomBand.artistName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    // The sales figure comes from the record's numberOfRecordsSold and is
                    // formatted with group separators.
                    painting.description += ", your face shows signs of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + " not knowing it would go on to sell " + randomRecord.numberOfRecordsSold.ToString("N0") + " copies";
                }
            }
            else
            {
                painting.description = "You painted the formation of " + randomBand.artistName + " in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember being a musician. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalPainting(Painting painting)
    {
        // Counts only earlier paintings, because CreatingPainting adds the new one after this
        // builder runs.
        if (You.instance.paintings.Count >= 1)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            painting.description = "You painted yourself painting \"" + You.instance.paintings[UnityEngine.Random.Range(0, You.instance.paintings.Count)].paintingName + "\" in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", you have a look of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + " on your face";
            }
            PaintingDescriptionColours(painting);
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you cannot remember doing a painting. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    private void PaintingPersonalPartner(Painting painting)
    {
        // Needs a partner. Only this branch changes relationshipStability.
        if (You.instance.partner != null)
        {
            //Correct grammar
            //Art Style
            if (vowels.Contains(painting.artStyle.ToLower()[0]))
            {
                grammarAorAnArtStyle = "an ";
            }
            else
            {
                grammarAorAnArtStyle = "a ";
            }
            //Create Description:
            painting.description = "You painted your partner, " + You.instance.partner.firstName + ", in " + grammarAorAnArtStyle + painting.artStyle.ToLower() + " style";
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                painting.description += ", they have a look of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + " on their face";
            }
            int randomPartnerDesc = UnityEngine.Random.Range(0, 3);
            // Applies only when the roll is 0, one time in three, and appearance is at most 10 or
            // at least 90. An appearance from 11 to 89 adds nothing.
            if (randomPartnerDesc == 0 && You.instance.partner.appearance <= 10)
            {
                painting.description += ", your painting highlights their less than attractive appearance";
            }
            else if (randomPartnerDesc == 0 && You.instance.partner.appearance >= 90)
            {
                painting.description += ", your painting highlights their supermodel appearance";
            }
            PaintingDescriptionColours(painting);
            // Painting the partner adds 5 to relationshipStability.
            You.instance.relationshipStability += 5;
        }
        else
        {
            string colourFirst = string.Empty;
            if (UnityEngine.Random.Range(0, 3) == 0)
            {
                colourFirst = coloursUsedShade[UnityEngine.Random.Range(0, coloursUsedShade.Length)] + " ";
            }
            colourFirst += coloursUsed[UnityEngine.Random.Range(0, coloursUsed.Length)];
            painting.description = "The painting is a blank canvas, you do not have a partner. You splashed some " + colourFirst + " paint onto the canvas in a moment of " + familyEmotion[UnityEngine.Random.Range(0, familyEmotion.Length)] + ".";
        }
    }

    public void PlacePaintingInGallery()
    {
    }

    /// <summary>
    /// Picks any painting, finished or not. An unfinished pick ends the call with no offer, so no
    /// offer appears in that pass.
    /// </summary>
    public void CompanyArtForOffice()
    {
        Painting randomPainting = You.instance.paintings[UnityEngine.Random.Range(0, You.instance.paintings.Count)];
        if (randomPainting.finished == false)
        {
            return;
        }
        // A random company from JobsHandler on the "Handlers" object receives the offer.
        JobsHandler.Company randomCompany = GameObject.Find("Handlers").GetComponent<JobsHandler>().companies[UnityEngine.Random.Range(0, GameObject.Find("Handlers").GetComponent<JobsHandler>().companies.Count)];
        // Copies range from 0 to 199 and the price from 5 to 149, both with an exclusive maximum.
        // A deal is therefore worth from 0 up to 199 × 149 = 29,651.
        int numberOfCopies = UnityEngine.Random.Range(0, 200);
        int pricePerCopy = UnityEngine.Random.Range(5, 150);
        int totalForDeal = numberOfCopies * pricePerCopy;
        Dialog officeD = dialogTemplate.Template();
        officeD.Show("Office Art", randomCompany.name + " has offered to buy " + numberOfCopies.ToString("N0") + " copies of your painting \"" + randomPainting.paintingName + "\", for " + pricePerCopy.ToString("N0") + " each, to put up in their office. \n\n Will you sell? \n\n <b>Deal Value:</b> " + totalForDeal.ToString("N0"), new DialogActions().
            Add("Sell Copies", () =>
            {
                // The lambda captures the rolled values, so accepting pays exactly the deal shown
                // in the dialog.
                return SellArtToCompanyYes(randomCompany, randomPainting, numberOfCopies, pricePerCopy);
            }).
            Add("Back Out", Dialog.Close),
            dialogName: "Sell Copies", backgroundColor: new Color(0, 0, 0, 0.8f));
    }

    private bool SellArtToCompanyYes(JobsHandler.Company randomCompany, Painting randomPainting, int numberOfCopies, int pricePerCopy)
    {
        // Recomputes the same product shown in the dialog. Reputation gains a third of it by
        // integer division: 120 × 30 = 3600 adds 1200 to reputation and 3600 to the bank.
        int totalForDeal = numberOfCopies * pricePerCopy;
        You.instance.artistReputation += totalForDeal/3;
        You.instance.bankBalance += totalForDeal;
        EventHandler.instance.GenericEvent("\nI sold " + numberOfCopies.ToString("N0") + " copies of my painting \"" + randomPainting.paintingName + "\" to " + randomCompany.name + ". The deal was worth " + totalForDeal.ToString("N0") + ".", false);
        return true;
    }

    public void LoadPaintings()
    {
        // Rebuilds the list view from scratch, so calling it again does not duplicate rows.
        paintingsList.Clear();
        foreach (Painting p in You.instance.paintings)
        {
            // An unfinished painting is added by FinishPainting.
            if (p.finished)
            {
                paintingsList.Add(p.paintingName);
            }
        }
    }

    /// <summary>
    /// When drugInfluenced is set, even odds decide whether the value doubles or halves. Halving
    /// uses integer division, so 301 becomes 150. When the flag is false, nothing changes.
    /// </summary>
    private void DrugInfluenceCheck(Painting painting)
    {
        if (painting.drugInfluenced)
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                painting.description += "\n\nThe painting has been influnced by your intake of " + painting.drugName.ToLower() + ", the unique outcome has increased the painting's value.";
                painting.value *= 2;
            }
            else
            {
                painting.description += "\n\nThe painting has been influnced by your intake of " + painting.drugName.ToLower() + ", the unique outcome has decreased the painting's value.";
                painting.value = painting.value / 2;
            }
        }
    }
    //___________________________________FUNCTIONAL_CLASSES_________________________________________
    [Serializable]
    public class Painting
    {
        /// <summary>
        /// Also the label of the painting's row in the list view.
        /// </summary>
        public string paintingName;
        public string subject;
        public string artStyle;
        public int yearsToSpendPainting;
        /// <summary>
        /// An age, compared for equality with You.instance.age.
        /// </summary>
        public int paintingFinishDate;
        public string description;
        /// <summary>
        /// Cast to int for value, reputation and happiness, so the declaration order Low to Perfect
        /// sets each quality's weight from 0 to 3.
        /// </summary>
        public paintingQuality quality;
        /// <summary>
        /// Set in CreatingPainting, then doubled for Perfect quality and doubled or halved by
        /// DrugInfluenceCheck.
        /// </summary>
        public int value;
        /// <summary>
        /// Set by FinishPainting; LoadPaintings and CompanyArtForOffice skip paintings where this
        /// is false.
        /// </summary>
        public bool finished;
        //Drug Influence Checking
        public bool drugInfluenced;
        /// <summary>
        /// Used lowercased in the drug sentence, and only when drugInfluenced is true.
        /// </summary>
        public string drugName;

        public enum paintingQuality
        {
            Low,
            Medium,
            High,
            Perfect
        }
    }

    [Serializable]
    public class fruit
    {
        /// <summary>
        /// Singular form, read from the first child of a fruit element.
        /// </summary>
        public string fruitName;
        /// <summary>
        /// Plural form, read from the node after the singular one.
        /// </summary>
        public string fruitNamePlural;
    }
}
