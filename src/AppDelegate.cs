/*
 * Acts as the Cocoa application delegate for an MvvmCross Mac app. On launch it builds the
 * presenter, runs Setup, starts the app and installs a status-bar menu whose items reopen windows,
 * check for updates, run a diagnosis or quit. The diagnosis path empties a Diagnosis folder under
 * ~/Library and marks diagnosis mode in the saved settings. It then logs permission and access
 * probes, restarts the app and runs a full sync, clears the mark, and writes a results file that
 * the final alert can mail, copy or reveal. Every folder and feed choice branches on
 * App.IsMelvalinApp.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using AppKit;
using Foundation;
using I18NPortable;
using Solsalor.Core;
using Solsalor.Core.Interfaces;
using Solsalor.Core.Models;
using Solsalor.Data.Mac;
using Solsalor.Data.Mac.Interfaces;
using Solsalor.Data.Mac.Native;
using MvvmCross.Core.ViewModels;
using MvvmCross.Mac.Platform;
using MvvmCross.Platform;
using Plugin.Clipboard;
using Plugin.DeviceInfo;
using Sparkle;

namespace Solsalor.Mac
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under the name AppDelegate, so the
    /// native side can instantiate it as the delegate.
    /// </summary>
    [Register ("AppDelegate")]
    public class AppDelegate : MvxApplicationDelegate
    {	
        /// <summary>
        /// Set in DidFinishLaunching and read by ApplicationShouldHandleReopen, so reopen handling
        /// relies on launch having finished first.
        /// </summary>
        MacPresenter presenter;
        /// <summary>
        /// Reassigned from the container on every checkPermissions and checkAccess call rather than
        /// once at launch.
        /// </summary>
        IAppleScripter scripter;
        /// <summary>
        /// Assigned at the end of DidFinishLaunching; only Daignosis reads it, and only when a menu
        /// item is clicked after launch.
        /// </summary>
        IAppSettingsManager appSettingsManager;
        /// <summary>
        /// Created once by UpdateStatusBar and kept, so later calls to that method only replace the
        /// menu.
        /// </summary>
        public AppKit.NSStatusItem StatusBar { get; set; }

        public AppDelegate ()
        {

        }

        /// <summary>
        /// Order matters: Setup.Initialize must run before any Mvx.Resolve, because the resolves
        /// below depend on what setup registers.
        /// </summary>
        public override void DidFinishLaunching (Foundation.NSNotification notification)
        {
            presenter = new MacPresenter (this);
            // Set before Setup is built, so the presenter already has the flag when the app start
            // runs.
            presenter.StartHidden = true;
            var setup = new Setup (this, presenter);
            setup.Initialize ();

            var startup = Mvx.Resolve<IMvxAppStart> ();
            startup.Start ();

            // Only this variant forces a default language; the other keeps whatever the language
            // helper picks on its own.
            if ( App.IsMelvalinApp)
            {
                var languageHelper = Mvx.Resolve<ILanguageHelper>();
                languageHelper.SetDefaultLanguage("en-US");
            }

            // The status item is built before appSettingsManager is assigned; this is fine because
            // its menu actions read the field only later, when clicked.
            UpdateStatusBar ();
            appSettingsManager = Mvx.Resolve<IAppSettingsManager> ();
        }

        public void CheckForUpdate ()
        {
            // Stops native object initialisation failures from being raised as managed exceptions
            // while the updater types are loaded.
            ObjCRuntime.Class.ThrowOnInitFailure = false;
            // Reads the update feed stored in user defaults under SUFeedURL.
            var url = NSUserDefaults.StandardUserDefaults.StringForKey ("SUFeedURL");
            if (App.IsMelvalinApp)
            {
                // Whatever was stored, url ends up equal to this variant's fixed feed; the value
                // is written back only when it differed, so defaults are corrected for later
                // launches.
                if (string.IsNullOrWhiteSpace(url ) || url != "https://updates-b.example/downloads/sigmacauto/appcast.xml")
                {
                    url = "https://updates-b.example/downloads/sigmacauto/appcast.xml";
                    NSUserDefaults.StandardUserDefaults.SetString(url, "SUFeedURL");
                }

            }
            else
            {
                //check if update link available. if not, set manually to default
                if (string.IsNullOrWhiteSpace(url ) || url != "https://updates-a.example/downloads/easysyncmacauto/appcast.xml")
                {
                    url = "https://updates-a.example/downloads/easysyncmacauto/appcast.xml";
                    NSUserDefaults.StandardUserDefaults.SetString(url, "SUFeedURL");
                }
            }


            //check update with updater
            var updater = SUUpdater.SharedUpdater;
            // The feed is pushed to the shared updater on every check, so a changed defaults entry
            // cannot redirect this call.
            updater.FeedURL = new NSUrl(url);
            updater.CheckForUpdates(this);
        }

        /// <summary>
        /// Returns true only when the presenter owns at least one window; it makes each non-null
        /// one visible and activates the app. With no windows it returns false, leaving AppKit's
        /// default reopen behaviour. The hasVisibleWindows argument is not read.
        /// </summary>
        public override bool ApplicationShouldHandleReopen (NSApplication sender, bool hasVisibleWindows)
        {
            if (presenter.PresenterWindows.Any ()) {
                foreach (var window in presenter.PresenterWindows) {
                    if (window != null) {
                        window.IsVisible = true;
                    }
                }

                NSApplication.SharedApplication.ActivateIgnoringOtherApps (true);
                return true;
            }

            return false;
        }

        [Obsolete]
        internal void UpdateStatusBar ()
        {
            // The status item and its image are created only on the first call.
            if (StatusBar == null) {
                StatusBar = NSStatusBar.SystemStatusBar.CreateStatusItem (NSStatusItemLength.Variable);
                StatusBar.Image = NSImage.ImageNamed ("StatusBarIcon");

                if (App.IsMelvalinApp)
                {
                    // Replaces the image set just above, so this variant shows its own icon.
                    StatusBar.Image = NSImage.ImageNamed("MelvalinAppIcon");
                }

                StatusBar.HighlightMode = true;
            }

            // A new menu is built on every call, so titles are translated at call time.
            var menu = new NSMenu ();
            // The Show item calls the reopen handler directly; the visibility it computes is
            // passed in but ignored by that handler.
            menu.AddItem (new NSMenuItem ("Show".Translate(), (x, y) => this.ApplicationShouldHandleReopen (NSApplication.SharedApplication, NSApplication.SharedApplication.Windows.Any (d => d.IsVisible))));
            menu.AddItem (new NSMenuItem ("Update".Translate(), (x, y) => CheckForUpdate ()));
            menu.AddItem (new NSMenuItem ("Diagnosis".Translate(), (x, y) => Daignosis ()));
            // Terminate goes through NSApplication, so the normal termination sequence of the app
            // runs.
            menu.AddItem (new NSMenuItem ("Exit".Translate(), (x, y) => NSApplication.SharedApplication.Terminate (this)));
            StatusBar.Menu = menu;
        }

        [Obsolete]
        public async void Daignosis()
        {

            // Brings the app to the front so the start alert is not hidden behind other
            // applications.
            NSApplication.SharedApplication.ActivateIgnoringOtherApps(true);
            var alertHelper = Mvx.Resolve<IAlertHelper>();

            var messageText = "Diagnosis_Initial_Alert".Translate();
            var buttons = new List<string>();
            buttons.Add("Start");
            buttons.Add("Cancel_DButton".Translate());
            // Offers a start button and a translated cancel button; the subtitle and the trailing
            // 0 are passed through to the alert helper.
            var returnValue = alertHelper.ShowAlert(messageText, buttons, "Diagnosis_Signature_Subtitel".Translate(), 0);

            // Any return value above 1000 ends the method before anything on disk or in settings
            // changes.
            if (returnValue > 1000) return;

            string folder = "";
            if (App.IsMelvalinApp)
            {
                // The same variant-dependent folder is rebuilt in SetupData, OpenFileLocation,
                // CopyClipboard and OpenMail, so all of them must stay in step.
                folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis");
            }
            else
            {
                folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis");
            }

            //delete old file
            if (Directory.Exists(folder))
            {
                // Deletes only files directly inside the folder; subfolders and the folder itself
                // remain. A missing folder is skipped.
                IEnumerable<string> files = Directory.EnumerateFiles(folder);
                foreach (string file in files)
                {
                    File.Delete(file);
                }
            }

            NSApplication.SharedApplication.ActivateIgnoringOtherApps(true);

            // The diagnosis flag is saved before the probes and the sync, so any code that reads
            // settings during this run sees it set.
            var settings = appSettingsManager.GetSettings();
            settings.Daignosis = true;
            appSettingsManager.SaveSettings(settings);
            Mvx.Trace("Diagnosis Operation Started");

            // Both probes report their outcomes only through Mvx.Error and Mvx.Trace calls, which
            // become part of the diagnosis output.
            checkPermissions();
            checkAccess();

            //reset app
            var startup = Mvx.Resolve<IMvxAppStart>();
            // Starts the app again so the sync below runs against a fresh start.
            startup.Start();

            var syncTimer = Mvx.Resolve<ISyncTimer>();
            syncTimer.Start(true);
            var syncService = Mvx.Resolve<ISyncService>();
            // Awaits a sync with all three flags set to true; the method continues on the status
            // code it returns.
            var result = await syncService.Sync(true, true, true);

            //set return code after server response
            if (result == SolsalorStatusCodes.ServerError)
            {
                Mvx.Error("ServerError at setup emails with script");
                Mvx.Error("ServerError at setup emails with script. CODE E509");
            }else if(result == SolsalorStatusCodes.UnkownError)
            {
                Mvx.Error("UnkownError at setup emails with script");
                Mvx.Error("UnkownError at setup emails with script. CODE E510");
            }else if (result == SolsalorStatusCodes.NoSignaturesAndCampaigns)
            {
                Mvx.Error("No Signatures And Campaigns");
                Mvx.Error("No Signatures And Campaigns. CODE E506");
            }

            Mvx.Trace("Diagnosis Operation Ended");
            // Clears the flag on the same settings object fetched earlier and saves it again,
            // whatever the sync returned.
            settings.Daignosis = false;
            appSettingsManager.SaveSettings(settings);

            Mvx.Trace("");

            NSApplication.SharedApplication.ActivateIgnoringOtherApps(true);

            // Builds the results file from whatever log files are in the folder at this moment.
            SetupData();

            var completeAlertHelper = Mvx.Resolve<IAlertHelper>();
            var completeMessage = "Diagnosis_Complete_Alert".Translate();
            var buttons2 = new List<string>();
            buttons2.Add("Send_DButton".Translate());
            buttons2.Add("Copy_DButton".Translate());
            buttons2.Add("Open_DButton".Translate());
            buttons2.Add("Cancel_DButton".Translate());
            var returnDiagnosisComplete = completeAlertHelper.ShowAlert(completeMessage, buttons2, "Diagnosis_Complete_AlertSubTitle".Translate(), 0);

            // Return values 1000, 1001 and 1002 select mail, clipboard and reveal; any other
            // value, including cancel, ends without further action.
            if (returnDiagnosisComplete == 1000)
            {
                OpenMail();
                return;
            }

            if (returnDiagnosisComplete == 1001)
            {
                CopyClipboard();
                return;
            }

            if (returnDiagnosisComplete == 1002)
            {
                OpenFileLocation();
                return;
            }

        }

        public void SetupData()
        {
            string syncLog = "";
            string errors = "";

            string folder = "";
            if (App.IsMelvalinApp)
            {
                folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis");
            }
            else
            {
                folder = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis");
            }

            //read old files
            if (Directory.Exists(folder))
            {
                IEnumerable<string> files = Directory.EnumerateFiles(folder);
                foreach (string file in files)
                {

                    // Matching is by substring of the full path. If several files match, the last
                    // one enumerated wins, because each match overwrites the variable.
                    if (file.Contains("Diagnosis-log"))
                    {
                        syncLog = File.ReadAllText(file);
                    }
                    else if (file.Contains("Errors.txt"))
                    {
                        errors = File.ReadAllText(file);
                    }

                }
            }

            string resultsFilePath = "";
            if (App.IsMelvalinApp)
            {
                resultsFilePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis", "Diagnosis-Results.txt");
            }
            else
            {
                resultsFilePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis", "Diagnosis-Results.txt");
            }

            var appContext = Mvx.Resolve<IAppContext> ();
            var email = "";
            // The login is fetched once here for the count and again inside the loop for each
            // entry.
            var adresses = Mvx.Resolve<ILoginSessionManager>().GetLogin().ValidMailAdresses;
            // Addresses are separated by ", "; a null entry adds only its separator.
            for (int i = 0; i < adresses.Count; i++)
            {
                // For example, two addresses a@x and b@y give "a@x, b@y".
                email += (i > 0 ? ", " : "") + Mvx.Resolve<ILoginSessionManager>().GetLogin().ValidMailAdresses[i]?.ToString();
            }

            var results = "App Version : " + appContext.Version + "\nMac Version : " + CrossDeviceInfo.Current.Version + "\nUsername : " + appContext.Username + "\nEmail : " + email + "\n";
            // AppendAllText creates the file if it is missing but needs the Diagnosis folder to
            // exist. It appends, so calling it twice without the clean-up in Daignosis adds a
            // second block.
            System.IO.File.AppendAllText(resultsFilePath, "Date Created: " + DateTime.Now.ToString() + "\n\nUser Information:\n\n" + results + "\n\nResults: \n\n" + errors + "\n\nDiagnosis Log: \n\n" + syncLog);
        }

        public void OpenFileLocation()
        {
            if (App.IsMelvalinApp)
            {
                // An empty root path asks the workspace to open a file viewer with the given
                // Diagnosis folder selected.
                AppKit.NSWorkspace.SharedWorkspace.SelectFile(System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis"), "");
            }
            else
            {
                AppKit.NSWorkspace.SharedWorkspace.SelectFile(System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis"), "");
            }
        }

        public void CopyClipboard()
        {
            string file = "";
            string text = "";
            if (App.IsMelvalinApp)
            {
                file = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis", "Diagnosis-Results.txt");
            }
            else
            {
                file = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis", "Diagnosis-Results.txt");
            }

            // When no results file exists, nothing is copied and no message is shown.
            if (System.IO.File.Exists(file))
            {
                text = System.IO.File.ReadAllText(file);
                CrossClipboard.Current.SetText(text);
            }
        }

        public void OpenMail()
        {
            var appContext = Mvx.Resolve<IAppContext>();
            
            var email = "";
            // Builds the same comma-separated address list as SetupData.
            var adresses = Mvx.Resolve<ILoginSessionManager>().GetLogin().ValidMailAdresses;
            for (int i = 0; i < adresses.Count; i++)
            {
                email += (i > 0 ? ", " : "") + Mvx.Resolve<ILoginSessionManager>().GetLogin().ValidMailAdresses[i]?.ToString();
            }

            var error = "";
            var errorsFilePath = "";

            if (App.IsMelvalinApp)
            {
                errorsFilePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis", "Errors.txt");
            }
            else
            {
                errorsFilePath = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis", "Errors.txt");
            }

            if (System.IO.File.Exists(errorsFilePath))
            {
                // The errors file is included in the mail body only when it exists; otherwise that
                // section is empty.
                error = "Diagnostic Results: \n\n " + System.IO.File.ReadAllText(errorsFilePath);
            }

            // Left empty, yet the script below still adds a cc recipient with this empty address.
            var ccAddress = "";
            var body = "App Version : "+appContext.Version+"\n Mac Version : "+CrossDeviceInfo.Current.Version+"\n Username : "+appContext.Username+"\n Email : "+email+"\n\n\n "+ error +" \n\n\n" ;
            var adress = "help@support.example";
            var subject = "Diagnostic Data";
            string Attachment = "";

            if (App.IsMelvalinApp)
            {
                // The attachment is the whole Diagnosis folder path, not a single file.
                Attachment = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "Melvalin Signatures", "Diagnosis");
            }
            else
            {
                Attachment = System.IO.Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", "solsalor", "Diagnosis");
            }

            var script = "tell application \"Mail\"\n";
            // Every value is escaped before it is placed between AppleScript quotes, so quotes or
            // backslashes in the body, such as those read from the errors file, cannot end the
            // string literal early.
            script += "set theSubject to \"" + EscapeForAppleScript(subject) + "\"\n";
            script += "set theContent to \"" + EscapeForAppleScript(body) + "\"\n";
            script += "set theAddress to \"" + EscapeForAppleScript(adress) + "\"\n";
            script += "set theccAddress to \"" + EscapeForAppleScript(ccAddress) + "\"\n";
            script += "set theAttachmentFile to \"" + EscapeForAppleScript(Attachment) + "\"\n";
            script += "set msg to make new outgoing message with properties {subject:theSubject, content:theContent, visible:true}\n";
            script += "tell msg to make new to recipient at end of every to recipient with properties {address:theAddress}\n";
            script += "tell msg to make new cc recipient at end of every cc recipient with properties {address:theccAddress}\n";
            script += "tell msg to make new attachment with properties {file name:theAttachmentFile}\n";
            script += "set color of words of msg to {255, 255, 255}\n";
            script += "set color of character of msg to {255, 255, 255}\n";
            script += "activate\n";
            script += "end tell";
            var applescript = new NSAppleScript(script);
            // execute apple script
            var returnvalue = new NSDictionary();
            // ExecuteAndReturnError fills returnvalue with error details on failure and leaves it
            // null on success, so null is the success test below.
            applescript.ExecuteAndReturnError(out returnvalue);

            //failed
            if (returnvalue != null)
            {
                // One variant shows a fixed English message, while the other uses a translated
                // key; both offer a single OK button.
                if (App.IsMelvalinApp)
                {
                    var alertHelper = Mvx.Resolve<IAlertHelper>();
                    var messageText = "Melvalin hasn't rights for automation of Apple Mail. Please refresh or create these rights within the settings.\r\n\r\nHint: Sometimes it's needed to renew the right by remove and add it again.";
                    var buttons = new List<string>();
                    buttons.Add("ERROR_OK".Translate());
                    alertHelper.ShowAlert(messageText, buttons);
                }
                else
                {
                    var alertHelper = Mvx.Resolve<IAlertHelper>();
                    var messageText = "ERROR_RIGHT_SCRIPT_MAIL".Translate();
                    var buttons = new List<string>();
                    buttons.Add("ERROR_OK".Translate());
                    alertHelper.ShowAlert(messageText, buttons);
                }

            }

        }

        /// <summary>
        /// Backslashes are doubled before quotes are escaped. Reversing the order would double the
        /// backslash just added for each quote. For example, say "hi" becomes say \"hi\". A null
        /// value becomes an empty string.
        /// </summary>
        static string EscapeForAppleScript(string value)
        {
            if (value == null)
                return "";
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }


        [Obsolete]
        public void checkPermissions()
        {

            scripter = Mvx.Resolve<IAppleScripter>();

            //test autostart
            var autostartFolder = AppDomain.CurrentDomain.BaseDirectory.Replace("/Contents/MonoBundle/", string.Empty);
            var autoStart = Solsalor.Data.Mac.Native.HelperTools.AddStartAtLogin(autostartFolder);
            if (!autoStart)
            {
                Mvx.Error("Autostart couldn't be activated.");
                Mvx.Error("E503 (Autostart Automation Permission: NO)");
            }
            else
            {
                // Both the YES and NO outcomes go through Mvx.Error, so every probe result ends up
                // in the same error output.
                Mvx.Error("E503 (Autostart Automation Permission: YES)");
            }

            //Apple mail script test
            try
            {
                var error = string.Empty;
                var errorstring = string.Empty;
                var script = Solsalor.Data.Mac.ResourceReader.GetResource("Solsalor.Data.Mac.Apple-Mail-Get-EMail-Without-Check.txt");
                // The returned addresses are not used; a non-blank error string alone marks the
                // permission as missing.
                var emailAdresses = scripter.RunScript(script, out error);
                
                if (!string.IsNullOrWhiteSpace(error))
                {
                    Mvx.Error("E504 (Apple Mail Automation Permission: NO)");
                }
                else
                {
                    Mvx.Error("E504 (Apple Mail Automation Permission: YES)");
                }

            
                // The inline script collects name:address pairs for each account kind it lists,
                // keeping only primary accounts of the exchange kind. Again only the error string
                // is checked.
                var emailError = scripter.RunScript(
                        "tell application \"Microsoft Outlook\"\n" +
                        "set email_accounts to { }\n" +
                        "repeat with emailAccount in imap accounts \n" +
                        "  set end of email_accounts to (name of emailAccount) & \":\" & (email address of emailAccount)\n" +
                        "end repeat\n" +
                        "repeat with emailAccount in exchange accounts \n" +
                        "  if exchange type of emailAccount is equal to primary account then \n" +
                        "  \tset end of email_accounts to (name of emailAccount) & \":\" & (email address of emailAccount)\n" +
                        "  end if\n" +
                        "end repeat\n" +
                        "repeat with emailAccount in pop accounts \n" +
                        "  set end of email_accounts to (name of emailAccount) & \":\" & (email address of emailAccount)\n" +
                        "end repeat\n" +
                        "repeat with emailAccount in ldap accounts \n" +
                        "  set end of email_accounts to (name of emailAccount) & \":\" & (email address of emailAccount)\n" +
                        "end repeat\n" +
                        "email_accounts\n" +
                        "end tell"
                    , out errorstring);

                //microsoft outlook script test
                if (!string.IsNullOrWhiteSpace(errorstring))
                {

                    Mvx.Error("E505 (Microsoft Outlook Automation Permission: NO)");
                }
                else
                {
                    Mvx.Error("E505 (Microsoft Outlook Automation Permission: YES)");
                }


            }
            catch (Exception ex)
            {
                // An exception from reading the resource or from either script logs this one line
                // and skips any probe not yet reached.
                Mvx.Error("Outlook - Error at get email adresses: " + ex);
            }

            
        }

        [Obsolete]
        public void checkAccess()
        {
            scripter = Mvx.Resolve<IAppleScripter>();
            var appContext = Mvx.Resolve<IAppContext>();
            var error = "";
            //Test signatures
            string sigscript = "";
            if (App.IsMelvalinApp)
            {
                // Both branches load the same resource and fill the {0} placeholder with
                // IsFirstSync as "True" or "False".
                sigscript = Solsalor.Data.Mac.ResourceReader.GetResource("Solsalor.Data.Mac.Outlook-Get-Selected-Signatures.txt").Replace("{0}", appContext.IsFirstSync.ToString());
            }
            else
            {
                sigscript = Solsalor.Data.Mac.ResourceReader.GetResource("Solsalor.Data.Mac.Outlook-Get-Selected-Signatures.txt").Replace("{0}", appContext.IsFirstSync.ToString());
            }

            var retStrObject = scripter.RunScript(sigscript, out error);
            Mvx.Trace("Start reading Selected Signatures from: " + retStrObject);
            // Each match is an opening bracket followed by non-bracket text; for example, "[Sig
            // A],[Sig B]" gives two matches, "[Sig A" and "[Sig B".
            var pattern = new Regex("(\\[[^\\]]+)");
            var matches = pattern.Matches(retStrObject);
            // Zero matches logs both E502 and E511; one or more matches logs only the positive
            // E502 line.
            if (matches.Count == 0)
            {
                Mvx.Error("E502 (Outlook Signatures are not available)");
                Mvx.Error("E511 (Check the Signature Accessibility Permission)");
            }
            else
            {
                Mvx.Error("E502 (Outlook Signatures are available and Accessibility Permission status: YES)");
            }

            //permission for access to .mail folder
            try
            {
       
                string path = System.Environment.GetEnvironmentVariable("HOME");
                path = System.IO.Path.Combine(path, "Library/Mail/");
                // Listing ~/Library/Mail succeeds only with access to it. If the folder holds no
                // subfolders, Last throws and the probe also logs NO.
                var dir = Directory.GetDirectories(path).OrderBy(d => d).Last();
                Mvx.Error("E501 (Full Disk Permission: YES)");
            }
            catch
            {
                Mvx.Error("E501 (Full Disk Permission: NO)");
            }
        }

        /// <summary>
        /// No outlets are held, so there is nothing to release.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
        }
    }
}
