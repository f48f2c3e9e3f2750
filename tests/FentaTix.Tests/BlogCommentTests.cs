/*
 * Tests the blog's comment form end to end. Post resets a post on the test's own module and
 * returns its page URL; a Site then loads that page, and Send fills the form by finding the
 * generated field names in the HTML and posts it back. Assertions check both the returned HTML and
 * the BlogPostComment rows read through Database. Post must run first, because Comments and PostId
 * take the post's ID from the URL it returns. Replying, and leaving reply mode, are done by
 * posting __EVENTTARGET with a control name read from the page's __doPostBack calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// Blog comments (001): AddComment under a post of the start page, posted back as a visitor does.
    /// Each test keeps to its own user module (14xx) in portal 1 and clears it first; the comment settings
    /// it needs are the defaults copied for its module with its own values over them.
    /// </summary>
    public class BlogCommentTests
    {
        /// <summary>
        /// Post appends the module ID, then "&amp;blogid=" and the new post's ID. PostId relies on
        /// that ID being the URL's last value.
        /// </summary>
        private const string Blog = "Default.aspx?ctl=Modules/Blog/ViewBlog.ascx&usermoduleid=";
        internal const string Browser = "Mozilla/5.0 (X11; Linux x86_64; rv:120.0) Gecko/20100101 Firefox/120.0";

        /// <summary>Clears the module, sets its settings ("Key=Value", General and Comment) and adds a post; returns the post's page.</summary>
        private static string Post(int userModuleId, params string[] settings)
        {
            // This is a subquery, not a list of IDs. The comment DELETE runs first in the batch
            // because it finds its posts through BlogPost; deleting the posts first would leave
            // their comments behind.
            string posts = "(SELECT BlogPostID FROM BlogPost WHERE UserModuleID = " + userModuleId + ")";
            // Blacklist rows are cleared too, so a sender blacklisted by an earlier run of the
            // 1407 test is not refused before its first comment.
            Database.Query("DELETE FROM BlogPostComment WHERE BlogPostID IN " + posts + "; DELETE FROM BlogPost WHERE UserModuleID = " + userModuleId +
                "; DELETE FROM BlogSettingValue WHERE UserModuleID = " + userModuleId + "; DELETE FROM BlogBlackList WHERE UserModuleID = " + userModuleId + ";");
            // With no settings, no rows are copied, and the module keeps no setting values of its
            // own. The tests on modules 1401, 1402 and 1410 run this way.
            if (settings.Length > 0)
            {
                // This copies the module-0 values of portal 0's General and Comment settings onto
                // this module in portal 1. Each setting's ID is looked up by name, and ORDER BY
                // PortalID DESC LIMIT 1 picks portal 1's setting when both portals define it. Each
                // "Key=Value" then becomes an UPDATE of that key's copied row; a key that was not
                // copied updates nothing. For example, "ModerateIfCommentContains=casino,lottery"
                // sets key ModerateIfCommentContains to casino,lottery. Each setting must contain
                // exactly one '='.
                Database.Query("INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) SELECT (SELECT o.BlogSettingID FROM BlogSetting o " +
                    "WHERE o.SettingName = s.SettingName AND o.PortalID IN (0, 1) ORDER BY o.PortalID DESC LIMIT 1), 1, " + userModuleId + ", v.SettingKey, v.SettingValue " +
                    "FROM BlogSettingValue v JOIN BlogSetting s ON s.BlogSettingID = v.BlogSettingID WHERE s.PortalID = 0 AND v.PortalID = 0 AND v.UserModuleID = 0 " +
                    "AND s.SettingName IN ('General', 'Comment') ORDER BY v.BlogSettingValueID;" +
                    string.Concat(settings.Select(setting => "UPDATE BlogSettingValue SET SettingValue = '" + setting.Split('=')[1] + "' WHERE UserModuleID = " +
                        userModuleId + " AND SettingKey = '" + setting.Split('=')[0] + "';")));
            }
            // Both statements go in one batch, so Database.Int returns LAST_INSERT_ID, the new
            // post's ID. The post is active and in portal 1.
            int post = Database.Int("INSERT INTO BlogPost (PortalID, UserModuleID, BlogPostTitle, BlogPostShortDescription, BlogPostLongDescription, AddedBy, AddedOn, IsActive) " +
                "VALUES (1, " + userModuleId + ", 'Post', 'Short', 'Long', 'amy', NOW(), 1); SELECT LAST_INSERT_ID();");
            // For example, module 1403 and post 57 give the Blog prefix followed by
            // "1403&blogid=57".
            return Blog + userModuleId + "&blogid=" + post;
        }

        private static int PostId(string page)
        {
            // Takes everything after the last '=', which is the blogid that Post put last;
            // "...&blogid=57" gives 57. A URL that does not end in a number throws
            // FormatException.
            return int.Parse(page.Substring(page.LastIndexOf('=') + 1));
        }

        private static string Comments(string page, string columns = "CommentedByName, BlogPostComment, IsApproved")
        {
            // Rows are ordered by BlogPostCommentID, so expected values list comments in the order
            // they were sent. As the assertions show, columns come back tab-separated and rows
            // newline-separated, and no rows compare as "".
            return Database.Query("SELECT " + columns + " FROM BlogPostComment WHERE BlogPostID = " + PostId(page) + " ORDER BY BlogPostCommentID");
        }

        private static string Name(string html, string id)
        {
            // A posted field's name ends in '$' plus its ID, after its naming-container prefixes.
            // The pattern takes the first such name in the page, and gives "" if there is none.
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>Fills the comment form ("id=value"), and the captcha with the code a browser is given where not filled, and sends it with Add comment.</summary>
        private static string Send(Site site, params string[] fields)
        {
            // The submit button's name and value must be in the post for ASP.NET to raise its
            // click event. Names come from site.Html, so each test loads the page with Get, or a
            // previous Post, before calling Send.
            Dictionary<string, string> form = new Dictionary<string, string> { { Name(site.Html, "btnAddComment"), "Add comment" } };
            // The page writes the captcha validator's expected code, six capital letters or
            // digits, into its script. Reading it lets the test answer as a user who read the
            // drawn image would.
            Match code = Regex.Match(site.Html, "cvCaptchaValue.valuetocompare = \"([A-Z0-9]{6})\";");
            if (code.Success)
            {
                // The code is set before the caller's fields, so a CaptchaValue field passed in
                // replaces it. The captcha test sends its wrong code this way.
                form[Name(site.Html, "CaptchaValue")] = code.Groups[1].Value;
            }
            foreach (string field in fields)
            {
                form[Name(site.Html, field.Substring(0, field.IndexOf('=')))] = field.Substring(field.IndexOf('=') + 1);
            }
            return site.Post(form);
        }

        private static string Count(string html)
        {
            // Reads the number in the comment-count label, or "" when the page has no such label.
            return Regex.Match(html, "lblCommentCount\">(\\d+)<").Groups[1].Value;
        }

        [Fact]
        public void AnAnonymousVisitorsCommentIsStoredWithNameEmailAndSite_ShownUnderThePost_AndCounted()
        {
            string page = Post(1401);
            Site site = new Site(Browser);
            string before = site.Get(page);

            string html = Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtURL=http://ann.example.org", "txtComment=Well said");

            // The last column, 1, shows that with no settings of its own the module stores
            // comments as approved.
            Assert.Equal("Ann\tann@example.org\thttp://ann.example.org\tWell said\t1", Comments(page, "CommentedByName, CommentedByEmail, CommentedByURL, BlogPostComment, IsApproved"));
            // The count label is present, at 0, before any comment exists.
            Assert.Equal("0", Count(before));
            Assert.Equal("1", Count(html));
            Assert.Contains("Ann on ", html);
            Assert.Contains("<p>Well said</p>", html);
        }

        [Fact]
        public void ASignedInUsersCommentTakesNameAndEmailFromTheUser()
        {
            string page = Post(1402);
            Site site = new Site(Browser);
            site.SignIn("john", "john123");
            string html = site.Get(page);

            Send(site, "txtComment=Signed");

            // The signed-in user's name and e-mail are prefilled read-only, which is why Send
            // posts only the comment. AddedBy then stores the user name.
            Assert.Matches("value=\"john\" readonly=\"ReadOnly\" name=\"[^\"]*\\$txtName\"", html);
            Assert.Matches("value=\"john@fentatix.local\" readonly=\"ReadOnly\" name=\"[^\"]*\\$txtEmail\"", html);
            Assert.Equal("john\tjohn@fentatix.local\tjohn\tSigned", Comments(page, "CommentedByName, CommentedByEmail, AddedBy, BlogPostComment"));
        }

        [Fact]
        public void AReplyShowsNestedUnderItsComment_AndRepliesGoNoDeeperThanTheSetting()
        {
            // With a depth of 1, the inserted root comment offers a Reply link, but a reply to it
            // does not.
            string page = Post(1403, "MaxNumberOfCommentDeepLevel=1");
            int root = Database.Int("INSERT INTO BlogPostComment (BlogPostID, CommentedByName, CommentedByEmail, BlogPostComment, IsApproved, IsNotify, PortalID) VALUES (" +
                PostId(page) + ", 'Ann', 'ann@example.org', 'Root', 1, 0, 1); SELECT LAST_INSERT_ID();");
            Site site = new Site(Browser);
            string html = site.Get(page);
            // Posting the name of the reply link that ends in "$_" plus the comment's ID puts the
            // form into reply mode for that comment. The page writes the link's quotes as &#39;.
            site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(html, "__doPostBack\\(&#39;([^&]*\\$_" + root + ")&#39;").Groups[1].Value } });

            html = Send(site, "txtName=Bob", "txtEmail=bob@example.org", "txtComment=Answer");

            int reply = Database.Int("SELECT BlogPostCommentID FROM BlogPostComment WHERE BlogPostID = " + PostId(page) + " AND ParentID = " + root);
            // Whitespace is collapsed to single spaces because '.' does not match a newline, and
            // the expected order spans several lines of markup.
            Assert.Matches("<p>Root</p>.*Reply.*<h3>Bob on [^<]*</h3>.*<p>Answer</p>", Regex.Replace(html, "\\s+", " "));
            Assert.Contains("$_" + root + "&#39;", html);
            Assert.DoesNotContain("$_" + reply + "&#39;", html);
            Assert.Equal("2", Count(html));
            // While replying, the top add-comment link is rendered hidden.
            Assert.Contains("hlkAddComment\" href=\"javascript:void(0)\" style=\"display:none\"></a>", html);

            // Posting lnkComment leaves reply mode, so Cy's comment is stored as a new top-level
            // comment with ParentID 0.
            site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(html, "__doPostBack\\(&#39;([^&]*\\$lnkComment)&#39;").Groups[1].Value } });
            Send(site, "txtName=Cy", "txtEmail=cy@example.org", "txtComment=Fresh");

            Assert.Equal("Root\t0\nAnswer\t" + root + "\nFresh\t0", Comments(page, "BlogPostComment, ParentID"));
        }

        [Fact]
        public void MarkupInANameOrAPlainTextCommentOrReplyIsShownAsText()
        {
            string page = Post(1410);
            Site site = new Site(Browser);
            site.Get(page);
            Send(site, "txtName=<b>Ann</b>", "txtEmail=ann@example.org", "txtComment=<i>Hi</i>");
            int root = Database.Int("SELECT BlogPostCommentID FROM BlogPostComment WHERE BlogPostID = " + PostId(page));
            site.Post(new Dictionary<string, string> { { "__EVENTTARGET", Regex.Match(site.Html, "__doPostBack\\(&#39;([^&]*\\$_" + root + ")&#39;").Groups[1].Value } });

            string html = Send(site, "txtName=<b>Bob</b>", "txtEmail=bob@example.org", "txtComment=<i>Yo</i>");

            // Names are stored as typed, while comment bodies are stored HTML-encoded. The page
            // shows both encoded.
            Assert.Equal("<b>Ann</b>\t&lt;i&gt;Hi&lt;/i&gt;\n<b>Bob</b>\t&lt;i&gt;Yo&lt;/i&gt;", Comments(page, "CommentedByName, BlogPostComment"));
            Assert.Contains("&lt;b&gt;Ann&lt;/b&gt; on ", html);
            Assert.Contains("<p>&lt;i&gt;Hi&lt;/i&gt;</p>", html);
            Assert.Contains("<h3>&lt;b&gt;Bob&lt;/b&gt; on ", html);
            Assert.Contains("<p>&lt;i&gt;Yo&lt;/i&gt;</p>", html);
            Assert.DoesNotContain("<b>Ann</b>", html);
            Assert.DoesNotContain("<b>Bob</b>", html);
        }

        [Fact]
        public void TheCaptchaValidatorComparesInTheBrowserWithTheDrawnCode_OnlyTheRightCodeIsAccepted()
        {
            string page = Post(1404, "DisplayCaptcha=Yes");
            Site site = new Site(Browser);
            string html = site.Get(page);
            string code = Regex.Match(html, "cvCaptchaValue.valuetocompare = \"([A-Z0-9]{6})\";").Groups[1].Value;

            // The wrong code is picked so it always differs from the real one: if the real code is
            // AAAAAA, BBBBBB is sent, otherwise AAAAAA.
            string wrong = Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=Guessed", "CaptchaValue=" + (code == "AAAAAA" ? "BBBBBB" : "AAAAAA"));
            string right = Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=Known", "CaptchaValue=" + code);

            Assert.Contains("src=\"CaptchaImageHandler.aspx\"", html);
            Assert.Matches("cvCaptchaValue.controltovalidate = \"[^\"]*_CaptchaValue\";", html);
            Assert.Contains("cvCaptchaValue.validationGroup = \"BlogComment\";", html);
            foreach (string box in new[] { "txtName", "txtEmail", "txtComment", "CaptchaValue" })
            {
                // Checks that each of the four boxes has a required-field validator with message
                // "*" in the BlogComment group.
                Assert.Matches("_rfv\\w+.controltovalidate = \"[^\"]*_" + box + "\";\\s*\\S+.errormessage = \"\\*\";\\s*\\S+.validationGroup = \"BlogComment\";", html);
            }
            // Checks that the button's postback options turn validation on for the BlogComment
            // group.
            Assert.Matches("btnAddComment&quot;,[^\"]*,true,[^\"]*&quot;BlogComment&quot;\\)", html);
            Assert.Contains("cvCaptchaValue\" style=\"color:Red;\">Wrong code", wrong);
            Assert.Contains("cvCaptchaValue\" style=\"visibility:hidden;color:Red;\">Wrong code", right);
            // Only the comment with the right code is saved.
            Assert.Equal("Ann\tKnown\t1", Comments(page));
        }

        [Fact]
        public void AModeratedCommentIsSavedUnapprovedAndNotShown_TheMessageSaysSo()
        {
            string page = Post(1405, "IsCommentModerated=Yes");
            Site site = new Site(Browser);
            site.Get(page);

            string html = Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=Held back");

            Assert.Equal("Ann\tHeld back\t0", Comments(page));
            Assert.Contains("will be shown once it is approved", html);
            Assert.DoesNotContain("<p>Held back</p>", html);
        }

        [Fact]
        public void ACommentIsHeldForTooManyLinksOrAListedWord_ListedRemovalsAreStarred()
        {
            // With a threshold of 2, one link passes and two are held. Listed words match
            // regardless of case, so "Lottery" is held and "DARN" is replaced by "*".
            string page = Post(1406, "ModerateCommentIfNumberOfLinks=2", "ModerateIfCommentContains=casino,lottery", "RemoveIfCommentContains=darn");
            Site site = new Site(Browser);
            site.Get(page);

            Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=See http://a.example.org");
            Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=See http://a.example.org and http://b.example.org");
            Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=Win the Lottery");
            string html = Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=That DARN cat");

            Assert.Equal("See http://a.example.org\t1\nSee http://a.example.org and http://b.example.org\t0\nWin the Lottery\t0\nThat * cat\t1",
                Comments(page, "BlogPostComment, IsApproved"));
            Assert.Contains("<p>That * cat</p>", html);
        }

        [Fact]
        public void ABlackListedWordRefusesTheCommentAndListsItsSender_WhoseNextCommentIsRefusedToo()
        {
            string page = Post(1407, "BlackListIfCommentContains=viagra");
            Site site = new Site(Browser);
            site.Get(page);

            string first = Send(site, "txtName=Spammer", "txtEmail=spam@example.org", "txtComment=Cheap Viagra");
            string next = Send(site, "txtName=Spammer", "txtEmail=spam@example.org", "txtComment=Hello");

            // Neither comment is saved. The blacklist row keeps the sender's e-mail and the
            // refused text.
            Assert.Equal("", Comments(page));
            Assert.Equal("spam@example.org\tCheap Viagra", Database.Query("SELECT Email, BlogComment FROM BlogBlackList WHERE UserModuleID = 1407"));
            Assert.Contains("is blacklisted", first);
            Assert.Contains("is blacklisted", next);
        }

        [Fact]
        public void WithNotificationOnANewCommentMailsTheBloggerAndTheSubscribers()
        {
            string page = Post(1408, "EmailNotificationOnNewComment=Yes", "BlogEmail=blogger@example.org");
            Database.Query("INSERT INTO BlogPostComment (BlogPostID, CommentedByName, CommentedByEmail, BlogPostComment, IsApproved, IsNotify, PortalID) VALUES (" +
                PostId(page) + ", 'Sub', 'sub@example.org', 'Tell me', 1, 1, 1);");
            Site site = new Site(Browser);
            site.Get(page);
            // Mails are picked by write time from this moment, less two seconds, and by the link
            // to this post, so mails from other tests in the folder are left out.
            DateTime start = DateTime.Now.AddSeconds(-2);

            Send(site, "txtName=Ann", "txtEmail=ann@example.org", "txtComment=News");

            string[] mails = new DirectoryInfo(MailFolder()).GetFiles("*.eml").Where(f => f.LastWriteTime >= start).Select(f => File.ReadAllText(f.FullName))
                .Where(m => m.Contains("blogid=" + PostId(page) + " to view detail")).ToArray();
            // A single mail goes to both the blogger and the subscribing commenter.
            Assert.Single(mails);
            Assert.Contains("From: ann@example.org", mails[0]);
            Assert.Contains("Subject: Ann had replied to the thread.", mails[0]);
            Assert.Matches("To: [^\\r\\n]*sub@example.org", mails[0]);
            Assert.Matches("To: [^\\r\\n]*blogger@example.org", mails[0]);
        }

        [Fact]
        public void WithFormatEmotionOnTheEmoticonEditorTakesTheComment()
        {
            // With the Editor comment editor and FormatEmotion on, the form offers only
            // edtComment, and that field carries the comment.
            string page = Post(1409, "CommentEditor=Editor", "FormatEmotion=Yes");
            Site site = new Site(Browser);
            string html = site.Get(page);

            Send(site, "txtName=Ann", "txtEmail=ann@example.org", "edtComment=Fun :)");

            Assert.Contains("$edtComment\"", html);
            Assert.DoesNotContain("$edtCommentWithoutEmotion\"", html);
            Assert.DoesNotContain("$txtComment\"", html);
            Assert.Equal("Ann\tFun :)\t1", Comments(page));
        }

        /// <summary>The mail pickup folder, .run/mail below the repository this file is in.</summary>
        private static string MailFolder([CallerFilePath] string source = "")
        {
            // CallerFilePath gives this file's path as it was at compile time. Two levels up from
            // its folder, tests/FentaTix.Tests, is the repository root, so the tests must run
            // where that path exists.
            return Path.Combine(Path.GetDirectoryName(source), "..", "..", ".run", "mail");
        }
    }
}
