/*
 * Builds a feed URL from the stored server URL and the login's username, downloads its JSON and,
 * when setup is asked, turns each signature into a Mail script run through the registered
 * scripter. A failing script is logged through Mvx.Error, and the loop goes on to the next
 * signature. A non-success status or an HttpRequestException gives ServerError; any other
 * exception gives UnkownError. Only a run that reaches Success clears IsFirstSync on the app
 * context.
 */
using System;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Solsalor.Core;
using Solsalor.Core.Interfaces;
using Solsalor.Data.Mac.Interfaces;

namespace Solsalor.Data.Mac
{
    // Fetches the user's signatures and campaigns and puts the signatures into Apple Mail.
    public class SyncService : ISyncService
    {
        static readonly HttpClient client = new HttpClient();

        public async Task<SolsalorStatusCodes> Sync(bool signatures, bool campaigns, bool setupEmails)
        {
            try
            {
                // The server URL must end in a slash; with user "a b" the path ends
                // signatures/a%20b.json, and a null username throws, giving UnkownError.
                var url = Mvx.Resolve<IAppSettingsManager>().GetSettings().ServerUrl + "signatures/" + Uri.EscapeDataString(Mvx.Resolve<ILoginSessionManager>().GetLogin().Username) + ".json";
                var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode)
                {
                    return SolsalorStatusCodes.ServerError;
                }

                var data = JsonNode.Parse(await response.Content.ReadAsStringAsync());
                var signatureList = signatures ? data["signatures"]?.AsArray() : null;
                var campaignList = campaigns ? data["campaigns"]?.AsArray() : null;
                // A list counts as empty when it is unasked, absent or has no items, since a
                // lifted comparison with null is false; signatures off with two campaigns goes on,
                // while both lists empty give NoSignaturesAndCampaigns.
                if (!(signatureList?.Count > 0) && !(campaignList?.Count > 0))
                {
                    return SolsalorStatusCodes.NoSignaturesAndCampaigns;
                }

                if (setupEmails && signatureList != null)
                {
                    foreach (var signature in signatureList)
                    {
                        // A missing name gives null, which the escaper turns into ""; a name that
                        // is not a JSON string throws and ends the whole sync as UnkownError.
                        var name = (string)signature["name"];
                        var script = "tell application \"Mail\"\n" +
                            "make new signature with properties {name:\"" + EscapeForAppleScript(name) + "\", content:\"" + EscapeForAppleScript((string)signature["content"]) + "\"}\n" +
                            "end tell";
                        Mvx.Resolve<IAppleScripter>().RunScript(script, out string error);
                        if (!string.IsNullOrWhiteSpace(error))
                        {
                            Mvx.Error("Signature " + name + " couldn't be set up in Apple Mail: " + error);
                        }
                    }
                }

                Mvx.Resolve<IAppContext>().IsFirstSync = false;
                return SolsalorStatusCodes.Success;
            }
            catch (HttpRequestException)
            {
                // Caught before the general case; the other order would not compile.
                return SolsalorStatusCodes.ServerError;
            }
            catch (Exception)
            {
                return SolsalorStatusCodes.UnkownError;
            }
        }

        // Backslashes first, so the ones added before quotes are not doubled.
        internal static string EscapeForAppleScript(string value)
        {
            // Example: say "hi"\ first becomes say "hi"\\ and then say \"hi\"\\; null becomes "".
            return (value ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
