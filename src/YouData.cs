/*
 * Player-only save record: everything in PersonData plus previous job and qualification text, save
 * version, a first-love flag, bands and paintings with art sales totals, fight and owned-house
 * counts, social media stats, prison reputation and a fugitive flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

[System.Serializable]
public class YouData : PersonData
{
    //Work
    public string previousJob;

    //Education
    public string qualificationText;

    public string savedGameVersion;

    //Relationship
    public bool firstLove;

    //Artist
    public List<BandHandler.Artist> bands;
    public List<ArtistHandler.Painting> paintings;
    public int artistReputation;
    public int totalPaintingsPainted;
    public int totalPaintingsSold;
    public int totalPaintingsSoldValue;

    public int amountOfFights;
    public int amountOfOwnedHouses;

    //Social Media
    public bool onSocialMedia;
    public long socialMediaFollowers;
    public int timesPicturesOfYouDrunk;
    public int timesCelebritySelfies;
	
    public int prisonerReputation;
    public bool fugitive;
}
