/*
 * Checks the error codes that a Diagnosis run writes to Errors.txt when sync reaches no server, or
 * reaches one whose user has no data.
 */
using System.IO;
using Xunit;

namespace Solsalor.Tests
{
    // The sync results that the Diagnosis logs; Success is in DiagnosisTests.
    public class SyncTests
    {
        [Fact]
        public void SyncWithoutTheServerGivesServerError()
        {
            using (var app = new AppRunner())
            {
                // A free port with no server behind it makes the sync fail with E509.
                app.SignIn("anna", "http://127.0.0.1:" + SignatureServer.FreePort() + "/");
                app.Run("Diagnosis\nStart\n");
                Assert.Contains("CODE E509", File.ReadAllText(Path.Combine(app.Diagnosis, "Errors.txt")));
            }
        }

        [Fact]
        public void SyncOfAUserWithNothingGivesNoSignaturesAndCampaigns()
        {
            using (var server = new SignatureServer())
            using (var app = new AppRunner())
            {
                app.SignIn("ben", server.Url);
                app.Run("Diagnosis\nStart\n");
                Assert.Contains("CODE E506", File.ReadAllText(Path.Combine(app.Diagnosis, "Errors.txt")));
                // For a user with nothing, no script creating a signature may appear in the log.
                Assert.DoesNotContain("make new signature", File.ReadAllText(app.ScriptsLog));
            }
        }
    }
}
