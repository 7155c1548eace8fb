/*
 * Returns one line chosen at random from the Ethnicities text, which is split on newlines again at
 * every call.
 */
using UnityEngine;

public class EthnicityHandler : MonoBehaviour
{
    public TextAsset Ethnicities;
    string[] dialogLines;

    public string GetEthnicity()
    {
        if (Ethnicities != null)
        {
            dialogLines = Ethnicities.text.Split(new char[] { '\n' });
        }

        string ethnicity = dialogLines[Random.Range(0, dialogLines.Length)];

        return ethnicity;
    }
}
