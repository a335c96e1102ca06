// Stand-in for Xamarin.Forms.GoogleMaps, which is not served here. The map renderer and Google's
// geocoder are not rebuilt: Map keeps its pins and region as plain values (Region is null until the
// first MoveToRegion), MapSpan works out its corner from centre and radius, and Geocoder answers
// with an address text made from the position. Only the members SeltaVik calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public struct Distance
    {
        const double MetersPerMile = 1609.344;

        public double Meters { get; private set; }

        public static Distance FromMiles(double miles)
        {
            return new Distance { Meters = miles * MetersPerMile };
        }
    }

    public sealed class MapSpan
    {
        const double MetersPerDegree = 111320;

        public Position Center { get; private set; }
        public double LatitudeDegrees { get; private set; }
        public double LongitudeDegrees { get; private set; }

        /// <summary>The north-west corner of the span.</summary>
        public Position FarLeft => new Position(Center.Latitude + LatitudeDegrees / 2, Center.Longitude - LongitudeDegrees / 2);

        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            var latitudeDegrees = 2 * radius.Meters / MetersPerDegree;
            var cos = Math.Cos(center.Latitude * Math.PI / 180);
            return new MapSpan
            {
                Center = center,
                LatitudeDegrees = latitudeDegrees,
                LongitudeDegrees = cos > 1e-9 ? Math.Min(360, latitudeDegrees / cos) : 360
            };
        }
    }

    public class Pin
    {
        public string Label { get; set; }
        public string Address { get; set; }
        public Position Position { get; set; }
    }

    public sealed class UiSettings
    {
        public bool ZoomGesturesEnabled { get; set; }
        public bool ZoomControlsEnabled { get; set; }
        public bool ScrollGesturesEnabled { get; set; }
    }

    public class Map : View
    {
        public IList<Pin> Pins { get; } = new List<Pin>();
        public MapSpan Region { get; private set; }
        public bool MyLocationEnabled { get; set; }
        public UiSettings UiSettings { get; } = new UiSettings();

        public void MoveToRegion(MapSpan mapSpan, bool animate = true)
        {
            Region = mapSpan;
        }
    }

    public sealed class Geocoder
    {
        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
        {
            IEnumerable<string> addresses = new[]
            {
                string.Format(CultureInfo.InvariantCulture, "{0:0.0000} {1}, {2:0.0000} {3}",
                    Math.Abs(position.Latitude), position.Latitude < 0 ? "S" : "N",
                    Math.Abs(position.Longitude), position.Longitude < 0 ? "W" : "E")
            };
            return Task.FromResult(addresses);
        }
    }
}
