using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Reads and writes a screen's record in the page's table (sy_pg.page_table_name)
/// </summary>
public class Master
{
    /// <summary>
    /// Error of the last failed operation
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Message of a delete operation or an event that stopped it
    /// </summary>
    public string DeleteMessage { get; set; }

    /// <summary>
    /// Fill the form's controls p_[pageset]_[column] from the record af_row_id = pk
    /// </summary>
    /// <param name="pageInfo">DataSet with tables "Page" and "Page Controls"</param>
    /// <param name="form">form holding the controls</param>
    /// <param name="pk">af_row_id of the record</param>
    /// <returns>Returns false when the record can't be loaded</returns>
    public bool EditOperation(DataSet pageInfo, Control form, string pk)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            DataRow drPage = pageInfo.Tables["Page"].Rows[0];
            DataTable dt = new DataTable();
            using (SqlConnection con = objHDb.GetConnection())
            using (SqlCommand cmd = new SqlCommand("select * from " + quoteName(drPage["page_table_name"].ToString()) + " where af_row_id=@af_row_id", con))
            using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
            {
                cmd.Parameters.AddWithValue("@af_row_id", pk);
                sda.Fill(dt);
            }
            if (dt.Rows.Count == 0)
            {
                ErrorMessage = "Record not found.";
                return false;
            }

            DataRow dr = dt.Rows[0];
            DynamicDisplayI objDis = new DynamicDisplayI();
            string strPrefix = "p_" + drPage["pageset_id"].ToString() + "_";
            foreach (DataRow drCtrl in pageInfo.Tables["Page Controls"].Rows)
            {
                string strCol = drCtrl["control_attrib_id"].ToString().ToLower();
                if (!dt.Columns.Contains(strCol))
                {
                    continue;
                }
                Control ctrl = objDis.FindControl(form.Controls, strPrefix + strCol);
                if (ctrl != null)
                {
                    setControlValue(ctrl, dr[strCol]);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
            LogWriter.WriteLog("Master.EditOperation: Error: " + ex.Message);
            return false;
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// Insert or update (by af_row_id) the captured row in the page's table, with the audit columns
    /// </summary>
    /// <param name="pageInfo">DataSet with table "Page"</param>
    /// <param name="input">captured data: one row in Tables[0]</param>
    /// <param name="operation">"INSERT" or "UPDATE"</param>
    /// <returns>Returns false when the operation fails</returns>
    public bool ProcessOperation(DataSet pageInfo, DataSet input, string operation)
    {
        HDDatabase objHDb = new HDDatabase();
        try
        {
            string strTable = pageInfo.Tables["Page"].Rows[0]["page_table_name"].ToString();
            DataRow drInput = input.Tables[0].Rows[0];
            DataTable dtTarget = objHDb.GetDataTable("select * from " + quoteName(strTable) + " where 1<>1");
            string strUser = HttpContext.Current.Session["user_afrowid"] == null ? "" : HttpContext.Current.Session["user_afrowid"].ToString();
            DateTime dtNow = DateTime.UtcNow;
            bool blnInsert = operation.ToUpper() == "INSERT";

            SqlCommand cmd = new SqlCommand();
            List<string> lstCols = new List<string>();
            List<string> lstParams = new List<string>();

            //Captured values of the table's own columns
            foreach (DataColumn dc in input.Tables[0].Columns)
            {
                string strCol = dc.ColumnName.ToLower();
                if (!dtTarget.Columns.Contains(strCol) || isAuditColumn(strCol))
                {
                    continue;
                }
                if (!blnInsert && strCol == "af_row_id")
                {
                    continue;
                }
                string strParam = "@p" + lstParams.Count.ToString();
                lstCols.Add(strCol);
                lstParams.Add(strParam);
                cmd.Parameters.AddWithValue(strParam, drInput[dc]);
            }

            //Audit columns
            if (blnInsert)
            {
                addAuditValue(dtTarget, "created_by", strUser, SqlDbType.NVarChar, cmd, lstCols, lstParams);
                addAuditValue(dtTarget, "created_at", dtNow, SqlDbType.DateTime, cmd, lstCols, lstParams);
                addAuditValue(dtTarget, "owner_id", strUser, SqlDbType.NVarChar, cmd, lstCols, lstParams);
            }
            addAuditValue(dtTarget, "modified_by", strUser, SqlDbType.NVarChar, cmd, lstCols, lstParams);
            addAuditValue(dtTarget, "modified_at", dtNow, SqlDbType.DateTime, cmd, lstCols, lstParams);

            StringBuilder sb = new StringBuilder();
            if (blnInsert)
            {
                sb.Append("insert into " + quoteName(strTable) + " (");
                for (int i = 0; i < lstCols.Count; i++)
                {
                    sb.Append((i > 0 ? "," : "") + quoteName(lstCols[i]));
                }
                sb.Append(") values (" + string.Join(",", lstParams.ToArray()) + ")");
            }
            else
            {
                sb.Append("update " + quoteName(strTable) + " set ");
                for (int i = 0; i < lstCols.Count; i++)
                {
                    sb.Append((i > 0 ? "," : "") + quoteName(lstCols[i]) + "=" + lstParams[i]);
                }
                sb.Append(" where af_row_id=@af_row_id");
                cmd.Parameters.AddWithValue("@af_row_id", drInput["af_row_id"].ToString());
            }
            cmd.CommandText = sb.ToString();

            int intRows = objHDb.ExecuteCmdObj(cmd);
            if (intRows < 1)
            {
                ErrorMessage = "Record not found.";
                return false;
            }
            return true;
        }
        catch (Exception ex)
        {
            ErrorMessage = ex.Message;
            LogWriter.WriteLog("Master.ProcessOperation: Error: " + ex.Message);
            return false;
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// Audit columns are set by ProcessOperation itself
    /// </summary>
    private bool isAuditColumn(string column)
    {
        return column == "created_by" || column == "created_at" || column == "modified_by" || column == "modified_at" || column == "owner_id";
    }

    /// <summary>
    /// Add an audit column's value when the target table has the column
    /// </summary>
    private void addAuditValue(DataTable dtTarget, string column, object value, SqlDbType type, SqlCommand cmd, List<string> lstCols, List<string> lstParams)
    {
        if (!dtTarget.Columns.Contains(column))
        {
            return;
        }
        string strParam = "@p" + lstParams.Count.ToString();
        lstCols.Add(column);
        lstParams.Add(strParam);
        cmd.Parameters.Add(strParam, type).Value = value;
    }

    /// <summary>
    /// Show a value in an input control
    /// </summary>
    private void setControlValue(Control ctrl, object value)
    {
        string strVal = value == DBNull.Value ? "" : value.ToString();
        if (ctrl is TextBox)
        {
            ((TextBox)ctrl).Text = strVal;
        }
        else if (ctrl is ListControl)
        {
            ListControl lc = (ListControl)ctrl;
            if (lc.Items.FindByValue(strVal) != null)
            {
                lc.ClearSelection();
                lc.SelectedValue = strVal;
            }
        }
        else if (ctrl is HiddenField)
        {
            ((HiddenField)ctrl).Value = strVal;
        }
        else if (ctrl is CheckBox)
        {
            ((CheckBox)ctrl).Checked = strVal != "" && Convert.ToBoolean(value);
        }
    }

    /// <summary>
    /// Bracket a table or column name taken from the metadata
    /// </summary>
    private string quoteName(string name)
    {
        return "[" + name.Replace("]", "]]") + "]";
    }
}
