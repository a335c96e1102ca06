/*
 * Reaches the remote API for configuration lists and provider searches, and reads bundled JSON
 * resources for data that is not fetched. ConfigurationService and ProviderService fix their base
 * address in the constructor from App.UseQAEnv and build each request by appending a relative path
 * to it. Each call opens its own HttpClient, sets no headers and deserializes the response body as
 * returned. MockProviderService returns the same model types as ProviderService, read from JSON
 * files embedded in the assembly instead of the network.
 */
using Newtonsoft.Json;
using SeltaVik.Models;
using SeltaVik.Models.Auth;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using System.Reflection;
using System.IO;
using Microsoft.AppCenter.Crashes;

namespace SeltaVik.Services
{
    /// <summary>
    /// Configuration service.
    /// </summary>
  public class ConfigurationService : IConfigurationService
    { 
        /// <summary>
        /// Url
        /// </summary>
        /// <value></value>
          public String Url { get; set; } //Service Endpoint

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SeltaVik.Services.ConfigurationService"/> class.
        /// </summary>
        public ConfigurationService()
        {
            // Url is read once here, so changing App.UseQAEnv later does not move an existing
            // instance. Both addresses end with a slash, which the relative paths below rely on.
            Url = App.UseQAEnv ? "https://testservices.visionplan.example/api/" : "https://services.visionplan.example/api/";
        }

        /// <summary>
        /// Gets the languages.
        /// </summary>
        /// <returns>The languages.</returns>
        public async Task<List<Language>> GetLanguages() {
            // A new HttpClient is created and disposed for each call, so nothing set on one client
            // carries over to the next call.
            using(var client = new HttpClient()) {               
                var response = await client.GetAsync(Url + "Configuration/Languages");
                // The body is read whatever the status code. An error body that is not JSON throws
                // from the deserializer, and a JSON object without the expected members yields a
                // Languages whose Configuration is null.
                String result = await response.Content.ReadAsStringAsync();
                Languages languages = JsonConvert.DeserializeObject<Languages>(result);
                // A body that deserializes to null, such as an empty body, gives null.
                return languages?.Configuration;
            }
        }

        /// <summary>
        /// Gets the specialties.
        /// </summary>
        /// <returns>The specialties.</returns>
        public async Task<List<Specialty>> GetSpecialties() {
            using(var client = new HttpClient()) {               
                // Same shape as GetLanguages: the Specialties wrapper is unwrapped to its
                // Configuration list, and a null wrapper gives null.
                var response = await client.GetAsync(Url + "Configuration/Specialties");
                String result = await response.Content.ReadAsStringAsync();
                Specialties specialties = JsonConvert.DeserializeObject<Specialties>(result);
                return specialties?.Configuration;

            }
        }
        /// <summary>
        /// Ages come from a JSON file compiled into this assembly rather than from the API, so the
        /// list changes only with a new build.
        /// </summary>
        public  List<Age> GetAges(){
            var assembly = typeof(ConfigurationService).GetTypeInfo().Assembly;
            // The name must match the manifest resource name exactly. If it does not, the stream
            // is null and the StreamReader constructor throws ArgumentNullException.
            Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.ages.json");

            string text = "";
            // Disposing the reader also closes the resource stream.
            using (var reader = new System.IO.StreamReader(stream)){
                text = reader.ReadToEnd();
            }
            // Json.NET returns null for an empty or literal-null file and throws on malformed
            // JSON, and nothing here catches either.
            return JsonConvert.DeserializeObject<List<Age>>(text);
        }

