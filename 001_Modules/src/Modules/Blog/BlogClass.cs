/*
 * Reads the blog's settings for each user module through the blog data context and builds the
 * links and image paths the views use. GetTabStatus decides whether a setting category is active
 * and leaves in PortalID and BlogSettingID the place where its values are read. GetSettingValue
 * and the getters built on it rely on that, so each value lookup runs GetTabStatus's queries
 * again. Errors from the procedures go to ProcessException rather than to the caller.
 */
namespace FentaTix.Modules.Blog
{
    using FentaTix.Web;
    using System;
    using System.Linq;

    /// <summary>
    /// The blog's settings as the views read them, and the links they build.
    /// </summary>
    public class BlogClass : BaseUserControl
    {
        /// <summary>
        /// One data context per instance, shared by all of its lookups.
        /// </summary>
        private BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// These are filled through ref by the count procedures and kept between calls on the same
        /// instance.
        /// </summary>
        private int? _settingCount = 0;
        private int? _settingValueCount = 0;
        private int? _SettingID = 0;
        private int _portalID = 0;
        private int _blogSettingID = 0;

        public int PortalID
        {
            get { return _portalID; }
            set { _portalID = value; }
        }

        public int BlogSettingID
        {
            get { return _blogSettingID; }
            set { _blogSettingID = value; }
        }

        /// <summary>
        /// Whether the setting category (tab) is on; sets PortalID and BlogSettingID to where its values are kept.
        /// </summary>
        public bool GetTabStatus(int portalID, int userModuleID, string tabName)
        {
            bool isActive = false;
            int settingPortalID = 0;
            try
            {
                // When the portal has no rows of its own for this category, settingPortalID stays
                // 0 and the category is looked up under portal 0.
                this.dbBlog.sp_GetBlogSettingCountbyPortalID(portalID, ref this._settingCount, tabName);
                if (_settingCount > 0)
                {
                    settingPortalID = portalID;
                }
                this.PortalID = settingPortalID;

                var spResult = dbBlog.sp_BlogSettingGetByKey(settingPortalID, tabName);
                // Each returned row overwrites BlogSettingID, so with several rows the last one
                // wins.
                foreach (var result in spResult)
                {
                    this.BlogSettingID = result.BlogSettingID;
                    if (result.IsActive == true)
                    {
                        // Example: portal 3 has no "Comment" category of its own, so it is read
                        // under portal 0. If module 7 already has values counted for it, PortalID
                        // becomes 3; if not, PortalID stays 0 and BlogSettingID takes the id the
                        // procedure returned in its last argument.
                        this.dbBlog.sp_GetBlogSettingValueCountbyPortalID(portalID, userModuleID, result.BlogSettingID, ref this._settingValueCount, ref this._SettingID);
                        if (_settingValueCount > 0)
                        {
                            this.PortalID = portalID;
                        }
                        else
                        {
                            this.BlogSettingID = (int)this._SettingID;
                        }
                        isActive = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // After an error the result is whatever was reached before it, which is false at
                // the start.
                ProcessException(ex);
            }
            return isActive;
        }

        /// <summary>
        /// The portal's own setting category of that name (0 when it has none).
        /// </summary>
        public int GetBlogSettingIDbyName(int portalID, string name)
        {
            int blogSettingID = 0;
            try
            {
                foreach (var result in this.dbBlog.sp_BlogSettingGetByKey(portalID, name))
                {
                    // With several rows the last one's id is kept; with none, or on an error, the
                    // result stays 0.
                    blogSettingID = result.BlogSettingID;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            return blogSettingID;
        }

        /// <summary>
        /// How many values the user module has saved under the setting category (0: none yet, so insert them).
        /// </summary>
        public int GetBlogSettingValuesByID(int portalID, int blogSettingID, int userModuleID)
        {
            try
            {
                this.dbBlog.sp_GetBlogSettingValueCountbyPortalID(portalID, userModuleID, blogSettingID, ref this._settingValueCount, ref this._SettingID);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            // If the procedure throws, the count left by an earlier call on this instance is
            // returned, which is 0 at first.
            return (int)this._settingValueCount;
        }

        public string GetImageUrl(string template, string fileName, bool isServerControl)
        {
            string path = "~/Modules/Blog/Template/" + template + "/images/" + fileName;
            // Server controls get the "~/" path and resolve it themselves; plain markup needs the
            // resolved client path.
            return isServerControl ? path : ResolveUrl(path);
        }

        /// <summary>
        /// The link to a post: the page's address with blogid.
        /// </summary>
        public string SetArticleUrl(int blogPostId, string baseUrl)
        {
            string url = BaseUrl(baseUrl);
            // Example: "/Blog.aspx?blogid=2" becomes "/Blog.aspx?blogid=9" for post 9, and
            // "/Blog.aspx?tab=1" becomes "/Blog.aspx?tab=1&blogid=9".
            return url + (url.Contains("?") ? "&" : "?") + "blogid=" + blogPostId;
        }

        /// <summary>
        /// The page's address without the blog's own query (blogid, search, RSS), leading back to the blog's list.
        /// </summary>
        public string BaseUrl(string rawUrl)
        {
            // The address is split at the first "?" only, so any later "?" stays inside the query.
            string[] parts = rawUrl.Split(new char[] { '?' }, 2);
            if (parts.Length == 1)
            {
                return rawUrl;
            }
            string[] blogKeys = { "blogid", "search", "rss" };
            // Keys are compared in lower case and empty pieces left by "&&" are dropped, so
            // "/p.aspx?a=1&BlogID=5&&search=x" becomes "/p.aspx?a=1". When nothing remains, the
            // "?" goes too.
            string query = string.Join("&", parts[1].Split('&')
                .Where(p => p != "" && !blogKeys.Contains(p.Split('=')[0].ToLowerInvariant())));
            return query == "" ? parts[0] : parts[0] + "?" + query;
        }

        public string GetDateFormat(int userModuleId)
        {
            string dateFormat = GetSettingValue(userModuleId, GetPortalID, "General", "DateFormat");
            // An empty setting falls back to "d", the .NET short date format.
            return dateFormat == "" ? "d" : dateFormat;
        }

        /// <summary>
        /// [0] star type (Full/Half), [1] number of stars (5/10), [2] the stars' labels ("value:label,...").
        /// </summary>
        public string[] GetRatingDetail(int userModuleId, int portalId)
        {
            return new string[] {
                GetSettingValue(userModuleId, portalId, "RatingController", "StarRatingType"),
                GetSettingValue(userModuleId, portalId, "RatingController", "NumberOfStars"),
                GetSettingValue(userModuleId, portalId, "RatingController", "StarLabel") };
        }

        public string GetReadMoreName(int userModuleId)
        {
            return GetSettingValue(userModuleId, GetPortalID, "Post", "ReadMoreText");
        }

        private string GetSettingValue(int userModuleId, int portalId, string tabName, string key)
        {
            string value = string.Empty;
            // GetTabStatus must run first, because it sets the PortalID and BlogSettingID that the
            // next query reads.
            if (GetTabStatus(portalId, userModuleId, tabName))
            {
                foreach (var item in dbBlog.sp_BlogGetSettingKeyValueBySettingID(PortalID, BlogSettingID, userModuleId))
                {
                    // Stored keys are trimmed before comparing and the last matching row wins; an
                    // inactive category or a missing key gives an empty string.
                    if (item.SettingKey.Trim() == key)
                    {
                        value = item.SettingValue;
                    }
                }
            }
            return value;
        }
    }
}
