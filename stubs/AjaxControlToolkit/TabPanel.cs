// A stand-in for AjaxControlToolkit's TabPanel: one tab of a TabContainer.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true), PersistChildren(false)]
    public class TabPanel : WebControl
    {
        /// <summary>
        /// Nothing here renders HeaderText; the toolkit's TabContainer shows it as the tab caption.
        /// </summary>
        public string HeaderText { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate ContentTemplate { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            if (ContentTemplate != null)
            {
                ContentTemplate.InstantiateIn(this);
            }
            base.OnInit(e);
        }
    }
}
