/*
 * Keeps the custom character choices alive across scene loads so the player object can read them
 * when a life starts. The static field holds the first instance, and any later duplicate destroys
 * its own game object.
 */
using UnityEngine;

public class CustomCharacterHandler : MonoBehaviour
{
    public static CustomCharacterHandler instance;

    public bool CustomCharacter;
    public string firstname;
    public string surname;
    public string gender;
    public string nationality;

    public CountryHandler.Country countryOfBirth;

    [Header("Custom Character Perks")]
    public bool disableAchievements;
    public bool startWithGenderDysphoria;
    public long startingBankBalance;
    public IllnessHandler.Illness startingIllness;

    public void Awake()
    {
        DontDestroyOnLoad(this);

        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
    }
}
