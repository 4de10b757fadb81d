using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;

/// <summary>
/// The application's frame: the menu beside the screen's content.
/// </summary>
public partial class app_frame : MasterPage
{
    /// <summary>
    /// Mono writes a validating postback call, WebForm_DoPostback("id",…), unencoded into an input
    /// button's double-quoted onclick attribute, which cuts the attribute short and leaves the
    /// button dead in the browser; the call's quotes are encoded here. The page is written without
    /// indentation, which Mono would otherwise put into a text area's value.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        StringWriter html = new StringWriter();
        base.Render(new HtmlTextWriter(html, ""));
        writer.Write(Regex.Replace(html.ToString(), "WebForm_DoPostback\\(([^)]*)\\)",
            match => "WebForm_DoPostback(" + match.Groups[1].Value.Replace("\"", "&quot;") + ")"));
    }
}