        /// <summary>
        /// Same loading steps as GetAges, with the patients resource.
        /// </summary>
        public  List<Patient> GetPatients(){
            var assembly = typeof(ConfigurationService).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.patients.json");

            string text = "";
            using (var reader = new System.IO.StreamReader(stream)){
                text = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<List<Patient>>(text);
        }

        /// <summary>
        /// Same loading steps again, with the wheelchair resource.
        /// </summary>
        public  List<Wheelchair> GetWheelchairs(){
            var assembly = typeof(ConfigurationService).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.wheelchair.json");

            string text = "";
            using (var reader = new System.IO.StreamReader(stream)){
                text = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<List<Wheelchair>>(text);
        }


    }

    /// <summary>
    /// Provider service.
    /// </summary>
 public class ProviderService : IProviderService
    {
        /// <summary>
        /// Url
        /// </summary>
        /// <value></value>
          public String Url { get; set; } //Service Endpoint

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SeltaVik.Services.ProviderService"/> class.
        /// </summary>
        public ProviderService()
        {
            // Picks from the same pair of base addresses as ConfigurationService, once, at
            // construction.
            Url = App.UseQAEnv ? "https://testservices.visionplan.example/api/" : "https://services.visionplan.example/api/";
        }

        /// <summary>
        /// Gets the providers basic search.
        /// </summary>
        /// <returns>The providers basic search.</returns>
        /// <param name="payload">Payload.</param>
        public async Task<List<Provider>> GetProvidersBasicSearch(LocateProvidersByZipCodeParameter payload)
        {
            using (var client = new HttpClient())
            {
                // The payload is serialized with Json.NET defaults, so its property names and any
                // null properties go into the body exactly as they are on the parameter type.
                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                // Basic search posts to the by-zip-code path. The advanced search below posts a
                // different parameter type to a sibling path and unwraps the result the same way.
                var response = await client.PostAsync(Url + "LocateProviders/LocateProvidersByZipCode", content);
                String result = await response.Content.ReadAsStringAsync();
                ProviderResults providers = JsonConvert.DeserializeObject<ProviderResults>(result);
                // Both searches return the MatchingProviders list of the ProviderResults wrapper,
                // or null when the body deserializes to null.
                return providers?.MatchingProviders;

            }
        }

		/// <summary>
		/// Gets the providers advance search.
		/// </summary>
		/// <returns>The providers advance search.</returns>
		/// <param name="payload">Payload.</param>
		public async Task<List<Provider>> GetProvidersAdvancedSearch(LocateProviderParameters payload)
		{
            using (var client = new HttpClient())
            {
                var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(Url + "LocateProviders/LocateProviders", content);
                String result = await response.Content.ReadAsStringAsync();
                ProviderResults providers = JsonConvert.DeserializeObject<ProviderResults>(result);
                return providers?.MatchingProviders;
            }
		}
		/// <summary>
		/// Gets the provider details.
		/// </summary>
		/// <returns>The provider details.</returns>
		/// <param name="id">Identifier.</param>
		/// <param name="sequence">Sequence.</param>
		public async Task<ProviderDetail> GetProviderDetails(String id, String sequence)
        {
            using (var client = new HttpClient())
            {
                // The anonymous type's member names become the JSON keys, so renaming them changes
                // the body sent. For example, id "123" and sequence "1" post
                // {"provider_id":"123","provider_sequence_number":"1"}.
                var parameter = new { provider_id = id, provider_sequence_number = sequence };
                var content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(Url + "LocateProviders/ProviderDetail", content);
                String result = await response.Content.ReadAsStringAsync();
                // The detail object is returned as deserialized, with no wrapper to unwrap.
                ProviderDetail provider = JsonConvert.DeserializeObject<ProviderDetail>(result);
                return provider;
            }
        }

        /// <summary>
        /// Gets the plans for a state.
        /// </summary>
        /// <returns>The plans for a state.</returns>
        /// <param name="stateCode">State code.</param>
        public async Task<List<Plan>> GetPlansForAState(String stateCode)
        {
            using (var client = new HttpClient())
            {
                // The state code goes into the query string as given, so a code of "TX" requests
                // StateSpecificPlans?input=TX.
                var response = await client.GetAsync(Url + "LocateProviders/StateSpecificPlans?input=" + stateCode);
                String result = await response.Content.ReadAsStringAsync();
                SeltaVikPlans plans = JsonConvert.DeserializeObject<SeltaVikPlans>(result);
                return plans?.Plans;
            }
        }
        /// <summary>
        /// Gets the states.
        /// </summary>
        /// <returns>The states.</returns>
        /// <param name="lattitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        public async Task<SeltaVikStates> GetStates(string lattitude = null, string longitude = null) {
            using (var client = new HttpClient()) {
                // Both coordinates default to null, and Json.NET writes nulls by default, so a
                // call with no arguments posts {"Lat":null,"Long":null}.
                var parameter = new { Lat = lattitude, Long = longitude};
                var content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(Url + "LocateProviders/States", content);
                String result = await response.Content.ReadAsStringAsync();
                // Unlike the list methods, this one returns the whole states wrapper to the
                // caller.
                SeltaVikStates states = JsonConvert.DeserializeObject<SeltaVikStates>(result);
                return states;
            }
        }

        
        /// <summary>
        /// Gets the zip code.
        /// </summary>
        /// <returns>The zip code.</returns>
        /// <param name="lattitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        public async Task<String> GetZipCode(string lattitude, string longitude) {
            using (var client = new HttpClient()) {
                // Same body shape as GetStates, but here both coordinates must be passed.
                var parameter = new { Lat = lattitude, Long = longitude};
                var content = new StringContent(JsonConvert.SerializeObject(parameter), Encoding.UTF8, "application/json");
                var response = await client.PostAsync(Url + "LocateProviders/ZipCode", content);
                // The body is read from a stream here, where the other methods read it as a
                // string. The resulting text is the same.
                using(var stream = await response.Content.ReadAsStreamAsync()){
                    var text = new StreamReader(stream).ReadToEnd();
                    Zip zip = JsonConvert.DeserializeObject<Zip>(text);
                    // A null Zip, as from an empty body, gives a null zip code.
                    return zip?.ZipCode;
                }
            }
        }

