/*
 * Hosts three archive setting panels (category, month, tag) in accordion panes and hides each pane
 * whose child control hid its own panel. If all three are hidden, the whole archive panel is
 * hidden too.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FentaTix.Web;
using FentaTix.Web.Common;

namespace FentaTix.Modules.Blog.BlogSetting	
{
	public partial class Archive : BaseAdministrationUserControl
	{
        int UserModuleID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A module ID that is not numeric makes int.Parse throw into the catch, which
                // skips the rest of the setup. The children receive the ID as a string.
                UserModuleID = int.Parse(SageUserModuleID);
                CategorySetting1.SageUserModuleID = UserModuleID.ToString();
                MonthArchive1.SageUserModuleID = UserModuleID.ToString();
                TagSetting1.SageUserModuleID = UserModuleID.ToString();
                getAccordionStatus();
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            } 
        }
        /// <summary>
        /// GetTabStatus must run on each child before its panel's Visible is read, because the
        /// pane's visibility is judged from what that call leaves on the child panel.
        /// </summary>
        public void getAccordionStatus()
        {
            UserModuleID = int.Parse(SageUserModuleID);

            CategorySetting1.GetTabStatus(UserModuleID);
            Panel pnlBlogCategorySetting = (Panel)CategorySetting1.FindControl("pnlBlogCategorySetting");            
            if (!pnlBlogCategorySetting.Visible)
                AccordionCategory.Visible = false;

            MonthArchive1.GetTabStatus(UserModuleID);
            Panel pnlBlogArchiveSetting = (Panel)MonthArchive1.FindControl("pnlBlogArchiveSetting");
            if (!pnlBlogArchiveSetting.Visible)
                AccordionDate.Visible = false; 

            TagSetting1.GetTabStatus(UserModuleID);
            Panel pnlBlogtagSetting = (Panel)TagSetting1.FindControl("pnlBlogtagSetting");
            if (!pnlBlogtagSetting.Visible)
                AccordionTag.Visible = false;

            // This runs after all three children are checked, so the outer panel goes only when
            // every section is off.
            if (!pnlBlogCategorySetting.Visible && !pnlBlogArchiveSetting.Visible && !pnlBlogtagSetting.Visible)
                pnlArchive.Visible = false;
        }        
    }
}
