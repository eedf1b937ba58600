/*
 * Gives the app's assembly version, the current login's username (resolved from the session
 * manager on each read) and a first-sync flag that starts true.
 */
using MvvmCross.Platform;
using Solsalor.Core.Interfaces;

namespace Solsalor.Core
{
    public class ApplicationContext : IAppContext
    {
        public string Version
        {
            get { return typeof(App).Assembly.GetName().Version.ToString(); }
        }

        public string Username
        {
            get { return Mvx.Resolve<ILoginSessionManager>().GetLogin().Username; }
        }

        // True until a sync succeeds.
        public bool IsFirstSync { get; set; } = true;
    }
}
