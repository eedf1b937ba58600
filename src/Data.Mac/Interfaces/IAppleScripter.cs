/*
 * Runs AppleScript source; failures come back through the out error.
 */
namespace Solsalor.Data.Mac.Interfaces
{
    public interface IAppleScripter
    {
        string RunScript(string script, out string error);
    }
}
