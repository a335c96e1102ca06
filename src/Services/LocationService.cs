/*
 * Turns coordinates into a street address, with a five-second limit on the geocoder, and builds a
 * user's last known location from the newest event the API holds for a device. The events base
 * path is fixed once from App.API_URL by the static initializer. Requests go through WebServices,
 * so they carry App.Token.
 */
using SeltaVik.Views.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;
using Microsoft.AppCenter.Crashes;

namespace SeltaVik.Services {
    public static class LocationService {
        private static string endpoint = string.Format("{0}/events", App.API_URL);
        /// <summary>
        /// Get address from coordinates.
        /// </summary>
        /// <param name="geo">Geo.</param>
        public static async Task<string> AddressFromLatLonAsync(Position geo) {
            return await ReverseAddressLookup(geo);
        }
        public static async Task<string> AddressFromLatLonAsync(string lat, string lon) {
            // Empty or null text on either side gives null before any parsing.
            if (string.IsNullOrEmpty(lat) || string.IsNullOrEmpty(lon)) {
                return null;
            }
            // double.Parse uses the current culture and throws FormatException on text it cannot
            // read.
            var position = new Position(double.Parse(lat), double.Parse(lon));
            return await ReverseAddressLookup(position);
        }

        static async Task<string> ReverseAddressLookup(Position position) {
            CancellationTokenSource ctx = new CancellationTokenSource();
            string location = "";
            try {
                var geocoder = new Geocoder();
                // The geocoder takes no token, so the lookup is raced against the token: past five
                // seconds the cancel caught below ends the wait.
                ctx.CancelAfter(5000);
                var lookup = geocoder.GetAddressesForPositionAsync(position);
                await await Task.WhenAny(lookup, Task.Delay(Timeout.Infinite, ctx.Token));
                var possibleAddresses = await lookup;
                // When the geocoder finds nothing, or the wait is cancelled, the empty string set
                // above is returned. Other exceptions from the lookup are not caught here.
                if (possibleAddresses.Any()) {
                    location = possibleAddresses.First();
                }
            } catch (OperationCanceledException ex) {
                Crashes.TrackError(ex);
            } finally {
                ctx.Dispose();
            }
            return location;
        }

		/// <summary>
		/// Gets the user's last known location.
		/// </summary>
		/// <param name="deviceID">Device ID owned by user.</param>
		/// <returns>User's last known location <see cref="UsersLastLocation"/></returns>
		public static async Task<UsersLastLocation> GetUsersLastKnownLocationAsync(string deviceID) {
			var lastKnownUrl = endpoint + "/" + deviceID + "/location";
			WebServices service = new WebServices();
			var uri = new Uri(lastKnownUrl);
			var results = await service.RequestAsyncJSON<List<Models.GeoLocation>>(uri);
			if (results == null || results.Count == 0) {
				return null;
			}
			// Sorting by timestamp ascending and taking the last gives the newest event: of 09:00
			// and 09:30, the 09:30 one is used.
			var geo = results.OrderBy(x => x.EventTimeStamp).LastOrDefault();
			if (geo == null) { return null; }
			var position = new Position((double)geo.GPSLat, (double)geo.GPSLon);
			// The address may be empty when the lookup times out, while Position still holds the
			// coordinates.
			var address = await ReverseAddressLookup(position);
			var usersLastLocation = new UsersLastLocation() {
				Address = address,
				Position = position,
				EventTimeStamp = geo.EventTimeStamp,
			};
			return usersLastLocation;
		}
	}
}
