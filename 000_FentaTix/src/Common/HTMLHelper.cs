/*
 * Strips HTML-like tags from a string with one lazy regular expression.
 */
using System.Text.RegularExpressions;

namespace FentaTix.Common.CommonFunction
{
    public static class HTMLHelper
    {
        public static string StripTagsRegex(string source)
        {
            // Each match runs from '<' to the nearest '>' on the same line, so "<b>hi</b>" gives
            // "hi".
            return Regex.Replace(source, "<.*?>", string.Empty);
        }
    }
}
