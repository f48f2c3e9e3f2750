// A stand-in for AjaxControlToolkit's Accordion: its panes are shown one below the other.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true), PersistChildren(false)]
    public class Accordion : WebControl
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate Panes { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        /// <summary>
        /// Unlike the toolkit's Accordion, every pane stays expanded; there is no SelectedIndex or
        /// collapsing script.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            if (Panes != null)
            {
                Panes.InstantiateIn(this);
            }
            base.OnInit(e);
        }
    }
}
