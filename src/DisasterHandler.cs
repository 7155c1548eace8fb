/*
 * Rolls for a random disaster in a randomly picked country and plays it out. disasterChance is the
 * only public entry point: it rolls a tier and a type, then calls one private handler. Each
 * handler rolls a death toll and an affected count, and posts messages through EventHandler when
 * disaster notifications are on. If the player lives in the struck country, it rolls an outcome:
 * unaffected, death through player.death, or house damage through houseE. It then subtracts the
 * dead from the country's population. The storm handler can go on to call the tornado, flood and
 * mudslide handlers, passing a flag that changes or silences their messages.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisasterHandler : MonoBehaviour
{

    /// <summary>
    /// Used by every handler to see whether the struck country is where the player lives, and to
    /// kill the player or check house ownership.
    /// </summary>
    public You player;
    /// <summary>
    /// Receives the damage kind string ("water", "earthquake", "storm" and so on) when a player's
    /// houses are hit.
    /// </summary>
    public HouseEvents houseE;

    /// <summary>
    /// Flipped on every disasterChance call, whatever the roll.
    /// </summary>
    private bool stormNameMale;

    /// <summary>
    /// Meant to be called once per game tick of disaster checking; at most one top-level handler
    /// runs per call, though a storm can set off further events.
    /// </summary>
    public void disasterChance()
    {
        
        // Unity's integer Random.Range excludes the maximum, so chance is 0..249, and each band
        // below is counted out of 250.
        int chance = Random.Range(0, 250);

        stormNameMale = !stormNameMale;

        // The country is drawn before the roll, so every call picks one even when no disaster
        // happens.
        CountryHandler.Country affectedCountry = CountryHandler.instance.country[Random.Range(0, CountryHandler.instance.country.Count)];

        // Values 6..19 (14 in 250) give a natural disaster.
        if (chance < 20 && chance > 5)
        {
            //chance of disaster happneing
            int type = Random.Range(0, 4);

            // A natural type only fires if the country has that hazard; for example type 1 in a
            // country without earthquakes produces no event at all, rather than another type being
            // tried.
            if (type == 0 && affectedCountry.hasFloods)
            {
                floods(affectedCountry, false);
            }
            else if (type == 1 && affectedCountry.hasEarthquakes)
            {
                earthquake(affectedCountry);
            }
            else if (type == 2 && affectedCountry.hasStorms)
            {
                storm(affectedCountry);
            }
            else if (type == 3 && affectedCountry.hasTornadoes)
            {
                tornado(affectedCountry, false);
            }
        }
        else if (chance <= 5 && chance > 2)
        {
            // Random.Range(0, 0) returns 0, so every roll of 3..5 (3 in 250) gives a terror
            // attack; a chance of exactly 2 falls into no band and nothing happens.
            int type = Random.Range(0, 0);
            if (type == 0)
            {
                terrorAttack(affectedCountry);
            }
        }
        else if (chance <= 1)
        {
            //catastrophic event
            int type = Random.Range(0, 3);
            // Rolls of 0 or 1 (2 in 250) reach here; type is 0..2, and type 2 matches neither
            // branch, so only two thirds of these rolls give an event.
            if (type == 0)
            {
                meteorite(affectedCountry);
            }
            else if (type == 1)
            {
                UFO(affectedCountry);
            }
        }
        
    }

    #region Floods
    /// <summary>
    /// When storm is true, the flood was set off by a storm, so its own news message is left out
    /// but the player outcome and population loss still apply.
    /// </summary>
    private void floods(CountryHandler.Country country, bool storm)
    {
        List<string> floodTypes = new List<string> {
            "heavy rain",
            "strong winds",
            "a dam breaking",
            "snow melting",
            "ice melting",
            "a river bursting its banks"
        };

        // Coastal countries get a seventh possible cause, so each cause there has a 1 in 7 pick
        // instead of 1 in 6.
        if(!country.landLocked)
        {
            floodTypes.Add("a high sea level");
        }

        // dead is 0..249 and affected 0..2499, rolled independently, so affected can be smaller
        // than dead.
        int dead = Random.Range(0, 250);
        int affected = Random.Range(0, 2500);

        string floodType = floodTypes[Random.Range(0, floodTypes.Count)];

        if(!storm)
        {
            if (SettingsHandler.instance.disasterNofitications.isOn)
            {
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a flood hit " + country.countryName + " due to " + floodType + ".", false);
            }
        }
       
        // Countries are matched by name string, not by reference.
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            // pChance is 1..9. Values 1..3 leave the player unaffected; 5..6 kill the player only
            // if more than one person died. Everything else reaches the house-damage branch, which
            // does nothing if the player owns no houses: that is 4, 7..9, and 5..6 when the toll
            // is 0 or 1.
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the flood.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && dead > 1)
            {
                player.death(player, "drowning in a flood");
            }
            else
            {
                if (player.houses.Count > 0)
                {
                    houseE.HouseDamage("water");
                }
            }
        }

        //minus population
        country.population -= dead;
    }
    #endregion

    #region Earthquakes
    /// <summary>
    /// The Richter value drives both the message and the death toll; for example 6.8 truncates to
    /// 6, giving "strong" and 0..249 deaths.
    /// </summary>
    private void earthquake(CountryHandler.Country country)
    {
        //pick random number between 1 and maxiumRichter
        float randomRichter = Random.Range(1.0f, country.maximumRichterScale);
        
        //find out number of possible deaths from rishter scale
        int numberKilled = getEarthquakeDead((int)randomRichter);

        // With zero deaths this is Random.Range(0, 0), which returns 0, so a quake with no deaths
        // also has nobody affected.
        int affected = Random.Range(0, numberKilled * 10);

        if(SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\nA " + string.Format("{0:0.0}", randomRichter) + " earthquake has hit " + country.countryName + ", it has been classified as a " + earthquakeSeverity((int)randomRichter) + " earthquake.", false);
            EventHandler.instance.GenericEvent("\n" + numberKilled.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected.", false);

            // The float overload of Random.Range includes both ends, so randomRichter ranges over
            // 1.0 up to the country's maximum. This extra message appears only for rogue states
            // below 2.0.
            if (country.rogueState && randomRichter < 2.0f)
            {
                EventHandler.instance.GenericEvent("\nThere are doubts this earthquake was natural.", false);
            }
        }
       
        // how does it affect you? if you live there
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if(pChance >= 1 && pChance < 4)
            {
                if(SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the earthquake.", false);
                }
            }
            else if(pChance >= 5 && pChance < 7 && numberKilled > 1)
            {
                player.death(player, "during an earthquake");
            }
            else
            {
                if(player.houses.Count > 0)
                {
                    houseE.HouseDamage("earthquake");
                }
            }
        }
     
        country.population -= numberKilled;
    }

    /// <summary>
    /// Takes the truncated integer magnitude, so 3.9 counts as 3 ("minor"). 8 and anything from 9
    /// up both give "great".
    /// </summary>
    private string earthquakeSeverity(int richterScale)
    {
        string severity = string.Empty;

        if(richterScale < 2)
        {
            severity = "micro";
        }
        else if(richterScale < 4 && richterScale >= 2)
        {
            severity = "minor";
        }
        else if(richterScale < 5 && richterScale >= 4)
        {
            severity = "light";
        }
        else if(richterScale < 6 && richterScale >= 5)
        {
            severity = "moderate";
        }
        else if(richterScale < 7 && richterScale >= 6)
        {
            severity = "strong";
        }
        else if(richterScale < 8 && richterScale >= 7)
        {
            severity = "major";
        }
        else if(richterScale < 9 && richterScale >= 8)
        {
            severity = "great";
        }
        else if(richterScale >= 9)
        {
            severity = "great";
        }

        return severity;
    }

    /// <summary>
    /// Magnitudes below 4 never kill. Each band above uses a max-exclusive integer roll, e.g. 5
    /// gives 0..29.
    /// </summary>
    private int getEarthquakeDead(int richterScale)
    {

        int deaths = 0;

        if (richterScale < 2)
        {
            deaths = 0;
        }
        else if (richterScale < 4 && richterScale >= 2)
        {
            deaths = 0;
        }
        else if (richterScale < 5 && richterScale >= 4)
        {
            deaths = Random.Range(0, 15);
        }
        else if (richterScale < 6 && richterScale >= 5)
        {
            deaths = Random.Range(0, 30);
        }
        else if (richterScale < 7 && richterScale >= 6)
        {
            deaths = Random.Range(0, 250);
        }
        else if (richterScale < 8 && richterScale >= 7)
        {
            // Magnitude 7 is the only band with a non-zero minimum, so it always kills at least
            // 700 people. The 8 band, at 0..24999, can kill fewer than that.
            deaths = Random.Range(700, 2500);
        }
        else if (richterScale < 9 && richterScale >= 8)
        {
            deaths = Random.Range(0, 25000);
        }
        else if (richterScale >= 9)
        {
            deaths = Random.Range(0, 250000);
        }
        
        return deaths;
    }

    #endregion

    #region Mudslides
    /// <summary>
    /// Only reached from storm, always with storm set to true, so the non-storm message is not used
    /// by the shown callers.
    /// </summary>
    private void mudslides(CountryHandler.Country country, bool storm)
    {
        int dead = Random.Range(0, 5000);
        // affected is 0..5*dead-1, or 0 when dead is 0.
        int affected = Random.Range(0, dead * 5);

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            if (!storm)
            {
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a mudslide in " + country.countryName + ".", false);
            }
            else
            {
                EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a mudslide in " + country.countryName + " caused by the recent storm.", false);
            }
        }

        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the mudslide.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && dead > 1)
            {
                player.death(player, "being caught in a mudslide");
            }
            else
            {
                if (player.houses.Count > 0)
                {
                    houseE.HouseDamage("mudslide");
                }
            }
        }

        country.population -= dead;
    }
    #endregion

    #region Storms
    /// <summary>
    /// Storms kill 0..24 people. The player outcome has no death branch here: 1..6 of 9 leaves the
    /// player unaffected, and 7..9 damages houses.
    /// </summary>
    private void storm(CountryHandler.Country country)
    {
        int dead = Random.Range(0, 25);
        int affected = Random.Range(0, dead * 5);

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a storm in " + country.countryName + ".", false);
        }
        
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 7)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the storm.", false);
                }
            }
            else
            {
                if(player.houses.Count > 0)
                {
                    houseE.HouseDamage("storm");
                }
               
            }

        }

        //storm related disasters
        int tornadoChance = Random.Range(1, 10);

        // Each follow-on event rolls separately, 3 in 9 each, and only where the country has that
        // hazard. So one storm can set off a tornado, a flood and a mudslide together, and each of
        // them subtracts its own dead.
        if(tornadoChance >= 1 && tornadoChance < 4 && country.hasTornadoes)
        {
            tornado(country, true);
        }

        int floodChance = Random.Range(1, 10);
        
        if (floodChance >= 1 && floodChance < 4 && country.hasFloods)
        {
            floods(country, true);
        }

        int mudslideChance = Random.Range(1, 10);

        if (mudslideChance >= 1 && mudslideChance < 4 && country.hasMudslides)
        {
            mudslides(country, true);
        }

        // Subtracted after any chained events, so population falls by the storm's toll plus
        // theirs.
        country.population -= dead;
    }
    #endregion

    #region Tornadoes
    /// <summary>
    /// Unlike the other handlers, a roll of 1..4 leaves the player unaffected, so only 7..9, or
    /// 5..6 with one death or fewer, reaches house damage.
    /// </summary>
    private void tornado(CountryHandler.Country country, bool storm)
    {
        // Rating is F0..F5, and the same rating chooses both the death band and the wind band.
        int tornadoRating = Random.Range(0, 6);
        int numberKilled = getTornadoDead(tornadoRating);
        // Ratings 0 and 1 give zero deaths, so Random.Range(0, 0) makes affected 0 as well.
        int affected = Random.Range(0, numberKilled * 7);

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            if (storm)
            {
                EventHandler.instance.GenericEvent("\nA F" + tornadoRating.ToString() + " tornado has hit " + country.countryName + " because of the storm, with reported wind speeds of " + getTornadoWinds(tornadoRating).ToString() + "mph.", false);
            }
            else
            {
                EventHandler.instance.GenericEvent("\nA F" + tornadoRating.ToString() + " tornado has hit " + country.countryName + ", with reported wind speeds of " + getTornadoWinds(tornadoRating).ToString() + "mph.", false);
            }
            
            EventHandler.instance.GenericEvent("\n" + numberKilled.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected.", false);
        }
        
        //how does it effect you?
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 5)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the tornado.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && numberKilled > 1)
            {
                player.death(player, "a tornado");
            }
            else
            {
                if(player.houses.Count > 0)
                {
                    houseE.HouseDamage("tornado");
                }
            }
        }

        //minus countries population
        country.population -= numberKilled;
    }
    
    /// <summary>
    /// Deaths are 0 for F0 and F1 and max-exclusive rolls above that, e.g. F5 gives 0..2499.
    /// </summary>
    private int getTornadoDead(int tornadoRating)
    {
        int deaths = 0;

        if(tornadoRating == 0)
        {
            deaths = 0;
        }
        else if(tornadoRating == 1)
        {
            deaths = 0;
        }
        else if(tornadoRating == 2)
        {
            deaths = Random.Range(0, 15);
        }
        else if(tornadoRating == 3)
        {
            deaths = Random.Range(0, 30);
        }
        else if(tornadoRating == 4)
        {
            deaths = Random.Range(0, 250);
        }
        else if(tornadoRating == 5)
        {
            deaths = Random.Range(0, 2500);
        }

        return deaths;
    }

    /// <summary>
    /// Max-exclusive, so each band stops one short of its upper figure; F3 gives 158..205 mph.
    /// </summary>
    private int getTornadoWinds(int tornadoRating)
    {
        int winds = 0;

        if(tornadoRating == 0)
        {
            winds = Random.Range(40, 72);
        }
        else if(tornadoRating == 1)
        {
            winds = Random.Range(73, 112);
        }
        else if(tornadoRating == 2)
        {
            winds = Random.Range(113, 157);
        }
        else if(tornadoRating == 3)
        {
            winds = Random.Range(158, 206);
        }
        else if(tornadoRating == 4)
        {
            winds = Random.Range(207, 260);
        }
        else if(tornadoRating == 5)
        {
            winds = Random.Range(261, 318);
        }

        return winds;
    }

    #endregion

    #region Catastrophic
    /// <summary>
    /// dead is 0..2499; affected is rolled separately, 500..4999, so it can be below dead.
    /// </summary>
    private void meteorite(CountryHandler.Country country)
    {
        int dead = Random.Range(0, 2500);
        int affected = Random.Range(500, 5000);

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a meteorite struck " + country.countryName +".", false);
        }
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the meteorite.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && dead > 1)
            {
                player.death(player, "being hit by a meteorite");
            }
            else
            {
                if(player.houses.Count > 0)
                {
                    houseE.HouseDamage("meteorite");
                }
                
            }
        }

        country.population -= dead;
    }

    private void UFO(CountryHandler.Country country)
    {
        // Scales with the country's size. Integer division is used, so a population of 1,500,000
        // gives 20,000..29,999 dead.
        int dead = Random.Range(country.population / 75, country.population / 50);
        // affected runs from dead up to 2*dead-1.
        int affected = Random.Range(dead, dead * 2);

        if(SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after UFOs coordinated a directed-energy weapon attack on multiple cities in " + country.countryName + ".", false);
        }
           
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the UFO attack.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && dead > 1)
            {
                player.death(player, "being vaporized in a UFO attack");
            }
            else
            {
                if(player.houses.Count > 0)
                {
                    houseE.HouseDamage("ufo");
                }
                
            }
        }

        country.population -= dead;
    }
    #endregion

    #region Terror Attack
    /// <summary>
    /// Unlike the other handlers, there is no house-damage branch here: rolls of 4 and 7..9 leave
    /// the player untouched, and no "unaffected" message is sent.
    /// </summary>
    private void terrorAttack(CountryHandler.Country country)
    {
        List<string> types = new List<string> {
            "detonated a car bomb",
            "detonated a suicide vest",
            "detonated a roadside explosive",
            "launched a vehicle-based attack"
        };

        int dead = Random.Range(0, 150);
        // The 0.4f turns this into the float overload, which includes both ends, and the result is
        // truncated. For example, dead 100 gives 100..140 affected.
        int affected = (int)Random.Range(dead, (dead * 0.4f) + dead);

        string terrorType = types[Random.Range(0, types.Count)];

        if (SettingsHandler.instance.disasterNofitications.isOn)
        {
            EventHandler.instance.GenericEvent("\n" + dead.ToString("N0") + " people have died, and " + affected.ToString("N0") + " have been affected after a terrorist group " + terrorType + " in " + country.countryName + ".", false);
        }
        if (player.CountryLivingIn.countryName == country.countryName)
        {
            int pChance = Random.Range(1, 10);

            if (pChance >= 1 && pChance < 4)
            {
                if (SettingsHandler.instance.disasterNofitications.isOn)
                {
                    EventHandler.instance.GenericEvent("\nI was unaffected by the terror attack.", false);
                }
            }
            else if (pChance >= 5 && pChance < 7 && dead > 1)
            {
                player.death(player, "a terror attack");
            }
        }
        // Population is subtracted even when dead is 0, which changes nothing.
        country.population -= dead;
    }
    #endregion

}
