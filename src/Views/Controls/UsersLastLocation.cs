/*
 * Holds a last known position, its time and an address. An address that is null or empty reads
 * back as "Unknown Location".
 */
using Xamarin.Forms.GoogleMaps;

namespace SeltaVik.Views.Controls {

    public class UsersLastLocation {
        private string _address;

        public string Address {
            get {
                if (string.IsNullOrEmpty(_address)) {
                    return "Unknown Location";
                }

                return _address;
            }

            set {
                _address = value;
            }
        }

        public Position Position { get; set; }
        /// <summary>
        /// Can only be set from inside this assembly.
        /// </summary>
        public System.DateTime EventTimeStamp { get; internal set; }
    }
}
