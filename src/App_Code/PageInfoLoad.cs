using System;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Loads a page set's metadata: its pages (sy_pg) and their controls (sy_pg_ctr)
/// </summary>
public class PageInfoLoad
{
    /// <summary>
    /// Page set's pages and page controls
    /// </summary>
    /// <param name="pagesetId">sy_pgs.pageset_id</param>
    /// <returns>Returns DataSet with tables "Page" (sy_pg rows plus pageset_id) and "Page Controls" (sy_pg_ctr rows)</returns>
    public DataSet GetPageSetPageCtrlInfo(string pagesetId)
    {
        DataSet ds = new DataSet();
        HDDatabase objHDb = new HDDatabase();
        string strJoin = " from sy_pg pg"
            + " inner join sy_pgs_mem mem on mem.object_id=pg.object_id"
            + " inner join sy_pgs pgs on pgs.af_row_id=mem.pageset_id";
        try
        {
            using (SqlConnection con = objHDb.GetConnection())
            {
                fillTable(ds, "Page", "select pg.*, pgs.pageset_id as pageset_id" + strJoin
                    + " where pgs.pageset_id=@pageset_id order by pg.page_id", pagesetId, con);
                fillTable(ds, "Page Controls", "select ctr.*" + strJoin
                    + " inner join sy_pg_ctr ctr on ctr.page_id=pg.af_row_id"
                    + " where pgs.pageset_id=@pageset_id", pagesetId, con);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("PageInfoLoad: Error loading page set " + pagesetId + ": " + ex.Message);
        }
        finally
        {
            objHDb = null;
        }
        return ds;
    }

    /// <summary>
    /// Page set's page controls, as used to look up columns for search and import
    /// </summary>
    /// <param name="pagesetId">sy_pgs.pageset_id</param>
    /// <returns>Returns DataSet with tables "Page" and "Page Controls"</returns>
    public DataSet GetPageSetPagesSrchInfo(string pagesetId)
    {
        return GetPageSetPageCtrlInfo(pagesetId);
    }

    /// <summary>
    /// Fill one named table of the DataSet from a query taking @pageset_id
    /// </summary>
    private void fillTable(DataSet ds, string tableName, string sql, string pagesetId, SqlConnection con)
    {
        using (SqlCommand cmd = new SqlCommand(sql, con))
        using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
        {
            cmd.Parameters.AddWithValue("@pageset_id", pagesetId ?? "");
            sda.Fill(ds, tableName);
        }
    }
}
