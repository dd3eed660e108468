/*
 * Item stores a name, an integer also used as a fallback birth year, an optional date string and a
 * texture, and turns the date into days or whole years until now. List builds itemList from
 * itemListOriginal entries that have a texture and appends the in-app entries when
 * Progress.settings.MorePeopleBought is set. MainMenuStart reads List.instance.itemList in its own
 * Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class Item {
    public string Name;
    public int Searches;
    public string BirthDate;
    public Texture imag;
    public Item () {}
    public Item (string name, int value, Texture img) { 
        Name = name; 
        Searches = value; 
        imag = img;
    }
    /// <summary>
    /// Rewrites BirthDate in place and returns the whole days elapsed until now. An empty date
    /// becomes 01/01 of Searches, and one-digit parts are zero-padded. So 3/7/1980 becomes
    /// 03/07/1980, which MM/dd/yyyy reads as March 7. A date with fewer than three parts throws.
    /// </summary>
    public int GetTotalDays () {        
        if (string.IsNullOrEmpty (BirthDate))
            BirthDate = "01/01/" + Searches;

        var split = BirthDate.Split ('/');
        var dd = split[0];
        var mm = split[1];
        if (dd.Length == 1)
            dd = "0" + dd;
        if (mm.Length == 1)
            mm = "0" + mm;

        BirthDate = string.Format ("{0}/{1}/{2}", dd, mm, split[2]);
        DateTime theDate = DateTime.Now;
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        string dateFormat = "MM/dd/yyyy";
        // If parsing fails, as with a year shorter than four digits, TryParseExact sets theDate to
        // DateTime.MinValue and the count runs from year 1.
        DateTime.TryParseExact (BirthDate, dateFormat, culture,
            System.Globalization.DateTimeStyles.None, out theDate);
        return (int)(DateTime.Now - theDate).TotalDays;
    }
    /// <summary>
    /// Only a zero value gets four digits: 1975 gives 01/01/1975, and 0 gives 01/01/0000.
    /// </summary>
    public string GetEmptyDate () {
        return "01/01/" + (Searches == 0 ? "0000" : Searches.ToString ());
    }

    public float GetTotalYears () {
        if (string.IsNullOrEmpty (BirthDate))
            BirthDate = "01/01/" + Searches;

        var split = BirthDate.Split ('/');
        var dd = split[0];
        var mm = split[1];
        if (dd.Length == 1)
            dd = "0" + dd;
        if (mm.Length == 1)
            mm = "0" + mm;

        BirthDate = string.Format ("{0}/{1}/{2}", dd, mm, split[2]);
        DateTime theDate = DateTime.Now;
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        string dateFormat = "MM/dd/yyyy";
        DateTime.TryParseExact (BirthDate, dateFormat, culture,
            System.Globalization.DateTimeStyles.None, out theDate);
        var ts = DateTime.Now - theDate;
        // Adding the span to 1 January of year 1 turns elapsed time into a calendar position. A
        // span just short of 40 years lands in year 40, so 39 is returned.
        DateTime age = new DateTime (1, 1, 1) + ts;
        int years = age.Year - 1;
        return years;
    }
}

public class List : MonoBehaviour {
    public static List instance;
    public Item[] itemListOriginal;
    public Item[] itemListInApp;
    public Item[] itemList;

    [HideInInspector] public int startingIndex;

    void Awake () {
        instance = this;
        List<Item> newList = new List<Item>();
        foreach (Item item in itemListOriginal)
        {
            if (item.imag != null)
            {
                newList.Add(item);
            }
        }
        itemList = new Item[newList.Count];
        for (int i = 0; i < newList.Count; i++)
        {
            itemList[i] = newList[i];
        }
        if (Progress.settings.MorePeopleBought)
            AddInApp ();
    }

    public void AddInApp () {
        Debug.Log ("ADD_IN_APP_LIST");

        // Each call appends the in-app entries again, so a second call repeats them.
        List<Item> itemListTmp = itemList.Where (item => item.imag != null).ToList ();
        itemListTmp.AddRange (itemListInApp.Where (item => item.imag != null));

        itemList = new Item[itemListTmp.Count];
        for (int i = 0; i < itemListTmp.Count; i++)
        {
            itemList[i] = itemListTmp[i];
        }

    }

}
