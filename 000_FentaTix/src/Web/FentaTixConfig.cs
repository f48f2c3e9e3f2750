/*
 * Reads boolean switches from appSettings; FentaTixSettingKeys holds a key name to pass in.
 */
using System.Configuration;

namespace FentaTix.Web
{
    public static class FentaTixSettingKeys
    {
        public const string UseFriendlyUrls = "UseFriendlyUrls";
    }

    /// <summary>
    /// The site's settings, kept in web.config's appSettings.
    /// </summary>
    public class FentaTixConfig
    {
        public bool GetSettingBollByKey(string key)
        {
            bool value;
            // Missing or non-boolean values count as false; case is ignored, so "True" is true.
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) && value;
        }
    }
}
