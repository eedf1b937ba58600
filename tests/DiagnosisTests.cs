/*
 * Drives the app's Diagnosis menu through AppRunner by feeding menu choices as newline-separated
 * input, then checks what the run leaves behind: the Diagnosis-Results.txt report, the scripts
 * log, the clipboard and the printed output. Tests that sign in either point at a running
 * SignatureServer or at a free port with nothing listening, and the report and mail text differ
 * between those cases. The last test builds DiagnosisTrace directly to check that its log files
 * appear only after the saved setting turns diagnosis on.
 */
using System;
using System.Diagnostics;
using System.IO;
using MvvmCross.Platform;
using Solsalor.Core.Models;
using Solsalor.Data.Mac;
using Solsalor.Mac;
using Xunit;

namespace Solsalor.Tests
{
    public class DiagnosisTests
    {
        [Fact]
        public void DiagnosisSyncsIntoMailAndWritesTheReport()
        {
            using (var server = new SignatureServer())
            using (var app = new AppRunner())
            {
                app.SignIn("anna", server.Url);
                // The run below expects YES on every report line after this setup under the
                // runner's home, while the test without any setup expects NO on each.
                Directory.CreateDirectory(Path.Combine(app.Home, "Library", "Mail", "V10"));
                Directory.CreateDirectory(Path.GetDirectoryName(app.ScriptsLog));
                File.WriteAllText(Path.Combine(Path.GetDirectoryName(app.ScriptsLog), "Microsoft Outlook.txt"), "[Work][Private]");
                app.Run("Diagnosis\nStart\n");

                var scripts = File.ReadAllText(app.ScriptsLog);
                // In this C# literal, \n becomes a real newline and \\\" becomes a backslash and a
                // quote, so the script keeps line breaks as they are but escapes the quotes inside
                // the signature content.
                Assert.Contains("{name:\"Work\", content:\"Anna Berg\nSales, Example Ltd.\n\\\"Call me\\\" at +1 555 0100\"}", scripts);
                Assert.Contains("{name:\"Private\", content:\"Anna\"}", scripts);
                var report = File.ReadAllText(Path.Combine(app.Diagnosis, "Diagnosis-Results.txt"));
                Assert.Matches("^Date Created: .+\n", report);
                // The Mac Version line comes from Environment.OSVersion at test time, so it
                // matches whichever machine runs the test, and both addresses share one
                // comma-separated line.
                Assert.Contains("App Version : 1.0.0.0\nMac Version : " + Environment.OSVersion.Version + "\nUsername : anna\nEmail : anna@work.example, anna@private.example\n", report);
                Assert.Contains("Results: \n\nE503 (Autostart Automation Permission: YES)\nE504 (Apple Mail Automation Permission: YES)\n"
                    + "E505 (Microsoft Outlook Automation Permission: YES)\nE502 (Outlook Signatures are available and Accessibility Permission status: YES)\n"
                    + "E501 (Full Disk Permission: YES)\n\n", report);
                // The log section must begin with the start marker, hold at least one line, and
                // close the file with the end marker and a newline.
                Assert.Matches("Diagnosis Log: \n\nDiagnosis Operation Started\n(.+\n)+Diagnosis Operation Ended\n$", report);
            }
        }

        [Fact]
        public void DiagnosisWithoutRightsReportsThemAndSendShowsTheMailAlert()
        {
            using (var app = new AppRunner())
            {
                var output = app.Run("Diagnosis\nStart\nSend\n", false);
                // Without sign-in or setup, E502 reports the signatures as unavailable, and an
                // extra E511 line comes before E501.
                Assert.Contains("E503 (Autostart Automation Permission: NO)\nE504 (Apple Mail Automation Permission: NO)\n"
                    + "E505 (Microsoft Outlook Automation Permission: NO)\nE502 (Outlook Signatures are not available)\n"
                    + "E511 (Check the Signature Accessibility Permission)\nE501 (Full Disk Permission: NO)\n",
                    File.ReadAllText(Path.Combine(app.Diagnosis, "Diagnosis-Results.txt")));
                // Send still runs after a diagnosis that found no rights, and the missing Mail
                // right shows up as an alert line in the output.
                Assert.Contains("[alert] The app has no rights for automation of Apple Mail.", output);
            }
        }