        /// <summary>
        /// Gets the home content.
        /// </summary>
        /// <returns>The home content.</returns>
        public List<HomeContent> GetContent
        { 
            get { 
                // Each read builds a new list of three fixed slides, so changes a caller makes to
                // the list are not kept.
                return new List<HomeContent>() {
                    new HomeContent () { ImageUrl = "https://providers.visionportal.example/Images/slide1.jpg", Name= "ClearPortal® —  the SeltaVik® Vision Care web-based solution for electronic transactions. Technically-savvy, yet simple online provider portal that allows you to verify member eligibility and benefits, generate confirmation numbers before rendering service, and much more." },
                    new HomeContent () { ImageUrl="https://providers.visionportal.example/Images/slide2.jpg", Name="Lower your administrative costs Submit claims and lab orders electronically through ClearPortal®. Save on postage fees and valuable staff time, and minimize paper flow." },
                    new HomeContent () { ImageUrl = "https://providers.visionportal.example/Images/slide3.jpg", Name = "Access to information — 24/7.Get detailed claim status, including check number and paid date; retrieve and complete unfinished claims; and access valuable resources." } };
                
            }
        }
    }

	/// <summary>
	/// Mock provider service.
	/// </summary>
	public class MockProviderService : IMockProviderService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MockProviderService"/> class.
        /// </summary>
        public MockProviderService()
        {
            
        }

        /// <summary>
        /// Gets the providers for a plan.
        /// </summary>
        /// <returns>The providers for a plan.</returns>
        /// <param name="plan">Plan.</param>
        /// <param name="state">State.</param>
        public List<Provider> GetProvidersForAPlan(string plan, string state)
        {
			// typeof(ProviderService) points at the assembly this file compiles into, which holds
			// the embedded JSON files.
			var assembly = typeof(ProviderService).GetTypeInfo().Assembly;
			// As in ConfigurationService, a wrong resource name leaves the stream null and the
			// reader constructor throws.
			Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.providers.json");

			string text = "";
			using (var reader = new System.IO.StreamReader(stream))
			{
				text = reader.ReadToEnd();
			}
            // The list is deserialized straight from the bundled text, and an empty file gives
            // null.
            return JsonConvert.DeserializeObject<List<Provider>>(text);
        }

        /// <summary>
        /// Gets the provider details.
        /// </summary>
        /// <returns>The provider details.</returns>
        /// <param name="id">Identifier.</param>
        public ProviderDetail GetProviderDetails(string id)
        {
            // Unlike GetProvidersForAPlan, load errors here are reported to crash tracking and
            // then thrown again, so the caller still receives the exception.
            try {
				var assembly = typeof(ProviderService).GetTypeInfo().Assembly;
				Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.provider-details.json");

				string text = "";
				using (var reader = new System.IO.StreamReader(stream))
				{
					text = reader.ReadToEnd();
				}
                ProviderDetail provider = JsonConvert.DeserializeObject<ProviderDetail>(text);
                return provider;
            } catch (Exception ex) {
                Crashes.TrackError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the plans for a state.
        /// </summary>
        /// <returns>The plans for a state.</returns>
        /// <param name="state">State.</param>
        public SeltaVikPlans GetPlansForAState(string state)
        {
			var assembly = typeof(ProviderService).GetTypeInfo().Assembly;
            Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.plans.json");

			string text = "";
			using (var reader = new System.IO.StreamReader(stream))
			{
				text = reader.ReadToEnd();
			}
			// The wrapper is returned as is, whereas ProviderService.GetPlansForAState returns its
			// Plans list instead.
			SeltaVikPlans plans = JsonConvert.DeserializeObject<SeltaVikPlans>(text);
			return plans;
        }

        /// <summary>
        /// Gets the states.
        /// </summary>
        /// <returns>The states.</returns>
        public SeltaVikStates GetStates()
        {
            // Same report-then-rethrow pattern as GetProviderDetails, applied to the bundled
            // states.
            try {
				var assembly = typeof(ProviderService).GetTypeInfo().Assembly;
				Stream stream = assembly.GetManifestResourceStream("SeltaVik.Services.Json.states.json");

				string text = "";
				using (var reader = new System.IO.StreamReader(stream))
				{
					text = reader.ReadToEnd();
				}
				SeltaVikStates states = JsonConvert.DeserializeObject<SeltaVikStates>(text);
				return states;
            } catch (Exception ex) {
                Crashes.TrackError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Gets the home content.
        /// </summary>
        /// <returns>The home content.</returns>
        public List<HomeContent> GetContent
        { 
            // Same three slides as ProviderService.GetContent, rebuilt on every read.
            get { 
                return new List<HomeContent>() {
                    new HomeContent () { ImageUrl = "https://providers.visionportal.example/Images/slide1.jpg", Name= "ClearPortal® —  the SeltaVik® Vision Care web-based solution for electronic transactions. Technically-savvy, yet simple online provider portal that allows you to verify member eligibility and benefits, generate confirmation numbers before rendering service, and much more." },
                    new HomeContent () { ImageUrl="https://providers.visionportal.example/Images/slide2.jpg", Name="Lower your administrative costs Submit claims and lab orders electronically through ClearPortal®. Save on postage fees and valuable staff time, and minimize paper flow." },
                    new HomeContent () { ImageUrl = "https://providers.visionportal.example/Images/slide3.jpg", Name = "Access to information — 24/7.Get detailed claim status, including check number and paid date; retrieve and complete unfinished claims; and access valuable resources." } };
                
            }
        }
    }
}
