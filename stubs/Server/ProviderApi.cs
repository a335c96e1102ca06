// The provider-lookup API of the stand-in server: languages, specialties, states, plans, provider
// searches by zip and by field, provider details and the zip code nearest a point.
using System.Globalization;
using System.Text.Json.Serialization;

namespace SeltaVik.Server;

public static class ProviderApi
{
    public class Point
    {
        public string Lat { get; set; }
        public string Long { get; set; }

        public (double, double)? Position =>
            double.TryParse(Lat, NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) &&
            double.TryParse(Long, NumberStyles.Float, CultureInfo.InvariantCulture, out var lon) ? (lat, lon) : null;
    }

    public class PlanState
    {
        public string State { get; set; }
        public string Plan { get; set; }
    }

    public class UserLocation
    {
        public double? Lattitude { get; set; }
        public double? Longitude { get; set; }
    }

    public class ZipSearch
    {
        public string ZipCode { get; set; }
        public int Miles { get; set; }
        public PlanState PlanState { get; set; }
    }

    public class FieldSearch
    {
        public PlanState PlanState { get; set; }
        public string City { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string OfficeName { get; set; }
        public string Specialty { get; set; }
        public string Language { get; set; }
        public bool? WheelChairAccessible { get; set; }
        public string Addresss { get; set; }
        public string NPI { get; set; }
        public string LicenseNumber { get; set; }
        public int MinAge { get; set; }
        public int MaxAge { get; set; }
        public string TypeOfPatientsAccepted { get; set; }
        public string HospitalAffiliation { get; set; }
        public UserLocation Location { get; set; }
    }

    public class DetailRequest
    {
        [JsonPropertyName("provider_id")]
        public string ProviderId { get; set; }
        [JsonPropertyName("provider_sequence_number")]
        public string Sequence { get; set; }
    }

    public static void Map(RouteGroupBuilder api, Data data)
    {
        api.MapGet("/Configuration/Languages", () => Results.Ok(new { Configuration = data.Languages }));

        api.MapGet("/Configuration/Specialties", () => Results.Ok(new { Configuration = data.Specialties }));

        api.MapPost("/LocateProviders/States", (Point point) =>
        {
            var nearest = point.Position is (double, double) at ? data.States.MinBy(s => Miles(at, (s.Lat, s.Long))).Code : null;
            return Results.Ok(new { States = data.States.Select(s => new { s.Code, s.Name }), Default = nearest });
        });

        api.MapGet("/LocateProviders/StateSpecificPlans", (string input) =>
            data.States.Any(s => s.Code == input)
                ? Results.Ok(new { Plans = data.Plans.Where(p => p.States.Contains(input)).Select(p => new { p.ID, p.Name }) })
                : Results.NotFound());

        api.MapPost("/LocateProviders/LocateProvidersByZipCode", (ZipSearch search) =>
        {
            var zip = data.Zips.Find(z => z.Code == search.ZipCode);
            if (zip == null) return Results.NotFound();
            var matches = data.Providers.Where(p => InPlanState(data, p, search.PlanState))
                .Select(p => (provider: p, miles: Miles((zip.Lat, zip.Long), (p.Lat, p.Long))))
                .Where(m => m.miles <= search.Miles).OrderBy(m => m.miles);
            return Results.Ok(new { MatchingProviders = matches.Select(m => Summary(m.provider, m.miles)) });
        });

        api.MapPost("/LocateProviders/LocateProviders", (FieldSearch search) =>
        {
            var from = search.Location?.Lattitude is double lat && search.Location?.Longitude is double lon ? (lat, lon) : ((double, double)?)null;
            var matches = data.Providers.Where(p => Matches(data, p, search))
                .Select(p => Summary(p, from is (double, double) at ? Miles(at, (p.Lat, p.Long)) : 0));
            return Results.Ok(new { MatchingProviders = matches });
        });

        api.MapPost("/LocateProviders/ProviderDetail", (DetailRequest request) =>
        {
            var p = data.Providers.Find(x => x.ProviderID == request.ProviderId && x.AddressSequence.ToString() == request.Sequence);
            if (p == null) return Results.NotFound();
            string names(List<string> codes) => string.Join(", ", codes.Select(c => data.Languages.Find(l => l.LanguageCode == c)?.LanguageName ?? c));
            return Results.Ok(new
            {
                Provider = new { ProviderName = $"{p.FirstName} {p.LastName}", p.Designation, p.NPI, p.StateLicense, p.EMail, p.Gender },
                Demographics = new { p.OfficeName, p.Address, p.Phone },
                AcceptedPlans = data.Plans.Where(plan => p.Plans.Contains(plan.ID)).Select(plan => new { plan.ID, plan.Name }),
                AdditionalInformation = new
                {
                    AcceptExistingPatients = p.PatientTypes.Contains("Existing"),
                    AcceptNewPatients = p.PatientTypes.Contains("New"),
                    AcceptChildren = p.MinAge < 18,
                    AcceptAges = $"{p.MinAge}-{p.MaxAge}",
                    p.WheelChairAccessible
                },
                p.OfficeHours,
                LanguageSpokenByProvider = names(p.Languages),
                LanguageSpokenByOfficeStaff = names(p.StaffLanguages),
                QualifiedMedicalInterpreter = p.Interpreters,
                p.BoardCertification,
                p.SpecialtyTraining,
                p.HospitalAffiliations,
                Location = new { Lattitude = p.Lat, Longitude = p.Long }
            });
        });

        api.MapPost("/LocateProviders/ZipCode", (Point point) =>
            point.Position is (double, double) at
                ? Results.Ok(new { ZipCode = data.Zips.MinBy(z => Miles(at, (z.Lat, z.Long))).Code })
                : Results.BadRequest());
    }

