namespace FentaTixAJaxEditorControls
{
    /// <summary>
    /// The program's light editor: a textarea whose posted value is its Content.
    /// </summary>
    public class Lite : AjaxControlToolkit.HTMLEditor.Editor
    {
    }
}
