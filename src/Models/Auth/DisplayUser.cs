/*
 * Plain property bag describing a user for display, pairing user and device identifiers.
 */
namespace SeltaVik.Models.Auth
{
    public class DisplayUser
    {
        public string DisplayName { get; set; }
        public string UserId { get; set; }
        public string DeviceId { get; set; }
        public string FirstName { get; set; }
    }
}
