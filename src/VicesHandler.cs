/*
 * Offers the player smoking, drugs and drinking, and applies what happens if they accept. At
 * Start, GenerateDrugs builds the drug list from an XML asset, fixing each drug's price and health
 * effect for the session. ViceChance or AlwaysVice pick one vice offer, and each offer opens a
 * dialog whose accept action calls takeDrugs, takeDrink or takeSmoke. Those change the player's
 * health, happiness, bank balance and counters, may start an argument with a partner, and for
 * drugs may kill the player. The name lists are read from line-based text assets on each call when
 * the asset is assigned.
 */
using UnityEngine;
using UIWidgets;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

public class VicesHandler : MonoBehaviour {

    public static VicesHandler instance;

    public You player;

    public Dialog viceDialog;

    public TextAsset drugNames;
    public string[] dialogLines;

    public TextAsset alcoholNames;
    public string[] alcoholText;

    public TextAsset smokingNames;
    public string[] smokingText;

    public TextAsset smokingFlavours;
    public string[] smokingFlavourText;

    /// <summary>
    /// Used by SmokeOp to choose "a" or "an".
    /// </summary>
    char[] vowels = { 'a', 'e', 'i', 'o', 'u' };

    [Header("Drugs")]
    public TextAsset drugXML;
    [System.Serializable]
    public struct Drug {
        public string name;
        public int streetPrice;
        public int healthEffect;
        public float fatality;
        public int ageTaken;
        public bool detectable;
    }
    public List<Drug> drugs = new List<Drug>();

    public string[] alcohol;

    public string[] smokes;

    public RomanceHandler romanceH;

    private void Awake() {
        instance = this;
    }

    public void Start() {
        GenerateDrugs();
    }

