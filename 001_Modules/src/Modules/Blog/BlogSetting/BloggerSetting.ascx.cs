/*
 * On every load, hides pnlBlog when BlogClass.GetTabStatus returns false for this portal, this
 * module and the "Blogger" key; nothing here ever makes the panel visible again.
 */
using System;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BloggerSetting : BaseAdministrationUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ShowHidePanes();
        }

        public void ShowHidePanes()
        {
            BlogClass blogclass = new BlogClass();
            if (!blogclass.GetTabStatus(GetPortalID, int.Parse(SageUserModuleID), "Blogger"))
            {
                pnlBlog.Visible = false;
            }
        }
    }
}
