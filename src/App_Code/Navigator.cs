using System;
using System.Collections;
using System.Web;

/// <summary>
/// Navigation history of the session (Session["URLs"]: the visited URLs, oldest first)
/// </summary>
public class Navigator
{
    /// <summary>
    /// The page to go back to from url: the visited URL before it
    /// </summary>
    /// <param name="url">current URL</param>
    /// <returns>Returns the previous URL; "" when there is none</returns>
    public static string getURL(string url)
    {
        IList lstUrls = HttpContext.Current.Session["URLs"] as IList;
        if (lstUrls == null || lstUrls.Count == 0)
        {
            return "";
        }
        for (int i = lstUrls.Count - 1; i >= 0; i--)
        {
            if (string.Equals(Convert.ToString(lstUrls[i]), url, StringComparison.OrdinalIgnoreCase))
            {
                return i > 0 ? Convert.ToString(lstUrls[i - 1]) : "";
            }
        }
        //Current URL not recorded: the last visited one
        return Convert.ToString(lstUrls[lstUrls.Count - 1]);
    }
}
