// A stand-in for AjaxControlToolkit's TabContainer: a list of the visible tabs' headers, then the tabs,
// only the active one shown (a header click shows its tab).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(false), PersistChildren(true)]
    public class TabContainer : WebControl
    {
        public int ActiveTabIndex
        {
            get { return (int)(ViewState["ActiveTabIndex"] ?? 0); }
            set { ViewState["ActiveTabIndex"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("<ul class=\"tabHeaders\">");
            int index = 0;
            foreach (Control control in Controls)
            {
                TabPanel tab = control as TabPanel;
                if (tab == null)
                {
                    continue;
                }
                // A header click changes only what the browser shows; unlike the toolkit's
                // TabContainer, which sends the chosen tab back, ActiveTabIndex here keeps its
                // server value after a postback.
                tab.Style["display"] = index == ActiveTabIndex ? "block" : "none";
                if (tab.Visible)
                {
                    writer.Write("<li><a href=\"#\" onclick=\"var d=document.getElementById('" + ClientID + "').children;" +
                        "for(var i=1;i<d.length;i++){d[i].style.display=d[i].id=='" + tab.ClientID + "'?'block':'none';}return false;\">" +
                        tab.HeaderText + "</a></li>");
                }
                index++;
            }
            writer.Write("</ul>");
            foreach (Control control in Controls)
            {
                if (control is TabPanel)
                {
                    control.RenderControl(writer);
                }
            }
        }
    }
}
