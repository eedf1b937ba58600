namespace Solsalor.Core.Models
{
    public class Settings
    {
        public bool Daignosis { get; set; }

        // Settings.json points this at the signature server.
        public string ServerUrl { get; set; } = "https://signatures.example/";
    }
}
