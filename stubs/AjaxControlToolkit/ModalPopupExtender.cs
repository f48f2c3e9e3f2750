// A stand-in for AjaxControlToolkit's ModalPopupExtender: the popup control is hidden unless Show() is
// called for this response; a click on the target shows it.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control
    {
        private bool shown;

        public string TargetControlID { get; set; }

        public string PopupControlID { get; set; }

        public void Show()
        {
            shown = true;
        }

        public void Hide()
        {
            shown = false;
        }

        protected override void OnPreRender(EventArgs e)
        {
            WebControl popup = NamingContainer.FindControl(PopupControlID) as WebControl;
            Control target = NamingContainer.FindControl(TargetControlID);
            if (popup != null)
            {
                // Only display is switched; unlike the toolkit's extender, no background layer
                // covers the page and the popup is not centered.
                popup.Style["display"] = shown ? "block" : "none";
                if (target != null)
                {
                    Page.ClientScript.RegisterStartupScript(typeof(ModalPopupExtender), ClientID,
                        "document.getElementById('" + target.ClientID + "').onclick = function () { document.getElementById('" +
                        popup.ClientID + "').style.display = 'block'; return false; };", true);
                }
            }
            base.OnPreRender(e);
        }
    }
}
