/*
 * Wires the Mac side into MvvmCross: it supplies the App and a DiagnosisTrace as debug trace, and
 * registers one singleton per service interface in InitializeFirstChance.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Mac.Platform;
using MvvmCross.Platform;
using Solsalor.Core;
using Solsalor.Core.Interfaces;
using Solsalor.Data.Mac;
using Solsalor.Data.Mac.Interfaces;

namespace Solsalor.Mac
{
    public class Setup : MvxMacSetup
    {
        /// <summary>
        /// One instance serves both the trace and the container, so both read the same settings
        /// file.
        /// </summary>
        readonly AppSettingsManager appSettingsManager = new AppSettingsManager();

        public Setup(AppDelegate appDelegate, MacPresenter presenter) : base(appDelegate, presenter)
        {
        }

        protected override MvxApplication CreateApp()
        {
            return new App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DiagnosisTrace(appSettingsManager);
        }

        protected override void InitializeFirstChance()
        {
            Mvx.RegisterSingleton<IAppSettingsManager>(appSettingsManager);
            Mvx.RegisterSingleton<ILanguageHelper>(new LanguageHelper());
            Mvx.RegisterSingleton<IAlertHelper>(new AlertHelper());
            Mvx.RegisterSingleton<ILoginSessionManager>(new LoginSessionManager());
            Mvx.RegisterSingleton<IAppContext>(new ApplicationContext());
            Mvx.RegisterSingleton<IAppleScripter>(new AppleScripter());
            // Order here does not matter to resolution, since SyncService, SyncTimer and
            // ApplicationContext resolve their dependencies only when used, not when built.
            Mvx.RegisterSingleton<ISyncService>(new SyncService());
            Mvx.RegisterSingleton<ISyncTimer>(new SyncTimer());
        }
    }
}
