// Stand-in for I2 Localization (I2.Loc), which can't be had here: it reads the English text of
// each term from the game's term file, Terms.txt, that the build copies beside the game.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static Dictionary<string, string> terms;

        /// <summary>The English text of the term, or null when the term file doesn't hold it.</summary>
        public static string GetTermTranslation(string term)
        {
            if (terms == null)
            {
                terms = new Dictionary<string, string>();
                foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Terms.txt")))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) terms[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
            return terms.TryGetValue(term, out string text) ? text : null;
        }
    }
}
