/*
 * Holds a device identifier in one public field rather than a property.
 */
namespace SeltaVik.Models.Auth
{
    public class DeviceIdObject
    {
        public string DeviceId;
    }
}
