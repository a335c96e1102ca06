// Stand-in for Xam.Plugin.Geolocator, which is not served here: only the Position type that
// SeltaVik's ILocationService names.
namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
