/*
 * Resizes the event log text once whenever `updated` is false, then sets it true; setting it false
 * again triggers another resize on the next frame. The height grows with the player's age, is
 * larger when the player has bands, and adds the event count.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventsLogMonitor : MonoBehaviour
{
    public Text EventsLogText;
    public Scrollbar eventsVerticalScrollbar;

    public bool updated;

    // Update is called once per frame
    void Update()
    {
        if (updated == false)
        {
            MakeTheSizeRightAgain();
        }
    }

    public void MakeTheSizeRightAgain()
    {
        You player = GameObject.Find("Player").GetComponent<You>();
        float height = 0;

        if (player.bands.Count > 0)
        {
            // For example, age 20 with a band gives 20 × 3.5 × 100 = 7000 plus the event count;
            // without a band it gives 6300 plus the count.
            height = player.age * 3.5f * 100.0f + EventHandler.instance.eventLog.Count;
        }
        else
        {
            height = player.age * 3.5f * 90.0f + EventHandler.instance.eventLog.Count;
        }

        EventsLogText.rectTransform.sizeDelta = new Vector2(EventsLogText.rectTransform.sizeDelta.x, height);

        if (player.age < 15)
        {
            // For players under 15, the top edge is moved to 30% of the new height.
            EventsLogText.rectTransform.offsetMax = new Vector2(EventsLogText.rectTransform.offsetMax.x, height * 0.3f);
        }

        updated = true;
    }
}
