/*
 * Renders the emoticon help control through a Site request and checks that the returned HTML has a
 * table cell for every emoticon's shortcut and title and an image for each one.
 */
using FentaTix.Modules.Blog.BlogControlView;
using Xunit;

namespace FentaTix.Tests
{
    public class EmoticonTests
    {
        [Fact]
        public void TheHelpListsEachEmoticonWithItsShortcutTitleAndImage()
        {
            string html = new Site().Get("Default.aspx?ctl=Modules/Blog/BlogControlView/EmoticonHelper.ascx");

            foreach (Emoticon emoticon in Emoticon.All)
            {
                // Only the shortcut is HTML-encoded here, so a shortcut with characters such as <
                // or & must show up encoded in the page.
                Assert.Contains("<td>" + System.Net.WebUtility.HtmlEncode(emoticon.Shortcut) + "</td>", html);
                Assert.Contains("<td>" + emoticon.Title + "</td>", html);
                // Substring(2) drops the first two characters of VirtualPath, so the expected src
                // is the path as the page writes it.
                Assert.Contains("src=\"" + emoticon.VirtualPath.Substring(2) + "\" alt=\"" + emoticon.Title + "\"", html);
            }
        }
    }
}
