/*
 * Holds illness templates and applies illnesses, cures and treatment costs to Person objects.
 * Awake sets the static instance and parses the illness XML into one list per type; Start fills
 * the cancer site lists from text assets. GiveIllness rolls a small chance per call and
 * IllnessSelector picks a category. Each Give method copies a random template, stamps
 * ageContracted and endAge, skips a name the person already has, posts an event, adds it and
 * lowers happiness. DurationChecker and the hospital, clinic and chemotherapy dialogs remove
 * illnesses through cureIllness, charging through PayForCure unless the country has free
 * healthcare.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UIWidgets;

public class IllnessHandler : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, which Unity runs before any Start, so other scripts can use it from Start
    /// on; a second handler would overwrite it.
    /// </summary>
    public static IllnessHandler instance;

    /// <summary>
    /// Illness is a struct, so reading one from a list yields a copy. The Give methods change
    /// ageContracted and endAge on their copy and leave the template unchanged. cureIllness relies
    /// on List.Remove, which for a struct matches the first entry whose fields are all equal.
    /// </summary>
    [System.Serializable]
    public struct Illness 
    {
        public enum IllnessType 
        { 
            Disease,
            Disorder,
            Special,
            STD,
            Virus
        }

        public string name;
        public int ageContracted;
        public int minDuration;
        public int maxDuration;
        /// <summary>
        /// Age at which DurationChecker tries to cure the illness, set from ageContracted plus a
        /// random duration; illnesses built without a duration keep 0.
        /// </summary>
        public int endAge;
        public int minHealthRisk;
        public int maxHealthRisk;
        public Illness.IllnessType illnessType;
        public bool curable;
        public int priceToCure;
        public bool fatal;

    }

    /// <summary>
    /// Injury record with a single fixed duration and health risk instead of the min/max ranges
    /// Illness uses.
    /// </summary>
    [System.Serializable]
    public struct Injuries
    {
        public enum InjuryType 
        { 
            Assault,
            Broken,
            Burn,
            Car_Accident,
            Concussion,
            Cut,
            Fracture,
            Head_Injury,
            Whiplash
        }
      
        public string name;
        public int ageInjured;
        public int duration;
        public int endAge;
        public int healthRisk; 
        public Injuries.InjuryType injuryType; 
    }

    /// <summary>
    /// Filled by loadIllnessXML according to each entry's illnessType; the Give methods pick from
    /// these.
    /// </summary>
    public List<Illness> diseases = new List<Illness>();
    public List<Illness> disorders = new List<Illness>();
    public List<Illness> STDs = new List<Illness>();
    public List<Illness> viruses = new List<Illness>();
    public List<Illness> special = new List<Illness>();

    public TextAsset maleCancerData;
    /// <summary>
    /// Cancer sites, one per non-empty line of the matching text asset, filled in Start;
    /// CancerChance indexes them by the person's gender.
    /// </summary>
    public string[] maleCancerList;
    public TextAsset femaleCancerData;
    public string[] femaleCancerList;  

    public TextAsset illnessXMLData;

    public You player;

    [Header("UI")]
    public Dialog hospitalDialog;
    public Dialog clinicDialog;
   
    /// <summary>
    /// The XML lists are built in Awake and the cancer lists in Start, so the cancer lists are not
    /// ready until Start has run.
    /// </summary>
    private void Awake() 
    {
        instance = this;

        loadIllnessXML();
    }

    public void Start()
    {
        loadMaleCancer();
        loadFemaleCancer();
    }

    //Load Illness XML.
    private void loadIllnessXML() 
    {
        XmlDocument illnessXMLDoc = new XmlDocument();
        // With no resolver, loading fetches no external resources such as a DTD or external
        // entities.
        illnessXMLDoc.XmlResolver = null;

        illnessXMLDoc.Load(new StringReader(illnessXMLData.text));

        // Selects every illness element that is a direct child of an illnesses element anywhere in
        // the document.
        string xmlPathPattern = "//illnesses/illness";
        XmlNodeList illnessListXML = illnessXMLDoc.SelectNodes(xmlPathPattern);
              
        foreach (XmlNode illnessInfo in illnessListXML) 
        {
            // Fields are read by position, not by element name. Each illness element needs exactly
            // these nine children in this order: name, minDuration, maxDuration, minHealthRisk,
            // maxHealthRisk, illnessType, curable, priceToCure, fatal. Whitespace is dropped by
            // default, but an XML comment among them would shift every later field.
            XmlNode nameNode = illnessInfo.FirstChild;
            XmlNode minDurationNode = nameNode.NextSibling;
            XmlNode maxDurationNode = minDurationNode.NextSibling;
            XmlNode minHealthRiskNode = maxDurationNode.NextSibling;
            XmlNode maxHealthRiskNode = minHealthRiskNode.NextSibling;
            XmlNode illnessTypeNode = maxHealthRiskNode.NextSibling;
            XmlNode curableNode = illnessTypeNode.NextSibling;
            XmlNode priceToCureNode = curableNode.NextSibling;
            XmlNode fatalNode = priceToCureNode.NextSibling;

            Illness illness = new Illness();
            illness.name = nameNode.InnerText;
            // int.Parse throws on any non-integer text, and Convert.ToBoolean accepts only "true"
            // or "false" in any letter case, so one bad entry stops the whole load.
            illness.minDuration = int.Parse(minDurationNode.InnerText);
            illness.maxDuration = int.Parse(maxDurationNode.InnerText);
            illness.minHealthRisk = int.Parse(minHealthRiskNode.InnerText);
            illness.maxHealthRisk = int.Parse(maxHealthRiskNode.InnerText);
            // Enum.Parse is case-sensitive here, so the type text must match an IllnessType name
            // exactly, such as "Virus".
            illness.illnessType = (Illness.IllnessType)Enum.Parse(typeof(Illness.IllnessType), illnessTypeNode.InnerText);
            illness.curable = Convert.ToBoolean(curableNode.InnerText);
            illness.priceToCure = int.Parse(priceToCureNode.InnerText);
            illness.fatal = Convert.ToBoolean(fatalNode.InnerText);        

            // Add illnesses
            if (illness.illnessType == Illness.IllnessType.Disease) 
            {
                // Each entry goes into exactly one list matching its parsed type; each of the five
                // IllnessType values has its own list.
                diseases.Add(illness);
            }
            else if (illness.illnessType == Illness.IllnessType.Disorder) 
            {
                disorders.Add(illness);
            }
            else if (illness.illnessType == Illness.IllnessType.STD) 
            {
                STDs.Add(illness);
            }
            else if (illness.illnessType == Illness.IllnessType.Virus) 
            {
                viruses.Add(illness);
            }
            else if (illness.illnessType == Illness.IllnessType.Special) 
            {
                special.Add(illness);
            }
        }
    }  

    //Chance of getting an illness.
    public void GiveIllness(Person person) 
    {      
        // Random.Range with int bounds excludes the maximum, so roll is 0 to 149 and the values 0,
        // 1 and 2 trigger an illness: 3 in 150, or 2% per call. The happiness check below runs on
        // every call regardless.
        int roll = UnityEngine.Random.Range(0, 150);

        if (roll < 3) 
        {        
            IllnessSelector(person);
        }

        if (person.happiness < 5) 
        {
            HappinessCheck(person);
        }
    }

    private void IllnessSelector(Person person) 
    {
        // roll is 0 to 99. 31–99 (69%) gives a virus, 21–30 (10%) a disease, 6–20 (15%) a disorder
        // if any are loaded, 1–5 (5%) cancer or a special illness, and 0 (1%) nothing.
        int roll = UnityEngine.Random.Range(0, 100);

        if (roll <= 100 && roll > 30) 
        {
            GiveVirus(person);
        }
        else if (roll <= 30 && roll > 20 ) 
        {
            GiveDisease(person);
        }
        else if (roll <= 20 && roll > 5) 
        {
            if (disorders.Count > 0) 
            {
                GiveDisorder(person);
            }
        } 
        else if (roll <= 5 && roll > 0)
        {
            // cancerRoll is 0, 1 or 2; 0 and 1 go to CancerChance, so cancer takes two thirds of
            // this branch and a special illness one third.
            int cancerRoll = UnityEngine.Random.Range(0,3);

            if (cancerRoll <= 1) 
            {
                CancerChance(person);
            }

            else 
            {
                GiveSpecial(person);
            }
        }
    }

    //Loads cancer types for males and females.
    private void loadMaleCancer() 
    {
        // A missing asset leaves maleCancerList as it was serialized.
        if (maleCancerData != null ) 
        {
            // Splitting on both line-end characters drops the '\r' of CRLF files and the empty
            // entries of blank lines and a trailing newline.
            maleCancerList = maleCancerData.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        } 
    }

    private void loadFemaleCancer() 
    {
        if (femaleCancerData != null ) 
        {
            femaleCancerList = femaleCancerData.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        } 
    }
    //Used in End Old Age Event.
    public void DurationChecker(Person person) 
    {     
        // Cures at most one illness per call: the first curable one whose endAge equals the
        // current age exactly. The break also matters because cureIllness removes from the list
        // being enumerated, and continuing a foreach over a changed List throws.
        foreach (Illness illn in person.illnesses) 
        {
            if (illn.endAge == person.age && illn.curable == true) 
            {
                cureIllness(illn, person);
                break;
            }
        }
    }
    //STDs have their own procedure.
    public void GiveSTD(Person person) 
    {
        // STDs must hold at least one entry: Random.Range(0, 0) returns 0, and indexing an empty
        // list throws.
        Illness illness = STDs[UnityEngine.Random.Range(0, STDs.Count)];  

        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            // Unlike the other Give methods, a duplicate is not skipped: the STD is re-rolled
            // once, and the new pick can match again.
            if (person.illnesses[i].name == illness.name) 
            {
                illness = STDs[UnityEngine.Random.Range(0, STDs.Count)];
                break;
            }
        }

        illness.ageContracted = person.age;
        // Random.Range excludes maxDuration, so with ageContracted 20, minDuration 2 and
        // maxDuration 5, endAge is 22, 23 or 24.
        illness.endAge = illness.ageContracted + UnityEngine.Random.Range(illness.minDuration, illness.maxDuration);

        EventHandler.instance.GenericEvent("\nI have contracted " + illness.name + ".");    
        person.illnesses.Add(illness);
        // Happiness drops by 5, the same as for a virus, disease, disorder or special illness.
        person.happiness -= 5;  
    }
    //Cure method for illnesses.
    public void cureIllness(Illness illness, Person person) 
    {
        // Only a person named "Player" gets the event text, yet every person gains 5 happiness,
        // even when the illness stays. Illnesses whose name contains "herpes" (case-sensitive) are
        // never removed, so a cure leaves them in place.
        if (person.name == "Player") 
        {
            EventHandler.instance.GenericEvent("\nI no longer have " + illness.name + ".");
        } 

        person.happiness += 5;

        if (illness.name.Contains("herpes") == false) 
        {
            person.illnesses.Remove(illness);
        }
    }
    //Chance for cancer.
    public void CancerChance(Person person) 
    {
        // Cancer is built here rather than taken from a list: it is typed Disease and fatal, while
        // curable keeps its default false. That keeps it out of GoToHospital and DurationChecker,
        // which need curable; Chemotherapy finds it by "cancer" in the name instead.
        Illness illn = new Illness(); 
        illn.ageContracted = person.age;
        illn.illnessType = Illness.IllnessType.Disease;
        if (person.gender == "Male") 
        {
            // The site comes from the gender's list plus " cancer", so a line "lung" gives "lung
            // cancer"; the list must be non-empty.
            illn.name = maleCancerList[UnityEngine.Random.Range(0, maleCancerList.Length)] + " cancer";
        } 
        if (person.gender == "Female") 
        {
            illn.name = femaleCancerList[UnityEngine.Random.Range(0, femaleCancerList.Length)] + " cancer";
        } 
        illn.minHealthRisk = 1;
        illn.maxHealthRisk = 6;
        illn.minDuration = 5;
        illn.maxDuration = 50;
        // Price is 7,000 to 29,999, and endAge lands 5 to 49 years after ageContracted.
        illn.priceToCure = UnityEngine.Random.Range(7000, 30000);
        illn.fatal = true;  
        illn.endAge = illn.ageContracted + UnityEngine.Random.Range(illn.minDuration, illn.maxDuration);                   

        // Check if person already has cancer
        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            if (person.illnesses[i].name == illn.name) 
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + illn.name + ".");
        person.illnesses.Add(illn);
        // Cancer costs 25 happiness, five times the loss in the other Give methods.
        person.happiness -= 25;
    }
    //Heart attack method.
    public void HeartAttack(Person person) 
    {    
        // A roll of 0 to 4 where 1 is fatal gives a 20% chance of death; otherwise health falls by
        // 15 to 24, since the maximum of 25 is excluded.
        int roll = UnityEngine.Random.Range(0, 5);
        int damage = UnityEngine.Random.Range(15, 25); 
        
        if (roll == 1) 
        {
            EventHandler.instance.GenericEvent("\nI've suffered a fatal heart attack.");
            person.death(person, "a fatal heart attack");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI've suffered a heart attack.");
            person.health -= damage;
        }           
    }

    //If a person's happiness is low they suffer depression.
    public void HappinessCheck(Person person) 
    {
        // The depressed flag stops a second diagnosis. The depression entry has curable false and
        // endAge 0, so neither DurationChecker nor the hospital removes it.
        if (person.happiness < 5 && person.depressed == false) 
        {
            EventHandler.instance.GenericEvent("\nI've been diagnosed with depression.");
            Illness illness = new Illness();
            illness.ageContracted = person.age;
            illness.illnessType = Illness.IllnessType.Disorder;
            illness.name = "depression";
            person.illnesses.Add(illness);
            person.depressed = true;
        }
    }

    public void GiveVirus(Person person) 
    {
        // Picks a template copy and stamps its ages before the duplicate check; a name the person
        // already has ends the call with no effect. viruses must be non-empty, as must the lists
        // used by the three methods below.
        Illness illness = viruses[UnityEngine.Random.Range(0, viruses.Count)];  
        illness.ageContracted = person.age;
        illness.endAge = illness.ageContracted + UnityEngine.Random.Range(illness.minDuration, illness.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            if (person.illnesses[i].name == illness.name) 
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + illness.name + ".");    
        person.illnesses.Add(illness);
        person.happiness -= 5;
    }

    public void GiveDisease(Person person) 
    {
        Illness illness = diseases[UnityEngine.Random.Range(0, diseases.Count)];  
        illness.ageContracted = person.age;
        illness.endAge = illness.ageContracted + UnityEngine.Random.Range(illness.minDuration, illness.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            if (person.illnesses[i].name == illness.name) 
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + illness.name + ".");    
        person.illnesses.Add(illness);
        person.happiness -= 5;
    }

    public void GiveDisorder(Person person) 
    {
        Illness illness = disorders[UnityEngine.Random.Range(0, disorders.Count)];  
        illness.ageContracted = person.age;
        illness.endAge = illness.ageContracted + UnityEngine.Random.Range(illness.minDuration, illness.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            if (person.illnesses[i].name == illness.name) 
            {
                return;
            }
        }
        
        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + illness.name + ".");    
        person.illnesses.Add(illness);
        person.happiness -= 5;
    }

    public void GiveSpecial(Person person) 
    {
        Illness illness = special[UnityEngine.Random.Range(0, special.Count)];  
        illness.ageContracted = person.age;
        illness.endAge = illness.ageContracted + UnityEngine.Random.Range(illness.minDuration, illness.maxDuration);

        for (int i = 0; i < person.illnesses.Count; i++) 
        {
            if (person.illnesses[i].name == illness.name) 
            {
                return;
            }
        }

        EventHandler.instance.GenericEvent("\nI've been diagnosed with " + illness.name + ".");    
        person.illnesses.Add(illness);
        person.happiness -= 5;

        // Gender dysphoria also adds depression when the person is not already depressed, and sets
        // happiness to 0 after the 5-point loss above.
        if (illness.name == "gender dysphoria") 
        {
            if (person.depressed == false) 
            {
                EventHandler.instance.GenericEvent("\nI've been diagnosed with depression.");
                Illness depression = new Illness();
                depression.ageContracted = person.age;
                depression.illnessType = Illness.IllnessType.Disorder;
                depression.name = "depression";
                person.illnesses.Add(depression);
                person.depressed = true;
                person.happiness = 0;
            }           
        }
    }
    //Called from dialog in Hospital.
    public void VisitClinic() 
    {
        // Template() returns the dialog instance to show; Abortion and STD Check route to
        // GoToClinic with their label, and Leave closes it.
        Dialog dialog = clinicDialog.Template();
                
        dialog.Show("Clinic",
            "Select a service.",
            new DialogActions() 
            {
                { "Abortion", () => GoToClinic("Abortion") },
                { "STD Check", () => GoToClinic("STD Check") },
                { "Leave", Dialog.Close },
            },
            "Leave",
            modal: true,
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    //Called from above.
    private bool GoToClinic(string reason) 
    {
        // Only the event wording depends on age: under 14, the visit reads as the parents taking
        // the player.
        if (player.age < 14) 
        {
            EventHandler.instance.GenericEvent("\nMy parents took me to the clinic.");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI went to the clinic."); 
        }

        // reason must equal a button label exactly; any other string posts the visit event and
        // does nothing else.
        if (reason == "Abortion") 
        {
            ClinicPregnancy();
        }
        else if (reason == "STD Check") 
        {
            ClinicSTD();
        }

        return true;
    }

    //="Abortion"
    private void ClinicPregnancy() 
    {
        // A male player, or one who is not pregnant, gets only an alert. Otherwise the pregnancy
        // flag and the pregnancies list are both cleared before the payment step.
        if (player.pregnant == false || player.gender == "Male") 
        {
            EventHandler.instance.GeneralAlert("Clinic", "You are not pregnant.");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI had an abortion.");
            player.pregnant = false;
            player.pregnancies.Clear();

            if (player.CountryLivingIn.freeHealthcare) 
            {
                EventHandler.instance.GeneralAlert("Clinic", "You didn't have to pay as your country has free healthcare.");
            }
            else 
            {              
                PayForAbort();
            }
        }
    }
    void ClinicSTD() 
    {
        // Check if the player doesn't have an STD
        int numberOfSTDs = 0;
        // Counts the player's STDs whose name lacks "herpes"; a count of 0 only shows an alert.
        for (int i = 0; i < player.illnesses.Count; i++) 
        {
            if (player.illnesses[i].illnessType == Illness.IllnessType.STD) 
            {
                if (player.illnesses[i].name.Contains("herpes") == false) 
                {
                    numberOfSTDs += 1;
                }
            }
        }

        if (numberOfSTDs == 0) 
        {
            EventHandler.instance.GeneralAlert("Clinic", "You have no STDs to cure (or they're not curable).");
        }

        else 
        {
            // If they do, cure them
            for (int i = 0; i < player.illnesses.Count; i++) 
            {
                // Cures one STD per visit, the first curable one in list order. Payment and the
                // alert read illnesses[i] before cureIllness, since after removal index i would
                // point at the next illness.
                if (player.illnesses[i].curable == false) 
                {
                    continue;
                }
                else 
                {
                    if (player.illnesses[i].illnessType == Illness.IllnessType.STD) 
                    {
                        if (player.illnesses[i].curable == true) 
                        {
                            if (player.CountryLivingIn.freeHealthcare) 
                            {
                                EventHandler.instance.GeneralAlert("Clinic", "You didn't have to pay as your country has free healthcare.");
                            }
                            else 
                            {                               
                                PayForCure(player.illnesses[i]);
                            }

                            EventHandler.instance.GeneralAlert("Clinic", "The clinic cured your " + player.illnesses[i].name + ".");
                            cureIllness(player.illnesses[i], player);                                               
                            break;
                        }
                    }
                }
            }
        }     
    }


    //Called from event generator dialog.
    public void VisitHospital() 
    {
        // Illness Check runs GoToHospital, Chemo runs Chemotherapy and None closes the dialog.
        Dialog dialog = hospitalDialog.Template();

        dialog.Show("Hospital",
            "Which service do you require?",
            new DialogActions() 
            {
                { "Illness Check", GoToHospital },
                { "Chemo", Chemotherapy },
                { "None", Dialog.Close },
            },
            "None",
            modal: true,
            modalColor: new Color(0, 0, 0, 0.8f)
        );
    }

    //Called from above.
    private bool GoToHospital() 
    {
        // Only curable illnesses are counted, so a player who has only uncurable ones is told so.
        int numberOfIllnesses = 0;
        // Counts curable diseases, viruses and special illnesses; disorders and STDs are neither
        // counted nor cured here.
        for (int i = 0; i < player.illnesses.Count; i++) 
        {
            if (player.illnesses[i].curable && (player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Disease || 
                player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Virus 
                || player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Special)) 
            {
                numberOfIllnesses += 1;
            }         
        }
        
        if (player.age < 14) 
        {
            EventHandler.instance.GenericEvent("\nMy parents took me to the hospital.");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI went to the hospital."); 
        }

        if (numberOfIllnesses == 0) 
        {
            EventHandler.instance.GeneralAlert("Hospital", "You have no illnesses to cure (or they're not curable).");
        }   
            
        else
        {
            // As at the clinic, one illness is cured per visit, the first matching one in list
            // order, and its name is read before cureIllness removes it.
            for (int i = 0; i < player.illnesses.Count; i++) 
            {
                if (player.illnesses[i].curable == false) 
                {
                    continue;
                }
                else 
                {
                    if (player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Disease || 
                        player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Virus 
                        || player.illnesses[i].illnessType == IllnessHandler.Illness.IllnessType.Special) 
                    {
                        if (player.illnesses[i].curable == true) 
                        {
                            if (player.CountryLivingIn.freeHealthcare) 
                            {
                                EventHandler.instance.GeneralAlert("Hospital", "You didn't have to pay as your country has free healthcare.");
                            }
                            else 
                            {                               
                                PayForCure(player.illnesses[i]);
                            }

                            EventHandler.instance.GeneralAlert("Hospital", "The hospital cured your " + player.illnesses[i].name + ".");
                            cureIllness(player.illnesses[i], player);                         
                            break;
                        }
                    }
                }
            }
        }
              
        return true;
    }  

    private bool Chemotherapy() 
    {
        int cancerCheck = 0;
        // Any illness whose name contains "cancer" (case-sensitive) counts, whether or not it is
        // marked curable.
        for (int i = 0; i < player.illnesses.Count; i++) {
            if (player.illnesses[i].name.Contains("cancer")) {
                 cancerCheck += 1;
            }         
        }

        if (player.age < 14) 
        {
            EventHandler.instance.GenericEvent("\nMy parents took me to the hospital.");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI went to the hospital."); 
        }


        if (cancerCheck == 0) 
        {
            EventHandler.instance.GeneralAlert("Chemotherapy", "You don't have cancer (or it's not curable).");
        }
        else 
        { 
            for (int i = 0; i < player.illnesses.Count; i++) 
            {
                if (player.illnesses[i].name.Contains("cancer")) 
                {
                    // roll is 0 to 99, and 0 through 30 succeed: 31 of the 100 values. Only the
                    // first cancer in the list is treated per visit, because both success and
                    // failure end the loop.
                    int roll = UnityEngine.Random.Range(0, 100);
                    
                    // 30% chance the treatment will worK.

                    if (roll <= 30) 
                    {  
                        if (player.CountryLivingIn.freeHealthcare) 
                        {
                            EventHandler.instance.GeneralAlert("Chemotherapy", "You didn't have to pay as your country has free healthcare.");
                        }
                        else 
                        {                               
                            PayForCure(player.illnesses[i]);
                        }

                        EventHandler.instance.GeneralAlert("Chemotherapy", "Chemotherapy cured your " + player.illnesses[i].name + ".");
                        cureIllness(player.illnesses[i], player);
                        break;                       
                    } 
                    EventHandler.instance.GeneralAlert("Chemotherapy", "The chemotherapy did not cure your " + player.illnesses[i].name + ".");
                    break;
                }
            }
        }
        return true;
    }

    //Cost of cure.
    private void PayForCure(Illness illness) 
    {
        // Take a virus with priceToCure 12,000. At age 30 the bank balance drops by 12,000; at age
        // 10 only the parents' event is posted and no balance changes.
        int price = 0;

        // Disorders keep a price of 0. A child's parents pay; anyone older pays from their own
        // bank balance.
        if (illness.illnessType == Illness.IllnessType.Disease || illness.illnessType == Illness.IllnessType.Virus 
            || illness.illnessType == Illness.IllnessType.Special || illness.illnessType == Illness.IllnessType.STD) 
        {
            price = illness.priceToCure;
        }

        if (player.age < 14) 
        {
            EventHandler.instance.GenericEvent("\nMy parents had to pay " + price.ToString("N0") + " to cure my " + illness.name + ".");
        }
        else 
        {
            EventHandler.instance.GenericEvent("\nI had to pay " + price.ToString("N0") + " to cure my " + illness.name + ".");
            player.bankBalance -= price;
        }
    }

    private void PayForAbort() 
    {
    }


}
