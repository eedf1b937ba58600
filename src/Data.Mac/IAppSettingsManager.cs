/*
 * Settings storage that SyncService resolves and DiagnosisTrace receives.
 */
using Solsalor.Core.Models;

namespace Solsalor.Data.Mac
{
    public interface IAppSettingsManager
    {
        Settings GetSettings();

        void SaveSettings(Settings settings);
    }
}
