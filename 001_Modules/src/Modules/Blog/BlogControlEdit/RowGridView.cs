using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FentaTix.Modules.Blog.BlogControlEdit
{
    /// <summary>
    /// The GridView of the blog's edit grids (TagsEdit, BlogrollEdit). Stands in for .NET's GridView where
    /// Mono's differs: Mono takes a row button's CommandArgument (here a tag id or a blog roll title) for the
    /// row index of an Edit, Update, Cancel or Delete command and fails; .NET takes the row the button is in.
    /// For those commands this one does as .NET does for a grid bound in code: RowCommand, then the row's event.
    /// </summary>
    public class RowGridView : GridView
    {
        /// <summary>
        /// Handles the command bubble that each row's buttons raise; everything else is left to
        /// GridView.
        /// </summary>
        protected override bool OnBubbleEvent(object source, EventArgs e)
        {
            GridViewCommandEventArgs args = e as GridViewCommandEventArgs;
            Control button = args == null ? null : args.CommandSource as Control;
            GridViewRow row = button == null ? null : button.NamingContainer as GridViewRow;
            // Only these four commands are rerouted. Any other command, or a bubble that does not
            // come from a control inside a grid row, goes to the base class unchanged.
            if (row == null || Array.IndexOf(new[] { "Edit", "Update", "Cancel", "Delete" }, args.CommandName) < 0)
            {
                return base.OnBubbleEvent(source, e);
            }
            // RowCommand is raised before the row event, so a RowCommand handler sees every one of
            // these commands first.
            OnRowCommand(args);
            switch (args.CommandName)
            {
                case "Edit": OnRowEditing(new GridViewEditEventArgs(row.RowIndex)); break;
                case "Update": OnRowUpdating(new GridViewUpdateEventArgs(row.RowIndex)); break;
                case "Cancel": OnRowCancelingEdit(new GridViewCancelEditEventArgs(row.RowIndex)); break;
                case "Delete": OnRowDeleting(new GridViewDeleteEventArgs(row.RowIndex)); break;
            }
            // Returning true marks the event as handled, so it bubbles no further.
            return true;
        }
    }
}
