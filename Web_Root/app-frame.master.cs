using System.Web.UI;

/// <summary>
/// The application's frame: the menu beside the screen's content.
/// </summary>
public partial class app_frame : MasterPage
{
}
