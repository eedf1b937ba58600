using System;
using System.IO;
using I18NPortable;
using MvvmCross.Core.ViewModels;
using Solsalor.Core.ViewModels;

namespace Solsalor.Core
{
    public class App : MvxApplication
    {
#if MELVALIN
        public static bool IsMelvalinApp => true;
#else
        public static bool IsMelvalinApp => false;
#endif

        // The folder of the settings, the login and the Diagnosis folder.
        public static string AppFolder
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("HOME"), "Library", IsMelvalinApp ? "Melvalin Signatures" : "solsalor"); }
        }

        public override void Initialize()
        {
            I18N.Current.Init(GetType().Assembly);
            RegisterAppStart<MainViewModel>();
        }
    }
}
