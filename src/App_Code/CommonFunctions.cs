using System;
using System.Web;

/// <summary>
/// Small helpers shared by the screens
/// </summary>
public class CommonFunctions
{
    /// <summary>
    /// Text made safe to put into HTML
    /// </summary>
    public static string SafeEncode(string text)
    {
        return HttpUtility.HtmlEncode(text ?? "");
    }
}
