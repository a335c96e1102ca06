/*
 * Signs a user in through a DependencyService-resolved Firebase login, then loads user, device and
 * owner records from the app's API. Each API call goes through a new WebServices instance, which
 * sends App.Token as a bearer token once LoginAsync has stored it.
 */
using System;
using Xamarin.Forms;
using SeltaVik.Models.Auth;
using Plugin.Geolocator.Abstractions;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Analytics;

namespace SeltaVik.Services {
	public class AuthService {
		public async Task<List<User>> LoginAsync(String email, string password) {
            string Id;
            try {
                // Any exception from the login call is sent to crash tracking and becomes a null
                // result.
                Id = await DependencyService.Get<SeltaVik.Modules.IFirebase>().LoginWithEmailPassword(email: email, password: password);
            } catch (Exception ex) {
                Crashes.TrackError(ex);
                return null;
            }

            // An empty id is also a failure, and App.Token is set only after both checks pass.
            if (String.IsNullOrEmpty(Id)) {
                return null;
            }

            //Global save your Id
            App.Token = Id;

            WebServices service = new WebServices();
            var uri = new Uri(string.Format("{0}/users/{1}", App.API_URL, email));
            // The record is looked up by email. A failed request or a blank body gives null, and a
            // body of exactly {} throws, because this call is outside the try.
            var results = await service.RequestAsyncJSON<List<User>>(uri);

            return results;
        }

        public async Task<List<User>> GetUserInfoAsync(string userId) {

            WebServices service = new WebServices();
            var uri = new Uri(string.Format("{0}/users/{1}", App.API_URL, userId));
            var results = await service.RequestAsyncJSON<List<User>>(uri);

            return results;
        }

		/// <summary>
		/// Gets the device identifier by user identifier.
		/// </summary>
		/// <returns>The device identifier by user identifier.</returns>
		/// <param name="userId">User identifier.</param>
		public async Task<List<DeviceIdObject>> GetDeviceIdByUserAsync(string userId)
        {
            var service = new WebServices();
            var uri = new Uri(string.Format("{0}/devices/{1}", App.API_URL, userId));
            var results = await service.RequestAsyncJSON<List<DeviceIdObject>>(uri);

            return results;
        }

		/// <summary>
		/// Gets the owner information of a patient and unit/pod.
		/// </summary>
		/// <returns>The owner information.</returns>
		/// <param name="userId">The user's ID.</param>
		public async Task<List<Owner>> GetOwnerInformationAsync(string userId) {
            WebServices service = new WebServices();
            // For id "42" the request path ends in /usersettings/42/owners.
            var uri = new Uri(string.Format("{0}/usersettings/{1}/owners", App.API_URL, userId));
            var results = await service.RequestAsyncJSON<List<Owner>>(uri);

            return results;
        }
	}
}
