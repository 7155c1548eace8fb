/*
 * Saves a life that has a partner, a job, a dead father and an illness, reads the XML written to
 * disk, then restarts, loads and compares the same fields and the event log. A second test loads
 * with no save present and expects the current life to stay.
 */
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class SaveTests : Life
{
    [Fact]
    public void ASavedLifeLoadsBackIntoANewOneAndADeadPlayersSaveIsGone()
    {
        Player.age = 24;
        Run("open PartnerPageHandler", "RomanceHandler.getPartner", "press Heterosexual");
        while (Player.partner == null) Run("RomanceHandler.getPartner", "press Go For A Date", "press Okay");
        GiveJob("Senior Software Developer", 45000);
        Player.father.health = 0;
        Age(1);
        IllnessHandler.instance.GiveVirus(Player);
        var illness = Player.illnesses[0].name;
        Run("SaveHandler.SaveViaButton", "press Okay");
        // Anonymous objects compare member by member, so one field differing after the load fails
        // the whole equality.
        var saved = new
        {
            Player.fullName, Player.age, Player.bankBalance, father = Player.father.fullName, Player.currentJob.jobTitle,
            partner = Player.partner.fullName, Player.partner.appearance, Player.partner.health,
        };
        var log = EventHandler.instance.SaveEventLog();
        Engine.Quit();
        var xml = new XmlDocument();
        // The save file is named after the player's full name.
        xml.Load(Path.Combine(Application.persistentDataPath, saved.fullName + ".xml"));
        Assert.Equal(saved.age.ToString(), xml.SelectSingleNode("/player/age").InnerText);
        Assert.Equal(illness, xml.SelectSingleNode("/player/illnesses/illness/name").InnerText);

        Program.Start();
        Run("press Okay", "SaveHandler.Load");

        Assert.Equal(saved, new
        {
            Player.fullName, Player.age, Player.bankBalance, father = Player.father.fullName, Player.currentJob.jobTitle,
            partner = Player.partner.fullName, Player.partner.appearance, Player.partner.health,
        });
        Assert.Equal(log, EventHandler.instance.SaveEventLog());
        Assert.False(Player.father.alive);
        // The loaded partner must point back to the same player object.
        Assert.Same(Player, Player.partner.partner);

        SettingsHandler.instance.autoSave.isOn = true;
        Player.health = 0;
        Age(1);
        Engine.Quit();
        // With autosave on, a death must leave no save file behind.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "InstLifeSave.dat")));
    }

    [Fact]
    public void LoadingWithNoSaveSaysSoAndKeepsTheLife()
    {
        var name = Player.fullName;
        Assert.Contains("[Oh!] No saved game found!", Run("SaveHandler.Load"));
        Assert.Equal(name, Player.fullName);
    }
}
