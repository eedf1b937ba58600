namespace Solsalor.Data.Mac.Native
{
    public static class HelperTools
    {
        // Adds the app as a login item through System Events; false when the script fails.
        public static bool AddStartAtLogin(string appPath)
        {
            var script = "tell application \"System Events\" to make login item at end with properties {path:\"" + SyncService.EscapeForAppleScript(appPath) + "\", hidden:true}";
            new AppleScripter().RunScript(script, out string error);
            return string.IsNullOrWhiteSpace(error);
        }
    }
}
