using System.Text.RegularExpressions;

namespace FentaTix.Web.Common.SEO
{
    public class SEOHelper
    {
        /// <summary>
        /// The text without its HTML tags.
        /// </summary>
        public string RemoveUnwantedHTMLTAG(string text)
        {
            return Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty);
        }
    }
}
