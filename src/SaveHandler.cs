using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary; //Enables system for serializing various classes to binary, which is then converted to readable data.
using System.IO; //Allows for use of Input and Output of the binary data.
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.Analytics;

[System.Serializable]
class SaveFormat
{
	public YouData youData; //All of the information of You
    public List<string> eventList;
}

public class SaveHandler : MonoBehaviour {
    [SerializeField]
    private You player;
    [SerializeField]
    private string saveFilePath = "/InstLifeSave.dat";//Location in the application data of the save file.

    public Button SaveGameButton;

    /// <summary>
    /// Autosaves only when the app loses focus and the player is alive, so a dead character's life
    /// is never written over an existing save.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus){
        if (SettingsHandler.instance.autoSave.isOn){
            if(hasFocus == false && player.alive){
                Save();
            }
        }
    }

    /// <summary>
    /// Same steps as Save, but also confirms with an alert and reports the achievement; Save stays
    /// silent for autosave.
    /// </summary>
    public void SaveViaButton()//Saves the game to the file path
    {
        try
        {
            // Stamped before ToData so the stored data carries the build that wrote it; Load
            // compares this against the running version.
            You.instance.savedGameVersion = Application.version;
            BinaryFormatter formatter = new BinaryFormatter();//Class that allows the serialization of classes to binary
            SaveFormat saveFormat = new SaveFormat();//Create a new format for the save data
            saveFormat.youData = player.ToData(null, null);//Save all your data to different data format in preparation to make save
            saveFormat.eventList = EventHandler.instance.SaveEventLog();//Also save the event log
            using FileStream fileStream = File.Create(Application.persistentDataPath + saveFilePath);//Create a file at the save location, once the data is ready
            formatter.Serialize(fileStream, saveFormat);//Actually save the information to the file is now available for serialization
            // The using declaration still disposes the stream if Serialize throws.
            fileStream.Close();//The file is now finished
            EventHandler.instance.GeneralAlert("Game Saved!", "Your game has been saved.");

			// A progress of 100 marks the achievement as complete; it is skipped when achievements
			// are disabled.
			if (!CustomCharacterHandler.instance.disableAchievements)
			{
                Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100, (bool success) => {
                });
            }

        }
        catch (System.Exception e)//If something goes wrong, catch the exception that was thrown and display as an alert
        {
            // Any failure above lands here, so the confirmation alert and achievement are never
            // reached on a failed save.
            EventHandler.instance.GeneralAlert("Oh!", "Game failed to save due to: " + e.Message);
        }
    }

    public void Save()
    {
        try
        {
            // Kept in step with SaveViaButton so both write the same format.
            You.instance.savedGameVersion = Application.version;
            BinaryFormatter formatter = new BinaryFormatter();//Class that allows the serialization of classes to binary
            SaveFormat saveFormat = new SaveFormat();//Create a new format for the save data
            saveFormat.youData = player.ToData(null, null);//Save all your data to different data format in preparation to make save
            saveFormat.eventList = EventHandler.instance.SaveEventLog();//Also save the event log
            using FileStream fileStream = File.Create(Application.persistentDataPath + saveFilePath);//Create a file at the save location, once the data is ready
            formatter.Serialize(fileStream, saveFormat);//Actually save the information to the file is now available for serialization
            fileStream.Close();//The file is now finished
        }
        catch (System.Exception e)//If something goes wrong, catch the exception that was thrown and display as an alert
        {
            EventHandler.instance.GeneralAlert("Oh!", "Game failed to save due to: " + e.Message);
        }
    }

    public void Load()
    {
        try
        {
            string destination = Application.persistentDataPath + saveFilePath;
            // A missing file gives an alert instead of an exception.
            if (File.Exists(destination))
            {
                BinaryFormatter formatter = new BinaryFormatter();//Family of binary format
                using FileStream fileStream = File.Open(destination, FileMode.Open);//Open file on file stream
                // If the file holds some other type, this cast throws and the catch below reports
                // it.
                SaveFormat saveFormat = (SaveFormat)formatter.Deserialize(fileStream);//Name file data as info

                fileStream.Close();//Close the file

                // Player data and the event log are restored first because the handler calls that
                // follow read from You.instance.
                player.FromData(saveFormat.youData, null);//Set all the data of You to the same as in the console
                EventHandler.instance.LoadEventLog(saveFormat.eventList);//Also set the Event Log
                MenuHandler.instance.OpenEventsPage();//Open the events page for functionality
                You.instance.SetIcon(); //Set the icon for the game save
                EducationHandler.instance.GetQualifications();
                RomanceHandler.instance.PPH.ButtonCheck();
                JobsHandler.instance.GenerateJobs();
                // currentJob is only read when the player is employed.
                if (!You.instance.unemployed)
                    JobsHandler.instance.companies.Add(You.instance.currentJob.company);
                JobsHandler.instance.GameLoadCEOCheck(You.instance);
				ArtistHandler.instance.LoadPaintings();
                CarHandler.instance.CarsAvailable();
                HouseHandler.instance.HousesAvailable();

                //Reassigning everyones mum for the game to have continued functionality with game save.
                PregnancyHandler.instance.AssignCorrectMotherToPregnancies();


                if (player.prisoner)
                {
                    AgeHandler.instance.PrisonButtonDisable();
                }
                // A mismatch only warns; the load has already completed.
                if(!You.instance.savedGameVersion.Equals(Application.version)){
                    EventHandler.instance.GeneralAlert("Disclaimer", "This save is from a different version of InstLife! \n\nWe don't expect this to cause any problems but it's always best to start a new life on a new version to make sure everything works the way it should!");
                }

            }
            else
            {
                EventHandler.instance.GeneralAlert("Oh!", "No saved game found!");
            }

        }
        catch (System.Exception e)
        {
            // Corrupt or unreadable saves end here as an alert rather than crashing the game.
            EventHandler.instance.GeneralAlert("Oh!", "Game failed to load due to: " + e.Message);
        }
    }

    public void DeleteSave()
    {
        string destination = Application.persistentDataPath + saveFilePath;

        if (File.Exists(destination))
        {
            File.Delete(destination);
        }

        // The save button is disabled even when no file existed.
        SaveGameButton.interactable = false;
    }
    public bool SaveExists(){
        string destination = Application.persistentDataPath + saveFilePath;
        return File.Exists(destination);
    }
}
