/*
 * Exposes the database connection string from web.config and the fixed role and user name lists.
 */
using System.Configuration;

namespace FentaTix.Web
{
    public static class SystemSetting
    {
        public static string FentaTixConnectionString
        {
            // Looked up on every access, not cached.
            get { return ConfigurationManager.ConnectionStrings["FentaTixConnectionString"].ConnectionString; }
        }

        public static readonly string[] SYSTEM_ROLES = { "Super User", "Site Admin", "Registered User", "Administrator", "Anonymous User" };

        /// <summary>
        /// BaseUserControl.GetUsername returns entry 0 for visitors who are not signed in.
        /// </summary>
        public static readonly string[] SYSTEM_USER_NOTALLOW_HTMLCOMMENT = { "anonymoususer" };
    }
}
