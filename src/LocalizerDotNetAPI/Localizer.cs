/*
 * Looks up the text for a key in the current UI culture's table, then in its parent culture's
 * table, and otherwise returns a default. Each culture's table is read from its file on first use
 * and cached for the life of the process in a dictionary that all threads share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace LocalizerDotNetAPI
{
    public static class Localizer
    {
        /// <summary>
        /// Keyed by culture name. An empty table is cached for a culture with no file, so later
        /// changes to the Localization folder are never picked up.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Dictionary<string, string>> translations =
            new ConcurrentDictionary<string, Dictionary<string, string>>();

        public static string Localize(string text)
        {
            return Localize(text, text);
        }

        public static string Localize(string key, string defaultText)
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            String translation;
            // For "it-IT" this checks it-IT.txt, then it.txt. The invariant culture has an empty
            // name, so it gets an empty table.
            if (Translations(culture.Name).TryGetValue(key, out translation)
                || Translations(culture.Parent.Name).TryGetValue(key, out translation))
            {
                return translation;
            }
            return defaultText;
        }

        // Localization/<culture name>.txt beside the program: UTF-8, one "key<TAB>translation" a line.
        private static Dictionary<string, string> Translations(string cultureName)
        {
            return translations.GetOrAdd(cultureName, name =>
            {
                var result = new Dictionary<string, string>();
                String fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization", name + ".txt");
                if (name.Length > 0 && File.Exists(fileName))
                {
                    foreach (String line in File.ReadAllLines(fileName, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        // A tab at position 0 (an empty key) or no tab at all skips the line. A
                        // later line with the same key overwrites an earlier one. The translation
                        // keeps any further tabs.
                        if (tab > 0)
                        {
                            result[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return result;
            });
        }
    }
}
