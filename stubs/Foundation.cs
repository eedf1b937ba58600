// Stand-in for macOS Foundation and ObjCRuntime (a host that cannot run here).
// NSAppleScript hands its source to the osascript found on PATH.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Foundation
{
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
        }
    }

    public class NSNotification
    {
    }

    /// <summary>
    /// Values live only in memory for this run, whereas NSUserDefaults keeps them across launches.
    /// </summary>
    public class NSUserDefaults
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults();

        public string StringForKey(string key)
        {
            return values.TryGetValue(key, out string value) ? value : null;
        }

        public void SetString(string value, string key)
        {
            values[key] = value;
        }
    }

    public class NSUrl
    {
        public NSUrl(string url)
        {
            AbsoluteString = url;
        }

        public string AbsoluteString { get; }
    }

    public class NSDictionary : Dictionary<string, string>
    {
    }

    public class NSAppleEventDescriptor
    {
        public string StringValue { get; set; }
    }

    public class NSAppleScript
    {
        readonly string source;

        public NSAppleScript(string source)
        {
            this.source = source;
        }

        // The error dictionary stays null on success; on failure the result is null.
        public NSAppleEventDescriptor ExecuteAndReturnError(out NSDictionary errorInfo)
        {
            errorInfo = null;
            string message;
            try
            {
                var info = new ProcessStartInfo("osascript")
                {
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                using (var process = Process.Start(info))
                {
                    process.StandardInput.Write(source);
                    process.StandardInput.Close();
                    var output = process.StandardOutput.ReadToEnd();
                    var errors = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode == 0)
                    {
                        return new NSAppleEventDescriptor { StringValue = output.TrimEnd('\n') };
                    }
                    message = "osascript exited with " + process.ExitCode + ": " + errors.Trim();
                }
            }
            catch (Exception ex)
            {
                message = ex.Message;
            }
            errorInfo = new NSDictionary { { "NSAppleScriptErrorMessage", message } };
            return null;
        }
    }
}

namespace ObjCRuntime
{
    public static class Class
    {
        /// <summary>
        /// Has no effect here; in Xamarin.Mac it makes a failed native init throw.
        /// </summary>
        public static bool ThrowOnInitFailure { get; set; }
    }
}
