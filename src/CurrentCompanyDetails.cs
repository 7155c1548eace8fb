/*
 * Holds a company's details in public fields and writes them into UI labels every frame, so edits
 * to the fields show up on the next frame. Ticker and share price appear only when publicIPO is
 * set; otherwise dashes are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentCompanyDetails : MonoBehaviour
{

    public string CEOName;
    public string companyName;
    public string industry;
    public int amountEmployees;
    public bool publicIPO;
    public string stockTicker;
    public float sharePrice;
    public long value;

    public Text CEOText;
    public Text industryText;
    public Text employeesText;
    public Text IPOText;
    public Text tickerText;
    public Text sharePriceText;
    public Text valueText;

    // Update is called once per frame
    void Update()
    {
        CEOText.text = "CEO: " + CEOName;
        // Underscores become spaces, so "Real_Estate" shows as "Real Estate".
        industryText.text = "Industry: " + industry.Replace("_", " ");
        employeesText.text = "Amount of Employees: " + amountEmployees.ToString("N0");

        if (publicIPO)
        {
            IPOText.text = "On Stock Market: Yes";
            tickerText.text = "Stock Ticker: " + stockTicker;
            // N0 rounds the float to a whole number with grouping, so 1234.6 shows as "1,235".
            sharePriceText.text = "Share Price: " + sharePrice.ToString("N0");
        }
        else
        {
            IPOText.text = "On Stock Market: No";
            tickerText.text = "Stock Ticker: --";
            sharePriceText.text = "Share Price: --";
        }

        valueText.text = "Company Value: " + value.ToString("N0");
    }
}
