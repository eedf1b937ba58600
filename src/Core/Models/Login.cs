/*
 * A stored login: a username and a mail address list, empty by default.
 */
using System.Collections.Generic;

namespace Solsalor.Core.Models
{
    public class Login
    {
        public string Username { get; set; }

        public List<string> ValidMailAdresses { get; set; } = new List<string>();
    }
}
