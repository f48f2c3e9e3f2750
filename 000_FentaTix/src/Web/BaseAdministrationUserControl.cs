namespace FentaTix.Web
{
    /// <summary>
    /// The base of the module's settings and edit controls.
    /// </summary>
    public class BaseAdministrationUserControl : BaseUserControl
    {
    }
}
