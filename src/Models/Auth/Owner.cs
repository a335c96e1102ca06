namespace SeltaVik.Models.Auth
{
    /// <summary>
    /// A person whose device a caregiver may follow, as the owners endpoint returns it.
    /// </summary>
    public class Owner
    {
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DeviceId { get; set; }
    }
}
