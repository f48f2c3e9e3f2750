/*
 * Drives the blog's tag and blog roll edit controls over HTTP as a signed-in administrator,
 * posting back the way an ASP.NET Web Forms page expects, and checks both the returned HTML and
 * the database rows. Open loads one control for one user module. Click, ClickImage and SaveLink
 * then post back from the page the Site last holds, so each step must run against the page the
 * previous step returned. Tests seed or clear rows with direct SQL and give each test its own user
 * module number, so tests and reruns do not see each other's rows.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// Blog editing (001): TagsEdit and BlogrollEdit on the start page, signed in as an administrator.
    /// Each test keeps to its own user module (13xx) of portal 1 and clears it first.
    /// </summary>
    public class BlogEditTests
    {
        /// <summary>
        /// Control paths that Open passes as the ctl query value, together with the usermoduleid.
        /// </summary>
        private const string Tags = "Modules/Blog/BlogControlEdit/TagsEdit.ascx", Roll = "Modules/Blog/BlogControlEdit/BlogrollEdit.ascx";

        /// <summary>
        /// Removes the module's tags, blog roll links and per-module setting values in one batch,
        /// so each run starts from an empty module. Clearing settings also drops the link limit
        /// that the full-blog-roll test inserts, which would otherwise be inserted a second time
        /// beside it.
        /// </summary>
        private static void Clear(int um)
        {
            Database.Query("DELETE FROM BlogTag WHERE UserModuleID = " + um + "; DELETE FROM BlogRoll WHERE UserModuleID = " + um +
                "; DELETE FROM BlogSettingValue WHERE UserModuleID = " + um + ";");
        }

        private static Site Open(string control, int um, string userAgent = null)
        {
            Site site = new Site(userAgent);
            site.SignIn("admin", "admin123");
            // The page reached here becomes site.Html, which the helpers below read for control
            // names and postback targets.
            site.Get("Default.aspx?ctl=" + control + "&usermoduleid=" + um);
            return site;
        }

        /// <summary>No call of the program adds a tag outside a post: tests write it directly.</summary>
        private static int AddTag(int um, string title)
        {
            // Both statements go in one call so LAST_INSERT_ID reads the id of this insert; the
            // tag is created active in portal 1.
            return Database.Int("INSERT INTO BlogTag (PortalID, UserModuleID, BlogTagTitle, IsActive) VALUES (1, " + um + ", '" + title + "', 1); SELECT LAST_INSERT_ID();");
        }

        /// <summary>The form name of the control whose id ends the name.</summary>
        private static string Name(string html, string id)
        {
            // The capture runs from the start of the name attribute to the id after a '$', so for
            // a control named a$b$txtWebsite and the id txtWebsite the whole a$b$txtWebsite comes
            // back; with no match the result is an empty string.
            return Regex.Match(html, "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
        }

        /// <summary>Clicks the link button of that id in the grid row showing the text, as __doPostBack does.</summary>
        private static string Click(Site site, string rowText, string id, Dictionary<string, string> fields = null)
        {
            // The tempered tokens ((?!</tr>).)* keep the match from crossing a row end, so the
            // text and the button must sit in one row opened by a bare <tr>; Singleline lets the
            // dots cross line breaks inside that row.
            string row = Regex.Match(site.Html, "<tr>((?!</tr>).)*" + rowText + "((?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
            fields = fields ?? new Dictionary<string, string>();
            // The target is read from the button's __doPostBack call whether its quote is written
            // as &#39; or as a plain quote. The capture stops at the next & or quote, leaving the
            // full control name ending in $id.
            fields["__EVENTTARGET"] = Regex.Match(row, "__doPostBack\\((?:&#39;|')([^&']*\\$" + id + ")").Groups[1].Value;
            fields["__EVENTARGUMENT"] = "";
            return site.Post(fields);
        }

        private static string ClickImage(Site site, string id)
        {
            string name = Name(site.Html, id);
            // An image button's click reaches the server only as the coordinate fields name.x and
            // name.y.
            return site.Post(new Dictionary<string, string> { { name + ".x", "1" }, { name + ".y", "1" } });
        }

        private static string Grid(string html, string id)
        {
            // The lazy .*? ends the slice at the first </table> after the grid's opening tag, so
            // checks see only that grid's rows.
            return Regex.Match(html, "<table[^>]*id=\"[^\"]*" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        }

        /// <summary>Fills the shown link form (the same for adding and editing) and saves it.</summary>
        private static string SaveLink(Site site, string title, string website, string description, bool active)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                { Name(site.Html, "txtBlogRollTitle"), title }, { Name(site.Html, "txtWebsite"), website },
                { Name(site.Html, "txtBlogRollDescription"), description }
            };
            // An unchecked box is left out of the post, as a browser leaves it out, which is how
            // passing false stores IsActive 0.
            if (active)
            {
                fields[Name(site.Html, "chkIsActive")] = "on";
            }
            string name = Name(site.Html, "imbSaveBlogRoll");
            fields[name + ".x"] = "1";
            fields[name + ".y"] = "1";
            return site.Post(fields);
        }

        private static string AddLink(Site site, string title)
        {
            // The add button shows the empty link form, which SaveLink then fills with a website
            // and description built from the title.
            ClickImage(site, "imbAddBlogRoll");
            return SaveLink(site, title, "http://" + title + ".example", "About " + title, true);
        }

        [Fact]
        public void TheTagGridListsTheModulesTags_EditingSavesTitleAndActiveState()
        {
            Clear(1301);
            Clear(1302);
            int id = AddTag(1301, "be-tag-old");
            // A tag in a second module shows that the grid lists only its own module's tags.
            AddTag(1302, "be-tag-other-module");
            Site site = Open(Tags, 1301);
            Assert.Contains("be-tag-old", Grid(site.Html, "gdvBlogTag"));
            Assert.DoesNotContain("be-tag-other-module", Grid(site.Html, "gdvBlogTag"));

            // This click puts the row in edit mode. The update click below finds that row through
            // its text box name, because the title is now inside an input instead of being row
            // text.
            Click(site, "be-tag-old", "lnkEdit");
            // The field name is read before Click posts, while site.Html still shows the edit row.
            // chkIsActive is not sent, so the tag is saved inactive.
            string html = Click(site, "txtTagTitle", "lnkUpdate", new Dictionary<string, string> { { Name(site.Html, "txtTagTitle"), "be-tag-new" } });

            Assert.Contains("The tag has been updated.", html);
            Assert.Contains("be-tag-new", Grid(html, "gdvBlogTag"));
            // With the text box gone, the grid has left edit mode after the update.
            Assert.DoesNotContain("txtTagTitle", html);
            // The expected strings join columns with tabs and rows with newlines, the form in
            // which Database.Query returns results.
            Assert.Equal("be-tag-new\t0", Database.Query("SELECT BlogTagTitle, IsActive FROM BlogTag WHERE BlogTagID = " + id));
        }

        [Fact]
        public void ATagCannotTakeTheTitleOfAnotherTagOfTheModule()
        {
            Clear(1303);
            int id = AddTag(1303, "be-tag-one");
            AddTag(1303, "be-tag-two");
            Site site = Open(Tags, 1303);

            Click(site, "be-tag-one", "lnkEdit");
            string html = Click(site, "txtTagTitle", "lnkUpdate", new Dictionary<string, string>
                { { Name(site.Html, "txtTagTitle"), "be-tag-two" }, { Name(site.Html, "chkIsActive"), "on" } });

            // The stored title is unchanged after the refusal.
            Assert.Contains("a tag with this title already exists", html);
            Assert.Equal("be-tag-one", Database.Query("SELECT BlogTagTitle FROM BlogTag WHERE BlogTagID = " + id));
        }

        [Fact]
        public void TheEditedTagsTitleIsRequiredInTheBrowserBeforeUpdate()
        {
            Clear(1305);
            AddTag(1305, "be-tag-required");
            // The browser user agent defined in BlogCommentTests is sent, and the checks below
            // look for client validation script in the page with the edit row.
            Site site = Open(Tags, 1305, BlogCommentTests.Browser);

            string html = Click(site, "be-tag-required", "lnkEdit");

            // The required-field validator must point at the title box, show an asterisk and
            // belong to the TagEdit group.
            Assert.Matches("rfvTagTitle.controltovalidate = \"[^\"]*_txtTagTitle\";\\s*\\S+.errormessage = \"\\*\";\\s*\\S+.validationGroup = \"TagEdit\";", html);
            // The update link's postback options must carry validation set to true and the same
            // TagEdit group, so the validator runs before the update posts.
            Assert.Matches("lnkUpdate&quot;,[^\"]*,true,[^\"]*&quot;TagEdit&quot;\\)", html);
        }

        [Fact]
        public void DeletingATagRemovesIt()
        {
            Clear(1304);
            AddTag(1304, "be-tag-kept");
            int id = AddTag(1304, "be-tag-gone");
            Site site = Open(Tags, 1304);

            string html = Click(site, "be-tag-gone", "lnkDelete");

            Assert.Contains("The tag has been deleted.", html);
            Assert.DoesNotContain("be-tag-gone", Grid(html, "gdvBlogTag"));
            Assert.Contains("be-tag-kept", Grid(html, "gdvBlogTag"));
            Assert.Equal(0, Database.Int("SELECT COUNT(*) FROM BlogTag WHERE BlogTagID = " + id));
        }

        [Fact]
        public void AddingALinkStoresItAndListsIt()
        {
            Clear(1311);
            Site site = Open(Roll, 1311);

            ClickImage(site, "imbAddBlogRoll");
            string html = SaveLink(site, "be-roll-added", "http://added.example", "An added link", true);

            Assert.Contains("The blog roll link has been added.", html);
            Assert.Contains("be-roll-added", Grid(html, "gdvBlogRoll"));
            // The last column is 1 because SaveLink was told to tick the active box.
            Assert.Equal("http://added.example\tAn added link\t1",
                Database.Query("SELECT BlogRoleWebsite, BlogRollDescrtion, IsActive FROM BlogRoll WHERE UserModuleID = 1311 AND BlogRollTitle = 'be-roll-added'"));
        }

        [Fact]
        public void EditingALinkSavesItAndTheGridShowsItsNewTitle()
        {
            Clear(1312);
            Site site = Open(Roll, 1312);
            // The link is added through the page, not through SQL, so the edit starts from a row
            // that the control itself wrote.
            AddLink(site, "be-roll-old");

            Click(site, "be-roll-old", "lnkEdit");
            // Before the save, the edit form must already be filled with the stored website.
            Assert.Contains("value=\"http://be-roll-old.example\"", Regex.Match(site.Html, "<input[^>]*\\$txtWebsite\"[^>]*>").Value);
            // Saving with active false checks that editing can clear the box as well as change the
            // text fields.
            string html = SaveLink(site, "be-roll-new", "http://new.example", "Edited", false);

            Assert.Contains("The blog roll link has been updated.", html);
            Assert.Contains("be-roll-new", Grid(html, "gdvBlogRoll"));
            Assert.DoesNotContain("be-roll-old", Grid(html, "gdvBlogRoll"));
            Assert.Equal("be-roll-new\thttp://new.example\tEdited\t0",
                Database.Query("SELECT BlogRollTitle, BlogRoleWebsite, BlogRollDescrtion, IsActive FROM BlogRoll WHERE UserModuleID = 1312"));
        }

        [Fact]
        public void DeletingALinkRemovesIt()
        {
            Clear(1313);
            Site site = Open(Roll, 1313);
            AddLink(site, "be-roll-gone");

            string html = Click(site, "be-roll-gone", "lnkDelete");

            Assert.Contains("The blog roll link has been deleted.", html);
            Assert.DoesNotContain("be-roll-gone", Grid(html, "gdvBlogRoll"));
            Assert.Equal(0, Database.Int("SELECT COUNT(*) FROM BlogRoll WHERE UserModuleID = 1313"));
        }

        [Fact]
        public void ALinkIsRefusedWhenItsTitleExistsOrTheBlogRollIsFull()
        {
            Clear(1314);
            // The limit of 1 is stored for this module only, under the BlogSettingID of portal 0's
            // BlogRoll category.
            Database.Query("INSERT INTO BlogSettingValue (BlogSettingID, PortalID, UserModuleID, SettingKey, SettingValue) " +
                "SELECT BlogSettingID, 1, 1314, 'MaxNumberOfLink', '1' FROM BlogSetting WHERE PortalID = 0 AND SettingName = 'BlogRoll';");
            Site site = Open(Roll, 1314);
            AddLink(site, "be-roll-first");

            // With one link stored, the repeated title is refused with the duplicate message and
            // not with the full message.
            Assert.Contains("A blog roll link with this title already exists.", AddLink(site, "be-roll-first"));
            // The refused save leaves the link form shown, so SaveLink posts again without another
            // add click; a new title now meets the limit.
            Assert.Contains("The blog roll is full. The maximum number of links is 1", SaveLink(site, "be-roll-second", "http://second.example", "", true));
            Assert.Equal("be-roll-first", Database.Query("SELECT BlogRollTitle FROM BlogRoll WHERE UserModuleID = 1314"));
        }
    }
}
