/*
 * Contracts that the core resolves through the Mvx container for alerts, app context, language,
 * login, syncing and the sync timer; Setup registers one instance of each.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Solsalor.Core.Models;

namespace Solsalor.Core.Interfaces
{
    public interface IAlertHelper
    {
        int ShowAlert(string message, List<string> buttons, string informativeText = "", int style = 0);
    }

    public interface IAppContext
    {
        string Version { get; }

        string Username { get; }

        bool IsFirstSync { get; set; }
    }

    public interface ILanguageHelper
    {
        void SetDefaultLanguage(string language);
    }

    public interface ILoginSessionManager
    {
        Login GetLogin();
    }

    public interface ISyncService
    {
        /// <summary>
        /// The three flags choose which parts to sync; SyncService reports every failure through
        /// the returned code rather than by throwing.
        /// </summary>
        Task<SolsalorStatusCodes> Sync(bool signatures, bool campaigns, bool setupEmails);
    }

    public interface ISyncTimer
    {
        void Start(bool restart);
    }
}
