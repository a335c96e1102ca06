/*
 * Drives the app's screens as text: a Phone takes commands such as "type", "tap", "time", "sleep",
 * "resume", "offline" and "online", and returns the rendered screen, which the assertions match by
 * prefix, substring or regex. Each test builds its own Phone through Start and disposes it at the
 * end, and most tests sign in first through SignIn. After the actions, the tests also read statics
 * such as App.IsOwner, App.User and SeltaVikBaseViewModel.SelectedOwner, which the last sign-in or
 * logout set. They are kept apart only because StandIn turns off parallel test runs.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using SeltaVik.Host;
using SeltaVik.ViewModels;
using SeltaVik.Views.Controls;
using SeltaVik.Views.Pages;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xunit;

namespace SeltaVik.Tests;

/// <summary>
/// The screen jobs, run as a user runs them: through App on the host's headless platform, against
/// the server stand-in.
/// </summary>
public class ScreenTests
{
    /// <summary>
    /// The default width of 360 gives the tabbed layout, and 1024 gives the menu layout with
    /// MasterDetailsMainPage.
    /// </summary>
    static Phone Start(int width = 360)
    {
        // Invariant culture keeps the rendered dates ("12/dd/yyyy hh:mm") and times ("8:00 AM")
        // the same on any machine, so the exact strings and regexes below hold.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
        // Reading StandIn.Api starts the server on first use and sets App.API_URL before the Phone
        // exists.
        return new Phone(StandIn.Api, width);
    }

    /// <summary>
    /// Returns the screen shown right after Log In, so callers can check either the alert or the
    /// next page.
    /// </summary>
    static string SignIn(Phone phone, string email, string password)
    {
        phone.Do("type Email " + email);
        phone.Do("type Password " + password);
        return phone.Do("tap Log In");
    }

    [Fact]
    public void StartShowsTheSignInPage()
    {
        using var phone = Start();
        Assert.StartsWith("== Sign In ==", phone.Screen());
        Assert.Contains("[Email: ]", phone.Screen());
    }

    [Fact]
    public void AWrongPasswordOrAnEmptyFieldShowsAnAlertAndStays()
    {
        using var phone = Start();
        // Both values run on the same phone, so the second attempt starts from the Sign In page
        // the first one left, which also shows the page stays.
        foreach (var password in new[] { "wrong", "" })
        {
            var screen = SignIn(phone, "olivia@example.com", password);
            Assert.StartsWith("alert: Sign In Failed", screen);
            Assert.Contains("== Sign In ==", screen);
        }
    }

    [Fact]
    public void AnOwnerGoesStraightToTheAlertsWithEventsAndThePinAtTheNewestReport()
    {
        using var phone = Start();
        var screen = SignIn(phone, "olivia@example.com", "owner-pass");
        Assert.True(App.IsOwner);
        Assert.Equal("D100", SeltaVikBaseViewModel.SelectedOwner.DeviceId);
        Assert.Contains("tabs: [Alerts] | Location | Medicine", screen);
        // Requires the rows newest first, in the order Fall, Fall, Emergency, Emergency, Low
        // Battery, Fall, with the first row dated in invariant MM/dd/yyyy HH:mm form.
        Assert.Matches(@"- Fall  12/\d\d/\d{4} \d\d:\d\d\s+- Fall  .*\s+- Emergency  .*\s+- Emergency  .*\s+- Low Battery  .*\s+- Fall  ", screen);
        Assert.Contains("pin: Last Known Location: 42.6526 N, 73.7562 W", screen);
        // No "(loading)" means SignIn only returns once the dashboard data has been filled in.
        Assert.DoesNotContain("(loading)", screen);
    }

    [Fact]
    public void ACaregiverWithTwoOwnersPicksOne()
    {
        using var phone = Start();
        var screen = SignIn(phone, "carl@example.com", "care-pass");
        // Removing "\r" makes the two-line match hold whatever line ending the screen uses.
        Assert.Contains("- Oscar Olsen\n- Opal Ortiz", screen.Replace("\r", ""));
        screen = phone.Do("tap Opal Ortiz");
        Assert.False(App.IsOwner);
        Assert.Equal("D300", SeltaVikBaseViewModel.SelectedOwner.DeviceId);
        Assert.Contains("No Recent Events", screen);
        // Opal Ortiz's device D300 has no reported location, so the Location tab falls back to
        // this text.
        Assert.Contains("Unknown Location", phone.Do("tap Location"));
    }

    [Fact]
    public void AWideScreenShowsTheMenuWhoseItemsOpenEachPage()
    {
        using var phone = Start(1024);
        var screen = SignIn(phone, "cora@example.com", "care-pass");
        Assert.IsType<MasterDetailsMainPage>(phone.App.MainPage);
        Assert.Contains("menu: Alerts | Location | Medicine", screen);
        Assert.StartsWith("== Location ==", phone.Do("tap Location"));
        Assert.StartsWith("== Medicine ==", phone.Do("tap Medicine"));
        Assert.Contains("pin: Last Known Location", phone.Do("tap Alerts"));
    }

    [Fact]
    public void CreateMapReplacesTheMapAndTheOldLoopStops()
    {
        using var phone = Start();
        SignIn(phone, "olivia@example.com", "owner-pass");
        // Casts the visible page so the test can call CreateMap directly and reach its maps.
        var page = (DashboardPage)phone.VisiblePage;
        var old = Maps(page).Single();
        // The new map gets the same position and address as the old pin, so the recentre target is
        // known.
        var location = new UsersLastLocation { Position = old.Pins.Single().Position, Address = old.Pins.Single().Address };

        page.CreateMap(location, connected: true);
        var map = Maps(page).Single();
        Assert.NotSame(old, map);
        // Both maps are moved away to a region near 0.5, 0.5. Within 2.5 s the new map is expected
        // to be back at location.Position. The old map's Region must still be the very same
        // nearZero object, which shows that nothing recentres it any more.
        var nearZero = MapSpan.FromCenterAndRadius(new Position(0.5, 0.5), Distance.FromMiles(3));
        old.MoveToRegion(nearZero);
        map.MoveToRegion(nearZero);
        phone.Wait(TimeSpan.FromSeconds(2.5));
        Assert.Equal(location.Position, map.Region.Center);
        Assert.Same(nearZero, old.Region);
    }

    /// <summary>
    /// Walks the logical tree depth first and yields every CustomMap found. The caller's Single()
    /// asserts that exactly one map remains after the replacement.
    /// </summary>
    static IEnumerable<CustomMap> Maps(Element element) =>
        (element is CustomMap map ? new[] { map } : new CustomMap[0])
            .Concat(((IElementController)element).LogicalChildren.SelectMany(Maps));

    [Fact]
    public void LocationShowsTheLastKnownAddressAndTime()
    {
        using var phone = Start();
        SignIn(phone, "olivia@example.com", "owner-pass");
        var screen = phone.Do("tap Location");
        Assert.Contains("tabs: Alerts | [Location] | Medicine", screen);
        Assert.Contains("42.6526 N, 73.7562 W", screen);
        Assert.Matches(@"Reported 12/\d\d/\d{4} \d\d:\d\d", screen);
    }

    [Fact]
    public void MedicineRemindersAreAddedEditedDeletedOrLeftOnCancel()
    {
        using var phone = Start();
        SignIn(phone, "olivia@example.com", "owner-pass");
        // Keeps only the lines that show buttons (text in angle brackets), leaves out alert lines,
        // and joins them with " / " so a whole list compares in one string.
        string rows(string screen) => string.Join(" / ", screen.Replace("\r", "").Split('\n').Where(l => l.Contains('<') && !l.StartsWith("alert")));

        Assert.Equal("8:00 AM  <Edit>  <Delete> / 8:00 PM  <Edit>  <Delete> / Add a time  <Edit>", rows(phone.Do("tap Medicine")));
        // "Edit 3" is the third Edit button, the "Add a time" row. It opens an editor at 00:00
        // with Confirm only, and "time 1" sets its first time field.
        Assert.EndsWith("time: 00:00  <Confirm>", rows(phone.Do("tap Edit 3")));
        phone.Do("time 1 07:15");
        Assert.EndsWith("7:15 AM  <Edit>  <Delete>", rows(phone.Do("tap Confirm")));

        // Editing an existing row shows its current time and offers Cancel as well.
        Assert.StartsWith("time: 08:00  <Confirm>  <Cancel>", rows(phone.Do("tap Edit 1")));
        phone.Do("time 1 09:30");
        Assert.StartsWith("9:30 AM  <Edit>  <Delete>", rows(phone.Do("tap Confirm")));

        Assert.Contains("8:00 PM  <Confirm>  <Cancel>", rows(phone.Do("tap Delete 2")));
        var screen = phone.Do("tap Confirm");
        Assert.StartsWith("alert: Reminder Removed", screen);
        // Until the page reloads, a newly added reminder sits after the "Add a time" row. Coming
        // back from Alerts later puts the Add row last again.
        Assert.Equal("9:30 AM  <Edit>  <Delete> / Add a time  <Edit> / 7:15 AM  <Edit>  <Delete>", rows(screen));

        phone.Do("tap Delete 1");
        Assert.StartsWith("9:30 AM  <Edit>  <Delete>", rows(phone.Do("tap Cancel")));

        phone.Do("tap Alerts");
        Assert.Equal("9:30 AM  <Edit>  <Delete> / 7:15 AM  <Edit>  <Delete> / Add a time  <Edit>", rows(phone.Do("tap Medicine")));
    }

    [Fact]
    public void LogoutReturnsToTheSignInPageWithNoUser()
    {
        using var phone = Start();
        SignIn(phone, "olivia@example.com", "owner-pass");
        Assert.StartsWith("== Sign In ==", phone.Do("tap Logout"));
        Assert.Null(App.User);
        // Logout also clears the owner list, not only the user.
        Assert.Empty(App.Owners);
    }

    [Fact]
    public void OfflineAlertsOnceAndNotWhileAsleepUntilResumed()
    {
        using var phone = Start();
        // Resume first, since the Offline alert is only expected while the app is awake.
        phone.Do("resume");
        // Exactly one alert per change to offline.
        Assert.Single(Regex.Matches(phone.Do("offline"), "alert: Offline"));
        phone.Do("online");
        phone.Do("sleep");
        Assert.DoesNotContain("alert: Offline", phone.Do("offline"));
        phone.Do("online");
        phone.Do("resume");
        Assert.Contains("alert: Offline", phone.Do("offline"));
        phone.Do("online");
    }
}
