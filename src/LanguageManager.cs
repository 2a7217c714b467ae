/*
 * Returns the text for a key from the Language resource, which is loaded once on first use, or the
 * key itself when it is absent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DataUtils
{
    public static class LanguageManager
    {
        private static Dictionary<string, string> mValues;

        public static string GetValue(string pKey)
        {
            // Splits at the first '=' and trims only the value, so "a = b" maps the key "a " to
            // "b"; a repeated key makes ToDictionary throw.
            mValues ??= Resources.Load<TextAsset>("Language").text.Split('\n').Where(l => l.Contains('='))
                .ToDictionary(l => l.Remove(l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).Trim());
            return mValues.TryGetValue(pKey, out string lValue) ? lValue : pKey;
        }
    }
}
