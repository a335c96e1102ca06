/*
 * Authentication contract: email-password login returning a string, a login-state check, the
 * current user id, and logout.
 */
using System.Threading.Tasks;

namespace SeltaVik.Modules
{
    public interface IFirebase
    {
        Task<string> LoginWithEmailPassword(string email, string password);
        bool IsUserLoggedIn();
        string UserId { get; }
        void Logout();
    }
}
