using System.Web.UI;

namespace FentaTix.Framework
{
    /// <summary>
    /// A module control: the user module it shows is set by whoever loads it, and kept across postbacks
    /// (a parent sets its child controls' only on the first request).
    /// </summary>
    public class SageUserControl : UserControl
    {
        public string SageUserModuleID
        {
            get { return (string)ViewState["SageUserModuleID"]; }
            set { ViewState["SageUserModuleID"] = value; }
        }
    }
}
