/*
 * On every load, parses SageUserModuleID and hides pnlBlogRecentPostSetting when
 * BlogClass.GetTabStatus returns false for this portal and the "RecentPost" key; a true result
 * leaves the panel as the markup set it.
 */
using System;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RecentPostSetting : BaseAdministrationUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            GetTabStatus(int.Parse(SageUserModuleID));
        }

        public void GetTabStatus(int userModuleID)
        {
            BlogClass blogclass = new BlogClass();
            if (!blogclass.GetTabStatus(GetPortalID, userModuleID, "RecentPost"))
            {
                pnlBlogRecentPostSetting.Visible = false;
            }
        }
    }
}
