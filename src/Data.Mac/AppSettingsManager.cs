/*
 * Reads and writes Settings as JSON with System.Text.Json; every read opens the file again, so a
 * save shows on the next GetSettings.
 */
using System.IO;
using System.Text.Json;
using Solsalor.Core;
using Solsalor.Core.Models;

namespace Solsalor.Data.Mac
{
    // Settings.json in the app folder; the defaults when it is missing.
    public class AppSettingsManager : IAppSettingsManager
    {
        static string SettingsFile
        {
            get { return Path.Combine(App.AppFolder, "Settings.json"); }
        }

        public Settings GetSettings()
        {
            return File.Exists(SettingsFile) ? JsonSerializer.Deserialize<Settings>(File.ReadAllText(SettingsFile)) : new Settings();
        }

        public void SaveSettings(Settings settings)
        {
            // File.WriteAllText does not create missing folders, so the app folder is made first.
            Directory.CreateDirectory(App.AppFolder);
            File.WriteAllText(SettingsFile, JsonSerializer.Serialize(settings));
        }
    }
}