    static object Summary(Provider p, double miles) => new
    {
        p.ProviderID,
        p.AddressSequence,
        p.OfficeName,
        ProviderName = $"{p.FirstName} {p.LastName}",
        p.Designation,
        p.Address,
        Phone = double.Parse(new string(p.Phone.Where(char.IsDigit).ToArray()), CultureInfo.InvariantCulture),
        Distance = Math.Round(miles, 1),
        Location = new { Lattitude = p.Lat, Longitude = p.Long }
    };

    /// <summary>The plan is matched by id or name, and the state by the office's state.</summary>
    static bool InPlanState(Data data, Provider p, PlanState planState) =>
        planState == null ||
        (Given(planState.State) == null || p.Address.State == planState.State) &&
        (Given(planState.Plan) == null || data.Plans.Any(plan => p.Plans.Contains(plan.ID) && (plan.ID.ToString() == planState.Plan || plan.Name == planState.Plan)));

    /// <summary>Each field given narrows the search; names match from their start, offices and
    /// streets anywhere, and an age range matches a provider whose ages overlap it.</summary>
    static bool Matches(Data data, Provider p, FieldSearch s) =>
        InPlanState(data, p, s.PlanState) &&
        Is(s.City, p.Address.City) &&
        (Given(s.LastName) == null || p.LastName.StartsWith(s.LastName, StringComparison.OrdinalIgnoreCase)) &&
        (Given(s.FirstName) == null || p.FirstName.StartsWith(s.FirstName, StringComparison.OrdinalIgnoreCase)) &&
        (Given(s.OfficeName) == null || p.OfficeName.Contains(s.OfficeName, StringComparison.OrdinalIgnoreCase)) &&
        (Given(s.Addresss) == null || p.Address.AddressLine1.Contains(s.Addresss, StringComparison.OrdinalIgnoreCase)) &&
        Is(s.Specialty, p.Specialty) && Is(s.NPI, p.NPI) && Is(s.LicenseNumber, p.StateLicense) &&
        (Given(s.Language) == null || p.Languages.Contains(s.Language, StringComparer.OrdinalIgnoreCase)) &&
        (s.WheelChairAccessible == null || p.WheelChairAccessible == s.WheelChairAccessible) &&
        (s.MinAge <= 0 || p.MaxAge >= s.MinAge) && (s.MaxAge <= 0 || p.MinAge <= s.MaxAge) &&
        (Given(s.TypeOfPatientsAccepted) == null || p.PatientTypes.Contains(s.TypeOfPatientsAccepted, StringComparer.OrdinalIgnoreCase)) &&
        (Given(s.HospitalAffiliation) == null || p.HospitalAffiliations.Any(h => h.Contains(s.HospitalAffiliation, StringComparison.OrdinalIgnoreCase)));

    static string Given(string field) => string.IsNullOrWhiteSpace(field) ? null : field;

    static bool Is(string field, string value) => Given(field) == null || string.Equals(field, value, StringComparison.OrdinalIgnoreCase);

    /// <summary>Great-circle distance in miles.</summary>
    static double Miles((double lat, double lon) a, (double lat, double lon) b)
    {
        double rad(double degrees) => degrees * Math.PI / 180;
        var h = Math.Pow(Math.Sin(rad(b.lat - a.lat) / 2), 2) +
                Math.Cos(rad(a.lat)) * Math.Cos(rad(b.lat)) * Math.Pow(Math.Sin(rad(b.lon - a.lon) / 2), 2);
        return 2 * 3958.8 * Math.Asin(Math.Sqrt(h));
    }
}
