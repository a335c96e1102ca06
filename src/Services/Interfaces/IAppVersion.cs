/*
 * Exposes version and build identifiers as two separate strings.
 */
namespace SeltaVik.Services.Interfaces
{
    public interface IAppVersion
    {
        string GetVersion();

        string GetBuild();
    }
}
