// A stand-in for AjaxControlToolkit's TextBoxWatermarkExtender: the watermark is the target's placeholder.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class TextBoxWatermarkExtender : Control
    {
        public string TargetControlID { get; set; }

        public string WatermarkText { get; set; }

        protected override void OnPreRender(EventArgs e)
        {
            // A missing target is skipped silently; the toolkit's extender throws instead.
            WebControl target = NamingContainer.FindControl(TargetControlID) as WebControl;
            if (target != null && !string.IsNullOrEmpty(WatermarkText))
            {
                target.Attributes["placeholder"] = WatermarkText;
            }
            base.OnPreRender(e);
        }
    }
}
