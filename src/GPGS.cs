/*
 * Sets up Google Play Games on start with a default client configuration and debug logging, then
 * begins sign-in. The sign-in callback ignores the result.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGS : MonoBehaviour
{
    public static GPGS instance;
    
    public void Awake()
    {
        DontDestroyOnLoad(this);

        // When a later scene load brings a second copy, that copy sees more than one object of
        // this type and removes itself, so the first one stays.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
    }

    public void SignInCallback(bool success)
    {
    }
}