        [Fact]
        public void CancelWritesNothing()
        {
            using (var app = new AppRunner())
            {
                app.Run("Diagnosis\nCancel\n");
                // Cancel must not create even the app folder, not just leave the report unwritten.
                Assert.False(Directory.Exists(app.AppFolder));
            }
        }

        [Fact]
        public void SendOpensAMailToSupportWithTheReport()
        {
            using (var app = new AppRunner())
            {
                // Nothing listens on this free port, yet Send must still produce a mail script
                // carrying the report.
                app.SignIn("anna", "http://127.0.0.1:" + SignatureServer.FreePort() + "/");
                app.Run("Diagnosis\nStart\nSend\n");
                var scripts = File.ReadAllText(app.ScriptsLog);
                // Taking the text from the last Mail script onward keeps the asserts from matching
                // earlier script entries in the same log.
                var mail = scripts.Substring(scripts.LastIndexOf("tell application \"Mail\""));
                Assert.Contains("set theSubject to \"Diagnostic Data\"", mail);
                // In the mail body, each line after a newline begins with a space, unlike the same
                // lines in the report file.
                Assert.Contains("Username : anna\n Email : anna@work.example, anna@private.example\n", mail);
                Assert.Contains("Diagnostic Results: \n\n E503 (Autostart Automation Permission: YES)", mail);
                Assert.Contains("set theAddress to \"help@support.example\"", mail);
                Assert.Contains("set theAttachmentFile to \"" + app.Diagnosis + "\"", mail);
            }
        }

        [Fact]
        public void CopyPutsTheReportOnTheClipboard()
        {
            using (var app = new AppRunner())
            {
                app.Run("Diagnosis\nStart\nCopy\n");
                var xsel = Process.Start(new ProcessStartInfo("xsel", "-b -o") { RedirectStandardOutput = true });
                // The clipboard text must equal the report file exactly, with nothing added or
                // trimmed.
                Assert.Equal(File.ReadAllText(Path.Combine(app.Diagnosis, "Diagnosis-Results.txt")), xsel.StandardOutput.ReadToEnd());
            }
        }

        [Fact]
        public void OpenShowsTheDiagnosisFolder()
        {
            using (var app = new AppRunner())
            {
                Assert.Contains("[Finder] " + app.Diagnosis + "\n", app.Run("Diagnosis\nStart\nOpen\n"));
            }
        }

        [Fact]
        public void TraceWritesIntoTheDiagnosisFolderOnlyWhileTheSettingIsOn()
        {
            using (var app = new AppRunner())
            {
                // The asserts below read app.Diagnosis, so HOME points at the runner's home before
                // the settings manager and trace are built.
                Environment.SetEnvironmentVariable("HOME", app.Home);
                var appSettingsManager = new AppSettingsManager();
                var trace = new DiagnosisTrace(appSettingsManager);
                trace.Trace(MvxTraceLevel.Error, "before");
                // Before the setting is saved, even an Error-level trace must not create the
                // folder.
                Assert.False(Directory.Exists(app.Diagnosis));

                appSettingsManager.SaveSettings(new Settings { Daignosis = true });
                trace.Trace(MvxTraceLevel.Diagnostic, "step");
                trace.Trace(MvxTraceLevel.Error, "failure");
                // Both trace levels land in Diagnosis-log.txt in call order, while only the
                // Error-level line lands in Errors.txt.
                Assert.Equal("step\nfailure\n", File.ReadAllText(Path.Combine(app.Diagnosis, "Diagnosis-log.txt")));
                Assert.Equal("failure\n", File.ReadAllText(Path.Combine(app.Diagnosis, "Errors.txt")));
            }
        }
    }
}
