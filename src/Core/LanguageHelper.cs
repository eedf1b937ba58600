/*
 * Hands the language part of a culture name to the shared I18N locale; a null name throws.
 */
using I18NPortable;
using Solsalor.Core.Interfaces;

namespace Solsalor.Core
{
    public class LanguageHelper : ILanguageHelper
    {
        // "en-US" selects the "en" texts.
        public void SetDefaultLanguage(string language)
        {
            I18N.Current.Locale = language.Split('-')[0];
        }
    }
}
