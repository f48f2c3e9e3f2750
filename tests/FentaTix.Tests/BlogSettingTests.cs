/*
 * Checks the blog settings screens over HTTP as an administrator: the portal's category master
 * switches, the tabs they show or hide, each panel's save and reload, and the effect of saved
 * values on the public blog page. Form rebuilds what a browser would post from the shown HTML.
 * Save overrides chosen fields and adds an image-button click, so every post reflects the page the
 * Site last returned. Direct queries then confirm that values reached BlogSetting or
 * BlogSettingValue for portal 1. The switch tests use module 1200's page, and the panel tests use
 * modules 1201 and 1202.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace FentaTix.Tests
{
    /// <summary>
    /// The blog's settings screens (001) on the start page, signed in as an administrator: the master
    /// switches of portal 1's setting categories, the settings tabs and each settings panel. The panels
    /// keep to their own user modules (12xx) and clear them first; the only switch turned off is Blogger,
    /// which no reading page reads, and it is turned on again.
    /// </summary>
    public class BlogSettingTests
    {
        /// <summary>
        /// Each caller appends the user module id.
        /// </summary>
        private const string Settings = "Default.aspx?ctl=Modules/Blog/Blog_Setting.ascx&usermoduleid=";

        private static Site Admin()
        {
            Site site = new Site();
            site.SignIn("admin", "admin123");
            return site;
        }

        /// <summary>The form name of the control whose id (with its parents' ids, '$'-separated) ends the name.</summary>
        private static string Name(string html, string id)
        {
            // Regex.Escape is needed because ids such as PostSetting1$txtNumOfPostPage contain
            // '$', which would otherwise act as an end anchor.
            return Regex.Match(html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;
        }

        /// <summary>The fields a browser posts besides the hidden ones: text boxes and areas, checked boxes, selected options.</summary>
        private static Dictionary<string, string> Form(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only text inputs and checked radio buttons or boxes are collected; hidden, submit
            // and image inputs are not, and Save adds the button click itself.
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                string type = Regex.Match(input.Value, "type=\"([^\"]*)\"").Groups[1].Value;
                Match name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                if (type == "text" || ((type == "radio" || type == "checkbox") && input.Value.Contains("checked=\"checked\"")))
                {
                    // Names and values are HTML-decoded because the markup encodes them. A text
                    // input without a value posts an empty string, and a checked box without a
                    // value posts on, as a browser does.
                    form[WebUtility.HtmlDecode(name.Groups[1].Value)] = value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : (type == "text" ? "" : "on");
                }
            }
            // The pattern requires name to be the first attribute of the select tag.
            foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                // The pattern expects selected before value, the order of the rendered markup.
                // When no option is selected the first option is used, which is what a browser
                // submits for a single-choice list.
                Match option = Regex.Match(select.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!option.Success)
                {
                    option = Regex.Match(select.Groups[2].Value, "<option value=\"([^\"]*)\"");
                }
                form[WebUtility.HtmlDecode(select.Groups[1].Value)] = WebUtility.HtmlDecode(option.Groups[1].Value);
            }
            foreach (Match area in Regex.Matches(html, "<textarea name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                // Newlines that the markup puts after the opening tag are not part of the value,
                // so they are trimmed after decoding.
                form[WebUtility.HtmlDecode(area.Groups[1].Value)] = WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\n');
            }
            return form;
        }

        /// <summary>Posts the page's form as shown but for the given fields (id, value, ...), with a click on the image button.</summary>
        private static string Save(Site site, string button, params string[] fields)
        {
            Dictionary<string, string> form = Form(site.Html);
            // Fields come in id and value pairs, so their count must be even; an odd count fails
            // when fields[i + 1] is read. Each id is turned into its full form name and replaces
            // the shown value.
            for (int i = 0; i < fields.Length; i += 2)
            {
                form[Name(site.Html, fields[i])] = fields[i + 1];
            }
            // The save button is an image button, so its click is the .x and .y pair.
            string name = Name(site.Html, button);
            form[name + ".x"] = "1";
            form[name + ".y"] = "1";
            return site.Post(form);
        }

        /// <summary>Saves the master switches as shown but for the category's; gives the settings page shown again.</summary>
        private static string Switch(Site site, string category, bool on)
        {
            // The page is loaded fresh so the post carries every switch as currently stored, and
            // only the named category's radio changes.
            site.Get(Settings + "1200");
            // A switch posts 1 for on and 0 for off; the save button of the switches has the id
            // imbSaveBlogRoll.
            return Save(site, "imbSaveBlogRoll", "rdo" + category, on ? "1" : "0");
        }

        private static string Stored(int userModuleId, string category, string key)
        {
            // Only portal 1's row for this category, module and key is read.
            return Database.Query("SELECT v.SettingValue FROM BlogSettingValue v JOIN BlogSetting s ON s.BlogSettingID = v.BlogSettingID " +
                "WHERE s.PortalID = 1 AND s.SettingName = '" + category + "' AND v.PortalID = 1 AND v.UserModuleID = " + userModuleId + " AND v.SettingKey = '" + key + "'");
        }

        [Fact]
        public void TheMasterSwitchesAreSavedAndShownAgain_OtherUsersAreSentToSignIn()
        {
            Site admin = Admin();
            Site john = new Site();
            john.SignIn("john", "john123");

            // Off first and then on, so the test leaves Blogger switched on for the other tests.
            foreach (bool on in new[] { false, true })
            {
                string html = Switch(admin, "Blogger", on);

                // After each save, both the radio shown and the category's IsActive in BlogSetting
                // must follow the switch.
                Assert.Equal(on ? "1" : "0", Form(html)[Name(html, "rdoBlogger")]);
                Assert.Equal(on ? 1 : 0, Database.Int("SELECT IsActive FROM BlogSetting WHERE PortalID = 1 AND SettingName = 'Blogger'"));
            }
            // A signed-in non-administrator and an anonymous visitor both get the sign-in page
            // instead of the switches, with a return address back to the settings control.
            foreach (Site other in new[] { john, new Site() })
            {
                string html = other.Get(Settings + "1200");
                Assert.DoesNotContain("rdoBlogger", html);
                Assert.DoesNotContain("imbSaveBlogRoll", html);
                Assert.Contains("action=\"Login.aspx?ReturnUrl=%2fDefault.aspx%3fctl%3dModules%2fBlog%2fBlog_Setting.ascx", html);
            }
        }

        [Fact]
        public void ACategorySwitchedOffHidesItsTab()
        {
            Site admin = Admin();

            // Each page comes from the save itself, which shows the settings page again.
            string off = Switch(admin, "Blogger", false);
            string on = Switch(admin, "Blogger", true);

            // The General tab stays while the Blogger tab and its BloggerSetting1 panel are gone.
            Assert.Contains(">General</a></li>", off);
            Assert.DoesNotContain(">Blogger</a></li>", off);
            Assert.DoesNotContain("BloggerSetting1", off);
            Assert.Contains(">Blogger</a></li>", on);
        }

        /// <summary>The post panel's required fields that Blog.sql gives no default.</summary>
        private static readonly string[] PostNeeds = { "PostSetting1$txtMultilineHeight", "5", "PostSetting1$txtMaxImageSize", "100",
            "PostSetting1$txtMaxImageHeight", "100", "PostSetting1$txtMaxImageWidth", "100", "PostSetting1$txtVideoSize", "100", "PostSetting1$txtMaxDocumentSize", "100" };

        /// <summary>
        /// Each panel with values: its page, save button, category, the key of one field, that field, a first and a later value,
        /// then the fields it needs filled (that have no default).
        /// </summary>
        private static readonly string[][] Panels =
        {
            new[] { Settings, "GeneralSetting1$imbSaveGeneralSetting", "General", "BlogTitle", "GeneralSetting1$txtBlogTitle", "Mine", "Ours" },
            new[] { Settings, "PostSetting1$imbSavePostSetting", "Post", "NumberOfPostPerPage", "PostSetting1$txtNumOfPostPage", "3", "4" }.Concat(PostNeeds).ToArray(),
            new[] { Settings, "RelatedPostSetting1$imbSaveRelatedPostSetting", "RelatedPost", "RelatedPostTitle", "RelatedPostSetting1$txtRelatedPostTitle", "Near", "Close" },
            new[] { Settings, "CommentSetting1$imbSaveCommentSetting", "Comment", "DisplayCaptcha", "CommentSetting1$rdoDisplayCaptcha", "No", "Yes" },
            new[] { Settings, "MonthArchive1$imbSaveArchiveSetting", "Archive", "ArchiveTitle", "MonthArchive1$txtArchiveTitle", "Old", "Past" },
            new[] { Settings, "TagSetting1$imbSaveTagSetting", "Tag", "TagOrder", "TagSetting1$ddlTagOrder", "DESC", "ASC" },
            new[] { Settings, "RssSetting1$imbSaveRssSetting", "RSS", "NumberOfFeed", "RssSetting1$txtNumberOfFeed", "3", "4" },
            new[] { "Default.aspx?ctl=Modules/Blog/BlogSetting/BlogRoll.ascx&usermoduleid=", "imbSaveBlogRollOrderSetting", "BlogRoll", "BlogRollTitle", "txtBlogRollTitle", "Friends", "Pals" },
            new[] { "Default.aspx?ctl=Modules/Blog/BlogSetting/RatingSetting.ascx&usermoduleid=", "imbSaveRatingSetting", "RatingController", "VoteText", "txtVoteText", "Ballots", "Polls" },
            new[] { "Default.aspx?ctl=Modules/Blog/BlogSetting/SearchSetting.ascx&usermoduleid=", "imbSaveSearchSetting", "Search", "SearchButtonText", "txtSearchButtonText", "Find", "Seek" },
            new[] { "Default.aspx?ctl=Modules/Blog/BlogSetting/RecentComment.ascx&usermoduleid=", "imbSaveCommentSetting", "RecentComment", "RecentCommentTitle", "txtCommentTitle", "Latest", "Newest" },
        };

        [Fact]
        public void EachPanelSavesItsValuesFirstAndLater_AndShowsThemAgain()
        {
            // Clearing module 1201 makes each panel's first value an insert and its later value an
            // update of the same rows.
            Database.Query("DELETE FROM BlogSettingValue WHERE UserModuleID = 1201;");
            Site admin = Admin();
            // With Blogger switched on, the panels are checked with every category tab shown.
            Switch(admin, "Blogger", true);

            foreach (string[] panel in Panels)
            {
                string page = panel[0] + "1201";
                foreach (string value in new[] { panel[5], panel[6] })
                {
                    // Each save starts from a fresh page, so Form posts the panel's values as
                    // currently stored.
                    admin.Get(page);
                    // The field under test and the panel's required extra fields are posted with a
                    // click on the panel's own save button.
                    Save(admin, panel[1], new[] { panel[4], value }.Concat(panel.Skip(7)).ToArray());
                    string shown = admin.Get(page);

                    // Each expected string starts with the category, so a failure names its panel.
                    // The value must come back in the form and also be stored under the category's
                    // key for portal 1.
                    Assert.Equal(panel[2] + " " + value, panel[2] + " " + Form(shown)[Name(shown, panel[4])]);
                    Assert.Equal(panel[2] + " " + value, panel[2] + " " + Stored(1201, panel[2], panel[3]));
                    // every key the reading pages read (those Blog.sql gives defaults for) is saved
                    Assert.Equal(panel[2] + " 0", panel[2] + " " + Database.Int("SELECT COUNT(*) FROM BlogSettingValue d JOIN BlogSetting s ON s.BlogSettingID = d.BlogSettingID " +
                        "WHERE s.PortalID = 0 AND s.SettingName = '" + panel[2] + "' AND d.UserModuleID = 0 AND d.SettingKey NOT IN (SELECT v.SettingKey FROM BlogSettingValue v " +
                        "JOIN BlogSetting o ON o.BlogSettingID = v.BlogSettingID WHERE o.PortalID = 1 AND o.SettingName = s.SettingName AND v.UserModuleID = 1201)"));
                }
            }
        }
    

        [Fact]
        public void SavedSettingsChangeWhatTheBlogShows_PostsPerPageDateFormatRssAndTagOrder()
        {
            // Post-tag links are found through this subquery and deleted before the posts they
            // point at.
            string posts = "(SELECT BlogPostID FROM BlogPost WHERE UserModuleID = 1202)";
            // Three posts get rising dates, and the join on the module alone links every post to
            // both tags.
            Database.Query("DELETE FROM BlogPostTag WHERE BlogPostID IN " + posts + "; DELETE FROM BlogTag WHERE UserModuleID = 1202; DELETE FROM BlogPost WHERE UserModuleID = 1202; " +
                "DELETE FROM BlogSettingValue WHERE UserModuleID = 1202; INSERT INTO BlogPost (PortalID, UserModuleID, BlogPostTitle, AddedBy, AddedOn) VALUES " +
                "(1, 1202, 'First', 'amy', '2020-01-01'), (1, 1202, 'Second', 'amy', '2021-02-03'), (1, 1202, 'Third', 'amy', '2022-03-04'); " +
                "INSERT INTO BlogTag (PortalID, UserModuleID, BlogTagTitle) VALUES (1, 1202, 'apple'), (1, 1202, 'melon'); " +
                "INSERT INTO BlogPostTag (BlogPostID, BlogTagID) SELECT p.BlogPostID, t.BlogTagID FROM BlogPost p JOIN BlogTag t ON t.UserModuleID = 1202 WHERE p.UserModuleID = 1202;");
            const string blog = "Default.aspx?ctl=Modules/Blog/ViewBlog.ascx&usermoduleid=1202";
            Site admin = Admin();
            Switch(admin, "Blogger", true);
            // The page is read anonymously before any per-module settings exist, so it shows the
            // defaults.
            string before = new Site().Get(blog);

            // All four saves post from the settings page, each from the page the previous save
            // returned.
            admin.Get(Settings + "1202");
            // Two posts per page leaves only the two newest on the first page; the post panel's
            // required fields are sent too.
            Save(admin, "PostSetting1$imbSavePostSetting", new[] { "PostSetting1$txtNumOfPostPage", "2" }.Concat(PostNeeds).ToArray());
            Save(admin, "GeneralSetting1$imbSaveGeneralSetting", "GeneralSetting1$ddlDateFormat", "yyyy-MM-dd");
            Save(admin, "RssSetting1$imbSaveRssSetting", "RssSetting1$rdoShowRSS", "No");
            Save(admin, "TagSetting1$imbSaveTagSetting", "TagSetting1$ddlTagOrder", "DESC");
            string after = new Site().Get(blog);

            // Posts are listed newest first both before and after the settings change.
            Assert.Equal(new[] { "Third", "Second", "First" }, Regex.Matches(before, "hlkPostTitle\" href=\"[^\"]*\">([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Equal(new[] { "Third", "Second" }, Regex.Matches(after, "hlkPostTitle\" href=\"[^\"]*\">([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value));
            // The newest post's date appears in this form only after the yyyy-MM-dd format is
            // saved.
            Assert.DoesNotContain(">2022-03-04<", before);
            Assert.Contains(">2022-03-04<", after);
            // Setting the RSS display to No removes the RSS image button.
            Assert.Contains("imbRSS", before);
            Assert.DoesNotContain("imbRSS", after);
            // Distinct is needed because a tag can appear more than once on the page; the DESC
            // order reverses the order shown before.
            Assert.Equal(new[] { "apple", "melon" }, Regex.Matches(before, "lnkTag[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
            Assert.Equal(new[] { "melon", "apple" }, Regex.Matches(after, "lnkTag[^>]*>([^<]*)<").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
        }
    }
}