    /// <summary>
    /// When alcoholNames is assigned, the list is rebuilt from it on every call. Otherwise the
    /// alcoholText array set in the inspector is used.
    /// </summary>
    public string GetAlcohol() {
        if (alcoholNames != null) {
            // Splitting on both line-end characters drops the '\r' of CRLF files and the empty
            // entries of blank lines and a trailing newline.
            alcoholText = alcoholNames.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        string alcoholType = alcoholText[UnityEngine.Random.Range(0, alcoholText.Length)];
        return alcoholType;
    }

    /// <summary>
    /// Works like GetAlcohol, using smokingNames and smokingText.
    /// </summary>
    public string GetSmokes() {
        if (smokingNames != null) {
            smokingText = smokingNames.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        string smokingType = smokingText[UnityEngine.Random.Range(0, smokingText.Length)];
        return smokingType;
    }

    /// <summary>
    /// Works like GetAlcohol, using smokingFlavours and smokingFlavourText.
    /// </summary>
    public string GetSmokeFlavour() {
        if (smokingFlavours != null) {
            smokingFlavourText = smokingFlavours.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
        string smokeFlavourType = smokingFlavourText[UnityEngine.Random.Range(0, smokingFlavourText.Length)];
        return smokeFlavourType;
    }

    /// <summary>
    /// Each call appends to drugs, so running it twice lists every drug twice.
    /// </summary>
    public void GenerateDrugs() {
        XmlDocument docs = new XmlDocument();
        docs.XmlResolver = null;
        docs.Load(new System.IO.StringReader(drugXML.text));

        string xmlPathPattern = "//drugs/drug";
        XmlNodeList drugNodes = docs.SelectNodes(xmlPathPattern);
        // The children of each drug element are read by position, not by name. They must appear in
        // this order: name, low price, high price, low effect, high effect, fatality, detectable.
        foreach (XmlNode node in drugNodes) {
            XmlNode drugName = node.FirstChild;
            XmlNode drugPriceLowNode = drugName.NextSibling;
            XmlNode drugPriceHighNode = drugPriceLowNode.NextSibling;
            XmlNode healthEffectLowNode = drugPriceHighNode.NextSibling;
            XmlNode healthEffectHighNode = healthEffectLowNode.NextSibling;
            XmlNode fatalityNode = healthEffectHighNode.NextSibling;
            XmlNode detectabilityNode = fatalityNode.NextSibling;

            Drug tempDrug = new Drug();
            tempDrug.name = drugName.InnerText;
            // The int Range excludes the high value, so a price range of 10 to 20 gives 10 to 19.
            tempDrug.streetPrice = UnityEngine.Random.Range(int.Parse(drugPriceLowNode.InnerText), int.Parse(drugPriceHighNode.InnerText));
            tempDrug.healthEffect = UnityEngine.Random.Range(int.Parse(healthEffectLowNode.InnerText), int.Parse(healthEffectHighNode.InnerText));
            // Parsed with the invariant culture, so "2.5" reads the same in every locale.
            tempDrug.fatality = (float)double.Parse(fatalityNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            // Convert.ToBoolean accepts "true" or "false" in any case and throws FormatException
            // on other text.
            tempDrug.detectable = System.Convert.ToBoolean(detectabilityNode.InnerText);
            drugs.Add(tempDrug);
        }
    }

    /// <summary>
    /// The first matching substring wins, and the checks are case-sensitive. "crack cocaine" is
    /// tested before "cocaine" because it also contains "cocaine". Names with no match cost 0.
    /// </summary>
    public int GetDrugPrice(string drugName) {
        int amount = 0;
        if (drugName.Contains("cannabis")) {
            amount = 20;
        }
        else if (drugName.Contains("crack cocaine")) {
            amount = UnityEngine.Random.Range(10, 25);
        }
        else if (drugName.Contains("cocaine")) {
            amount = UnityEngine.Random.Range(80, 100);
        }
        else if (drugName.Contains("ecstasy")) {
            amount = UnityEngine.Random.Range(1, 8);
        }
        else if (drugName.Contains("GHB")) {
            amount = UnityEngine.Random.Range(5, 20);
        }
        else if (drugName.Contains("heroin")) {
            amount = UnityEngine.Random.Range(10, 20);
        }
        else if (drugName.Contains("ketamine")) {
            // For example, ketamine costs 15 to 39, since the int Range excludes 40.
            amount = UnityEngine.Random.Range(15, 40);
        }
        else if (drugName.Contains("laughing gas")) {
            amount = 60;
        }
        else if (drugName.Contains("LSD")) {
            amount = UnityEngine.Random.Range(1, 5);
        }
        else if (drugName.Contains("MDMA")) {
            amount = UnityEngine.Random.Range(10, 15);
        }
        else if (drugName.Contains("meth")) {
            amount = 15;
        }
        else if (drugName.Contains("salvia")) {
            amount = 50;
        }
        else if (drugName.Contains("solvents")) {
            amount = 2;
        }
        else if (drugName.Contains("poppers")) {
            amount = UnityEngine.Random.Range(2, 6);
        }
        return amount;
    }

    /// <summary>
    /// Returns a health loss chosen by the first substring match, in the same order as
    /// GetDrugPrice, with extra cannabis aliases. Names with no match give 0.
    /// </summary>
    public int GetDrugEffect(string drugName) {
        int effect = 0;
        if (drugName.Contains("cannabis") || drugName.Contains("marijuana") || drugName.Contains("pot") || drugName.Contains("weed")) {
            effect = UnityEngine.Random.Range(0, 1);
        }
        else if (drugName.Contains("crack cocaine")) {
            effect = UnityEngine.Random.Range(0, 8);
        }
        else if (drugName.Contains("cocaine")) {
            effect = UnityEngine.Random.Range(0, 7);
        }
        else if (drugName.Contains("ecstasy")) {
            effect = UnityEngine.Random.Range(0, 4);
        }
        else if (drugName.Contains("GHB")) {
            effect = UnityEngine.Random.Range(0, 4);
        }
        else if (drugName.Contains("heroin")) {
            effect = UnityEngine.Random.Range(0, 7);
        }
        else if (drugName.Contains("ketamine")) {
            effect = UnityEngine.Random.Range(0, 5);
        }
        else if (drugName.Contains("laughing gas")) {
            effect = UnityEngine.Random.Range(0, 1);
        }
        else if (drugName.Contains("LSD")) {
            effect = UnityEngine.Random.Range(0, 2);
        }
        else if (drugName.Contains("MDMA")) {
            effect = UnityEngine.Random.Range(0, 4);
        }
        else if (drugName.Contains("meth")) {
            effect = UnityEngine.Random.Range(0, 7);
        }
        else if (drugName.Contains("salvia")) {
            effect = UnityEngine.Random.Range(0, 1);
        }
        else if (drugName.Contains("solvents")) {
            effect = UnityEngine.Random.Range(0, 3);
        }
        else if (drugName.Contains("poppers")) {
            effect = UnityEngine.Random.Range(0, 1);
        }

        return effect;
    }

    /// <summary>
    /// The float Range includes both ends, so crack cocaine yields a value from 5 to 15. Ecstasy
    /// and MDMA share one branch here, and names with no match give 0.
    /// </summary>
    public float GetDrugFatality(string drugName) {
        float fatality = 0;
        if (drugName.Contains("cannabis") || drugName.Contains("marijuana") || drugName.Contains("pot") || drugName.Contains("weed")) {
            fatality = 0;
        }
        else if (drugName.Contains("crack cocaine")) {
            fatality = UnityEngine.Random.Range(5f, 15f);
        }
        else if (drugName.Contains("cocaine")) {
            fatality = UnityEngine.Random.Range(10f, 15f);
        }
        else if (drugName.Contains("ecstasy") || drugName.Contains("MDMA")) {
            fatality = UnityEngine.Random.Range(5f, 15f);
        }
        else if (drugName.Contains("GHB")) {
            fatality = UnityEngine.Random.Range(0f, 5f);
        }
        else if (drugName.Contains("heroin")) {
            fatality = UnityEngine.Random.Range(15f, 25f);
        }
        else if (drugName.Contains("ketamine")) {
            fatality = UnityEngine.Random.Range(0f, 15f);
        }
        else if (drugName.Contains("laughing gas")) {
            fatality = 0;
        }
        else if (drugName.Contains("LSD")) {
            fatality = UnityEngine.Random.Range(0f, 5f);
        }
        else if (drugName.Contains("meth")) {
            fatality = UnityEngine.Random.Range(0f, 20f);
        }
        else if (drugName.Contains("salvia")) {
            fatality = 0;
        }
        else if (drugName.Contains("solvents")) {
            fatality = UnityEngine.Random.Range(0f, 5f);
        }
        else if (drugName.Contains("poppers")) {
            fatality = 0;
        }
        return fatality;
    }

    /// <summary>
    /// Range(0, 30) gives 30 values, so each vice comes up once in 30 calls for players aged 14 or
    /// older. On most calls nothing is offered.
    /// </summary>
    public void ViceChance() {
        int viceRoll = UnityEngine.Random.Range(0, 30);
        if (viceRoll == 5 & player.age >= 14) {
            SmokeOp();
        }
        else if (viceRoll == 10 & player.age >= 14) {
            DrugOp();
        }
        else if (viceRoll == 15 & player.age >= 14) {
            DrinkOp();
        }
    }

    /// <summary>
    /// Every call for a player aged 14 or older offers exactly one vice, each with a one-in-three
    /// chance.
    /// </summary>
    public void AlwaysVice() {
        int viceRoll = UnityEngine.Random.Range(0, 3);
        if (viceRoll == 0 & player.age >= 14) {
            SmokeOp();
        }
        else if (viceRoll == 1 & player.age >= 14) {
            DrugOp();
        }
        else if (viceRoll == 2 & player.age >= 14) {
            DrinkOp();
        }
    }

    public void DrugOp() {
        Drug tempDrug = new Drug();
        // Drug is a struct, so the lambda below captures this copy, with its price and effect
        // fixed when the list was generated.
        tempDrug = drugs[UnityEngine.Random.Range(0, drugs.Count)];
        Dialog drugOp = viceDialog.Template();
        drugOp.Show(
            "Drugs",
            "You have been offered " + tempDrug.name + ", will you take it?",
            actions:new DialogActions(){
                { "Yes", () => takeDrugs(tempDrug) },
                { "No", Dialog.Close }
            },
            acceptText: "Yes",
            background: new Color(0,0,0,0.8f)
        );       
    }

    bool takeDrugs(Drug drug) {
        EventHandler.instance.GenericEvent("\nI took " + drug.name + ".", eventLog: false);
        if (!CustomCharacterHandler.instance.disableAchievements) {
            Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0, (bool success) => {
                });
        }
        // The health loss is the drug's fixed healthEffect. Money is only taken when the player is
        // not in prison.
        player.health -= drug.healthEffect;
        if (!player.prisoner) {
            player.bankBalance -= drug.streetPrice;
        }
        //add drug to player's taken drugs
        int drugsLength = player.drugsTaken.Length;
        // Growing the array by one appends a copy of the drug. Setting ageTaken through the array
        // slot changes the stored copy, not the drug parameter.
        System.Array.Resize<Drug>(ref player.drugsTaken, drugsLength + 1);
        player.drugsTaken[drugsLength] = drug;
        player.drugsTaken[drugsLength].ageTaken = player.age;

        player.timesDrugged++;
        if (player.famous && !player.prisoner) {
            //chance for paps to get photo of player taking drugs
            int photoChance = UnityEngine.Random.Range(0, 100);
            // photoChance runs from 0 to 99, so 75 and above is 25 of the 100 rolls.
            if (photoChance >= 75) {
                EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi taking " + drug.name + ".\nA lot of people were disappointed.", eventLog: false);
                player.happiness -= 15;

                if (player.bands.Count == 1) {
                    // With one band, it loses a random share of up to a fifth of its fans: 1,000
                    // fans lose 0 to 199. With more bands, one random band loses fans and social
                    // media followers are cut as well.
                    player.bands[0].amountOfFans -= UnityEngine.Random.Range(0, player.bands[0].amountOfFans / 5);
                }
                else if (player.bands.Count > 1) {
                    int randomBand = UnityEngine.Random.Range(0, player.bands.Count);
                    player.bands[randomBand].amountOfFans -= UnityEngine.Random.Range(0, player.bands[randomBand].amountOfFans / 5);
                    player.socialMediaFollowers -= (long)UnityEngine.Random.Range(0f, player.socialMediaFollowers / 5);
                }
            }
            else if (photoChance > 75) {
                EventHandler.instance.GenericEvent("\nI was caught by the Paparazzi taking " + drug.name + ", the photos were not published.", eventLog: false);
                player.happiness -= 5;
            }
        }
        // Only the last painting in the list is marked, and only while it is unfinished.
        if (You.instance.paintings.Count > 0 && !You.instance.paintings.Last().finished) {
            You.instance.paintings.Last().drugInfluenced = true;
            You.instance.paintings.Last().drugName = drug.name;
        }
        // With a partner and five or more drugs taken, Range <= 75 matches 76 of 100 rolls and
        // starts an argument.
        if (player.partner != null && player.drugsTaken.Length >= 5 && UnityEngine.Random.Range(0, 100) <= 75) {
            romanceH.argument("I keep taking drugs");
        }
        // At zero health, ten or more drugs taken gives the "extended drug use" cause, and fewer
        // gives an overdose.
        if (player.health <= 0 && player.drugsTaken.Length >= 10) {
            player.death(player, "extended drug use");
        }
        else if (player.health <= 0) {
            player.death(player, "overdosing on " + drug.name);
        }
        else if (UnityEngine.Random.Range(1, 100) <= drug.fatality) {
            player.death(player, "overdosing on " + drug.name);
        }
        return true;
    }

    public void DrinkOp() {
        string drink = GetAlcohol();
        Dialog drinkOp = viceDialog.Template();
        drinkOp.Show(
            "Drink Up",
            "You have been offered some " + drink + ", will you drink it?",
            actions:new DialogActions(){
                { "Yes", () => takeDrink(drink) },
                { "No", Dialog.Close }
            },
            acceptText: "Yes",
            background: new Color(0,0,0,0.8f)
        );
    }

    public bool takeDrink(string drink) {
        EventHandler.instance.GenericEvent("\nI started drinking " + drink + ".", eventLog: false);
        // Costs 0 to 2 health, 3 money outside prison, and gives 2 happiness.
        int healthEffect = UnityEngine.Random.Range(0, 3);
        player.health -= healthEffect;
        player.happiness += 2;
        player.timesDrunk++;
        if (!player.prisoner) {
            player.bankBalance -= 3;
        }
        // From the fifth drink on, Range <= 50 matches 51 of 100 rolls and starts an argument with
        // a partner.
        if (player.partner != null && player.timesDrunk >= 5 && UnityEngine.Random.Range(0, 100) <= 50) {
            romanceH.argument("I keep drinking alcohol");
        }
        return true;
    }

    public void SmokeOp() {
        string smoke = GetSmokes();
        // Only the exact entries "cigar" and "vape" get a flavour prefix.
        if (smoke.Equals("cigar") || smoke == "vape") {
            smoke = GetSmokeFlavour().ToLower() + " " + smoke;
        }
        string article = string.Empty;
        //if vowel add an before
        if (vowels.Contains(smoke.ToLower()[0])) {
            article = "an ";

        }
        else {
            article = "a ";
        }
        Dialog smokeOp = viceDialog.Template();
        smokeOp.Show(
            "Smoke Up",
            "You have been offered to smoke " + article + smoke + ".",
            actions:new DialogActions(){
                { "Smoke", () => takeSmoke(smoke) },
                { "Leave", Dialog.Close }
            },
            acceptText: "Smoke",
            background: new Color(0,0,0,0.8f)
        );    
    }

    public bool takeSmoke(string smoke) {
        // The "s" is added to the smoke name to make the logged text plural.
        EventHandler.instance.GenericEvent("\nI started smoking " + smoke + "s.", eventLog: false);
        // Costs 0 to 4 health and 10 money outside prison, and gives 2 happiness. From the fifth
        // smoke, a partner argues on 51 of 100 rolls.
        int healthEffect = UnityEngine.Random.Range(0, 5);
        player.health -= healthEffect;
        player.happiness += 2;
        player.timesSmoked++;
        if (!player.prisoner) {
            player.bankBalance -= 10;
        }
        if (player.partner != null && player.timesSmoked >= 5 && UnityEngine.Random.Range(0, 100) <= 50) {
            romanceH.argument("I keep smoking");
        }
        return true;
    }
}
