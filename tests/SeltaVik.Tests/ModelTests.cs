/*
 * Unit tests that pin down app behaviour: the title and empty-list text of each event-type info,
 * the device-size bucket chosen from a screen width at each boundary, the first entries and counts
 * of the option lists that ConfigurationService returns, and the states, plans, providers and
 * details that MockProviderService gives back.
 */
using SeltaVik.Models.Event;
using SeltaVik.Services;
using Xunit;

namespace SeltaVik.Tests;

public class ModelTests
{
    [Theory]
    [InlineData(EventType.FallDetected, "Fall Events", "No Fall Events")]
    [InlineData(EventType.EmergencyCancelled, "Cancelled Events", "No Cancelled Events")]
    public void EventTypeInfoTitlesAndEmptyTexts(EventType type, string title, string noEvents)
    {
        var info = new EventTypeInfo(type);
        Assert.Equal(title, info.Title);
        Assert.Equal(noEvents, info.NoEvents);
    }

    /// <summary>
    /// The widths sit on the bucket edges: 768 still gives large, while 769, one pixel more, gives
    /// xlarge.
    /// </summary>
    [Theory]
    [InlineData(320, Constants.DeviceSize.small)]
    [InlineData(640, Constants.DeviceSize.medium)]
    [InlineData(768, Constants.DeviceSize.large)]
    [InlineData(769, Constants.DeviceSize.xlarge)]
    public void SemanticDeviceSizeAtItsBounds(int width, Constants.DeviceSize size)
    {
        // App.ScreenWidth is static and shared by every test, so the old width is saved here and
        // put back after the assertion.
        var before = App.ScreenWidth;
        App.ScreenWidth = width;
        Assert.Equal(size, App.SemanticDeviceSize());
        App.ScreenWidth = before;
    }

    [Fact]
    public void ConfigurationListsComeFromTheEmbeddedJson()
    {
        var configuration = new ConfigurationService();
        Assert.Equal("Children (0-17)", configuration.GetAges()[0].Name);
        Assert.Equal("New Patients", configuration.GetPatients()[0].Name);
        Assert.Equal(2, configuration.GetWheelchairs().Count);
    }

    [Fact]
    public void MockProviderServiceReadsStatesPlansProvidersAndDetails()
    {
        var mock = new MockProviderService();
        Assert.Equal("NY", mock.GetStates().DefaultStateValue);
        Assert.Equal(new[] { "Vision Basic", "Vision Plus" }, mock.GetPlansForAState("NY").Plans.Select(p => p.Name));
        var provider = mock.GetProvidersForAPlan("1", "NY")[0];
        Assert.Equal("Ann Lee", provider.ProviderFullName);
        Assert.Equal("12207", provider.Address.ZipCode);
        Assert.Equal(42.6526m, provider.Coordinates.Lattitude);
        var detail = mock.GetProviderDetails("P100");
        Assert.Equal("1234567890", detail.Provider.NPI);
        Assert.Equal("Verify certification", detail.BoardCertification.VerificationHeader);
    }
}
