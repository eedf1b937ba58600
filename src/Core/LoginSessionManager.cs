using System.IO;
using System.Text.Json;
using Solsalor.Core.Interfaces;
using Solsalor.Core.Models;

namespace Solsalor.Core
{
    public class LoginSessionManager : ILoginSessionManager
    {
        // Login.json in the app folder; an empty login when it is missing.
        public Login GetLogin()
        {
            var file = Path.Combine(App.AppFolder, "Login.json");
            return File.Exists(file) ? JsonSerializer.Deserialize<Login>(File.ReadAllText(file)) : new Login();
        }
    }
}
