using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Database access for the application: connections from the "dbcon" connection string and
/// the query helpers the screens use. A failing query throws, so that the caller's catch logs it.
/// </summary>
public class HDDatabase
{
    /// <summary>
    /// New (closed) connection to the application database
    /// </summary>
    public SqlConnection GetConnection()
    {
        return new SqlConnection(ConfigurationManager.ConnectionStrings["dbcon"].ConnectionString);
    }

    /// <summary>
    /// Run a query; one table per result set
    /// </summary>
    public DataSet GetDataset(string sql)
    {
        DataSet ds = new DataSet();
        try
        {
            using (SqlConnection con = GetConnection())
            using (SqlDataAdapter sda = new SqlDataAdapter(sql, con))
            {
                sda.Fill(ds);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("HDDatabase.GetDataset: Error: " + ex.Message + " SQL: " + sql);
            throw;
        }
        return ds;
    }

    /// <summary>
    /// Run a query; the first result set (empty table when there are no rows)
    /// </summary>
    public DataTable GetDataTable(string sql)
    {
        DataSet ds = GetDataset(sql);
        return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
    }

    /// <summary>
    /// Run a query; the first result set, named tableName
    /// </summary>
    public DataTable GetDataTable(string sql, string tableName)
    {
        DataTable dt = GetDataTable(sql);
        dt.TableName = tableName;
        return dt;
    }

    /// <summary>
    /// First column of the first row as text; "" when nothing is found
    /// </summary>
    public string GetColumnValue(string sql)
    {
        return GetColumnValue(new SqlCommand(sql));
    }

    /// <summary>
    /// First column of the first row of a (parameterized) command, run on a new connection, as text; "" when nothing is found
    /// </summary>
    public string GetColumnValue(SqlCommand cmd)
    {
        object objVal = null;
        try
        {
            using (SqlConnection con = GetConnection())
            {
                cmd.Connection = con;
                con.Open();
                objVal = cmd.ExecuteScalar();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("HDDatabase.GetColumnValue: Error: " + ex.Message + " SQL: " + cmd.CommandText);
            throw;
        }
        if (objVal == null || objVal == DBNull.Value)
        {
            return "";
        }
        return objVal.ToString();
    }

    /// <summary>
    /// First row of the query; null when nothing is found
    /// </summary>
    public DataRow GetTableRow(string sql)
    {
        DataTable dt = GetDataTable(sql);
        if (dt.Rows.Count > 0)
        {
            return dt.Rows[0];
        }
        return null;
    }

    /// <summary>
    /// Execute a command (insert/update/delete) on a new connection
    /// </summary>
    /// <returns>Returns number of rows affected</returns>
    public int ExecuteCmdObj(SqlCommand cmd)
    {
        try
        {
            using (SqlConnection con = GetConnection())
            {
                cmd.Connection = con;
                con.Open();
                int intRows = cmd.ExecuteNonQuery();
                con.Close();
                return intRows;
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("HDDatabase.ExecuteCmdObj: Error: " + ex.Message + " SQL: " + cmd.CommandText);
            throw;
        }
    }

    /// <summary>
    /// True when the query returns at least one row
    /// </summary>
    public bool isDataRecordExists(string sql)
    {
        return GetDataTable(sql).Rows.Count > 0;
    }

    /// <summary>
    /// Value of an application configuration member (sy_acr_mem); "" when not defined
    /// </summary>
    /// <param name="acrId">configuration id, e.g. "101"</param>
    /// <param name="member">member name, e.g. "batch_size"</param>
    public string getAcrMemValue(string acrId, string member)
    {
        SqlCommand cmd = new SqlCommand("select member_value from sy_acr_mem where acr_id=@acr_id and member_name=@member_name");
        cmd.Parameters.AddWithValue("@acr_id", acrId);
        cmd.Parameters.AddWithValue("@member_name", member);
        return GetColumnValue(cmd);
    }
}
