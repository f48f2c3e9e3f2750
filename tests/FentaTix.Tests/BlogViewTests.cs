/*
 * Drives the blog's reading pages through Site, as a browser would. Posts, comments, tags,
 * categories and media rows go straight into the database, a page is fetched with Get, and each
 * later step is a postback whose field names are read from the previous page's HTML. Name finds a
 * control's form name by the end of its id, and Titles pulls link texts by id in page order, so
 * assertions compare both titles and order. Each postback goes through the Site that loaded its
 * page, and tests that follow two paths use one Site per path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// The blog's reading side (001) through the start page: ViewBlog with its list, post, search and
    /// side controls. Each test keeps to its own user module (92xx) in portal 1 and clears it first; the
    /// settings are the defaults Blog.sql ships.
    /// </summary>
    public class BlogViewTests
    {
        /// <summary>
        /// Start-page URL; the user module id is appended, and a single post is opened by adding
        /// blogid.
        /// </summary>
        private const string Blog = "Default.aspx?ctl=Modules/Blog/ViewBlog.ascx&usermoduleid=";

        private static void Clear(int userModuleId)
        {
            // Subquery of the module's post ids. Every table that refers to posts is cleared
            // through it before BlogPost itself, because once the posts are deleted the subquery
            // can no longer reach those rows.
            string posts = "(SELECT BlogPostID FROM BlogPost WHERE UserModuleID = " + userModuleId + ")";
            Database.Query("DELETE FROM BlogPostComment WHERE BlogPostID IN " + posts + "; DELETE FROM BlogPostTag WHERE BlogPostID IN " + posts +
                "; DELETE FROM BlogPostCategory WHERE BlogPostID IN " + posts + "; DELETE FROM BlogPostDocument WHERE BlogPostID IN " + posts +
                "; DELETE FROM BlogPostImage WHERE BlogPostID IN " + posts + "; DELETE FROM BlogPostVideo WHERE BlogPostID IN " + posts + "; DELETE FROM BlogTag WHERE UserModuleID = " + userModuleId +
                "; DELETE FROM BlogCategory WHERE UserModuleID = " + userModuleId + "; DELETE FROM BlogPost WHERE UserModuleID = " + userModuleId +
                "; DELETE FROM BlogSettingValue WHERE UserModuleID = " + userModuleId + ";");
        }

        /// <summary>No call of the reading side adds a post: tests write it directly.</summary>
        private static int AddPost(int userModuleId, string title, string addedOn, bool isActive = true)
        {
            // The short and long descriptions differ ('In short: X' against 'X in full'), so
            // assertions can tell the list's short text from a post page's full text.
            return Database.Int("INSERT INTO BlogPost (PortalID, UserModuleID, BlogPostTitle, BlogPostShortDescription, BlogPostLongDescription, AddedBy, AddedOn, IsActive) " +
                "VALUES (1, " + userModuleId + ", '" + title + "', 'In short: " + title + "', '" + title + " in full', 'amy', '" + addedOn + "', " + (isActive ? 1 : 0) + "); SELECT LAST_INSERT_ID();");
        }

        private static int AddComment(int postId, string name, string comment)
        {
            // Comments are stored approved and without notification in portal 1; the returned id
            // is the anchor used in comment links.
            return Database.Int("INSERT INTO BlogPostComment (BlogPostID, CommentedByName, CommentedByEmail, BlogPostComment, IsApproved, IsNotify, PortalID) VALUES (" +
                postId + ", '" + name + "', 'x@example.org', '" + comment + "', 1, 0, 1); SELECT LAST_INSERT_ID();");
        }

        private static int AddTag(int userModuleId, string title, params int[] postIds)
        {
            // Returns the tag id after linking the tag to each given post; with no posts, the
            // joined statement text is empty.
            int tag = Database.Int("INSERT INTO BlogTag (PortalID, UserModuleID, BlogTagTitle) VALUES (1, " + userModuleId + ", '" + title + "'); SELECT LAST_INSERT_ID();");
            Database.Query(string.Concat(postIds.Select(p => "INSERT INTO BlogPostTag (BlogPostID, BlogTagID) VALUES (" + p + ", " + tag + ");")));
            return tag;
        }

        private static void AddCategory(int userModuleId, string title, params int[] postIds)
        {
            // Links the new category to each given post; the category id is not returned.
            int category = Database.Int("INSERT INTO BlogCategory (PortalID, UserModuleID, PostCategoryTypeTitle) VALUES (1, " + userModuleId + ", '" + title + "'); SELECT LAST_INSERT_ID();");
            Database.Query(string.Concat(postIds.Select(p => "INSERT INTO BlogPostCategory (BlogPostID, PostCategoryID) VALUES (" + p + ", " + category + ");")));
        }

        private static void PostsPerPage(int userModuleId, int count)
        {
            // Uses portal 1's Post setting if it has one, otherwise portal 0's (PortalID DESC with
            // LIMIT 1), and stores the page size as this module's own value.
            Database.Query("INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) SELECT BlogSettingID, 1, " + userModuleId +
                ", 'NumberOfPostPerPage', '" + count + "' FROM BlogSetting WHERE SettingName = 'Post' AND PortalID IN (0, 1) ORDER BY PortalID DESC LIMIT 1;");
        }

        /// <summary>The form name of the control whose id ends so (an input, or a link posting back).</summary>
        private static string Name(string html, string id)
        {
            // An input's name ends in $ followed by the id; failing that, the target is read from
            // a link's __doPostBack call, where quotes appear as &#39;. If neither matches, the
            // result is an empty string.
            Match input = Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"");
            return input.Success ? input.Groups[1].Value : Regex.Match(html, "__doPostBack\\(&#39;([^&]*\\$" + id + ")&#39;").Groups[1].Value;
        }

        private static string[] Titles(string html, string linkId)
        {
            // The pattern needs the href to follow the id directly and the text to contain no tag.
            return Regex.Matches(html, linkId + "\" href=\"[^\"]*\">([^<]*)</a>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void TheBlogListsTheModulesActivePostsNewestFirst_PagedAsItsSettingSays()
        {
            Clear(9201);
            Clear(9202);
            AddPost(9201, "First", "2020-01-01");
            AddPost(9201, "Second", "2021-01-01");
            AddPost(9201, "Third", "2022-01-01");
            AddPost(9201, "Hidden", "2023-01-01", false);
            AddPost(9202, "Elsewhere", "2023-01-01");
            // At two posts per page, Third and Second fill page one and First is alone on page
            // two.
            PostsPerPage(9201, 2);
            Site site = new Site();

            string first = site.Get(Blog + "9201");
            // Posting the next-page link's name as __EVENTTARGET through the same Site moves to
            // page two.
            string next = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(first, "lnkNextPage") } });

            // Hidden (inactive) and Elsewhere (another module) are absent, and posts run newest
            // first.
            Assert.Equal(new[] { "Third", "Second" }, Titles(first, "hlkPostTitle"));
            Assert.Contains(">In short: Third</span>", first);
            Assert.Equal(new[] { "First" }, Titles(next, "hlkPostTitle"));
        }

        [Fact]
        public void APostShowsItsTextTagsAndComments_WithTheRelatedPostsOfItsCategoryAndTheRecentComments()
        {
            Clear(9203);
            int alpha = AddPost(9203, "Alpha", "2022-01-01");
            int beta = AddPost(9203, "Beta", "2022-01-02");
            AddPost(9203, "Gamma", "2022-01-03");
            // Alpha and Beta share News; Gamma has no category, so it is not related to Alpha.
            AddCategory(9203, "News", alpha, beta);
            AddTag(9203, "green", alpha);
            int comment = AddComment(alpha, "Zed", "Nice one");

            string html = new Site().Get(Blog + "9203&blogid=" + alpha);

            Assert.Contains("Alpha in full", html);
            Assert.Contains(">News,", html);
            Assert.Contains(">green,", html);
            Assert.Contains("Zed on ", html);
            Assert.Contains("<p>Nice one</p>", html);
            // The related posts list only Beta: the post being shown is left out.
            Assert.Equal(new[] { "Beta" }, Titles(html, "hpkPostTitle"));
            // The recent-comments link points to the post, with the comment id as its anchor.
            Assert.Contains("blogid=" + alpha + "#" + comment + "\">Nice one</a>", html);
        }

        [Fact]
        public void ASearchListsThePostsThatMatch_APostFoundByItsCommentShowsOnlyThatComment()
        {
            Clear(9205);
            AddPost(9205, "Apples", "2022-01-01");
            int pears = AddPost(9205, "Pears", "2022-01-02");
            AddPost(9205, "Plums", "2022-01-03");
            // Pears matches the search only through its comment text.
            AddComment(pears, "Zed", "Like apple pie");
            Site site = new Site();
            string html = site.Get(Blog + "9205");

            // Fills the search box and presses the button in one postback.
            html = site.Post(new Dictionary<string, string> { { Name(html, "txtSearch"), "apple" }, { Name(html, "btnSearch"), "Search" } });
            // Page number 0, posted from the results, still lists the same match.
            string zero = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(html, "txtPageNum") }, { Name(html, "txtPageNum"), "0" } });

            Assert.Contains("</span>apple</span>", html);
            // Only Apples matches by title. Pears appears through the link to its comment and the
            // comment text, and Plums matches nothing.
            Assert.Equal(new[] { "Apples" }, Titles(html, "hlkTitle"));
            Assert.Equal(new[] { "Apples" }, Titles(zero, "hlkTitle"));
            Assert.Contains("blogid=" + pears + "#", html);
            Assert.Contains(">Like apple pie</span>", html);
            Assert.DoesNotContain("Plums", html);
        }

        [Fact]
        public void ATagOrAnArchiveMonthListsOnlyItsPosts()
        {
            Clear(9206);
            int may = AddPost(9206, "May", "2021-05-10");
            AddPost(9206, "June", "2021-06-10");
            AddTag(9206, "red", may);
            Site byTag = new Site();
            Site byMonth = new Site();
            string html = byTag.Get(Blog + "9206");
            // The second Site loads its own page; its control names are the same as the first's,
            // so names read from html serve both.
            byMonth.Get(Blog + "9206");

            // The pattern takes the first tag link, which here is the only one, red.
            string tagged = byTag.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(html, "__doPostBack\\(&#39;([^&]*lnkTag)&#39;").Groups[1].Value } });
            // Archive option values are year/month, so 2021/6 selects June.
            string june = byMonth.Post(new Dictionary<string, string> { { Name(html, "ddlArchive"), "2021/6" }, { Name(html, "btnArchiveGo"), "Go" } });

            // The archive shows each year with its total, here 2, and each month indented with its
            // own count.
            Assert.Contains(">2021 (2)</option>", html);
            Assert.Contains(">--June (1)</option>", html);
            Assert.Equal(new[] { "May" }, Titles(tagged, "hlkPostTitle"));
            Assert.Equal(new[] { "June" }, Titles(june, "hlkPostTitle"));
        }

        [Fact]
        public void ThePagerGoesToTheLastPage_BackToThePreviousOne_AndToAPageByItsNumber()
        {
            Clear(9207);
            // Posts dated 1 to 5 January 2020 give, newest first at two per page, the pages
            // [Post5, Post4], [Post3, Post2] and [Post1].
            for (int i = 1; i <= 5; i++)
            {
                AddPost(9207, "Post" + i, "2020-01-0" + i);
            }
            PostsPerPage(9207, 2);
            Site site = new Site();
            string first = site.Get(Blog + "9207");

            string last = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(first, "lnkLastPg") } });
            string previous = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(last, "lnkPrevious") } });
            // The control whose name ends in $1 is the link to page one.
            string one = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(previous, "1") } });
            // Posting 0 as the page number shows page one.
            string zero = site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Name(one, "txtPageNum") }, { Name(one, "txtPageNum"), "0" } });

            // The first page has no previous link, and the last page has no next link.
            Assert.DoesNotContain("lnkPrevious", first);
            Assert.Equal(new[] { "Post1" }, Titles(last, "hlkPostTitle"));
            Assert.DoesNotContain("lnkNextPage", last);
            Assert.Equal(new[] { "Post3", "Post2" }, Titles(previous, "hlkPostTitle"));
            Assert.Equal(new[] { "Post5", "Post4" }, Titles(one, "hlkPostTitle"));
            Assert.Equal(new[] { "Post5", "Post4" }, Titles(zero, "hlkPostTitle"));
        }

        [Fact]
        public void ACategoryClickedInAPostOnTheListOrOnItsPageListsItsPosts_UntilTheBlogIsOpenedAgain()
        {
            Clear(9208);
            int alpha = AddPost(9208, "Alpha", "2022-01-01");
            AddPost(9208, "Beta", "2022-01-02");
            int gamma = AddPost(9208, "Gamma", "2022-01-03");
            AddCategory(9208, "News", alpha, gamma);
            Site onList = new Site();
            Site onPost = new Site();
            string list = onList.Get(Blog + "9208");
            string post = onPost.Get(Blog + "9208&blogid=" + alpha);
            // Captures the postback target of the link whose text begins with News, which is
            // rendered the same way on the list and on the post page.
            string link = "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">News,";

            string fromList = onList.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(list, link).Groups[1].Value } });
            string fromPost = onPost.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(post, link).Groups[1].Value } });

            Assert.Equal(new[] { "Gamma", "Alpha" }, Titles(fromList, "hlkPostTitle"));
            Assert.Equal(new[] { "Gamma", "Alpha" }, Titles(fromPost, "hlkPostTitle"));
            // Getting the blog again through the same Site drops the category filter, so all three
            // posts are listed.
            Assert.Equal(new[] { "Gamma", "Beta", "Alpha" }, Titles(onPost.Get(Blog + "9208"), "hlkPostTitle"));
        }

        [Fact]
        public void TheTagCloudSizesEachTagByItsUseAgainstTheMostUsedTag_CountingActivePostsOnly()
        {
            Clear(9209);
            // Counted over active posts only, the uses are: a 6, b 4, c 3, d 2 (its third post is
            // inactive), e 1.
            int[] posts = Enumerable.Range(1, 6).Select(i => AddPost(9209, "Post" + i, "2022-01-0" + i)).ToArray();
            AddTag(9209, "a", posts);
            AddTag(9209, "b", posts.Take(4).ToArray());
            AddTag(9209, "c", posts.Take(3).ToArray());
            AddTag(9209, "d", posts[0], posts[1], AddPost(9209, "Hidden", "2022-02-01", false));
            AddTag(9209, "e", posts[0]);

            string html = new Site().Get(Blog + "9209");

            // Expected sizes run in 2px steps from 18px for the most used tag down to 10px for the
            // least used. Pairs are sorted by tag name, so page order does not matter.
            Assert.Equal(new[] { "a 18px", "b 16px", "c 14px", "d 12px", "e 10px" }, Regex.Matches(html, "lnkTag\" href=\"[^\"]*\" style=\"font-size:(\\w+);\">(\\w+)<")
                .Cast<Match>().Select(m => m.Groups[2].Value + " " + m.Groups[1].Value).OrderBy(t => t));
        }

        [Fact]
        public void APostShowsItsDocumentsPhotosAndVideos_FlashVideosInTheFlashPlayer_WindowsMediaEmbedded()
        {
            Clear(9210);
            int post = AddPost(9210, "Media", "2022-01-01");
            // Paths are stored with backslashes: the C# literal puts two per separator into the
            // SQL text, which MariaDB reads as one.
            Database.Query("INSERT INTO BlogPostDocument (BlogPostID, DocumentPath, DocumentExtension) VALUES (" + post + ", 'Upload\\\\Blog\\\\report_1234', 'pdf');" +
                "INSERT INTO BlogPostImage (BlogPostID, SmallImagePath, LargeImagePath, ImageExtension) VALUES (" + post + ", 'Upload\\\\Blog\\\\cat_s', 'Upload\\\\Blog\\\\cat_l', 'jpg');" +
                "INSERT INTO BlogPostVideo (BlogPostID, VideoPath, VideoExtension) VALUES (" + post + ", 'Upload\\\\Blog\\\\clip', 'flv'), (" + post + ", 'Upload\\\\Blog\\\\film', 'wmv');");

            string html = new Site().Get(Blog + "9210&blogid=" + post);

            // Pages show the paths with forward slashes from the site root plus the extension, and
            // the document's link text drops the _1234 suffix.
            Assert.Contains("<a href='/Upload/Blog/report_1234.pdf'>report.pdf</a>", html);
            Assert.Contains("<img src='/Upload/Blog/cat_s.jpg'", html);
            Assert.Contains("<img src='/Upload/Blog/cat_l.jpg'", html);
            // The flv clip goes to the Flash player as movieLocation, and the wmv film is embedded
            // directly.
            Assert.Contains("flashvars\" value=\"movieLocation=/Upload/Blog/clip.flv&amp;", html);
            Assert.Contains("<EMBED SRC=\"/Upload/Blog/film.wmv\"", html);
        }
    }
}
