using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Reads a screen's input controls into a row of the page's table
/// </summary>
public class ScreenReader
{
    /// <summary>
    /// Capture the form's values: for each page control, the value of the control
    /// p_[pagesetId]_[control_attrib_id] found under form
    /// </summary>
    /// <param name="pagesetId">page set id, prefix of the control IDs</param>
    /// <param name="form">form holding the controls</param>
    /// <param name="pageInfo">DataSet with tables "Page" and "Page Controls"</param>
    /// <param name="isInsert">true: af_row_id is a new key; false: af_row_id is read from the form</param>
    /// <returns>Returns DataSet with one table (the page's table) holding one row</returns>
    public DataSet CaptureData(string pagesetId, Control form, DataSet pageInfo, bool isInsert)
    {
        DataSet ds = new DataSet();
        try
        {
            DynamicDisplayI objDis = new DynamicDisplayI();
            DataTable dt = new DataTable(pageInfo.Tables["Page"].Rows[0]["page_table_name"].ToString());
            ds.Tables.Add(dt);
            DataRow dr = dt.NewRow();

            foreach (DataRow drCtrl in pageInfo.Tables["Page Controls"].Rows)
            {
                string strCol = drCtrl["control_attrib_id"].ToString().ToLower();
                if (strCol == "" || dt.Columns.Contains(strCol))
                {
                    continue;
                }
                Control ctrl = objDis.FindControl(form.Controls, "p_" + pagesetId + "_" + strCol);
                if (ctrl == null)
                {
                    continue;
                }
                if (ctrl is CheckBox)
                {
                    dt.Columns.Add(strCol, typeof(bool));
                    dr[strCol] = ((CheckBox)ctrl).Checked;
                    continue;
                }
                dt.Columns.Add(strCol, typeof(string));
                string strVal = getControlValue(ctrl);
                dr[strCol] = strVal == null || strVal == "" ? (object)DBNull.Value : strVal;
            }

            if (!dt.Columns.Contains("af_row_id"))
            {
                dt.Columns.Add("af_row_id", typeof(string));
            }
            if (isInsert)
            {
                dr["af_row_id"] = getHashKey();
            }
            dt.Rows.Add(dr);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("ScreenReader.CaptureData: Error: " + ex.Message);
        }
        return ds;
    }

    /// <summary>
    /// New unique row id
    /// </summary>
    public string getHashKey()
    {
        return Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// Text value of an input control; null for other controls
    /// </summary>
    private string getControlValue(Control ctrl)
    {
        if (ctrl is TextBox) return ((TextBox)ctrl).Text;
        if (ctrl is ListControl) return ((ListControl)ctrl).SelectedValue;
        if (ctrl is HiddenField) return ((HiddenField)ctrl).Value;
        return null;
    }
}
