// Stand-in for SeltaVik's two back-end servers, which can't be reached from here: the device/user
// API under App.API_URL and the provider-lookup API under the provider services' Url, both served
// under /api. Its data is seeded from seed.json beside the program and kept in memory; event,
// heart-rate and location times are set relative to the start. Unknown ids answer 404.
using System.Text.Json;

namespace SeltaVik.Server;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var app = builder.Build();
        var data = Data.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
        DeviceApi.Map(app.MapGroup("/api"), data);
        ProviderApi.Map(app.MapGroup("/api"), data);
        return app;
    }
}

public class Data
{
    public List<User> Users { get; set; }
    public List<Device> Devices { get; set; }
    public List<Caregiver> Caregivers { get; set; }
    public List<Reading> Events { get; set; }
    public List<Reading> HeartRates { get; set; }
    public List<Reading> Locations { get; set; }
    public List<Reminder> Reminders { get; set; }
    public List<Language> Languages { get; set; }
    public List<JsonElement> Specialties { get; set; }
    public List<Place> States { get; set; }
    public List<Plan> Plans { get; set; }
    public List<Place> Zips { get; set; }
    public List<Provider> Providers { get; set; }
    public Dictionary<string, int> DashboardActions { get; } = new();
    public int LastReminderId { get; set; } = 100;

    public static Data Load(string path)
    {
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(path));
        var now = DateTime.Now;
        foreach (var reading in data.Events.Concat(data.HeartRates).Concat(data.Locations))
            reading.EventTimeStamp = now.AddHours(-reading.HoursAgo);
        return data;
    }

    public User User(string id) => Users.Find(u => u.UserId == id);

    public Device Device(string id) => Devices.Find(d => d.DeviceId == id);

    /// <summary>Runs a handler with the data to itself, as requests come on several threads.</summary>
    public IResult Locked(Func<IResult> handler)
    {
        lock (this) return handler();
    }
}

public record User(string UserId, string FirstName, string LastName, string Email, string Phone);
public record Caregiver(string UserId, List<string> Owners);
public record Language(string LanguageCode, string LanguageName);
public record Place(string Code, string Name, double Lat, double Long);
public record Plan(int ID, string Name, List<string> States);
public record Address(string AddressLine1, string AddressLine2, string City, string State, string Zip);

public class Device
{
    public string DeviceId { get; set; }
    public string UserId { get; set; }
    public bool PrivacyMode { get; set; }
}

public class Reading
{
    public string EventId { get; set; }
    public string DeviceId { get; set; }
    public string EventType { get; set; }
    public int HeartRate { get; set; }
    public decimal GpsLat { get; set; }
    public decimal GpsLon { get; set; }
    public double HoursAgo { get; set; }
    public DateTime EventTimeStamp { get; set; }
}

public class Reminder
{
    public string MedicineManagementId { get; set; }
    public string OwnerUserId { get; set; }
    public string DailyTimeEntry { get; set; }
    public bool Deleted { get; set; }
}

public class Provider
{
    public string ProviderID { get; set; }
    public int AddressSequence { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Designation { get; set; }
    public string Gender { get; set; }
    public string NPI { get; set; }
    public string StateLicense { get; set; }
    public string EMail { get; set; }
    public string OfficeName { get; set; }
    public string Phone { get; set; }
    public Address Address { get; set; }
    public double Lat { get; set; }
    public double Long { get; set; }
    public string Specialty { get; set; }
    public List<string> Languages { get; set; }
    public List<string> StaffLanguages { get; set; }
    public List<string> Interpreters { get; set; }
    public bool WheelChairAccessible { get; set; }
    public int MinAge { get; set; }
    public int MaxAge { get; set; }
    public List<string> PatientTypes { get; set; }
    public List<string> HospitalAffiliations { get; set; }
    public List<string> SpecialtyTraining { get; set; }
    public List<int> Plans { get; set; }
    public JsonElement BoardCertification { get; set; }
    public JsonElement OfficeHours { get; set; }
}
