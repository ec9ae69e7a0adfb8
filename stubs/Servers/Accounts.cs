// Stand-in for the game's account server page adduser.php (own code, written from SignIn's calls):
// an empty reply means the account was made, any other reply is the message the game shows.
// Accounts are kept under the data folder, in AccountServer/ (an ES2 entry: one JSON object of tags).
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Servers
{
    public sealed partial class WebServer
    {
        sealed class Account
        {
            public string Email, Password;
            public int AccountType;
        }

        // Accounts by username, kept plain under the data folder, so that a later run knows them.
        const string AccountList = "AccountServer/accounts.txt?tag=accounts";

        [Page("adduser.php")]
        string AddUser(NameValueCollection q)
        {
            string email = q["email"], password = q["password"], username = q["username"], type = q["accounttype"];
            int accountType;
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(username) || !int.TryParse(type, out accountType))
                return "Missing fields";
            if (!HashOk(q["hash"], email, password, username, type)) return "Wrong hash";
            Dictionary<string, Account> accounts = ES2.Exists(AccountList) ? ES2.Load<Dictionary<string, Account>>(AccountList) : new Dictionary<string, Account>();
            if (accounts.ContainsKey(username)) return "Username already exist";
            foreach (Account a in accounts.Values)
                if (a.Email == email) return "Email already registered";
            accounts[username] = new Account { Email = email, Password = password, AccountType = accountType };
            ES2.Save(accounts, AccountList);
            return "";
        }
    }
}
