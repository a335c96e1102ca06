using SeltaVik.Models;
using SeltaVik.Models.Auth;
using SeltaVik.Models.Event;
using SeltaVik.Services;
using Xunit;

namespace SeltaVik.Tests;

/// <summary>
/// The service layer against the server stand-in.
/// </summary>
public class ServiceTests
{
    readonly AlertService alerts = new AlertService();
    /// <summary>
    /// Touching StandIn.Api here starts the server before any request. ProviderService and
    /// ConfigurationService take the base Url with a trailing slash.
    /// </summary>
    readonly ProviderService providers = new ProviderService { Url = StandIn.Api + "/" };

    [Fact]
    public async Task EventHistoryAppliesTypeDaysAndOrder()
    {
        // The second argument is a query fragment added to the request ("" for all types), and the
        // third is the number of days as a string. For D100 that gives 6 events in 7 days, 2 in 1
        // day and 3 falls in 30 days.
        var week = await alerts.GetEventHistoryAsync("D100", "", "7");
        Assert.Equal(6, week.Count);
        // The list must already arrive newest first; the service is not expected to sort it again.
        Assert.Equal(week.OrderByDescending(e => e.EventTimeStamp), week);
        Assert.Equal(2, (await alerts.GetEventHistoryAsync("D100", "", "1")).Count);
        var falls = await alerts.GetEventHistoryAsync("D100", "&eventType=FallDetected", "30");
        Assert.Equal(new[] { EventType.FallDetected }, falls.Select(e => e.EventType).Distinct());
        Assert.Equal(3, falls.Count);
    }

    [Fact]
    public async Task HeartRateIsTheNewestReadingAndNullWhenTheCallFails()
    {
        Assert.Equal("72", (await alerts.GetHeartRateAsync("D100")).HeartRate);
        // An unknown device makes the call fail, and the service returns null instead of throwing.
        Assert.Null(await alerts.GetHeartRateAsync("unknown"));
    }

    [Fact]
    public async Task PrivacyModeIsReadUpdatedAndReadBack()
    {
        Assert.False((await alerts.GetPrivacyModeAsync("D200")).Single().PrivacyMode);
        // The update answers with the list of device ids it changed.
        Assert.Equal(new[] { "D200" }, await alerts.UpdatePrivacyModeAsync("D200", true));
        Assert.True((await alerts.GetPrivacyModeAsync("D200")).Single().PrivacyMode);
        // Puts the flag back to false so the first assertion holds on the next run.
        await alerts.UpdatePrivacyModeAsync("D200", false);
    }

    [Fact]
    public async Task PhoneNumbersDelegatesAndDashboardActions()
    {
        Assert.Equal("212-555-0103", (await alerts.GetPhoneNumberAsync("u3")).Single().Phone1);
        Assert.Equal(new[] { "u2" }, (await alerts.GetFamilyFriends("u3")).Select(f => f.UserId));
        var dashboard = new Uri(StandIn.Api + "/dashboardAction/Dashboard/u3");
        // The server keeps a running count, so the test compares before and after; one UpdateEvent
        // call for u3 adds 2 actions.
        var before = (int)(await new WebServices().RequestAsyncJSON(dashboard))["Actions"];
        await alerts.UpdateEvent("u3");
        Assert.Equal(before + 2, (int)(await new WebServices().RequestAsyncJSON(dashboard))["Actions"]);
    }

    [Fact]
    public async Task UserDeviceAndOwnersOfACaregiver()
    {
        var auth = new AuthService();
        Assert.Equal("Oscar", (await auth.GetUserInfoAsync("u3")).Single().FirstName);
        Assert.Equal("D200", (await auth.GetDeviceIdByUserAsync("u3")).Single().DeviceId);
        // u2 owns no device but is caregiver for the owners of D200 and D300, in that order.
        Assert.Empty(await auth.GetDeviceIdByUserAsync("u2"));
        Assert.Equal(new[] { "D200", "D300" }, (await auth.GetOwnerInformationAsync("u2")).Select(o => o.DeviceId));
    }

    [Fact]
    public async Task RemindersAreListedAddedUpdatedAndDeleted()
    {
        // The reminder calls run with App.User set to u2 while they list and change u4's
        // reminders.
        App.User = new DisplayUser { UserId = "u2" };
        async Task<MedicineReminder> listed(string id) =>
            (await MedicineService.GetCurrentMedicineRemindersAsync("u4")).SingleOrDefault(r => r.medicineManagementId == id);

        // AddReminderAsync answers with a list holding the new reminder's id.
        var id = (await MedicineService.AddReminderAsync(new MedicineReminder { dailyTimeEntry = new TimeSpan(7, 5, 0) }, "u4")).Single();
        var reminder = await listed(id);
        Assert.Equal(new TimeSpan(7, 5, 0), reminder.dailyTimeEntry);

        reminder.dailyTimeEntry = new TimeSpan(21, 30, 0);
        Assert.Equal(new[] { id }, await MedicineService.UpdateReminderAsync(reminder));
        Assert.Equal(new TimeSpan(21, 30, 0), (await listed(id)).dailyTimeEntry);

        // A delete answers with a dictionary holding "success". Deleting the same reminder again
        // gives null.
        Assert.True((await MedicineService.DeleteReminderAsync(reminder)).ContainsKey("success"));
        Assert.Null(await listed(id));
        Assert.Null(await MedicineService.DeleteReminderAsync(reminder));
    }

