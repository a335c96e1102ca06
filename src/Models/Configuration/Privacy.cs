/*
 * Carries the single PrivacyMode flag exchanged with the device privacy endpoint.
 */
namespace SeltaVik.Models.Configuration
{
	public class Privacy
    {
		public bool PrivacyMode { get; set; }
	}
}
