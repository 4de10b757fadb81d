using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// Access checks and session related helpers for the screens
/// </summary>
public class security
{
    /// <summary>
    /// Page to go to when there is no signed-in user (appSettings "SessionExpiryURL")
    /// </summary>
    public string SessionExpiryURL
    {
        get
        {
            return ConfigurationManager.AppSettings["SessionExpiryURL"];
        }
    }

    /// <summary>
    /// Check whether the signed-in user may open the menu item's object (sy_obj.af_row_id):
    /// one of the user's roles has [read] on it. Without a signed-in user, goes to the sign-in.
    /// </summary>
    /// <param name="mn">af_row_id of the menu item's sy_obj row</param>
    /// <returns>Returns true when access is allowed</returns>
    public bool checkObjectMenuAccess(string mn)
    {
        string strUser = getUserAfRowId();
        if (strUser == "")
        {
            HttpContext.Current.Response.Redirect(SessionExpiryURL);
            return false;
        }

        HDDatabase objHDb = new HDDatabase();
        try
        {
            string strSql = "select count(*) from sy_obj obj"
                + " inner join sy_obj_acc acc on acc.object_id=obj.object_id"
                + " inner join sy_rol rol on rol.af_row_id=acc.role_id"
                + " inner join sy_usr_rol usr_rol on usr_rol.role_id=rol.af_row_id"
                + " where obj.af_row_id=@mn and usr_rol.user_id=@user_id and acc.[read]=1";
            SqlCommand cmd = new SqlCommand(strSql);
            cmd.Parameters.AddWithValue("@mn", mn);
            cmd.Parameters.AddWithValue("@user_id", strUser);
            string strCount = objHDb.GetColumnValue(cmd);
            return strCount != "" && Convert.ToInt32(strCount) > 0;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("security.checkObjectMenuAccess: Error: " + ex.Message);
            return false;
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// Record a menu click (user, menu item, time) in sy_menu_log
    /// </summary>
    /// <param name="mn">af_row_id of the menu item's sy_obj row</param>
    public void logMenuClick(string mn)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            SqlCommand cmd = new SqlCommand("insert into sy_menu_log (af_row_id, user_id, menu_id, clicked_at) values (@af_row_id, @user_id, @menu_id, @clicked_at)");
            cmd.Parameters.AddWithValue("@af_row_id", new ScreenReader().getHashKey());
            cmd.Parameters.AddWithValue("@user_id", getUserAfRowId());
            cmd.Parameters.AddWithValue("@menu_id", mn);
            cmd.Parameters.Add("@clicked_at", SqlDbType.DateTime).Value = DateTime.UtcNow;
            objHDb.ExecuteCmdObj(cmd);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("security.logMenuClick: Error: " + ex.Message);
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// Fill the application variables (sy_app_var), keyed "{@name}"
    /// </summary>
    /// <param name="htVariables">table to fill</param>
    public void loadAppVariables(ref Hashtable htVariables)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            if (htVariables == null)
            {
                htVariables = new Hashtable();
            }
            DataTable dt = objHDb.GetDataTable("select var_name, var_value from sy_app_var");
            foreach (DataRow dr in dt.Rows)
            {
                htVariables["{@" + dr["var_name"].ToString() + "}"] = dr["var_value"] == DBNull.Value ? "" : dr["var_value"].ToString();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("security.loadAppVariables: Error: " + ex.Message);
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// af_row_id of the signed-in user; "" when nobody is signed in
    /// </summary>
    private string getUserAfRowId()
    {
        if (HttpContext.Current == null || HttpContext.Current.Session == null || HttpContext.Current.Session["user_afrowid"] == null)
        {
            return "";
        }
        return HttpContext.Current.Session["user_afrowid"].ToString();
    }
}
