/*
 * Checks several things on the roster that SceneTest loads: which people the game keeps, how Item
 * turns a birth date or a bare year into days and whole years, and the daily reminder scheduled on
 * load.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

public class RosterTests : SceneTest {
    [Fact]
    public void RosterDropsPeopleWithoutPictureAndAddsBoughtOnes () {
        // No Picture and Extra Hidden, the entries with an empty last field, never appear. The
        // inapp entries join only once MorePeopleBought is set and the scene is reloaded.
        Assert.Equal (new[] { "Old One", "Middle One", "Young One" }, Names);

        Progress.settings.MorePeopleBought = true;
        Load ();
        Assert.Equal (new[] { "Old One", "Middle One", "Young One", "Extra One" }, Names);
    }

    [Fact]
    public void AgesCountDaysAndWholeYearsSinceBirth () {
        // An unpadded date is read month first, so this is March 7, and it is stored zero-padded.
        Item padded = new Item ("A", 1950, null) { BirthDate = "3/7/1950" };
        Assert.Equal ((int)(DateTime.Now - new DateTime (1950, 3, 7)).TotalDays, padded.GetTotalDays ());
        Assert.Equal ("03/07/1950", padded.BirthDate);

        Item blank = new Item ("B", 1988, null);
        Assert.Equal ((int)(DateTime.Now - new DateTime (1988, 1, 1)).TotalDays, blank.GetTotalDays ());
        Assert.Equal ("01/01/1988", blank.BirthDate);
        Assert.Equal ("01/01/0000", new Item ().GetEmptyDate ());

        string born = DateTime.Today.AddYears (-30).AddMonths (-10).ToString ("MM/dd/yyyy", CultureInfo.InvariantCulture);
        // Thirty years and ten months gives 30, so partial years are dropped.
        Assert.Equal (30, new Item { BirthDate = born }.GetTotalYears ());
    }

    [Fact]
    public void ReminderNamesTwoPeopleADayAheadAndKeepsItsId () {
        Load ();
        var reminder = Assert.Single (LocalNotificationsManager.Pending);
        Assert.Equal (Progress.settings.NotificationID, reminder.Key);
        Assert.Equal (2, Names.Count (name => reminder.Value.Contains (name)));
        Assert.Contains ("NOTIFICATION " + reminder.Key + " in 86400 s", log.ToString ());
    }

    [Fact]
    public void ReminderCanNameTheLastPerson () {
        // The reminder picks people at random, so this reloads up to 50 times until the last
        // roster entry is named.
        for (int i = 0; i < 50 && !LocalNotificationsManager.Pending.Values.Single ().Contains ("Young One"); i++)
            Load ();
        Assert.Contains ("Young One", LocalNotificationsManager.Pending.Values.Single ());
    }
}
