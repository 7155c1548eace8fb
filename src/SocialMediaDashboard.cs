/*
 * Shows the social media page and lets the player join or leave. OnEnable writes the follower,
 * drunk picture and celebrity selfie counts, then shows them and labels the join button from
 * onSocialMedia. If the country bans social media, the button is disabled instead and the counts
 * are hidden. SocialMediaJoin flips onSocialMedia and updates the same widgets.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialMediaDashboard : MonoBehaviour
{
    public You player;
    public Text drunkPictures;
    public Text socialFollowers;
    public Text celebritySelfies;
    public Button socialMediaJoinToggle;
    public Button onlineDatingButton;

    private void OnEnable()
    {
        // N0 adds group separators and no decimals, so 12345 reads 12,345 under its heading.
        drunkPictures.text = "Drunk Pictures\n" + player.timesPicturesOfYouDrunk.ToString("N0");
        celebritySelfies.text = "Celebrity Selfies\n" + player.timesCelebritySelfies.ToString("N0");
        socialFollowers.text = "Followers\n" + player.socialMediaFollowers.ToString("N0");

        if (player.CountryLivingIn.allowSocialMedia)
        {
            socialMediaJoinToggle.interactable = true;
            if (player.onSocialMedia)
            {
                socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Leave Social Media";
                socialFollowers.gameObject.SetActive(true);
                celebritySelfies.gameObject.SetActive(true);
                drunkPictures.gameObject.SetActive(true);
            }
            else
            {
                socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Join Social Media";
                socialFollowers.gameObject.SetActive(false);
                celebritySelfies.gameObject.SetActive(false);
                drunkPictures.gameObject.SetActive(false);
            }
        }
        else
        {
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Social Media is banned";
            socialMediaJoinToggle.interactable = false;
            socialFollowers.gameObject.SetActive(false);
            celebritySelfies.gameObject.SetActive(false);
            drunkPictures.gameObject.SetActive(false);
        }

        // Online dating is available from 18, whether or not the player is on social media or the
        // country allows it.
        if (You.instance.age >= 18)
        {
            onlineDatingButton.interactable = true;
        }
        else
        {
            onlineDatingButton.interactable = false;
        }
    }

    public void SocialMediaJoin()
    {
        // There is no ban check here, because OnEnable leaves this button non-interactable in
        // banned countries.
        player.onSocialMedia = !player.onSocialMedia;
        if (player.onSocialMedia)
        {
            EventHandler.instance.GenericEvent("\nI joined social media.", false);
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Leave Social Media";
            player.onSocialMedia = true;
            // The counts written in OnEnable are not rewritten on joining, so the texts revealed
            // here show the values from when the page was enabled.
            socialFollowers.gameObject.SetActive(true);
            celebritySelfies.gameObject.SetActive(true);
            drunkPictures.gameObject.SetActive(true);
        }
        else
        {
            EventHandler.instance.GenericEvent("\nI left social media.", false);
            socialMediaJoinToggle.GetComponentInChildren<Text>().text = "Join Social Media";
            player.onSocialMedia = false;
            socialFollowers.gameObject.SetActive(false);
            celebritySelfies.gameObject.SetActive(false);
            drunkPictures.gameObject.SetActive(false);
        }
    }
}
