/*
 * Writes an RSS 2.0 feed straight into the HTTP response instead of page markup. GetRSS clears the
 * response and opens the rss and channel elements with fixed channel text. RSSForBlog then adds
 * one item per post returned for the portal and user module, with postNum passed to the query.
 * GetRSS then closes both elements and ends the response. Each item links to the given URL with
 * the post's blogid added to its query string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Xml;
using System.Text;
using FentaTix.Web;
using FentaTix.Core;
using FentaTix.Common;

namespace FentaTix.Modules.Blog
{
    public partial class Rss : FentaTix.Web.BaseUserControl
    {

        /// <summary>
        /// Get RSS for blog
        /// </summary>
        /// <param name="userModuleID"></param>
        public void GetRSS(int userModuleID, string URL, int postNum)
        {
            // Clearing first keeps output that is already buffered out of the XML.
            HttpContext.Current.Response.Clear();
            HttpContext.Current.Response.ContentType = "text/xml";

            // Writes UTF-8 directly to the response stream.
            System.Xml.XmlTextWriter cdRSS = new System.Xml.XmlTextWriter(HttpContext.Current.Response.OutputStream, System.Text.Encoding.UTF8);

            cdRSS.WriteStartDocument();

            cdRSS.WriteStartElement("rss");
            cdRSS.WriteAttributeString("version", "2.0");
            cdRSS.WriteStartElement("channel");
            cdRSS.WriteElementString("title", "FentaTix Blog Latest Articles");
            cdRSS.WriteElementString("link", "http://www.blogsite.example");
            cdRSS.WriteElementString("description", "Latest articles hosted on blogsite.example.");
            cdRSS.WriteElementString("copyright", "Copyright 2010 blogsite.example. All rights reserved.");

            // Items must be written here, after the channel header and before the end elements, so
            // that they fall inside channel.
            RSSForBlog(userModuleID, URL, cdRSS,postNum);

            // The first call closes channel and the second closes rss.
            cdRSS.WriteEndElement();
            cdRSS.WriteEndElement();
            cdRSS.WriteEndDocument();

            cdRSS.Flush();
            cdRSS.Close();

            // Response.End stops the request here, so no page markup follows the feed.
            HttpContext.Current.Response.End();
        }

        /// <summary>
        /// Create rss for blog
        /// </summary>
        /// <param name="UserModuleID"></param>
        /// <param name="cdRSS"></param>
        private void RSSForBlog(int UserModuleID, string URL, XmlTextWriter cdRSS, int number)
        {
            BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            ISingleResult<sp_BlogPostGetForRSSResult> results = dbBlog.sp_BlogPostGetForRSS(GetPortalID, UserModuleID,number);
            foreach (sp_BlogPostGetForRSSResult result in results)
            {
                cdRSS.WriteStartElement("item");
                // A newline is appended to the title and the description.
                cdRSS.WriteElementString("title", result.BlogPostTitle + Environment.NewLine);
                cdRSS.WriteElementString("description", result .BlogPostLongDescription + Environment.NewLine);
                // Adds blogid after & when URL already has a query string, else after ?. For post
                // 5, "/blog.aspx?tab=2" gives "/blog.aspx?tab=2&blogid=5".
                if (URL.Contains("?"))
                {
                    cdRSS.WriteElementString("link", URL +"&blogid="+result.BlogPostID);
                }
                else
                {
                    cdRSS.WriteElementString("link",URL + "?blogid="+result.BlogPostID);
                }
                // The date is converted to UTC and then formatted with the "r" pattern.
                cdRSS.WriteElementString("pubDate", result .AddedOn.Value.ToUniversalTime().ToString("r"));
                cdRSS.WriteEndElement();
               
            }


        }


    }
}
