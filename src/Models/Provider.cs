/*
 * Defines the JSON shapes for a provider search: lookup lists of states, plans, languages and
 * specialties, search parameters by criteria or zip code, summary results and a full provider
 * detail. JsonProperty pins each property to its JSON key, which sometimes differs from the
 * property name, such as ProviderName read into ProviderFullName. Constructors seed lists and
 * child objects so a missing key leaves an empty list or a default object rather than null, and a
 * few seed fixed defaults. The string given to JsonObject is a container id and does not rename
 * keys.
 */
using System;
using Newtonsoft.Json;
namespace SeltaVik.Models
{
    /// <summary>
    /// An ID and display name pair; Patient and Age below have the same two-key shape.
    /// </summary>
    [JsonObject("Wheelchair")]
    public class Wheelchair
    {
        [JsonProperty("ID")]
        public string ID { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
    [JsonObject("Patient")]
    public class Patient
    {
        [JsonProperty("ID")]
        public string ID { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
    [JsonObject("Language")]
    public class Language
    {
        [JsonProperty("LanguageCode")]
        public string LanguageCode { get; set; }
        [JsonProperty("LanguageName")]
        public string LanguageName { get; set; }
    }
    [JsonObject("Age")]
    public class Age
    {
        [JsonProperty("ID")]
        public string ID { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
    [JsonObject("Specialty")]
    public class Specialty
    {
        [JsonProperty("SpecialtyCode")]
        public string SpecialtyCode { get; set; }
        [JsonProperty("SpecialtyName")]
        public string SpecialtyName { get; set; }
    }
    [JsonObject("Languages")]
    public class Languages
    {
        /// <summary>
        /// Starts Configuration as an empty list, so a payload without that key still yields a list
        /// to iterate; when the key is present, Newtonsoft's default creation handling reuses this
        /// list and adds into it.
        /// </summary>
        public Languages()
        {
            this.Configuration = new System.Collections.Generic.List<Language>();
        }
        [JsonProperty("Configuration")]
        public System.Collections.Generic.List<Language> Configuration { get; set; }
    }
    [JsonObject("Specialties")]
    public class Specialties
    {
        /// <summary>
        /// Same pattern as Languages: Configuration is not null after construction unless the
        /// payload sets it to null explicitly.
        /// </summary>
        public Specialties()
        {
            this.Configuration = new System.Collections.Generic.List<Specialty>();
        }
        [JsonProperty("Configuration")]
        public System.Collections.Generic.List<Specialty> Configuration { get; set; }
    }

    /// <summary>
    /// Both coordinates are nullable, so an absent or null coordinate stays null and can be told
    /// apart from a real 0.
    /// </summary>
    [JsonObject("Location")]
    public class Location
    {
        [JsonProperty("Lattitude")]
        public decimal? Lattitude { get; set; }
        [JsonProperty("Longitude")]
        public decimal? Longitude { get; set; }
    }
    [JsonObject("Plan")]
    public class Plan
    {
        /// <summary>
        /// ID -1 and an empty Name remain when the JSON lacks those keys, so an ID of 0 can only
        /// come from the payload.
        /// </summary>
        public Plan()
        {
            this.ID = -1;
            this.Name = string.Empty;
        }

        [JsonProperty("ID")]
        public int ID { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
    /// <summary>
    /// The ProviderID and AddressSequence pair here matches the two fields of
    /// ProviderDetailParameter.
    /// </summary>
    [JsonObject("Provider")]
    public class Provider
    {
        [JsonProperty("ProviderID")]
        public string ProviderID { get; set; }
        [JsonProperty("AddressSequence")]
        public int AddressSequence { get; set; }
        [JsonProperty("OfficeName")]
        public string OfficeName { get; set; }
        /// <summary>
        /// The JSON key is ProviderName but the property is ProviderFullName; changing either side
        /// breaks the binding.
        /// </summary>
        [JsonProperty("ProviderName")]
        public string ProviderFullName { get; set; }
        [JsonProperty("Designation")]
        public string Designation { get; set; }
        [JsonProperty("Address")]
        public ProviderAddress Address { get; set; }
        /// <summary>
        /// A double here, so the payload must carry the phone as a number, while
        /// ProviderDemographics keeps it as a string; a value such as 5551234567 binds, but text
        /// with dashes or spaces does not.
        /// </summary>
        [JsonProperty("Phone")]
        public double Phone { get; set; }
        [JsonProperty("Distance")]
        public decimal Distance { get; set; }
        /// <summary>
        /// Read from the Location key into Coordinates; either coordinate can be null.
        /// </summary>
        [JsonProperty("Location")]
        public Location Coordinates { get; set; }
    }
    /// <summary>
    /// Flags for which patients and services the provider takes; AcceptAges is free text rather
    /// than a numeric range.
    /// </summary>
    [JsonObject("ProviderAdditionalInfo")]
    public class ProviderAdditionalInformation
    {
        [JsonProperty("AcceptExistingPatients")]
        public bool AcceptExistingPatients { get; set; }
        [JsonProperty("AcceptNewPatients")]
        public bool AcceptNewPatients { get; set; }
        [JsonProperty("AcceptChildren")]
        public bool AcceptChildren { get; set; }
        [JsonProperty("AcceptAges")]
        public string AcceptAges { get; set; }
        [JsonProperty("ExamsAndOptical")]
        public bool ExamsAndOptical { get; set; }
        [JsonProperty("OpticalOnly")]
        public bool OpticalOnly { get; set; }
        [JsonProperty("ExamsOnly")]
        public bool ExamsOnly { get; set; }
        [JsonProperty("WheelChairAccessible")]
        public bool WheelChairAccessible { get; set; }
    }
    [JsonObject("ProviderAddress")]
    public class ProviderAddress
    {
        [JsonProperty("AddressLine1")]
        public string AddressLine1 { get; set; }
        [JsonProperty("AddressLine2")]
        public string AddressLine2 { get; set; }
        [JsonProperty("City")]
        public string City { get; set; }
        [JsonProperty("State")]
        public string State { get; set; }
        /// <summary>
        /// Bound from the Zip key.
        /// </summary>
        [JsonProperty("Zip")]
        public string ZipCode { get; set; }

        /// <summary>
        /// Computed on each read from the three parts: City A, State B, Zip 12345 gives "A, B
        /// 12345". Null parts print as empty, so a missing city yields a leading comma and space.
        /// Being get-only, it is written when serialized but ignored when read.
        /// </summary>
        public string CityStateZip
        {
            get { return $"{City}, {State} {ZipCode}"; }
        }
    }
    [JsonObject("ProviderBoardCertification")]
    public class ProviderBoardCertification
    {

        [JsonProperty("CertificationName")]
        public string CertificationName { get; set; }

        /// <summary>
        /// Reads the URLDescription key into VerificationHeader.
        /// </summary>
        [JsonProperty("URLDescription")]
        public string VerificationHeader { get; set; }
        [JsonProperty("VerificationURL")]
        public string VerificationURL { get; set; }
    }
    /// <summary>
    /// Office name, address, phone and distance used inside ProviderDetail; unlike Provider, Phone
    /// is a string here.
    /// </summary>
    [JsonObject("ProviderDemographics")]
    public class ProviderDemographics
    {
        [JsonProperty("OfficeName")]
        public string OfficeName { get; set; }
        [JsonProperty("Address")]
        public ProviderAddress Address { get; set; }
        [JsonProperty("Phone")]
        public string Phone { get; set; }
        [JsonProperty("Distance")]
        public Decimal Distance { get; set; }
    }
    [JsonObject("ProviderInfo")]
    public class ProviderInfo
    {
        /// <summary>
        /// EMail keeps "Not Available" when the payload has no EMail key; an explicit null in the
        /// payload replaces it with null under Newtonsoft's default null handling.
        /// </summary>
        public ProviderInfo()
        {
            this.EMail = "Not Available";
        }

        [JsonProperty("ProviderName")]
        public string ProviderName { get; set; }
        [JsonProperty("Designation")]
        public string Designation { get; set; }
        [JsonProperty("NPI")]
        public string NPI { get; set; }
        [JsonProperty("StateLicense")]
        public string StateLicense { get; set; }
        [JsonProperty("EMail")]
        public string EMail { get; set; }
        [JsonProperty("Gender")]
        public string Gender { get; set; }
    }
    /// <summary>
    /// One day's hours for a provider; the time fields are kept as text with no parsing.
    /// </summary>
    [JsonObject("ProviderOfficeHours")]
    public class ProviderOfficeHours
    {
        [JsonProperty("Order")]
        public int Order { get; set; }
        [JsonProperty("Day")]
        public string Day { get; set; }
        [JsonProperty("WorkingHours")]
        public string WorkingHours { get; set; }
        [JsonProperty("IsOpen")]
        public bool IsOpen { get; set; }
        [JsonProperty("LunchTime")]
        public string LunchTime { get; set; }
        [JsonProperty("Frequency")]
        public string Frequency { get; set; }
    }
    [JsonObject("State")]
    public class State
    {
        [JsonProperty("Code")]
        public string Code { get; set; }
        [JsonProperty("Name")]
        public string Name { get; set; }
    }
    /// <summary>
    /// With no name given, each [JsonProperty] uses the property name itself, State and Plans, as
    /// its key.
    /// </summary>
    [JsonObject]
    public class StatePlanConfiguration
    {
        /// <summary>
        /// Plans starts empty so a state entry with no plans still yields an iterable list.
        /// </summary>
        public StatePlanConfiguration()
        {
            this.Plans = new System.Collections.Generic.List<Plan>();
        }

        [JsonProperty]
        public State State { get; set; }
        [JsonProperty]
        public System.Collections.Generic.List<Plan> Plans { get; set; }
    }
    [JsonObject("Zip")]
    public class Zip
    {
        [JsonProperty("ZipCode")]
        public string ZipCode { get; set; }
    }
    [JsonObject("LocationDetail")]
    public class LocationDetail
    {
        public LocationDetail()
        {
            this.ZipCode = string.Empty;
        }

        [JsonProperty("ZipCode")]
        public string ZipCode { get; set; }
    }
    [JsonObject("SeltaVikPlans")]
    public class SeltaVikPlans
    {
        public SeltaVikPlans()
        {
            this.Plans = new System.Collections.Generic.List<Plan>();
        }

        [JsonProperty("Plans")]
        public System.Collections.Generic.List<Plan> Plans { get; set; }
    }
    /// <summary>
    /// DefaultState has no attribute but is still serialized under its own name, since the class
    /// uses the default opt-out member handling.
    /// </summary>
    [JsonObject]
    public class SeltaVikStatePlans
    {
        public SeltaVikStatePlans()
        {
            this.StatePlans = new System.Collections.Generic.List<StatePlanConfiguration>();
        }

        [JsonProperty]
        public System.Collections.Generic.List<StatePlanConfiguration> StatePlans { get; set; }
        public string DefaultState { get; set; }
    }
    [JsonObject("SeltaVikStates")]
    public class SeltaVikStates
    {
        /// <summary>
        /// States starts empty; the default state arrives under the Default key into
        /// DefaultStateValue.
        /// </summary>
        public SeltaVikStates()
        {
            this.States = new System.Collections.Generic.List<State>();
        }
        [JsonProperty("States")]
        public System.Collections.Generic.List<State> States { get; set; }
        [JsonProperty("Default")]
        public string DefaultStateValue { get; set; }
    }
    /// <summary>
    /// Nullable WheelChairAccessible lets a search send null, true or false; MinAge and MaxAge are
    /// plain ints and go out as 0 when unset.
    /// </summary>
    [JsonObject("LocateProviderParameters")]
    public class LocateProviderParameters
    {
        [JsonProperty("PlanState")]
        public PlanState PlanState { get; set; }
        [JsonProperty("City")]
        public string City { get; set; }
        [JsonProperty("LastName")]
        public string LastName { get; set; }
        [JsonProperty("FirstName")]
        public string FirstName { get; set; }
        [JsonProperty("OfficeName")]
        public string OfficeName { get; set; }
        [JsonProperty("Specialty")]
        public string Specialty { get; set; }
        [JsonProperty("Language")]
        public string Language { get; set; }
        [JsonProperty("WheelChairAccessible")]
        public bool? WheelChairAccessible { get; set; }
        [JsonProperty("Addresss")]
        public string Addresss { get; set; }
        [JsonProperty("NPI")]
        public string NPI { get; set; }
        [JsonProperty("LicenseNumber")]
        public string LicenseNumber { get; set; }
        [JsonProperty("MinAge")]
        public int MinAge { get; set; }
        [JsonProperty("MaxAge")]
        public int MaxAge { get; set; }
        [JsonProperty("TypeOfPatientsAccepted")]
        public string TypeOfPatientsAccepted { get; set; }
        [JsonProperty("HospitalAffiliation")]
        public string HospitalAffiliation { get; set; }
        /// <summary>
        /// User coordinates, kept apart from the PlanState filter; UserLocationParameter uses
        /// double? rather than the decimal? of Location.
        /// </summary>
        [JsonProperty("Location")]
        public UserLocationParameter Location { get; set; }
    }
    [JsonObject("LocateProvidersByZipCodeParameter")]
    public class LocateProvidersByZipCodeParameter
    {
        /// <summary>
        /// Seeds the backing field with 25, the radius read back when nothing else is set.
        /// </summary>
        public LocateProvidersByZipCodeParameter()
        {
            _Miles = 25;
        }

        [JsonProperty("ZipCode")]
        public string ZipCode { get; set; }
        /// <summary>
        /// Holds the raw value as set, even when the getter reads back something else.
        /// </summary>
        private int _Miles;
        [JsonProperty("Miles")]
        public int Miles
        {
            // Values under 5 read back as 25: a stored 3, 0 or -10 gives 25, while 5 gives 5 and
            // 40 gives 40. The setter stores any value unchanged, so this floor applies only on
            // read, including during serialization.
            get
            {
                if (_Miles < 5)
                    return 25;
                else return _Miles;
            }
            set { _Miles = value; }
        }
        [JsonProperty("PlanState")]
        public PlanState PlanState { get; set; }
        [JsonProperty("Location")]
        public UserLocationParameter Location { get; set; }
    }
    /// <summary>
    /// Names one provider address for a detail request by ProviderID and AddressSequence.
    /// </summary>
    [JsonObject]
    public class ProviderDetailParameter
    {
        [JsonProperty("ProviderID")]
        public string ProviderID { get; set; }
        [JsonProperty("AddressSequence")]
        public int AddressSequence { get; set; }
    }
    /// <summary>
    /// Both coordinates are nullable so a request can omit the user's position.
    /// </summary>
    [JsonObject("UserLocationParameter")]
    public class UserLocationParameter
    {
        [JsonProperty("Lattitude")]
        public double? Lattitude { get; set; }
        [JsonProperty("Longitude")]
        public double? Longitude { get; set; }
    }
    [JsonObject("ProviderDetail")]
    public class ProviderDetail
    {
        /// <summary>
        /// Every child object and list is created up front, so a detail payload missing a section
        /// yields empty lists and default objects instead of nulls, and Provider.EMail starts as
        /// "Not Available". LanguageSpokenByProvider, LanguageSpokenByOfficeStaff and Coordinates
        /// are not seeded and stay null when absent.
        /// </summary>
        public ProviderDetail()
        {
            this.Provider = new ProviderInfo();
            this.Demographics = new ProviderDemographics();
            this.AcceptedPlans = new System.Collections.Generic.List<Plan>();
            this.AdditionalInformation = new ProviderAdditionalInformation();
            this.OfficeHours = new System.Collections.Generic.List<ProviderOfficeHours>();
            this.QualifiedMedicalInterpreter = new System.Collections.Generic.List<string>();
            this.BoardCertification = new ProviderBoardCertification();
            this.SpecialtyTraining = new System.Collections.Generic.List<string>();
            this.HospitalAffiliations = new System.Collections.Generic.List<string>();
        }

        [JsonProperty("Provider")]
        public ProviderInfo Provider { get; set; }
        [JsonProperty("Demographics")]
        public ProviderDemographics Demographics { get; set; }
        [JsonProperty("AcceptedPlans")]
        public System.Collections.Generic.List<Plan> AcceptedPlans { get; set; }
        [JsonProperty("AdditionalInformation")]
        public ProviderAdditionalInformation AdditionalInformation { get; set; }
        [JsonProperty("OfficeHours")]
        public System.Collections.Generic.List<ProviderOfficeHours> OfficeHours { get; set; }
        /// <summary>
        /// Languages are single strings here, not lists like QualifiedMedicalInterpreter.
        /// </summary>
        [JsonProperty("LanguageSpokenByProvider")]
        public string LanguageSpokenByProvider { get; set; }
        [JsonProperty("LanguageSpokenByOfficeStaff")]
        public string LanguageSpokenByOfficeStaff { get; set; }
        [JsonProperty("QualifiedMedicalInterpreter")]
        public System.Collections.Generic.List<string> QualifiedMedicalInterpreter { get; set; }
        [JsonProperty("BoardCertification")]
        public ProviderBoardCertification BoardCertification { get; set; }
        [JsonProperty("SpecialtyTraining")]
        public System.Collections.Generic.List<string> SpecialtyTraining { get; set; }
        [JsonProperty("HospitalAffiliations")]
        public System.Collections.Generic.List<string> HospitalAffiliations { get; set; }

        [JsonProperty("Location")]
        public Location Coordinates { get; set; }

    }
    /// <summary>
    /// Plain strings for the state and plan filters, unlike the State and Plan classes above, which
    /// carry codes, IDs and names.
    /// </summary>
    [JsonObject("ProviderPlanState")]
    public class PlanState
    {
        [JsonProperty("State")]
        public string State { get; set; }
        [JsonProperty("Plan")]
        public string Plan { get; set; }
    }
    /// <summary>
    /// The list starts empty, so zero matches and a missing MatchingProviders key both give an
    /// empty list.
    /// </summary>
    [JsonObject("Providers")]
    public class ProviderResults
    {
        public ProviderResults()
        {
            this.MatchingProviders = new System.Collections.Generic.List<Provider>();
        }
        [JsonProperty("MatchingProviders")]

        public System.Collections.Generic.List<Provider> MatchingProviders { get; set; }
    }
/// <summary>
/// Has no state; the constructor does nothing.
/// </summary>
public class Device 
{
public Device ()
	{
	}
}
}
