/*
 * Tests the blog's stored procedures and BlogClass's settings lookup against the MariaDB database.
 * Fixture rows are written with raw SQL through Database, and results are read back through
 * BlogDataContext or through a page fetched with Site. Each test deletes its rows before inserting
 * them, so a rerun starts from the same state. BlogClass.GetTabStatus leaves PortalID and
 * BlogSettingID on its instance, and SettingValue reads through those two properties, so
 * SettingValue is only meaningful after a GetTabStatus call on the same object.
 */
using System.Linq;
using System.Text.RegularExpressions;
using FentaTix.Modules.Blog;
using FentaTix.Web;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// The blog's data layer (001): BlogDataContext through the SQL Server stand-in, and BlogClass's
    /// settings. Each test keeps to its own portal (91xx) or, in portal 1, its own user module (91xx),
    /// and clears them first; the setting categories and their default values are the rows Blog.sql
    /// ships for portal 0.
    /// </summary>
    public class BlogTests
    {
        /// <summary>
        /// One data context per test instance, used both by SettingValue and by the direct
        /// procedure calls.
        /// </summary>
        private readonly BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);

        private static int DefaultSettingID(string name)
        {
            // Returns the id of portal 0's setting row with this name; when no row matches, the
            // trimmed output is empty and Database.Int throws a FormatException.
            return Database.Int("SELECT BlogSettingID FROM BlogSetting WHERE PortalID = 0 AND SettingName = '" + name + "'");
        }

        private static int AddPost(int userModuleId, string title, string addedOn, bool isActive)
        {
            // Inserts a post in portal 1 and returns its id. LAST_INSERT_ID runs in the same
            // client session as the INSERT, so it yields this row's id. The long description is
            // 'About ' plus the title, which the RSS test matches.
            return Database.Int("INSERT INTO BlogPost (PortalID, UserModuleID, BlogPostTitle, BlogPostLongDescription, AddedBy, AddedOn, IsActive) VALUES (1, " +
                userModuleId + ", '" + title + "', 'About " + title + "', 'amy', '" + addedOn + "', " + (isActive ? 1 : 0) + "); SELECT LAST_INSERT_ID();");
        }

        private string SettingValue(BlogClass blog, int userModuleId, string key)
        {
            // Narrows the values of the instance's current portal and setting for one user module
            // to a single key; gives null when the key is absent, and SingleOrDefault throws if
            // the key has two rows.
            return dbBlog.sp_BlogGetSettingKeyValueBySettingID(blog.PortalID, blog.BlogSettingID, userModuleId)
                .Where(v => v.SettingKey == key).Select(v => v.SettingValue).SingleOrDefault();
        }

        [Fact]
        public void TheRssFeedHoldsTheNewestActivePostsOfTheUserModule_AsManyAsItsSettingSays()
        {
            // Clears the posts of both modules and module 9101's own values, so the feed holds
            // exactly the rows added below.
            Database.Query("DELETE FROM BlogPost WHERE UserModuleID IN (9101, 9102); DELETE FROM BlogSettingValue WHERE UserModuleID = 9101;");
            AddPost(9101, "Oldest", "2020-01-01", true);
            int middle = AddPost(9101, "Middle", "2021-01-01", true);
            int newest = AddPost(9101, "Newest", "2022-01-01", true);
            // Hidden is the newest of all but inactive, and Elsewhere belongs to another module;
            // neither may appear in the feed.
            AddPost(9101, "Hidden", "2023-01-01", false);
            AddPost(9102, "Elsewhere", "2023-01-01", true);
            // A module-level NumberOfFeed of 2, stored under portal 0's RSS setting, limits the
            // feed to the two newest of the three active posts.
            Database.Query("INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) VALUES (" +
                DefaultSettingID("RSS") + ", 1, 9101, 'NumberOfFeed', '2');");

            string rss = null;
            // Each of ten requests must return XML whose root is rss, so a failure on any repeat
            // fails the test; only the last response is checked below.
            for (int i = 0; i < 10; i++)
            {
                rss = new Site().Get("Default.aspx?ctl=Modules/Blog/BlogControlView/PostMain.ascx&usermoduleid=9101&RSS=Blog");
                Assert.Equal("rss", System.Xml.Linq.XDocument.Parse(rss).Root.Name.LocalName);
            }

            // Expected order is Newest (2022) then Middle (2021); Oldest is cut off by the count
            // of 2.
            Assert.Equal(new[] { "Newest", "Middle" }, Regex.Matches(rss, "<item><title>(\\w+)").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Contains("<description>About Newest", rss);
            Assert.Contains("&amp;blogid=" + newest + "</link>", rss);
            Assert.Contains("&amp;blogid=" + middle + "</link>", rss);
            // pubDate is the post's AddedOn, midnight 2022-01-01 local time, converted to UTC and
            // written in RFC 1123 form.
            Assert.Contains("<pubDate>" + new System.DateTime(2022, 1, 1).ToUniversalTime().ToString("r") + "</pubDate>", rss);
        }

        [Fact]
        public void ATabOfThePortalIsOnWhenActive_ItsValuesAreThePortalsOwn()
        {
            // Values are deleted before settings because values refer to settings by id.
            Database.Query("DELETE FROM BlogSettingValue WHERE PortalID = 9103; DELETE FROM BlogSetting WHERE PortalID = 9103;");
            int on = Database.Int("INSERT INTO BlogSetting (PortalID, SettingName, IsActive) VALUES (9103, 'BdOn', 1); SELECT LAST_INSERT_ID();");
            Database.Query("INSERT INTO BlogSetting (PortalID, SettingName, IsActive) VALUES (9103, 'BdOff', 0);" +
                "INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) VALUES (" + on + ", 9103, 5, 'Key', 'Own');");
            BlogClass blog = new BlogClass();

            // An active setting owned by the portal gives true and leaves the portal's own id and
            // setting id on the instance; the value Own is read through them.
            Assert.True(blog.GetTabStatus(9103, 5, "BdOn"));
            Assert.Equal(9103, blog.PortalID);
            Assert.Equal(on, blog.BlogSettingID);
            Assert.Equal("Own", SettingValue(blog, 5, "Key"));
            // Fresh instances keep earlier calls' properties out of these checks: an inactive
            // setting and a name with no row both give false.
            Assert.False(new BlogClass().GetTabStatus(9103, 5, "BdOff"));
            Assert.False(new BlogClass().GetTabStatus(9103, 5, "BdNone"));
        }

        [Fact]
        public void APortalReadsTheDefaultsOfPortal0_UntilAUserModuleSavesItsOwnValues()
        {
            Database.Query("DELETE FROM BlogSettingValue WHERE PortalID = 9104; DELETE FROM BlogSetting WHERE PortalID = 9104;");
            int defaults = DefaultSettingID("Template");
            BlogClass before = new BlogClass();

            // With no Template row of its own, the lookup falls back to portal 0's row, whose
            // shipped PCTemplate value is Default.
            Assert.True(before.GetTabStatus(9104, 7, "Template"));
            Assert.Equal(0, before.PortalID);
            Assert.Equal(defaults, before.BlogSettingID);
            Assert.Equal("Default", SettingValue(before, 7, "PCTemplate"));

            // Once the portal has its own Template row, GetBlogSettingIDbyName returns that new
            // id. GetBlogSettingValuesByID then counts the module's values under it: 0 before the
            // insert, 1 after.
            dbBlog.sp_BlogSettingAdd(9104, "Template", true, "admin", true);
            BlogClass blog = new BlogClass();
            int own = blog.GetBlogSettingIDbyName(9104, "Template");
            Assert.NotEqual(defaults, own);
            Assert.Equal(0, blog.GetBlogSettingValuesByID(9104, own, 7));
            dbBlog.sp_BlogSettingValueInsert(own, 7, "PCTemplate", "Blue", "admin", 9104);
            Assert.Equal(1, blog.GetBlogSettingValuesByID(9104, own, 7));

            BlogClass saved = new BlogClass();
            BlogClass other = new BlogClass();
            // Module 7, which saved a value, reads Blue under the portal's own setting; module 8,
            // which saved none, still reads Default.
            Assert.True(saved.GetTabStatus(9104, 7, "Template"));
            Assert.Equal("9104 " + own + " Blue", saved.PortalID + " " + saved.BlogSettingID + " " + SettingValue(saved, 7, "PCTemplate"));
            Assert.True(other.GetTabStatus(9104, 8, "Template"));
            Assert.Equal("Default", SettingValue(other, 8, "PCTemplate"));
        }

        [Fact]
        public void ATagIsRenamedUnlessAnotherTagOfTheUserModuleHasTheTitle()
        {
            Database.Query("DELETE FROM BlogTag WHERE PortalID = 9105;");
            // news and old belong to module 1, fresh to module 2.
            int news = Database.Int("INSERT INTO BlogTag (PortalID, UserModuleID, BlogTagTitle) VALUES (9105, 1, 'news'); SELECT LAST_INSERT_ID();");
            Database.Query("INSERT INTO BlogTag (PortalID, UserModuleID, BlogTagTitle) VALUES (9105, 1, 'old'), (9105, 2, 'fresh');");
            int? renamed = null, refused = null;

            // Renaming news to fresh succeeds (output 1) because fresh exists only in module 2.
            // Renaming it to old is refused (output 0) because module 1 already has a tag called
            // old.
            dbBlog.sp_BlogTagUpdate("fresh", 1, 9105, "admin", false, news, ref renamed);
            dbBlog.sp_BlogTagUpdate("old", 1, 9105, "admin", true, news, ref refused);

            Assert.Equal(1, renamed);
            Assert.Equal(0, refused);
            // The row keeps the first call's title, IsActive false and UpdatedBy, so the refused
            // call changed nothing; Query returns the columns tab-separated.
            Assert.Equal("fresh\t0\tadmin", Database.Query("SELECT BlogTagTitle, IsActive, UpdatedBy FROM BlogTag WHERE BlogTagID = " + news));
        }
    }
}
