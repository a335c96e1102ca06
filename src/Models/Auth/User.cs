namespace SeltaVik.Models.Auth
{
    /// <summary>
    /// A signed-in user as the users endpoint returns it.
    /// </summary>
    public class User
    {
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
