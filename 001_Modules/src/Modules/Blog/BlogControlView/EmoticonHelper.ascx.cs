/*
 * Fills the HelpRepeater on each page load with one wrapper item per entry in Emoticon.All, so the
 * control's markup can bind to each emoticon's image URL, shortcut and title.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class EmoticonHelper : System.Web.UI.UserControl
    {
        /// <summary>
        /// There is no IsPostBack check, so the repeater is rebound on postbacks as well.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            BindHelpRepeater();
        }

        private void BindHelpRepeater()
        {
            HelpRepeater.DataSource = CreateDataSource();
            HelpRepeater.DataBind();
        }

        /// <summary>
        /// Items keep the order of Emoticon.All; if that array is empty, the repeater renders no
        /// items.
        /// </summary>
        private ICollection CreateDataSource()
        {
            ArrayList icons = new ArrayList();
            Emoticon[] inEmoticons = Emoticon.All;
            foreach (Emoticon e in inEmoticons)
            {
                icons.Add(new ResultItem(e));
            }
            return icons;
        }

        /// <summary>
        /// Wraps an Emoticon so VirtualPath, Shortcut and Title can be data-bound under the
        /// Emoticon-prefixed property names.
        /// </summary>
        protected class ResultItem : Emoticon
        {
            public ResultItem(Emoticon inEmoticon)
                : base(inEmoticon)
            {

            }
            public string EmoticonImageUrl
            {
                get { return this.VirtualPath; }
            }
            public string EmoticonShortcut
            {
                get { return this.Shortcut; }
            }
            public string EmoticonTitle
            {
                get { return this.Title; }
            }
        }
    }
}
