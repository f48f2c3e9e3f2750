// A stand-in for AjaxControlToolkit's AccordionPane: a section with its header above its content.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    [ParseChildren(true), PersistChildren(false)]
    public class AccordionPane : WebControl
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate Header { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateInstance(TemplateInstance.Single)]
        public ITemplate Content { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void OnInit(System.EventArgs e)
        {
            AddSection(Header, "accordionHeader");
            AddSection(Content, "accordionContent");
            base.OnInit(e);
        }

        /// <summary>
        /// The fixed class names replace the toolkit's HeaderCssClass and ContentCssClass, which
        /// are set on the Accordion.
        /// </summary>
        private void AddSection(ITemplate template, string cssClass)
        {
            Panel section = new Panel();
            section.CssClass = cssClass;
            if (template != null)
            {
                template.InstantiateIn(section);
            }
            Controls.Add(section);
        }
    }
}
