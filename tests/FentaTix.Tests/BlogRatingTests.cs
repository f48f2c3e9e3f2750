/*
 * Exercises the blog's star and like ratings end to end. Ratings are posted as JSON to the blog
 * web service, and the list and post pages are read back to check counts, averages and details.
 * NewPost resets one user module's posts, ratings and settings, copies portal 0's rating defaults
 * to that module with the tracking mode and window each test picks, and then creates the single
 * post the test rates. Rate and Thumb return the raw JSON reply, which ASP.NET script services
 * wrap in a "d" object, so tests compare whole strings.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// The blog's ratings (001): stars and likes posted as JSON to BlogWebService.asmx, as Rating.js posts them,
    /// and the blog's list and post pages that show them. Each test keeps to its own user module (11xx) in
    /// portal 1, with its own rating settings (the defaults of portal 0 but for the tracking).
    /// </summary>
    public class BlogRatingTests
    {
        /// <summary>
        /// Web method names are appended to this path.
        /// </summary>
        private const string Service = "Modules/Blog/BlogWebService.asmx/";

        private static string List(int userModuleId)
        {
            return "Default.aspx?ctl=Modules/Blog/ViewBlog.ascx&usermoduleid=" + userModuleId;
        }

        private static int NewPost(int userModuleId, string trackBy, string trackingMinutes)
        {
            // Ratings are deleted through a join on the module's posts before the posts
            // themselves, because once the posts are gone the join finds nothing. The module's
            // settings are deleted so the copy does not double them. The copy keeps the setting
            // ids and keys of portal 0's default RatingController values and swaps in the given
            // mode and minutes for RatingTracking and RatingTrackingTime.
            Database.Query("DELETE r FROM BlogPostRating r JOIN BlogPost p ON p.BlogPostID = r.BlogPostID WHERE p.UserModuleID = " + userModuleId + ";" +
                "DELETE FROM BlogPost WHERE UserModuleID = " + userModuleId + "; DELETE FROM BlogSettingValue WHERE PortalID = 1 AND UserModuleID = " + userModuleId + ";" +
                "INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) SELECT v.BlogSettingID, 1, " + userModuleId +
                ", v.SettingKey, CASE v.SettingKey WHEN 'RatingTracking' THEN '" + trackBy + "' WHEN 'RatingTrackingTime' THEN '" + trackingMinutes + "' ELSE v.SettingValue END" +
                " FROM BlogSettingValue v JOIN BlogSetting s ON s.BlogSettingID = v.BlogSettingID" +
                " WHERE s.PortalID = 0 AND s.SettingName = 'RatingController' AND v.UserModuleID = 0 ORDER BY v.BlogSettingValueID;");
            // Insert and id read share one call so LAST_INSERT_ID belongs to this post.
            return Database.Int("INSERT INTO BlogPost (PortalID, UserModuleID, BlogPostTitle, BlogPostLongDescription, AddedBy) VALUES (1, " +
                userModuleId + ", 'Rated', 'About it', 'amy'); SELECT LAST_INSERT_ID();");
        }

        private static string Rate(Site visitor, int post, int userModuleId, string rating)
        {
            // The rating text goes into the body without quotes, so it must be a number to keep
            // the JSON valid.
            return visitor.PostJson(Service + "AddBlogRating", "{\"blogPostID\":" + post + ",\"portalID\":1,\"userModuleID\":" + userModuleId + ",\"rating\":" + rating + "}");
        }

        private static string Thumb(Site visitor, int post, int userModuleId, bool isLike)
        {
            return visitor.PostJson(Service + "ThumbRating", "{\"blogPostID\":" + post + ",\"portalID\":1,\"userModuleID\":" + userModuleId + ",\"isLike\":" + (isLike ? "true" : "false") + "}");
        }

        [Fact]
        public void StarsRateAPostOnTheListAndOnItsPage_TheAverageShownChanges()
        {
            // IP tracking with a window of 0 lets the same visitor rate again straight away.
            int post = NewPost(1101, "IP", "0");
            Site site = new Site();

            // The list's fourth star, "rating:post:userModule:averageLabel:portal" as Rating.js splits it.
            Match star = Regex.Match(site.Get(List(1101)), "value=\"(4):" + post + ":1101:(\\w+):1\"");
            Assert.True(star.Success);
            Assert.Equal("{\"d\":{\"Added\":true,\"Average\":\"4\",\"Count\":1}}", Rate(site, post, 1101, star.Groups[1].Value));
            // The label whose id the star carried must show the new average on the reloaded list.
            Assert.Contains("id=\"" + star.Groups[2].Value + "\">4</span>", site.Get(List(1101)));

            // The post page, chosen by blogid, renders its own stars for the same post and module.
            Assert.Contains("value=\"2:" + post + ":1101:", site.Get(List(1101) + "&blogid=" + post));
            // The second rating averages with the first: (4 + 2) / 2 = 3, with a count of 2.
            Assert.Equal("{\"d\":{\"Added\":true,\"Average\":\"3\",\"Count\":2}}", Rate(site, post, 1101, "2"));
            // The post page's votes label shows the same average.
            Assert.Contains("_lblStarVotesCount\">3</span>", site.Get(List(1101) + "&blogid=" + post));
            Assert.Equal("4\n2", Database.Query("SELECT Rating FROM BlogPostRating WHERE IsStar = 1 AND BlogPostID = " + post + " ORDER BY BlogPostRatingID"));
        }

        [Fact]
        public void LikeAndDislikeAPost_TheCountsChange()
        {
            int post = NewPost(1102, "IP", "0");
            Site site = new Site();

            // Likes and dislikes are counted apart, and both are accepted because the tracking
            // window is 0.
            Assert.Equal("{\"d\":{\"Added\":true,\"Like\":1,\"Dislike\":0}}", Thumb(site, post, 1102, true));
            Assert.Equal("{\"d\":{\"Added\":true,\"Like\":1,\"Dislike\":1}}", Thumb(site, post, 1102, false));
            string list = site.Get(List(1102));
            Assert.Contains("_lblLikeCount\">1</span>", list);
            Assert.Contains("_lblDisLikeCount\">1</span>", list);
        }

        [Fact]
        public void TheRatingDetailsListEachRatingWithItsDate_InTheConfiguredDateFormat()
        {
            int post = NewPost(1103, "IP", "0");
            // A per-module DateFormat is stored under General, and one star and one thumb rating
            // are written directly with fixed times so the shown dates are known.
            Database.Query("INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue)" +
                " SELECT s.BlogSettingID, 1, 1103, 'DateFormat', 'dd.MM.yyyy' FROM BlogSetting s WHERE s.PortalID = 0 AND s.SettingName = 'General';" +
                "INSERT INTO BlogPostRating (BlogPostID, PortalID, IsStar, Rating, AddedBy, AddedOn) VALUES (" +
                post + ", 1, 1, 4, 'amy', '2024-03-04 10:11:12'), (" + post + ", 1, 0, 1, 'bob', '2024-05-06 07:08:09');");

            // The details must appear on both the list page and the single post page.
            foreach (string page in new[] { List(1103), List(1103) + "&blogid=" + post })
            {
                string html = new Site().Get(page);
                Assert.Matches("<td>4</td><td>amy</td><td><span id=\"\\w+_gdvStarRatingDetail_\\w+\">04.03.2024</span>", html);
                // A thumb row with Rating 1 is shown as Like.
                Assert.Matches("<td>Like</td><td>bob</td><td><span id=\"\\w+_gdvThumbRatingDetail_\\w+\">06.05.2024</span>", html);
            }
        }

        [Fact]
        public void TrackedByUser_ASecondRatingInsideTheTrackingTimeIsRefused()
        {
            int post = NewPost(1104, "USER", "60");
            Site john = new Site();
            john.SignIn("john", "john123");

            Assert.Contains("\"Added\":true", Rate(john, post, 1104, "5"));
            // A refused rating still returns the current average and count, which stay at 5 and 1.
            Assert.Equal("{\"d\":{\"Added\":false,\"Average\":\"5\",\"Count\":1}}", Rate(john, post, 1104, "1"));
            // An anonymous visitor counts as a different user, so the rating is accepted and
            // stored under anonymoususer.
            Assert.Contains("\"Added\":true", Rate(new Site(), post, 1104, "3"));
            Assert.Equal("john\t5\nanonymoususer\t3", Database.Query("SELECT AddedBy, Rating FROM BlogPostRating WHERE BlogPostID = " + post + " ORDER BY BlogPostRatingID"));
        }

        [Fact]
        public void TrackedByIP_EveryoneFromTheAddressIsRefused_StarsAndThumbsApart_UntilTheTrackingTimeIsOver()
        {
            int post = NewPost(1105, "IP", "60");
            Site john = new Site();
            john.SignIn("john", "john123");
            Site anonymous = new Site();

            Assert.Contains("\"Added\":true", Rate(john, post, 1105, "5"));
            // Both Site instances send from the test machine's one address, so the anonymous star
            // is refused after the signed-in star.
            Assert.Contains("\"Added\":false", Rate(anonymous, post, 1105, "3"));
            // Thumbs are tracked apart from stars: the address's first thumb is accepted and its
            // next thumb is refused.
            Assert.Contains("\"Added\":true", Thumb(anonymous, post, 1105, true));
            Assert.Contains("\"Added\":false", Thumb(john, post, 1105, false));

            // Moving every rating of the post back 61 minutes puts them all outside the 60-minute
            // window.
            Database.Query("UPDATE BlogPostRating SET AddedOn = NOW() - INTERVAL 61 MINUTE WHERE BlogPostID = " + post);
            Assert.Contains("\"Added\":true", Rate(anonymous, post, 1105, "3"));
            // Three rows remain: the first star, the accepted thumb and the star posted after the
            // window.
            Assert.Equal(3, Database.Int("SELECT COUNT(*) FROM BlogPostRating WHERE BlogPostID = " + post));
        }
    }
}
