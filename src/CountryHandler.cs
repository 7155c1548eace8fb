/*
 * Loads the country table from an XML text asset at startup and keeps it as a list of Country
 * values. Awake keeps one persistent instance, finds the WorldHandler on the "Handlers" object,
 * then parses the XML and sets each country's starting relation index. The relation step must come
 * after the load, because it walks the loaded list. CountryYearlyUpdate varies each population by
 * about one percent, recomputes GDP per head and then calls WarHandler. Because Country is a
 * struct, every change reads an entry, alters the copy and writes it back.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Xml;

public class CountryHandler : MonoBehaviour
{
    public TextAsset countryNames;
    public string[] dialogLines;
    public WorldHandler world;
    public TextAsset countryData;

    public static CountryHandler instance;

    /// <summary>
    /// Holds one country's data. Density, GDP per head and army size are computed in loadCountryXML
    /// rather than read from the file.
    /// </summary>
    [Serializable]
    public struct Country
    {
        #region Variables
        [Header("General Info")]
        public string countryName;
        public int population;
        public int areaInSqKm;
        public int populationDensityInSqKm;
        public string nationality;
        public string capital;

        [Header("Geography")]
        public string continent;
        public List<string> borderingCountries;
        public bool landLocked;

        [Header("Financial")]
        public long GDP;
        public long GDPPerCapita;
        public int avgCountryIncome;

        [Header("Government")]
        public bool rogueState;
        public enum GovernmentType { Democracy, Dictatorship }
        public GovernmentType governmentType;
        public int internationalRelationIndex;

        [Header("Names")]
        public bool reversedName;
        public bool doubleBarrel;
        public bool patronymic;
        public List<string> maleNames;
        public List<string> femaleNames;
        public List<string> surnames;

        [Header("Ages")]
        public int retirementAgeMale;
        public int retirementAgeFemale;
        public int drivingAge;

        [Header("Policies")]
        public bool allowProstitution;
        public bool allowRefugees;
        public bool freeHealthcare;
        public bool allowSocialMedia;
        public bool allowCitizenLeave;

        [Header("Disasters")]
        public bool hasFloods;
        public bool hasEarthquakes;
        public bool hasMudslides;
        public bool hasStorms;
        public bool hasTornadoes;
        public bool hasHurricanes;
        public enum HurricaneType { Hurricane, Typhoon }
        public HurricaneType hurricaneType;
        public float maximumRichterScale;

        [Header("Military")]
        public float activeArmyPerCapita;
        public int armySize;
        #endregion
    }
    /// <summary>
    /// Filled once by loadCountryXML, in the order the countries appear in the XML.
    /// </summary>
    public List<Country> country = new List<Country>();

    /// <summary>
    /// Pairs a copy of a Country value with an integer relationship score.
    /// </summary>
    [Serializable]
    public class relations {

        public Country country;
        public int relationship;

    }

    /// <summary>
    /// A named group of countries flagged as economic, political or both. members holds Country
    /// copies, so later changes to the main list do not reach it.
    /// </summary>
    [Serializable]
    public class Union {

        public string name;
        public bool economic;
        public bool political;
        public List<Country> members = new List<Country>();
    }

    public void Awake()
    {
        // The object is marked to survive scene loads before the singleton check. The first
        // instance stays as instance, and later ones destroy their game object.
        DontDestroyOnLoad(this);
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            Destroy(gameObject);
        }

        // Requires an object named "Handlers" with a WorldHandler component in the loaded scene.
        world = GameObject.Find("Handlers").GetComponent<WorldHandler>();
        loadCountryXML();
        loadRelations();

    }

    /// <summary>
    /// Reads each country element's first thirty child nodes by position, not by name, so the XML
    /// must keep this exact order. If a child is missing, a null node appears in the chain and the
    /// parse throws.
    /// </summary>
    void loadCountryXML()
    {
        XmlDocument xmlDoc = new XmlDocument(); // xmlDoc is the new xml document.
        // With no resolver set, external entities referenced by the data are not fetched.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(new System.IO.StringReader(countryData.text)); // load the file.
        string xQry = "//countries/country";
        XmlNodeList countries = xmlDoc.SelectNodes(xQry);

        foreach (XmlNode country in countries)
        {
            XmlNode cn = country.FirstChild;
            XmlNode cp = cn.NextSibling;
            XmlNode ca = cp.NextSibling;
            XmlNode cnat = ca.NextSibling;
            XmlNode cc = cnat.NextSibling;
            XmlNode con = cc.NextSibling;
            XmlNode lok = con.NextSibling;
            XmlNode gdp = lok.NextSibling;
            XmlNode gdpc = gdp.NextSibling;
            XmlNode aci = gdpc.NextSibling;
            XmlNode gt = aci.NextSibling;
            XmlNode rs = gt.NextSibling;
            XmlNode rn = rs.NextSibling;
            XmlNode dn = rn.NextSibling;
            XmlNode rma = dn.NextSibling;
            XmlNode rfa = rma.NextSibling;
            XmlNode da = rfa.NextSibling;
            XmlNode ap = da.NextSibling;
            XmlNode ar = ap.NextSibling;
            XmlNode fc = ar.NextSibling;
            XmlNode ssm = fc.NextSibling;
            XmlNode cl = ssm.NextSibling;
            XmlNode floods = cl.NextSibling;
            XmlNode earthquakes = floods.NextSibling;
            XmlNode mudslides = earthquakes.NextSibling;
            XmlNode storms = mudslides.NextSibling;
            XmlNode torn = storms.NextSibling;
            XmlNode hurr = torn.NextSibling;
            XmlNode ric = hurr.NextSibling;
            XmlNode army = ric.NextSibling;

            Country c = new Country();

            c.countryName = cn.InnerText;
            c.population = int.Parse(cp.InnerText);
            c.areaInSqKm = int.Parse(ca.InnerText);
            // Uses integer division: 5,000,000 people on 100,000 km² gives 50, and an area of 0
            // would throw.
            c.populationDensityInSqKm = c.population / c.areaInSqKm;
            c.nationality = cnat.InnerText;
            c.capital = cc.InnerText;
            c.continent = con.InnerText;
            // Convert.ToBoolean accepts "true" or "false" in any letter case and throws on other
            // text such as "1".
            c.landLocked = Convert.ToBoolean(lok.InnerText);
            c.GDP = long.Parse(gdp.InnerText);
            c.GDPPerCapita = c.GDP / c.population;
            // GDPPerCapita is recomputed from GDP, so the gdpc node is not read.
            c.avgCountryIncome = int.Parse(aci.InnerText);
            // Enum.Parse is case-sensitive here, so the text must read exactly Democracy or
            // Dictatorship.
            c.governmentType = (Country.GovernmentType)System.Enum.Parse(typeof(Country.GovernmentType), gt.InnerText);
            c.rogueState = Convert.ToBoolean(rs.InnerText);
            c.reversedName = Convert.ToBoolean(rn.InnerText);
            c.doubleBarrel = Convert.ToBoolean(dn.InnerText);
            c.retirementAgeMale = int.Parse(rma.InnerText);
            c.retirementAgeFemale = int.Parse(rfa.InnerText);
            c.drivingAge = int.Parse(da.InnerText);
            c.allowProstitution = Convert.ToBoolean(ap.InnerText);
            c.allowRefugees = Convert.ToBoolean(ar.InnerText);
            c.freeHealthcare = Convert.ToBoolean(fc.InnerText);
            c.allowSocialMedia = Convert.ToBoolean(ssm.InnerText);
            c.allowCitizenLeave = Convert.ToBoolean(cl.InnerText);
            c.hasFloods = Convert.ToBoolean(floods.InnerText);
            c.hasEarthquakes = Convert.ToBoolean(earthquakes.InnerText);
            c.hasMudslides = Convert.ToBoolean(mudslides.InnerText);
            c.hasStorms = Convert.ToBoolean(storms.InnerText);
            c.hasTornadoes = Convert.ToBoolean(torn.InnerText);
            c.hasHurricanes = Convert.ToBoolean(hurr.InnerText);
            // InvariantCulture makes "7.5" parse the same whatever the device's regional settings.
            c.maximumRichterScale = float.Parse(ric.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            c.activeArmyPerCapita = float.Parse(army.InnerText, System.Globalization.CultureInfo.InvariantCulture);
            // Population is divided by 1,000 in integers first, so the per-capita figure works as
            // soldiers per thousand people: 5,000,000 people at 3.5 gives 5,000 × 3.5 = 17,500.
            c.armySize = (int)(c.activeArmyPerCapita * (c.population / 1000));

            // Each maleFirstnames element contributes the text of every child, and several such
            // elements are joined into one list; the female and surname lists below follow the
            // same pattern.
            List<string> maleList = new List<string>();
            XmlNodeList maleNames = country.SelectNodes("./maleFirstnames");
            foreach (XmlNode groupNode in maleNames) {
                for(int i = 0; i < groupNode.ChildNodes.Count; i++) {
                    maleList.Add(groupNode.ChildNodes[i].InnerText);
                }
            }
            c.maleNames = maleList;

            List<string> femaleList = new List<string>();
            XmlNodeList femaleNames = country.SelectNodes("./femaleFirstnames");
            foreach (XmlNode groupNode in femaleNames) {
                for(int i = 0; i < groupNode.ChildNodes.Count; i++) {
                    femaleList.Add(groupNode.ChildNodes[i].InnerText);
                }
            }
            c.femaleNames = femaleList;

            List<string> surList = new List<string>();
            XmlNodeList surnameNames = country.SelectNodes("./surnames");
            foreach (XmlNode groupNode in surnameNames) {
                for(int i = 0; i < groupNode.ChildNodes.Count; i++) {
                    surList.Add(groupNode.ChildNodes[i].InnerText);
                }
            }
            c.surnames = surList;

            this.country.Add(c);
        }
    }

    /// <summary>
    /// Rogue states start at 0 and all others at 25. Each entry is copied out, changed and written
    /// back, because the list indexer returns a copy of the struct.
    /// </summary>
    void loadRelations()
    {
        for (int i = 0; i < country.Count; i++)
        {
            Country c = country[i];
            if (country[i].rogueState)
                c.internationalRelationIndex = 0;
            else
                c.internationalRelationIndex = 25;
            country[i] = c;
        }
    }

    /// <summary>
    /// plusMinus is 1% of the population (Convert.ToInt32 rounds halves to even), and the int
    /// overload of Range excludes its maximum. For 1,000,000 people, plusMinus is 10,000 and the
    /// new value falls between 990,000 and 1,009,999. GDP itself stays fixed, so GDP per head moves
    /// only with population. WarHandler.updateRelations runs once, after every country is updated.
    /// </summary>
    public void CountryYearlyUpdate()
    {
        for (int i = 0; i < country.Count; i++)
        {
            Country tempCountry = country[i];
            int plusMinus = Convert.ToInt32(tempCountry.population * 0.01);
            tempCountry.population = UnityEngine.Random.Range(tempCountry.population - plusMinus, tempCountry.population + plusMinus);
            tempCountry.GDPPerCapita = tempCountry.GDP / tempCountry.population;
            country[i] = tempCountry;
        }
        WarHandler.instance.updateRelations();
    }
}
