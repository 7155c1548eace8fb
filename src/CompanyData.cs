/*
 * Serializable company record: name, industry, headcount, IPO flags, stock ticker and shares,
 * value, CEO as a PersonData, plus valueBenchmark and fiveYearCheck.
 */
using UnityEngine;

[System.Serializable]
public class CompanyData
{
    public string name;
    public JobsHandler.Company.Industry industry;
    public int amountOfEmployees;
    public bool publicIPO, privateIPO;
    public string stockTicker;
    public float sharePrice;
    public int sharesOutstanding;
    public long value;
    public PersonData CEO;

    public long valueBenchmark;
    public int fiveYearCheck;
}
