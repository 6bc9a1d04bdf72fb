// Stand-in for Bad Word Filter (Crosstales.BWF): BadWordManager finds and masks swear words with a
// small English word list of its own.
using System;
using System.Text.RegularExpressions;

namespace Crosstales.BWF
{
    internal static class NamespaceMarker { }
}

namespace Crosstales.BWF.Manager
{
    public static class BadWordManager
    {
        static readonly string[] words = { "fuck", "shit", "bitch", "cunt", "asshole", "bastard", "dick", "wanker", "whore", "slut" };

        // A listed word as a whole word, in any case, also with a common ending ("fucking", "bitches").
        static readonly Regex pattern = new Regex(@"\b(?:" + string.Join("|", words) + @")(?:s|es|ed|er|ing|y)?\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public static bool Contains(string text)
        {
            return !string.IsNullOrEmpty(text) && pattern.IsMatch(text);
        }

        /// <summary>Replaces every letter of each bad word with '*'.</summary>
        public static string ReplaceAll(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return pattern.Replace(text, m => new string('*', m.Length));
        }
    }
}

namespace Crosstales.RTVoice
{
    internal static class NamespaceMarker { }
}
