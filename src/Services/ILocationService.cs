/*
 * Asynchronously supplies a Geolocator Position holding latitude and longitude.
 */
namespace SeltaVik.Services
{
    using Plugin.Geolocator.Abstractions;
    using System.Threading.Tasks;

    public interface ILocationService
    {
        Task<Position> GetLatLong();
    }
}
