using System;
using System.Configuration;
using System.Web;

/// <summary>
/// Run-time security: limits queries to the signed-in user's own rows
/// </summary>
public class SecurityFilter
{
    /// <summary>
    /// Query as run-time security wants it: unchanged unless appSettings "RunTimeSecurity" is
    /// "true"; then only rows whose owner_id is the signed-in user.
    /// </summary>
    /// <param name="sql">a single-table select, optionally with where and order by</param>
    /// <returns>Returns the filtered query</returns>
    public string applysecurity(string sql)
    {
        if (!string.Equals(ConfigurationManager.AppSettings["RunTimeSecurity"], "true", StringComparison.OrdinalIgnoreCase))
        {
            return sql;
        }

        string strUser = "";
        if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["user_afrowid"] != null)
        {
            strUser = HttpContext.Current.Session["user_afrowid"].ToString();
        }
        string strFilter = "owner_id = '" + strUser.Replace("'", "''") + "'";

        //Split the query into head, where condition and order by part
        string strLower = sql.ToLower();
        int iOrder = strLower.LastIndexOf(" order by ");
        string strOrder = iOrder >= 0 ? sql.Substring(iOrder) : "";
        string strMain = iOrder >= 0 ? sql.Substring(0, iOrder) : sql;
        int iWhere = strMain.ToLower().LastIndexOf(" where ");
        if (iWhere >= 0)
        {
            string strCondition = strMain.Substring(iWhere + " where ".Length);
            strMain = strMain.Substring(0, iWhere) + " where " + strFilter + " and (" + strCondition + ")";
        }
        else
        {
            strMain = strMain + " where " + strFilter;
        }
        return strMain + strOrder;
    }
}
