// Stand-in for I18NPortable: texts from embedded Locales/<lang>.txt, lines "key = value".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace I18NPortable
{
    public class I18N
    {
        readonly Dictionary<string, Dictionary<string, string>> locales = new Dictionary<string, Dictionary<string, string>>();
        string locale = "en";

        public static I18N Current { get; } = new I18N();

        // Defaults to the system language, falling back to en.
        public string Locale
        {
            get { return locale; }
            set
            {
                locale = locales.ContainsKey(value) ? value : "en";
                Console.WriteLine("[I18N] locale " + locale);
            }
        }

        public void Init(Assembly assembly)
        {
            foreach (var name in assembly.GetManifestResourceNames())
            {
                if (name.StartsWith("Locales."))
                {
                    var texts = new Dictionary<string, string>();
                    using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
                    {
                        foreach (var line in reader.ReadToEnd().Split('\n'))
                        {
                            var parts = line.Split('=', 2);
                            texts[parts[0].Trim()] = parts.Length == 2 ? parts[1].Trim() : "";
                        }
                    }
                    locales[name.Split('.')[1]] = texts;
                }
            }
            var system = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            locale = locales.ContainsKey(system) ? system : "en";
        }

        internal string Translate(string key)
        {
            return locales.TryGetValue(locale, out var texts) && texts.TryGetValue(key, out var text) ? text : key;
        }
    }

    public static class I18NExtensions
    {
        // A missing key comes back as itself.
        public static string Translate(this string key)
        {
            return I18N.Current.Translate(key);
        }
    }
}
