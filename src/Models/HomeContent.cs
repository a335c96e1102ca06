/*
 * Pairs an image address with a display name.
 */
namespace SeltaVik.Models
{
    public class HomeContent
    {
        public string ImageUrl { get; set; }
        public string Name { get; set; }
    }
}
