// Stand-in for the phone project's IFirebase (Firebase sign-in, a sign-in service that is not
// rebuilt): checks the email and password against accounts.json beside the program and answers
// the account's user id; a wrong pair throws.
using Newtonsoft.Json;
using SeltaVik.Modules;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace SeltaVik.Host
{
    public class Firebase : IFirebase
    {
        class Account
        {
            public string Email { get; set; }
            public string Password { get; set; }
            public string UserId { get; set; }
        }

        readonly List<Account> accounts = JsonConvert.DeserializeObject<List<Account>>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "accounts.json")));

        public string UserId { get; private set; }

        public Task<string> LoginWithEmailPassword(string email, string password)
        {
            var account = accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase) && a.Password == password);
            if (account == null)
            {
                throw new UnauthorizedAccessException("The email or password is wrong.");
            }
            UserId = account.UserId;
            return Task.FromResult(UserId);
        }

        public bool IsUserLoggedIn()
        {
            return UserId != null;
        }

        public void Logout()
        {
            UserId = null;
        }
    }
}
