using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Lookup (bind) definitions of sy_bnd
/// </summary>
public class BindControl
{
    /// <summary>
    /// Query listing a bind's values: columns Val (bind_value) and Fld (bind_text), with a
    /// "where 1=1" the caller may replace
    /// </summary>
    /// <param name="bindId">sy_bnd.bind_id</param>
    /// <returns>Returns the query; "" when the bind is unknown</returns>
    public string GetBindSql(string bindId)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = objHDb.GetConnection())
            using (SqlCommand cmd = new SqlCommand("select bind_table, bind_value, bind_text from sy_bnd where bind_id=@bind_id", con))
            using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
            {
                cmd.Parameters.AddWithValue("@bind_id", bindId);
                sda.Fill(dt);
            }
            if (dt.Rows.Count == 0)
            {
                return "";
            }
            DataRow dr = dt.Rows[0];
            return "select [" + dr["bind_value"].ToString() + "] as Val, [" + dr["bind_text"].ToString() + "] as Fld from ["
                + dr["bind_table"].ToString() + "] where 1=1;";
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("BindControl.GetBindSql: Error: " + ex.Message);
            return "";
        }
        finally
        {
            objHDb = null;
        }
    }
}