    [Fact]
    public async Task LastKnownLocationIsTheNewestReportWithAnAddress()
    {
        var last = await LocationService.GetUsersLastKnownLocationAsync("D100");
        // Coordinates are compared to 4 decimal places.
        Assert.Equal(42.6526, last.Position.Latitude, 4);
        Assert.Equal(-73.7562, last.Position.Longitude, 4);
        Assert.NotEqual("Unknown Location", last.Address);
        Assert.Null(await LocationService.GetUsersLastKnownLocationAsync("D300"));
        // An empty latitude gives a null address rather than an error.
        Assert.Null(await LocationService.AddressFromLatLonAsync("", "-73.75"));
    }

    [Fact]
    public async Task StatesDefaultToTheNearestAndPlansFollowTheState()
    {
        // With coordinates, the default state is the nearest of the 4; with none,
        // DefaultStateValue stays null.
        var states = await providers.GetStates("40.73", "-74.17");
        Assert.Equal("NJ", states.DefaultStateValue);
        Assert.Equal(4, states.States.Count);
        Assert.Null((await providers.GetStates()).DefaultStateValue);
        Assert.Equal(new[] { "Vision Basic", "Vision Plus" }, (await providers.GetPlansForAState("NY")).Select(p => p.Name));
        Assert.Equal(new[] { "Vision Select" }, (await providers.GetPlansForAState("CA")).Select(p => p.Name));
    }

    [Fact]
    public async Task SearchByZipKeepsProvidersWithinMilesAndReadsUnderFiveAsTwentyFive()
    {
        // A radius of 5 finds only P100. A radius under 5 is expected to be read as 25, so P200 at
        // 6.2 miles appears when Miles is 4.
        var search = new LocateProvidersByZipCodeParameter { ZipCode = "12207", Miles = 5, PlanState = new PlanState { State = "NY", Plan = "1" } };
        Assert.Equal(new[] { "P100" }, (await providers.GetProvidersBasicSearch(search)).Select(p => p.ProviderID));
        search.Miles = 4;
        var found = await providers.GetProvidersBasicSearch(search);
        Assert.Equal(new[] { "P100", "P200" }, found.Select(p => p.ProviderID));
        Assert.Equal(6.2m, found[1].Distance);
    }

    [Fact]
    public async Task AdvancedSearchFiltersByEachGivenField()
    {
        // Returns provider ids in the order the service gives them.
        async Task<string[]> find(LocateProviderParameters search) =>
            (await providers.GetProvidersAdvancedSearch(search)).Select(p => p.ProviderID).ToArray();
        Assert.Equal(new[] { "P100", "P300" }, await find(new LocateProviderParameters { Language = "ES" }));
        Assert.Equal(new[] { "P300" }, await find(new LocateProviderParameters { Language = "ES", City = "New York" }));
        // Filtering on false is expected to keep only P200, so a false value is sent as a filter,
        // not ignored.
        Assert.Equal(new[] { "P200" }, await find(new LocateProviderParameters { WheelChairAccessible = false }));
        Assert.Equal(new[] { "P400" }, await find(new LocateProviderParameters { PlanState = new PlanState { State = "NJ" } }));
        Assert.Equal(new[] { "P100", "P400" }, await find(new LocateProviderParameters { MaxAge = 4 }));
    }

    [Fact]
    public async Task ProviderDetailsZipCodeAndHomeContent()
    {
        var detail = await providers.GetProviderDetails("P100", "1");
        Assert.Equal("Ann Lee", detail.Provider.ProviderName);
        Assert.Equal("12207", detail.Demographics.Address.ZipCode);
        Assert.Equal(new[] { "Vision Basic", "Vision Plus" }, detail.AcceptedPlans.Select(p => p.Name));
        // P100 under plan "2" gives null.
        Assert.Null(await providers.GetProviderDetails("P100", "2"));
        Assert.Equal("12180", await providers.GetZipCode("42.73", "-73.69"));
        // GetContent is a synchronous property that holds 3 entries.
        Assert.Equal(3, providers.GetContent.Count);
    }

    [Fact]
    public async Task LanguagesAndSpecialties()
    {
        var configuration = new ConfigurationService { Url = StandIn.Api + "/" };
        Assert.Equal(new[] { "English", "Spanish", "Hindi" }, (await configuration.GetLanguages()).Select(l => l.LanguageName));
        Assert.Equal(new[] { "OPT", "OPH" }, (await configuration.GetSpecialties()).Select(s => s.SpecialtyCode));
    }
}
