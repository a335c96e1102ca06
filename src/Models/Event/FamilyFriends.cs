namespace SeltaVik.Models.Event
{
    /// <summary>
    /// A delegate of an owner, as the delegates endpoint returns it.
    /// </summary>
    public class FamilyFriends
    {
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
