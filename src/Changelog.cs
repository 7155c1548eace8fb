/*
 * Reads the changelog text asset, splits it into lines and shows them joined by newlines in a UI
 * Text. It then sizes the text's rect to one font size per line.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Changelog : MonoBehaviour
{
    public TextAsset changelog;
    public Text changelogLocation;
    public string[] totalLines;

    void Awake()
    {
        ReadChangelog();
        changelogLocation.text = string.Join("\n", totalLines);
        AutoFitText();
    }

    void ReadChangelog()
    {
        if (changelog != null)
        {
            totalLines = changelog.text.Split('\n');
        }

        Array.Resize(ref totalLines, totalLines.Length);
    }

    void AutoFitText()
    {
        // Auto resizing
        int height = changelogLocation.fontSize * totalLines.Length;
        // The width delta is zero, so the width follows the anchors. The height is font size times
        // line count; for example, size 14 and 20 lines gives 280.
        changelogLocation.rectTransform.sizeDelta = new Vector2(0f, height);
        // Aligns the top edge with the top anchors, keeping the bottom edge where the resize left
        // it.
        changelogLocation.rectTransform.offsetMax = new Vector2(changelogLocation.rectTransform.offsetMax.x, 0);
    }
}
