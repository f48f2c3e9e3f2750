using System.Web.UI;

namespace FentaTix.Framework
{
    /// <summary>
    /// A module control: the user module it shows is set by whoever loads it.
    /// </summary>
    public class SageUserControl : UserControl
    {
        public string SageUserModuleID { get; set; }
    }
}
