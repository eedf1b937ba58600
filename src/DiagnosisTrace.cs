using System;
using System.IO;
using MvvmCross.Platform;
using Solsalor.Core;
using Solsalor.Data.Mac;

namespace Solsalor.Mac
{
    // Every line goes to the console; while the Daignosis setting is on, also into the
    // Diagnosis folder: all lines into Diagnosis-log.txt, error lines into Errors.txt.
    public class DiagnosisTrace : IMvxTrace
    {
        readonly IAppSettingsManager appSettingsManager;

        public DiagnosisTrace(IAppSettingsManager appSettingsManager)
        {
            this.appSettingsManager = appSettingsManager;
        }

        public void Trace(MvxTraceLevel level, string message)
        {
            Console.WriteLine(level + ": " + message);
            if (!appSettingsManager.GetSettings().Daignosis)
            {
                return;
            }

            var folder = Path.Combine(App.AppFolder, "Diagnosis");
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, "Diagnosis-log.txt"), message + "\n");
            if (level == MvxTraceLevel.Error)
            {
                File.AppendAllText(Path.Combine(folder, "Errors.txt"), message + "\n");
            }
        }
    }
}
