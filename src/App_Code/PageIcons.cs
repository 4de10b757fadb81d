using System;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// Page set icons for screen headers
/// </summary>
public class PageIcons
{
    /// <summary>
    /// Icon used when a page set has none
    /// </summary>
    public static string strdefaulticon = "Images/pageset_default.gif";

    /// <summary>
    /// The page set's icon (sy_pgs.icon) as an img tag
    /// </summary>
    /// <param name="pagesetId">sy_pgs.af_row_id</param>
    /// <param name="size">1: 16px, 2: 24px, otherwise 32px</param>
    /// <returns>Returns the img tag</returns>
    public string geticontextfrompageset(string pagesetId, int size)
    {
        SqlCommand cmd = new SqlCommand("select icon from sy_pgs where af_row_id=@af_row_id");
        cmd.Parameters.AddWithValue("@af_row_id", pagesetId);
        string strIcon = new HDDatabase().GetColumnValue(cmd).Trim();
        if (strIcon == "")
        {
            strIcon = strdefaulticon;
        }
        string strSize = size == 1 ? "16" : (size == 2 ? "24" : "32");
        return "<img src='" + HttpUtility.HtmlAttributeEncode(strIcon) + "' width='" + strSize + "' height='" + strSize + "' border='0' alt=''></img>";
    }
}
