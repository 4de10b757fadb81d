using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Display helpers for the screens: view mode, control search and the user's time zone
/// </summary>
public class DynamicDisplayI
{
    /// <summary>
    /// View mode: disable every input control under the given control (the page)
    /// </summary>
    public void disableControls(Control page)
    {
        foreach (Control ctrl in page.Controls)
        {
            WebControl wc = ctrl as WebControl;
            if (wc != null && (wc is TextBox || wc is ListControl || wc is CheckBox || wc is FileUpload || wc is IButtonControl))
            {
                wc.Enabled = false;
                if (wc is ListControl)
                {
                    // Mono renders a disabled list without its disabled attribute
                    wc.Attributes["disabled"] = "disabled";
                }
            }
            else if (ctrl is HtmlInputControl || ctrl is HtmlSelect || ctrl is HtmlTextArea || ctrl is HtmlButton)
            {
                ((HtmlControl)ctrl).Disabled = true;
            }
            if (ctrl.HasControls())
            {
                disableControls(ctrl);
            }
        }
    }

    /// <summary>
    /// Find a control by ID anywhere under the given controls
    /// </summary>
    /// <returns>Returns the control, or null when not found</returns>
    public Control FindControl(ControlCollection controls, string id)
    {
        foreach (Control ctrl in controls)
        {
            if (ctrl.ID == id)
            {
                return ctrl;
            }
            if (ctrl.HasControls())
            {
                Control found = FindControl(ctrl.Controls, id);
                if (found != null)
                {
                    return found;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A setting of the signed-in user held in a lookup table, e.g.
    /// getUserSetting("sy_usr","time_zone","sy_timezone","utc_offset","timezone_id") = the user's utc_offset
    /// </summary>
    /// <param name="table">user table</param>
    /// <param name="column">user table's column holding the lookup key</param>
    /// <param name="lookupTable">lookup table</param>
    /// <param name="valueColumn">lookup table's column to return</param>
    /// <param name="keyColumn">lookup table's key column</param>
    /// <returns>Returns the setting; "" when not found</returns>
    public string getUserSetting(string table, string column, string lookupTable, string valueColumn, string keyColumn)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            if (HttpContext.Current.Session["user_afrowid"] == null)
            {
                return "";
            }
            string strSql = "select lkp.[" + valueColumn + "] from [" + table + "] usr inner join [" + lookupTable + "] lkp"
                + " on lkp.[" + keyColumn + "]=usr.[" + column + "] where usr.af_row_id=@user_id";
            SqlCommand cmd = new SqlCommand(strSql);
            cmd.Parameters.AddWithValue("@user_id", HttpContext.Current.Session["user_afrowid"].ToString());
            return objHDb.GetColumnValue(cmd);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("DynamicDisplayI.getUserSetting: Error: " + ex.Message);
            return "";
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// A UTC date/time shown in the signed-in user's time zone
    /// </summary>
    /// <param name="value">UTC date/time text</param>
    /// <returns>Returns the shifted date/time text</returns>
    public string getUsersDateTime(string value)
    {
        string strTimeZone = getUserSetting("sy_usr", "time_zone", "sy_timezone", "utc_offset", "timezone_id");
        Localization objLoc = new Localization();
        return objLoc.getDateTime4TimeZone(value, strTimeZone, false, true);
    }
}
