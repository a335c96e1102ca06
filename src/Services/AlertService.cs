/*
 * Wraps the event, user settings, user and device endpoints under App.API_URL: each call builds a
 * URL, creates a fresh WebServices and awaits its JSON request, most returning the deserialized
 * result. Only GetHeartRateAsync catches failures, reporting them to App Center and returning
 * null; the other calls let exceptions reach the caller. UpdatePrivacyModeAsync is the only method
 * here that sets IsPut and fills PostData.
 */
using System;
using SeltaVik.Models;
using SeltaVik.Models.Event;
using SeltaVik.Models.Configuration;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using System.Linq;
using Newtonsoft.Json;
namespace SeltaVik.Services
{
	public class AlertService
	{

        /// <summary>
        /// Takes the first entry of the heart rate list; an empty list gives null, and so does any
        /// exception, including a null list making FirstOrDefault throw.
        /// </summary>
        public async Task<HeartRateObject> GetHeartRateAsync(string deviceId)
        {
            try
            {
                var ws = new WebServices();
                var url = $"{App.API_URL}" + $"/events/{deviceId}" + $"/heartrate";
                var returnValue = await ws.RequestAsyncJSON<List<SeltaVik.Models.Event.HeartRateObject>>(new Uri(url));
                return returnValue.FirstOrDefault();
            }
            catch(Exception e)
            {
                Crashes.TrackError(e);
                return null;
            }
        }
        public async Task<List<SeltaVik.Models.Event.Event>> GetEventHistoryAsync(string deviceId, string eventType, string days)
        {
            var ws = new WebServices();
            // eventType is appended right after order=desc with no separator, so the caller must
            // include its own leading ampersand: passing "&type=X" gives
            // ...&limit=30&order=desc&type=X.
            var url = $"{App.API_URL}" + $"/events/{deviceId}" + $"?days={days}" + $"&limit=30" + $"&order=desc"+ $"{eventType}";

            var returnValue = await ws.RequestAsyncJSON<List<SeltaVik.Models.Event.Event>>(new Uri(url));
            return returnValue;
        }

        public async Task<List<SeltaVik.Models.Event.FamilyFriends>> GetFamilyFriends(string ownerId)
        {
            var ws = new WebServices();
            var url = $"{App.API_URL}" + $"/usersettings/{ownerId}/delegates";
            return await ws.RequestAsyncJSON<List<SeltaVik.Models.Event.FamilyFriends>>(new Uri(url));
        }
        public async Task<List<PhoneNumber>> GetPhoneNumberAsync(string ownerId)
        {
            var ws = new WebServices();
            var url = $"{App.API_URL}" + $"/users/userPhone/{ownerId}";

            var returnValue = await ws.RequestAsyncJSON<List<PhoneNumber>>(new Uri(url));
            return returnValue;
        }
        public async Task<List<SeltaVik.Models.Configuration.Privacy>> GetPrivacyModeAsync(string deviceId)
        {
            var ws = new WebServices();
            var url = $"{App.API_URL}" + $"/devices/{deviceId}" + $"/privacyMode";

            var returnValue = await ws.RequestAsyncJSON<List<SeltaVik.Models.Configuration.Privacy>>(new Uri(url));
            return returnValue;
        }

        public async Task<List<string>> UpdatePrivacyModeAsync(string deviceId, bool privacyMode)
        {
            var url = $"{App.API_URL}" + $"/devices/{deviceId}" + $"/privacyMode";

            // Same URL as GetPrivacyModeAsync; here IsPut is set and PrivacyMode is placed in
            // PostData before the request.
            var ws = new WebServices { IsPut = true };
            ws.PostData.Add("PrivacyMode", privacyMode);

            var returnValue = await ws.RequestAsyncJSON<List<string>>(new Uri(url));
            return returnValue;
        }

        public async Task UpdateEvent(string ownerId)
        {
            var ws = new WebServices();
            var url = $"{App.API_URL}" + $"/dashboardAction/Dashboard/{ownerId}";
            // Uses the non-generic RequestAsyncJSON, so no response value reaches the caller.
            await ws.RequestAsyncJSON(new Uri(url));
        }


    }
}
