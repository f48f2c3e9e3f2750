// A stand-in for AjaxControlToolkit's HTMLEditor.Editor: a textarea whose posted value is its Content.
using System.Web.UI.WebControls;

namespace AjaxControlToolkit.HTMLEditor
{
    public class Editor : TextBox
    {
        public Editor()
        {
            // Plain text here; the toolkit's Editor edits HTML visually.
            TextMode = TextBoxMode.MultiLine;
        }

        public string Content
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
