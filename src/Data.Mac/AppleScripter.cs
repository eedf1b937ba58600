using Foundation;
using Solsalor.Data.Mac.Interfaces;

namespace Solsalor.Data.Mac
{
    public class AppleScripter : IAppleScripter
    {
        // The script's result as text, or "" with the error message in error.
        public string RunScript(string script, out string error)
        {
            error = "";
            var result = new NSAppleScript(script).ExecuteAndReturnError(out NSDictionary errorInfo);
            if (errorInfo != null)
            {
                error = errorInfo["NSAppleScriptErrorMessage"];
                return "";
            }
            return result.StringValue ?? "";
        }
    }
}
