/*
 * Holds the online dating age range: two sliders whose values are saved in PlayerPrefs under
 * onlineDatingMinAge and onlineDatingMaxAge, so they persist between sessions. OnEnable restores
 * the sliders, UpdateMinAge and UpdateMaxAge copy slider values into minAge and maxAge and save
 * them, and Update shows those fields in the labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using System.Linq;

public class OnlineDatingDialog : MonoBehaviour
{
	public int minAge = 18;
	public int maxAge = 99;

	public Text yourSexualityText;
	public Text minAgeText, maxAgeText;
	public Slider minAgeSlider, maxAgeSlider;

    void OnEnable()
    {
		yourSexualityText.text = "Your sexuality: " + You.instance.sexuality.ToString();
		
        // A missing key is written with the default so later reads find it; the defaults 18 and 99
        // match the field initializers.
        if (PlayerPrefs.HasKey("onlineDatingMinAge"))
        {
            minAgeSlider.value = PlayerPrefs.GetInt("onlineDatingMinAge");
        }
        else
        {
            minAgeSlider.value = 18;
            PlayerPrefs.SetInt("onlineDatingMinAge", (int)minAgeSlider.value);
        }

        if (PlayerPrefs.HasKey("onlineDatingMaxAge"))
        {
            maxAgeSlider.value = PlayerPrefs.GetInt("onlineDatingMaxAge");
        }
        else
        {
            maxAgeSlider.value = 99;
            PlayerPrefs.SetInt("onlineDatingMaxAge", (int)maxAgeSlider.value);
        }
    }
	
	void Update()
	{
		minAgeText.text = "Min Age: " + minAge.ToString("N0");
		maxAgeText.text = "Max Age: " + maxAge.ToString("N0");
	}
	
	public void UpdateMinAge()
	{
		minAge = (int)minAgeSlider.value;
        PlayerPrefs.SetInt("onlineDatingMinAge", minAge);
	}

	public void UpdateMaxAge()
	{
		maxAge = (int)maxAgeSlider.value;
        PlayerPrefs.SetInt("onlineDatingMaxAge", maxAge);
	}
	
	/// <summary>
	/// Valid when min is not above max; for example min 40 and max 30 returns false and gives the
	/// min slider focus.
	/// </summary>
	public bool Validate()
	{
		bool isValid = minAgeSlider.value <= maxAgeSlider.value || maxAgeSlider.value >= minAgeSlider.value;
		if (minAgeSlider.value > maxAgeSlider.value)
		{
			minAgeSlider.Select();
		}
		else if (maxAgeSlider.value < minAgeSlider.value)
		{
			maxAgeSlider.Select();
		}
		return isValid;
	}
}
