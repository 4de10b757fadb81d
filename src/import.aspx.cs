/*
 * Runs a web screen that imports rows from an uploaded Excel or CSV file into the database table
 * behind a chosen target object, and lets the user review and undo earlier imports. An Import
 * click saves the form as a sy_simple_import record and stores the file bytes on it. doImport
 * writes those bytes to a temporary file and parses it into a DataTable. It then maps the text
 * onto the target schema (lookup keys, defaults, optional auto-added linked records) and inserts
 * the rows in batches through SqlDataAdapter, running configured page events before and after.
 * Counters, error rows and inserted keys gathered during those inserts live in page fields for the
 * one request and end up in a sy_simple_import_statistics row, whose delete buttons later read the
 * stored keys back to delete the inserted rows in groups of up to 250. A request carrying a file
 * query value skips the screen and streams a stored template instead.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using AjaxControlToolkit;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;
using System.Web.SessionState;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Data.SqlTypes;
using System.Web.Profile;
using System.Drawing;
using MSScriptControl;
using ScriptControl = MSScriptControl.ScriptControl;


/// <summary>
/// Code-behind for the import screen. Besides the screen handlers it holds the file parser, the
/// schema mapping, the batched insert and the delete-by-statistics logic, and all of these share
/// the per-request fields declared below.
/// </summary>
public class app_frame_import : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label lblMess;
    protected Label lblHeader;
    protected HiddenField hfRequestURL;
    protected HtmlTableCell td_Page_ToolTip;
    protected Label lbl_message;
    protected TextBox p_simple_import_import_name;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected ValidatorCalloutExtender ValidatorCalloutExtender1;
    protected TextBox p_simple_import_notes;
    protected DropDownList p_simple_import_target_object;
    protected UpdateProgress UpdateProgress1;
    protected Label lblXLSLink;
    protected Label lblCSVLink;
    protected UpdatePanel UpdatePanel1;
    /// <summary>
    /// Holds the af_row_id of the sy_simple_import record created by SaveData. uploadFile stores
    /// the file bytes under this key and doImport reads them back by it, so it must be set before
    /// either runs; uploadFile clears it when an insert arrives without a file.
    /// </summary>
    protected HiddenField p_simple_import_af_row_id;
    protected FileUpload FileUpload1;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected ValidatorCalloutExtender ValidatorCalloutExtender2;
    protected HtmlInputButton btnSave;
    protected HtmlInputButton btnUpdate;
    protected HtmlInputButton btnReset;
    protected Button btnImport;
    protected LinkButton lnkImportStats;
    protected Label lblstats;
    protected HtmlTableCell td_Import_stats;
    protected Panel pnlStatistics;
    protected UpdatePanel UpdatePanel2;
    protected Label lblStatusUpload;
    protected UpdatePanel UpdatePanel3;
    protected HtmlTableRow errorTr;
    protected Label lblStatistics;
    protected HtmlTable tblcontrols;
    /// <summary>
    /// LoadStats resets this to "0". Page_Load rebuilds the statistics grid on a postback only when
    /// the posted value is "1".
    /// </summary>
    protected HiddenField hfdeleteclick;
    /// <summary>
    /// The master page's form, found in Page_Load. ScreenReader.CaptureData and
    /// Master.EditOperation read and fill the screen inputs through it, and it stays null when the
    /// master has no Form1 control.
    /// </summary>
    private System.Web.UI.HtmlControls.HtmlForm frmObj;

    /// <summary>
    /// Page-set key under which PageInfoLoad and ScreenReader find this screen's input definitions.
    /// </summary>
    string strPageSetId = "simple_import";  //page set id for this screen
    DataSet dseInputInfo = new DataSet(); // screen inputs 
    DataSet dsePageInfo = new DataSet();
    string strErrMessage = ""; //  contains error message, if any.

    string refererURL = ""; //  url of page which linked to this screen
    string dtFormat = "MM-dd-yyyy HH:mm:ss"; //hours minutes seconds
    /// <summary>
    /// HTML table rows, one per failed adapter update, appended by sda_RowUpdated. appendTable
    /// wraps them for display, and UpdateImportStatistics stores the same text on the statistics
    /// row.
    /// </summary>
    StringBuilder errors = new StringBuilder(); // contains errors occured during import
    /// <summary>
    /// Running total of RecordsAffected reported during one SaveTable call. SaveTable copies it
    /// into htRecordsInserted and then sets it back to 0.
    /// </summary>
    private int recordsAffected = 0;
    /// <summary>
    /// Counts RowUpdated events across the whole request and is not reset between SaveTable calls.
    /// When linked records are saved before the main table, the numbers shown next to errors
    /// continue from that earlier save.
    /// </summary>
    private int recordCount = 0;
    /// <summary>
    /// Key of the sy_simple_import record created by SaveData. LogImportStart and
    /// UpdateImportStatistics use it as the import value that ties the statistics row to this
    /// import.
    /// </summary>
    private string strImportAf_row_id = "";

    //To track no. of records inserted in each target table
    Hashtable htRecordsInserted = new Hashtable();
    /// <summary>
    /// Collects ",table(key;key;)" fragments for linked records added by AddMasterData.
    /// UpdateImportStatistics appends it after the main table's fragment, giving for example
    /// "contacts(k1;k2;),accounts(k3;)", which img_Click later splits on commas so it can delete
    /// per table.
    /// </summary>
    StringBuilder sbMasterInserts = new StringBuilder();

    /// <summary>
    /// Runs on every request in a fixed order: template download, menu access, session check, page
    /// inputs, then button modes. Postbacks stop after the header icon and an optional statistics
    /// rebuild, so edit, copy, tooltip and view-mode setup run only on the first GET.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        //In case of Export, target object uploaded is downloaded from here
        if (Request.QueryString != null && Request.QueryString["file"] != null)
        {
            // The download branch sends the stored template and ends the response, so none of the
            // screen setup below runs for it.
            giveFile();
            Response.End();
            return;
        }

        security objSecurity = new security();

        //Check for access permission for this screen
        if (Request.QueryString["mn"] != null && (!objSecurity.checkObjectMenuAccess(Request.QueryString["mn"])))
        {
            // Without menu access the whole input table is hidden, and loading stops before any
            // data is read or the session is checked.
            tblcontrols.Visible = false;
            lblMess.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
            return;
        }

        //Add javascript event to Import File uploader
        FileUpload1.Attributes.Add("onchange", "javascript:checkExtension();");

        //Load target objects to which data needs to be imported
        loadValues();

        //Clear download template label
        lblXLSLink.Text = "";
        // Status text is cleared on every request, and click handlers run after Page_Load, so a
        // message appears only on the postback that set it.
        lblStatusUpload.Text = "";

        lblHeader.Text = "Import from Excel/CSV";

        //Check whether user session exists. If not, re-direct to login screen
        if (Session["userid"] == null)
        {
            // Response.Redirect ends the current response, so nothing after it runs for a user
            // without a session.
            Response.Redirect(objSecurity.SessionExpiryURL);
        }
        else if (Session["userid"].ToString() == "")
        {
            Response.Redirect(objSecurity.SessionExpiryURL);
        }

        //Add onChange event to Target Object dropdown
        p_simple_import_target_object.Attributes.Add("onchange", "javascript:ResetMessage(); ClearDownloadTemplate();");

        //Log menu click
        if (Request.QueryString["mn"] != null)
        {
            // The menu click is logged on every request that carries mn, including postbacks to
            // the same URL.
            objSecurity.logMenuClick(Request.QueryString["mn"].ToString());
        }

        //Variable 'hfRequestURL' contains url of previous screen
        setRequestURL();

        //this is for identifying the FORM user control in child pages
        if (this.Master.FindControl("Form1") != null)
        {
            frmObj = (System.Web.UI.HtmlControls.HtmlForm)(this.Master.FindControl("Form1"));
        }

        //Get this screens's inputs
        PageInfoLoad objPgs = new PageInfoLoad();
        // The page-set definition is needed by CheckEditOperation and later by SaveData and
        // UpdateData in the same request, so it is loaded on postbacks too.
        dsePageInfo = objPgs.GetPageSetPageCtrlInfo(strPageSetId);


        // Sets Save/Update visibility from the PK and CPY values. On the first GET with a PK it
        // also fills the form from the stored record.
        CheckEditOperation();

        // Whatever CheckEditOperation chose, Save and Reset are hidden here. This leaves Import
        // and, in edit mode, Update as the visible actions.
        btnSave.Visible = false;
        btnReset.Visible = false;

        //Event to trigger when target object is changed:
        //Display valid input file names and remove not in-page import stats
        if (!IsPostBack)
        {
            // Fills the template download links for the target that is selected first. The handler
            // ignores sender and e, so nulls are passed.
            p_simple_import_target_object_SelectedIndexChanged(null, null);
        }

        //Scenario: On postback, check if any of the import stats is deleted
        if (IsPostBack)
        {
            // The header icon is prepended on every request because the label text was reset to
            // the plain title above.
            getpageicons();
            if (hfdeleteclick.Value == "1")
            {
                // Delete buttons in the statistics grid are created in code, so img_Click is
                // raised only if they are rebuilt with the same IDs during load. The flag marks a
                // postback that came from one of them.
                LoadStats(p_simple_import_target_object.SelectedValue);
            }
            // Everything below runs only on the first GET.
            return;
        }

        //In Edit mode
        if (btnUpdate.Visible)
        {
            // btnUpdate is visible only when CheckEditOperation found a PK without CPY, which
            // marks edit mode.
            lblHeader.Text = "Import - Edit";
            loadMasterValues(false);
        }

        //In Copy mode
        if (Request.QueryString["CPY"] != null && Request.QueryString["CPY"] == "0")
        {
            // CPY=0 marks copy mode. CheckEditOperation has already filled the form from PK on
            // this first load and hidden Update.
            lblHeader.Text = "Import - Copy";
            loadMasterValues(true);
        }

        getpageicons();

        //Add page tooltip
        AddPageToolTip(dsePageInfo);

        // Runs last, so view mode disables the controls after all values and links have been set.
        isViewMode();
    }

    private void isViewMode()
    {
        // With VMODE=1 the whole page is handed to DynamicDisplayI.disableControls, which makes
        // the screen read-only.
        if (HttpContext.Current.Request.QueryString["VMODE"] != null && HttpContext.Current.Request.QueryString["VMODE"] == "1")
        {
            DynamicDisplayI ddi = new DynamicDisplayI();
            ddi.disableControls(this);
            ddi = null;
        }
    }

    /// <summary>
    /// Called when user clicks on export page to download uploaded template Excel
    /// </summary>
    private void giveFile()
    {
        // Streams template_content from the sy_import_templates row whose af_row_id equals the
        // file query value, as a download named after the name query value plus .xls. Nothing is
        // written when no row matches, and Page_Load ends the response either way.
        SqlCommand cmd = new SqlCommand();
        HDDatabase objHDb = new HDDatabase();
        try
        {
            string strQuery = "SELECT * FROM sy_import_templates where af_row_id=@file";
            cmd = new SqlCommand(strQuery);
            // The key is bound as a parameter, not joined into the SQL text.
            cmd.Parameters.AddWithValue("@file", Request.QueryString["file"].ToString());
            cmd.Connection = objHDb.GetConnection();
            cmd.Connection.Open();
            SqlDataReader sdr = cmd.ExecuteReader(CommandBehavior.Default);
            if (sdr.HasRows)
            {
                while (sdr.Read())
                {
                    // Each row read starts with Response.Clear, so any earlier buffered output is
                    // discarded before the headers and file bytes are written.
                    Response.Clear();
                    Response.Buffer = true;
                    Response.ContentType = "application/x-download";
                    // A missing name query value makes ToString throw inside the try. The error is
                    // only logged, and the response ends without a file.
                    Response.AddHeader("content-disposition", "attachment;" + "filename=\"" + Request.QueryString["name"].ToString() + ".xls\"");
                    byte[] letter = (byte[])sdr["template_content"];
                    Response.OutputStream.Write(letter, 0, letter.Length);
                }
            }
        }
        catch (Exception exc)
        {
            LogWriter.WriteLog("Error in giveFile function. Error: " + exc.Message);
        }
        finally
        {
            objHDb = null;
            // The reader was opened with CommandBehavior.Default, so the connection stays open
            // until this check closes it.
            if (cmd.Connection != null)
            {
                if (cmd.Connection.State == ConnectionState.Open)
                {
                    cmd.Connection.Close();
                }
            }
        }
    }

    /// <summary>
    /// After successfull import, request user needs to be re-directed to this screen
    /// </summary>
    private void setRequestURL()
    {
        // Captured only on the first GET, because on postbacks the referrer would be this page
        // itself while the hidden field keeps the original value. getRefURL falls back to it for
        // the Update and Reset redirects.
        if (!IsPostBack && Request.UrlReferrer != null)
        {
            hfRequestURL.Value = Request.UrlReferrer.ToString();
        }
    }
   
    /// <summary>
    /// Load all data uploaded previously, can be loaded for viewing, copying, editing
    /// </summary>
    /// <param name="copyMode">If 'true' screen will be loaded in copy mode</param>
    private void loadMasterValues(bool copyMode)
    {
        try
        {
            string strPK = "";
            if (Request.QueryString["PK"] != null)
            {
                strPK = Request.QueryString["PK"].ToString();
            }

            if (strPK == "") return;

            HDDatabase objHDb = new HDDatabase();

            DataSet ds = new DataSet();
            ds = objHDb.GetDataset("select name,description,file_type,file_size,file_name,download_url,af_row_id,created_by,created_at,owner_id,modified_by,modified_at from sy_documents where af_row_id='" + strPK.Replace("'", "''") + "'");
            int RecordCount = 0;

            if (ds.Tables.Count > 0)
            {
                RecordCount = ds.Tables[0].Rows.Count;
            }

            ds = null;
            objHDb = null;
        }
        catch (Exception inputEx)
        {
            LogWriter.WriteLog("Error in messages.aspx:loadMasterValues: " + inputEx.Message);
        }
    }

    /// <summary>
    /// Load the defined import templates 
    /// Each definition is associated to a target object (entity table)
    /// </summary>
    private void loadValues()
    {
        // The list is filled only on the first GET. Clearing and refilling it on a postback would
        // reset the user's selection.
        if (IsPostBack) return;
        p_simple_import_target_object.Items.Clear();

        DataSet ds = new DataSet();
        DataSet dsObj = new DataSet();
        DataSet dsPages = new DataSet();
        HDDatabase objHDb = new HDDatabase();

        try
        {
            //Get all Excel import templates those linked to a target object
            ds = objHDb.GetDataset("select distinct [object_id],sequence,modified_at,link "
           + " from sy_import_templates where link like ('%.xls') order by sequence,modified_at,link");

            //Load object ids from previous result
            string sObjIds = "";
            // Only templates whose link ends in .xls make an object selectable. Their object_ids
            // are gathered into a quoted IN list with quotes doubled, e.g. objects A and B give
            // ('A','B').
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sObjIds = sObjIds + "'" + dr["object_id"].ToString().Replace("'", "''") + "',";
                }
            }
            if (sObjIds.Length > 0)
            {
                sObjIds = "(" + sObjIds.TrimEnd(',') + ")";
            }
            // Both lookups use the same list: sy_obj supplies each object's af_row_id, which
            // becomes the item value, and sy_pg supplies its page_name, which becomes the item
            // text.
            if (sObjIds.Length > 0)
            {
                //Get object ids
                dsObj = objHDb.GetDataset("select af_row_id,object_id from sy_obj where object_id in " + sObjIds);
                //Get object names
                dsPages = objHDb.GetDataset("select page_name,object_id from sy_pg where object_id in " + sObjIds);
            }
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                //Add all eligible object names in drop down control
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Adds one item per template row. The value is the sy_obj af_row_id, which
                    // every later step treats as the target object. If an object has no sy_pg or
                    // sy_obj row, the [0] index throws and the catch stops adding the remaining
                    // items.
                    p_simple_import_target_object.Items.Add(new ListItem(dsPages.Tables[0].Select("object_id='" + dr["object_id"].ToString() + "'")[0]["page_name"].ToString(), dsObj.Tables[0].Select("object_id='" + dr["object_id"].ToString() + "'")[0]["af_row_id"].ToString()));
                }
            }
        }
        catch (Exception inputEx)
        {
            LogWriter.WriteLog("Error in messages.aspx:loadMasterValues: " + inputEx.Message);
        }
        finally
        {
            ds = null;
            dsPages = null;
            dsObj = null;
            objHDb = null;
        }
    }

    /// <summary>
    /// To convert date to user's timezone
    /// </summary>
    /// <param name="inp"></param>
    /// <returns></returns>
    private string getDateTimeValue(string inp)
    {
        try
        {
            //to get user time zone value       
            string sValue = string.Empty;
            DynamicDisplayI objDis = new DynamicDisplayI();
            sValue = objDis.getUsersDateTime(inp);
            if (sValue == "")
            {
                sValue = inp;
            }
            DateTime myDate = DateTime.Parse(sValue);
            return myDate.ToString("MM-dd-yyyy HH:mm:ss");
        }
        catch (Exception ex1)
        {
            return inp;
        }
    }

    /// <summary>
    /// Adds hidden field holding the referer url
    /// </summary>
    private void loadDynamicControls()
    {
        HiddenField hf_ref_url = new HiddenField();
        hf_ref_url.ID = "hf_ref_url";
        hf_ref_url.EnableViewState = true;
        if (refererURL.Length > 0)
        {
            hf_ref_url.Value = refererURL;
        }
        lbl_message.Controls.Add(hf_ref_url);
    }

    /// <summary>
    /// Function for loading Recurrence Types in a Drop down List Control
    /// </summary>
    private void loadRecurrTypes()
    {
    }

    /// <summary>
    /// Loads category in a Drop down List Control
    /// </summary>
    private void loadCategory()
    {
    }

    /// <summary>
    /// Check if this is edit mode
    /// </summary>
    /// <returns></returns>
    private bool CheckEditOperation()
    {
        // Returns false only when Master.EditOperation fails. Page_Load ignores the result, so the
        // user sees the error only through the Response.Write below.
        bool blnRetVal = true;
        string primid = "";
        bool blnEdit = false;

        //in case of edit mode
        if (!this.Page.IsPostBack)
        {
            if (Request.QueryString["PK"] != null)
            {
                primid = Request.QueryString["PK"].ToString();
                blnEdit = true;
            }

            if (blnEdit)
            {
                Master objMstr = new Master();
                // Fills the controls inside frmObj from the record keyed by PK, using the page-set
                // definition. This happens only on the first GET, so posted values are not
                // overwritten on postbacks.
                blnRetVal = objMstr.EditOperation(dsePageInfo, frmObj, primid);
                if (!blnRetVal)
                {
                    strErrMessage = objMstr.ErrorMessage;
                    Response.Write("<font color='red'>Error : " + strErrMessage + "</font>");
                }
            }
        }

        // Button choice: CPY=0 gives Save (copy), no PK gives Save (new), and a PK without CPY
        // gives Update (edit). A CPY value other than 0 leaves both buttons as declared in markup.
        if (Request.QueryString["CPY"] != null)
        {
            if (Request.QueryString["CPY"] == "0")
            {
                btnSave.Visible = true;
                btnUpdate.Visible = false;
            }
        }
        else if (Request.QueryString["PK"] == null)
        {
            btnSave.Visible = true;
            btnUpdate.Visible = false;
        }
        else
        {
            btnUpdate.Visible = true;
            btnSave.Visible = false;
        }

        return blnRetVal;
    }

    /// <summary>
    /// Function for saving data into database
    /// </summary>
    /// <returns>returns boolean flag</returns>
    private bool SaveData()
    {
        // Inserts the screen inputs as a new sy_simple_import record and publishes its key in
        // strImportAf_row_id and in the hidden field. uploadFile and doImport rely on both, so
        // this must succeed before either is called.
        bool blnRetVal = true;

        ScreenReader scrRdr = new ScreenReader();
        dseInputInfo = scrRdr.CaptureData(strPageSetId, frmObj, dsePageInfo, true);

        //Get af_id which will be used as unique id, to identify import stats
        strImportAf_row_id = scrRdr.getHashKey();
        // A fresh hash key replaces whatever af_row_id was captured. Each Import click therefore
        // creates a separate record and a separate statistics entry, also in copy or edit mode.
        dseInputInfo.Tables[0].Rows[0]["af_row_id"] = strImportAf_row_id;
        //For uploading file, this unique id will be required
        p_simple_import_af_row_id.Value = dseInputInfo.Tables[0].Rows[0]["af_row_id"].ToString();

        Master objMtr = new Master();
        // ProcessOperation returns false on failure and leaves the reason in ErrorMessage. The
        // reason is copied so the click handlers can show it.
        blnRetVal = objMtr.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");

        if (!blnRetVal)
        {
            //Error Occurred. Set the appropriate message : Data Insert not sucessful
            strErrMessage = objMtr.ErrorMessage;
        }

        return blnRetVal;
    }

    /// <summary>
    /// For updating existing data into database
    /// </summary>
    /// <returns></returns>
    private bool UpdateData()
    {
        // Writes the captured inputs back to the existing record. Unlike SaveData, no new key is
        // assigned here.
        bool blnRetVal = true;

        ScreenReader scrRdr = new ScreenReader();
        dseInputInfo = scrRdr.CaptureData(strPageSetId, frmObj, dsePageInfo, false);

        Master objMtr = new Master();
        blnRetVal = objMtr.ProcessOperation(dsePageInfo, dseInputInfo, "UPDATE");

        if (!blnRetVal)
        {
            //Error Occurred. Set the appropriate message : Data Updation not sucessful
            strErrMessage = objMtr.ErrorMessage;
        }

        return blnRetVal;
    }

    /// <summary>
    /// Set page theme
    /// </summary>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        //Theme can be applied directly on System Control Object in page directives like theme = Forest. 
        Theme = Session["Theme"].ToString();
        // This handler runs at PreInit, the last stage at which Page.Theme may be assigned. A
        // missing Theme session value throws on the assignment above before the title is set.
        this.Title = "BrineFen";
    }

    /// <summary>
    /// Check if given input is an integer
    /// </summary>
    /// <param name="inp"></param>
    /// <returns>Returns boolean</returns>
    private Boolean isInteger(string inp)
    {
        if (inp.Trim().Length == 0) return false;
        try
        {
            Convert.ToInt32(inp);
            return true;
        }
        catch (System.Exception excp)
        {
            return false;
        }
    }

    /// <summary>
    /// Get hash key
    /// </summary>
    /// <returns>Returns hash key</returns>
    private string getHashKey()
    {
        // Each call asks ScreenReader for a new key. importData and the lookup auto-add use these
        // keys as the af_row_id of every new row.
        ScreenReader scrRdr = new ScreenReader();
        string rVal = scrRdr.getHashKey();
        scrRdr = null;
        return rVal;
    }

    /// <summary>
    /// Check whether given input is in DateTime.
    /// </summary>
    /// <param name="inp"></param>
    /// <returns>Returns true or false</returns>
    private Boolean isDateTime(string inp)
    {
        if (inp.Trim().Length == 0) return false;
        try
        {
            DateTime dt1 = DateTime.ParseExact(inp, dtFormat, null);
            return true;
        }
        catch (System.Exception excp)
        {
            return false;
        }
    }

    /// <summary>
    /// For validating form input
    /// </summary>
    /// <returns>Returns boolean</returns>
    private Boolean validate()
    {
        try
        {
            return true;
        }
        catch (System.Exception excp)
        {
            return false;
        }
    }

    /// <summary>
    /// Upload source file to database.
    /// </summary>
    /// <returns>Returns uploaded file name</returns>
    private string uploadFile(bool updateMode, ref string fileName)
    {
        // Returns "" on success and an error text otherwise, and callers stop on any non-empty
        // result. With a posted file it stores the bytes, the name and a download link on the
        // record keyed by the hidden field. In update mode with no file it keeps the stored file;
        // otherwise it deletes the record that was just inserted.
        string retVal = "";
        int nFileLen;
        byte[] FileByteArray;
        string strSql;
        SqlCommand cmdToExecute;
        SqlParameter blobParameter;
        HDDatabase objHDb;
        string strCmd;
        HDDatabase objHD;

        try
        {
           if (FileUpload1.HasFile)
            {
                if (FileUpload1.FileName.Length > 0)
                {
                    nFileLen = FileUpload1.PostedFile.ContentLength;
                    // 4096000 bytes is about 3.9 MB. A larger file returns before anything is
                    // written, so the record inserted by SaveData stays without file content.
                    if (nFileLen > 4096000)
                    {
                        return "Exceeded the file size limit.";
                    }

                    FileByteArray = new byte[nFileLen];
                    // The whole upload is read into one array sized from ContentLength, which the
                    // limit above keeps bounded.
                    FileUpload1.PostedFile.InputStream.Read(FileByteArray, 0, nFileLen);

                    // Only the client file name without its folder part is kept. doImport later
                    // uses its extension to pick the parser.
                    fileName = Path.GetFileName(FileUpload1.PostedFile.FileName);

                    strSql = "update sy_simple_import set import_source_file=@pcont, "
                                + "file_name=@fname, "
                                + "download_url=@durl "
                                + "where af_row_id=@rowid";
                    cmdToExecute = new SqlCommand(strSql);

                    // The blob parameter is sized to the exact file length, so the whole varbinary
                    // value is sent.
                    blobParameter = new SqlParameter("@pcont", SqlDbType.VarBinary, nFileLen);
                    FileUpload1.PostedFile.InputStream.Close();
                    blobParameter.Value = FileByteArray;

                    cmdToExecute.Parameters.Add(blobParameter);
                    cmdToExecute.Parameters.AddWithValue("@fname", fileName);
                    // download_url stores a ready-made HTML anchor that links back to this page,
                    // with the record key as the file value.
                    cmdToExecute.Parameters.AddWithValue("@durl", "<a href='import.aspx?file="
                                + p_simple_import_af_row_id.Value + "'>"
                                + Path.GetFileName(FileUpload1.PostedFile.FileName)
                                + "</a>");
                    cmdToExecute.Parameters.AddWithValue("@rowid", p_simple_import_af_row_id.Value);

                    objHDb = new HDDatabase();
                    objHDb.ExecuteCmdObj(cmdToExecute);

                    objHDb = null;

                }
                return "";
            }
            else if (updateMode) //IN UPDATE MODE FILE CHANGE IS NOT CONSIDERED
            {
                // In update mode an empty upload leaves the stored file as it is.
                return "";
            }

            // On an insert with no file, the record SaveData just created is deleted and the
            // hidden field cleared, so no record is left without content.
            strCmd = "delete from sy_simple_import where af_row_id=@rowid";
            SqlCommand cmdDelete = new SqlCommand(strCmd);
            cmdDelete.Parameters.AddWithValue("@rowid", p_simple_import_af_row_id.Value);
            objHD = new HDDatabase();
            objHD.ExecuteCmdObj(cmdDelete);
            p_simple_import_af_row_id.Value = "";
            objHD = null;
          
            return "No File specified to upload.";
        }
        catch (Exception exSQL)
        {
            // Any exception becomes the returned error text, which the callers show to the user.
            return exSQL.Message;
        }
    }

    /// <summary>
    /// Extract import data from given Excel file
    /// User not expected to provide first line with column names
    /// Each column is expected to have a header
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns>Returns import data in dataset, with 1 datatble named as "Table1"</returns>
    private DataSet extractExcelData(string fileName)
    {
        // Reads the sheet named Sheet1 into a table called Table1. Any failure (another sheet
        // name, a missing provider, an unreadable file) is logged and an empty DataSet comes back,
        // which doImport reports as unable to retrieve import data.
        DataSet dsExcelData = new DataSet();
        try
        {
            string sConnectionString = "";
            // Files ending .xlsx, .xlsm or .xlsb use the 12.0 provider, and anything else,
            // including .xls, uses the 4.0 provider. HDR=YES makes the first row the column names,
            // and IMEX=1 reads mixed-type columns as text.
            if (fileName.ToLower().EndsWith(".xlsx") || fileName.ToLower().EndsWith(".xlsm") || fileName.ToLower().EndsWith(".xlsb"))
            {
                // XML Excel file (*.xlsx) Use the 12.0 Driver. 
                //Here, we are assuming, HRD to be always 'yes'. Cannot determine this through program!
                //Default data is fetched from sheet 1
                sConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source="
               + fileName
               + ";Extended Properties='Excel 12.0;HDR=YES;IMEX=1;'";
            }
            else
            {
                // Binary Excel File (.xls) Use the 8.0 Driver.
                //Here, we are assuming, HRD to be always 'yes'. Cannot determine this through program!
                //Default data is fetched from sheet 1
                sConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
               + fileName
               + ";Extended Properties='Excel 8.0;HDR=YES;IMEX=1;'";
            }
            //Read all data
            string sQuery = "select * from [Sheet1$]";
            OleDbConnection myConnection = new OleDbConnection(sConnectionString);
            OleDbCommand myCommand = new OleDbCommand(sQuery, myConnection);
            OleDbDataAdapter myAdapter = new OleDbDataAdapter(myCommand);
            // Fill opens and closes the connection itself, so no explicit Open or Close is needed.
            myAdapter.Fill(dsExcelData, "Table1");
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: extractExcelData: Error: " + eExcel.Message);
        }
        return dsExcelData;
    }

    /// <summary>
    /// Extract import data from CSV file
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns>Returns import data in DataSet object, with one table</returns>
    private DataSet extractCSVData(string fileName)
    {
        // Wraps getDataFromFile so callers always get a DataSet. A null table or an exception
        // yields one with no tables, which doImport treats as unreadable.
        DataSet dsExcelData = new DataSet();
        DataTable dtTemp = new DataTable();
        try
        {
            dtTemp = getDataFromFile(fileName);
            if (dtTemp == null)
            {
                return dsExcelData;
            }
            dsExcelData.Tables.Add(dtTemp);

        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: extractCSVData: Error: " + eExcel.Message);
        }
        finally
        {
            dtTemp = null;
        }
        return dsExcelData;
    }

    /// <summary>
    /// Get first line of import source. In case of Excel, first line is definitely not column header.
    /// In case of CSV, first line is expected to be column header. This version expects column header in first line, 
    /// irrespective of source type.
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns>Returns first line</returns>
    private string getFirstLineFromFile(string fileName)
    {
        // Reads the whole file and keeps the text before the first newline, trimming a trailing
        // carriage return. An empty file gives "", and a read error gives "" after logging.
        string sFirstline = "";
        StreamReader SR = null;

        try
        {
            SR = new StreamReader(fileName);
            sFirstline = SR.ReadToEnd();

            //Get first line, if there is atleast 1 character to read in file.
            if (sFirstline != String.Empty)
                sFirstline = sFirstline.Split('\n')[0].TrimEnd('\r');
            SR.Close();
            SR = null;
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: getFirstLineFromFile: Error: " + eExcel.Message);
            return "";
        }
        finally
        {
            if (SR != null)
            {
                SR.Close();
            }
            SR = null;
        }
        return sFirstline;
    }

    /// <summary>
    /// Remove one string from another
    /// </summary>
    /// <param name="inpString"></param>
    /// <param name="removeString"></param>
    /// <returns></returns>
    private string removeStringFromString(string inpString, string removeString)
    {
        if (inpString.Length < 1) return inpString;
        // TrimStart and TrimEnd remove every leading and trailing character that appears in
        // removeString, not just one occurrence, so ""abc" becomes abc while inner quotes stay. An
        // empty input is returned unchanged.
        return inpString.TrimStart(removeString.ToCharArray()).TrimEnd(removeString.ToCharArray());
    }

    /// <summary>
    /// Retrieve source column names from import file
    /// </summary>
    /// <param name="FileName"></param>
    /// <returns></returns>
    private ArrayList getColumnNamesFromFile(string FileName)
    {
        // Header names come from the first line, split on commas with quoted pieces joined back.
        // Example: Name,"City, State",Zip yields three names: Name, City, State (as one name) and
        // Zip.
        string strFirstLine;
        strFirstLine = getFirstLineFromFile(FileName);
        ArrayList AlColumns = new ArrayList();
        try
        {
           
            string[] strContentArray = strFirstLine.Split(new char[] { ',' });
            strContentArray = handleTextQualifier(strContentArray, ',', "\"");
            for (int i = 0; i < strContentArray.Length; i++)
            {
                string strRemovedDoubleQuotes = removeStringFromString(strContentArray[i].Trim(), "\"");
                // Headers must not be blank: blank names are dropped here, while getDataFromFile
                // assigns data fields to columns by their position.
                if (strRemovedDoubleQuotes.Trim() != "")
                {
                    AlColumns.Add(strRemovedDoubleQuotes);
                }
            }
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: getColumnNamesFromFile: Error: " + eExcel.Message);
        }

        return AlColumns;
    }

    /// <summary>
    /// Remove text qualifier
    /// </summary>
    /// <param name="contentArray"></param>
    /// <param name="colDelimter"></param>
    /// <param name="textQualifier"></param>
    /// <returns></returns>
    private string[] handleTextQualifier(string[] contentArray, char colDelimter, string textQualifier)
    {
        // An empty qualifier means nothing is joined back, so the split pieces are returned as
        // they are.
        if (textQualifier == "")
        {
            return contentArray;
        }
        ArrayList AlList = new ArrayList();
        string strQualifiedString = "";
        bool blnFirst = true;
        int i = 0;
        try
        {
            // Walks the pieces of a comma split and joins back the ones that belong to one quoted
            // field. The returned array keeps the quotes, which callers strip later.
            while (i < contentArray.Length)
            {
                strQualifiedString = "";
                blnFirst = true;
                // A piece that does not start with the qualifier is a plain field.
                if (!contentArray[i].StartsWith(textQualifier))
                {
                    AlList.Add(contentArray[i]);
                    i++;
                }
                else if (contentArray[i].EndsWith(textQualifier) && contentArray[i].Length > 1)
                {
                    // A piece that starts and ends with the qualifier and is longer than the
                    // qualifier alone is a complete quoted field, such as "x".
                    AlList.Add(contentArray[i]);
                    i++;
                }
                else
                {
                    // Otherwise the piece opens a quoted field, and pieces are joined with the
                    // delimiter until one ends with the qualifier. blnFirst keeps the opening
                    // piece from closing the field itself, so a lone quote character still opens a
                    // field.
                    for (int j = i; j < contentArray.Length; j++)
                    {

                        // i advances together with j, so the outer loop resumes after the last
                        // piece used. An unterminated quote takes in the rest of the line.
                        i++;
                        // Example: the pieces "City and  State" become "City, State", here; the
                        // trailing delimiter is trimmed when the field is added.
                        strQualifiedString += contentArray[j] + colDelimter;
                        if (contentArray[j].EndsWith(textQualifier) && !blnFirst)
                        {
                            break;
                        }
                        blnFirst = false;
                    }
                    if (!strQualifiedString.StartsWith(textQualifier))
                    {
                        AlList.Add(textQualifier + strQualifiedString.TrimEnd(colDelimter) + textQualifier);
                    }
                    else
                    {
                        AlList.Add(strQualifiedString.TrimEnd(colDelimter));
                    }
                }
            }
            return (string[])AlList.ToArray(typeof(string));
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: getColumnNamesFromFile: Error: " + eExcel.Message);
        }
       
        // On an exception the original pieces are returned without joining.
        return contentArray;

    }

    /// <summary>
    /// To get file name without extension
    /// </summary>
    /// <param name="fName"></param>
    /// <returns>Returns file name without file extension</returns>
    private string getFileNameWithoutExtension(string fName)
    {
        string fileName = "";
        FileInfo objFile = null;
        try
        {
            objFile = new FileInfo(fName);
            // Replace removes every occurrence of the extension text in the name, not only the
            // final one. The result is used only to name the DataTable.
            fileName = objFile.Name.Replace(objFile.Extension, "");
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: getFileNameWithoutExtension: Error: " + eExcel.Message);
        }
        objFile = null;
        return fileName;
    }

    /// <summary>
    /// To read file data line by line 
    /// </summary>
    /// <param name="reducingContent"></param>
    /// <returns></returns>
    private string getLineByLine(ref StreamReader reducingContent)
    {
        // Returns the next line without its CR/LF, or null at end of file. Characters are read one
        // at a time until a newline. At end of file Read returns -1 and Convert.ToChar(-1) throws
        // OverflowException, which the catch treats as the end signal.
        string strLine = "";

        try
        {
            while (!strLine.EndsWith("\n"))
            {
                strLine = strLine + Convert.ToChar(reducingContent.Read());
            }
            // TrimEnd strips any run of CR and LF characters at the end.
            strLine = strLine.TrimEnd("\r\n".ToCharArray());
        }
        catch (Exception eEx)
        {
            // Text read before the end of the file is returned, so a last line without a newline
            // is still delivered, and only an empty remainder yields null. A blank line in the
            // middle comes back as "" and is not mistaken for the end.
            strLine = strLine + reducingContent.ReadToEnd();
            if (strLine == "")
            {
                return null;
            }
            else
                return strLine;
        }

        return strLine;
    }

    /// <summary>
    /// Read import source and return import data in DataTable object
    /// </summary>
    /// <param name="FileName"></param>
    /// <returns>Returns DataTable object with import data</returns>
    private DataTable getDataFromFile(string FileName)
    {
        // Builds a table of string columns, with columns from the header line and one row per
        // following line. Each record must sit on one physical line, because quoted fields are
        // joined back only within a line.
        DataTable dtFileData = null;
        StreamReader SR = null;
        ArrayList arrColumnNames = new ArrayList();
        try
        {

            // The header is read through a separate reader in getColumnNamesFromFile, so this
            // reader still starts at the header line.
            SR = new StreamReader(FileName);
            DataColumn dcNew;
            //Get column name from file
            arrColumnNames = getColumnNamesFromFile(FileName);
            //Create data table
            dtFileData = new DataTable(getFileNameWithoutExtension(FileName));

            //Build the columns 
            for (int j = 0; j < arrColumnNames.Count; j++)
            {
                // Column names are trimmed. Two equal names make Columns.Add throw, and the catch
                // then returns the table with the columns added so far and no rows.
                dcNew = new DataColumn(arrColumnNames[j].ToString().Trim());
                dtFileData.Columns.Add(dcNew);
            }
            //Get the data 
            string text = getLineByLine(ref SR);
            // The first call consumes the header line and the second gets the first data line.
            text = getLineByLine(ref SR);
            while (text != null)
            {

                DataRow dr = dtFileData.NewRow();
                // Fields are split and joined back the same way as the header.
                string[] data = text.Split(new char[] { ',' });
                data = handleTextQualifier(data, ',', "\"");
                //Fields beyond the column headers (such as a trailing comma) have no column
                for (int i =  0; i < data.Length && i < dtFileData.Columns.Count; i++)
                {
                    // Values are trimmed and stripped of surrounding quotes. Columns with no field
                    // on a short line stay DBNull.
                    dr[i] = removeStringFromString(data[i].Trim(), "\"");
                }
                dtFileData.Rows.Add(dr);
                text = getLineByLine(ref SR);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("import: getDataFromFile: Error: " + ex.Message);
        }
       
        SR.Close();
        SR = null;
        return dtFileData;
    }

    /// <summary>
    /// Extract target object to which import data is to be uploaded
    /// </summary>
    /// <param name="hdImport"></param>
    /// <param name="targetObject"></param>
    /// <param name="tableName"></param>
    /// <returns></returns>
    private DataSet extractMBObjectSchema(ref HDDatabase hdImport, string targetObject, ref string tableName)
    {
        // Resolves the target object's af_row_id to its table through sy_obj and loads that table
        // with a filter that is never true. This gives an empty table with the database columns
        // and types, and tableName is returned through ref.
        DataSet dsTemp = new DataSet();
        //Get object information of given target object
        tableName = hdImport.GetColumnValue("select object_table from sy_obj where af_row_id='" + targetObject.Replace("'", "''") + "'");

        //Extract column name from table
        if (tableName.Length > 0)
        {
            // Without a table name the DataSet has no tables, and the later steps find nothing to
            // import.
            dsTemp = hdImport.GetDataset("select * from " + tableName + " where 1<>1");
        }
        return dsTemp;
    }

    /// <summary>
    /// Get insert query for import
    /// </summary>
    /// <param name="dr"></param>
    /// <param name="tableName"></param>
    /// <returns></returns>
    private string getScript(DataRow dr, string tableName)
    {
        string strScript = "";
        string sOwnerName = "";

        strScript = "insert into " + sOwnerName + "[" + tableName + "] (";

        foreach (DataColumn dc in dr.Table.Columns)
        {
            strScript += "[" + dc.ColumnName + "],";
        }
        strScript = strScript.TrimEnd(',') + ") values (";

        foreach (DataColumn dc in dr.Table.Columns)
        {
            string type = dc.DataType.ToString().ToLower();
            switch (type)
            {
                case "system.string":
                    {
                        strScript += makeProperData(dr[dc.ColumnName], true) + ",";
                        break;
                    }
                case "system.datetime":
                    {
                        strScript += makeProperData(dr[dc.ColumnName], true) + ",";
                        break;
                    }
                case "system.boolean":
                    {
                        strScript += makeBooleanData(dr[dc.ColumnName]) + ",";
                        break;
                    }
                default:
                    {
                        strScript += makeProperData(dr[dc.ColumnName], false) + ",";
                        break;
                    }

            }
        }
        strScript = strScript.TrimEnd(',') + ");";
        return strScript;
    }

    /// <summary>
    /// For adding slash quote
    /// </summary>
    /// <param name="inp"></param>
    /// <returns></returns>
    private string makeProperData(string inp)
    {
        return inp.Replace("'", "''");
    }

    /// <summary>
    /// For adding slash quote
    /// </summary>
    /// <param name="inp"></param>
    /// <returns></returns>
    private string makeProperData(object inp)
    {
        if (inp == DBNull.Value)
        {
            return "null";
        }
        return inp.ToString().Replace("'", "''");
    }

    /// <summary>
    /// Check for adding quote value to dropdown listbox
    /// </summary>
    /// <param name="inp"></param>
    /// <param name="addQuotes"></param>
    /// <returns></returns>
    public string makeProperData(object inp, bool addQuotes)
    {
        if (inp == DBNull.Value)
        {
            return "null";
        }
        if (addQuotes)
        {
            return "'" + inp.ToString().Replace("'", "''") + "'";
        }

        return inp.ToString().Replace("'", "''");
    }


    /// <summary>
    /// To give a yes/no value as its db value: 1, 0 or null
    /// </summary>
    /// <param name="inp"></param>
    /// <returns></returns>
    public string makeBooleanData(object inp)
    {
        if (inp == DBNull.Value)
        {
            return "null";
        }
        if (inp.ToString().ToLower() == "true")
        {
            return "1";
        }
        return "0";
    }

    /// <summary>
    /// Convert input number to double
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private double convert2Double(object input)
    {
        // Returns 0.0 for empty or non-numeric text instead of failing.
        try
        {
            if (input == "")
            {
                return 0.0;
            }
            return Convert.ToDouble(input);
        }
        catch (Exception ex)
        {
            return 0.0;
        }
    }

    /// <summary>
    /// Upload import data in respective source
    /// </summary>
    /// <param name="dsSource"></param>
    /// <param name="dsTarget"></param>
    /// <param name="targetTable"></param>
    /// <param name="hdImport"></param>
    private void importData(DataSet dsSource, DataSet dsTarget, string targetTable, ref HDDatabase hdImport)
    {
        // Nothing happens without a source table and a target schema table.
        if (dsSource == null) return;
        if (dsTarget == null) return;
        if (dsSource.Tables == null) return;
        if (dsTarget.Tables == null) return;
        if (dsSource.Tables.Count < 1) return;
        if (dsTarget.Tables.Count < 1) return;

        DataTable dtModifiedSchema = new DataTable();

        object val = "";

        // Collects every generated af_row_id as "k1;k2;", including rows whose insert later fails.
        // The statistics row stores this text so the rows can be deleted later.
        string strInsertAfrowids = "";

        // Set once any target column other than the special ones below finds a source column of
        // the same name. While it stays false the file headers matched nothing, and no insert is
        // attempted.
        bool blnSourceHasRow = false;

        //Check if target has owner id column
        bool ContainsOwnerId = CheckForOwnerIDColumn(dsSource);

        //update dataset object types in case of datatype mismatches
        updateDataSet(ref dsSource, targetTable);

        // dsSource is now the table returned by updateDataSet, with types, lookup keys and
        // defaults already applied.
        foreach (DataRow drSource in dsSource.Tables[0].Rows)
        {

            // Each source row yields one new target row, typed by the target schema.
            DataRow drTarget = dsTarget.Tables[0].NewRow();

            //Loop thru all columns in the target table			
            foreach (DataColumn dc in dsTarget.Tables[0].Columns)
            {
                // Columns that match neither a special name nor a source column stay DBNull.
                val = DBNull.Value;

                switch (dc.ColumnName.ToLower())
                {
                    case "af_row_id":
                        // A new key per row. The same key is later used to delete the row from the
                        // statistics grid.
                        val = getHashKey();
                        strInsertAfrowids = strInsertAfrowids + val + ";";
                        break;

                    case "created_by":
                        // Audit columns are filled from the session user and the current UTC time,
                        // overriding any values the file carries for them.
                        val = HttpContext.Current.Session["user_afrowid"].ToString();
                        break;

                    case "owner_id"://Applicable: team id(owner id) is bind control
                        // When the file has an owner_id column, a non-empty value is kept and an
                        // empty one leaves DBNull. Without that column the session user becomes
                        // the owner.
                        if (ContainsOwnerId)
                        {
                            if (drSource[dc.ColumnName].ToString() != "")
                            {
                                val = drSource[dc.ColumnName].ToString();
                            }
                        }
                        else
                        {
                            val = HttpContext.Current.Session["user_afrowid"].ToString();
                        }
                        break;

                    case "created_at":
                        val = DateTime.Now.ToUniversalTime().ToString();
                        break;

                    case "modified_by":
                        val = HttpContext.Current.Session["user_afrowid"].ToString();
                        break;

                    case "modified_at":
                        val = DateTime.Now.ToUniversalTime().ToString();
                        break;

                    default:
                        if (drSource.Table.Columns.Contains(dc.ColumnName))
                        {
                            blnSourceHasRow = true;
                            object value = drSource[dc.ColumnName];
                            // Numeric targets (double, decimal, int) lose commas, dollar signs and
                            // quotes before conversion. "$1,200" becomes 1200.0, and text that
                            // still fails to parse becomes 0.0.
                            if (dc.DataType.FullName == "System.Double" || dc.DataType.FullName == "System.Decimal" || dc.DataType.FullName == "System.Int32")
                            {
                                value = value.ToString().Replace(",", "").Replace("$", "").Replace("\"","").Replace("'","");                               
                                value = convert2Double(value);
                            }
                            else if (dc.DataType.FullName == "System.Boolean")
                            {
                                // Missing or blank booleans become false. Other values are passed
                                // on for the column to convert.
                                if (value == null || value == DBNull.Value)
                                {
                                    value = false;
                                }
                                else if (value.ToString().Trim() == "")
                                {
                                    value = false;
                                }
                            }
                            val = value;
                        }
                        break;
                }
                // Assigning through the DataRow converts the value to the column's type.
                drTarget[dc] = val;
            }
            dsTarget.Tables[0].Rows.Add(drTarget);
        }

        StringBuilder sb = new StringBuilder();
        
        if (blnSourceHasRow)
        {
            // The statistics row is created only when something matched, with status Import
            // Started and before the main table's rows are saved.
            LogImportStart(strImportAf_row_id, dsSource, p_simple_import_target_object.SelectedValue);

            if (dsTarget.Tables[0].Rows.Count > 0)
            {
                // The select with a filter that is never true only gives SqlCommandBuilder the
                // column list for the INSERT it generates.
                string strQuery = "select * from " + targetTable + " where 1<>1;";
                SaveTable(dsTarget, strQuery, targetTable);
                // Example: if 48 of 50 rows are inserted, the text reads "48 out of 50 records
                // imported."; the first number is the count SaveTable recorded in
                // htRecordsInserted for this table.
                lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"info\"></img>&nbsp;" 
                    + htRecordsInserted[targetTable].ToString() +" out of "+ dsTarget.Tables[0].Rows.Count.ToString() 
                    + " records imported.", false);

                // Error rows collected by sda_RowUpdated are shown as a table, and the error area
                // is made visible only when there are any.
                lblStatistics.Text = appendTable(errors.ToString());
                if (errors.ToString().Length > 0)
                {
                    setErrorTRVisible(true);
                }
            }
            // Stores the inserted count, all generated keys, the linked-record keys from
            // sbMasterInserts and the error text on the statistics row, marking it Completed.
            UpdateImportStatistics(strImportAf_row_id, Convert.ToInt32(htRecordsInserted[targetTable]), targetTable, strInsertAfrowids, errors.ToString(), "Completed");
        }
        else
        {
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"info\"></img>&nbsp;Unable to find data to import. This may be due to the incorrect headers in the import file.", true);
        }
    }

    /// <summary>
    /// Make error display area visible/invisible
    /// </summary>
    /// <param name="flag"></param>
    private void setErrorTRVisible(bool flag)
    {
        // Looks the row up by ID through DynamicDisplayI instead of using the field. Any failure
        // is swallowed, so a missing row leaves the display unchanged.
        try
        {
            DynamicDisplayI ddi = new DynamicDisplayI();
            Control objCTRL = ddi.FindControl(this.Controls, "errorTr");
            if (objCTRL != null)
            {
                HtmlTableRow htr = (HtmlTableRow)objCTRL;
                if (flag)
                {
                    htr.Style["display"] = "block";
                }
                else
                {
                    htr.Style["display"] = "none";
                }
            }
            ddi = null;
        }
        catch (Exception exc)
        {
        }
    }

    /// <summary>
    /// To show each import stats in a table
    /// </summary>
    /// <param name="inp"></param>
    /// <returns></returns>
    private string appendTable(string inp)
    {
        // Returns "" when there are no error rows, so no empty table is rendered. Otherwise the
        // rows from sda_RowUpdated go under a fixed header row.
        if (inp.Length < 1) return "";

        string strLoadTable = "";
        strLoadTable = "<table width='100%' border='0' cellpadding='2' cellspacing='0' class='defaultFont' style='font-size:X-Small;border-bottom:solid 1px #C0C0C0;border-right:solid 1px #C0C0C0;'>";
        strLoadTable += "<tr class='Dynamic_PageHeaderRow'><td style='border-left:solid 1px #C0C0C0;border-top:solid 1px #C0C0C0;'>&nbsp;<b>Record Count</b></td><td style='border-left:solid 1px #C0C0C0;border-top:solid 1px #C0C0C0;'>&nbsp;Error Message</td></tr>";

        strLoadTable += inp;
        strLoadTable += "</table>";

        return strLoadTable;
    }

    /// <summary>
    /// To get each record inserted count and to log error if any
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void sda_RowUpdated(object sender, SqlRowUpdatedEventArgs e)
    {
        // The adapter raises this for each update command it sends, and that command covers a
        // whole batch when UpdateBatchSize is above 1. recordCount counts these events.
        recordCount = recordCount + 1;
        // Because SaveTable sets ContinueUpdateOnError, a failed command is reported here instead
        // of stopping Update. One HTML row with the count and the message is added for it.
        if ( e.Status == UpdateStatus.ErrorsOccurred)
        {
            errors.Append("<tr><td style='border-left:solid 1px #C0C0C0;border-top:solid 1px #C0C0C0;'>&nbsp;" + recordCount.ToString() + "</td><td style='border-left:solid 1px #C0C0C0;border-top:solid 1px #C0C0C0;'>&nbsp;" + e.Errors.Message + "</td></tr>");                                                                   
        }     
        // RecordsAffected is summed into recordsAffected, which SaveTable records as the table's
        // inserted count.
        recordsAffected = recordsAffected + e.RecordsAffected;
    }

    /// <summary>
    /// Create ImportFiles folder
    /// </summary>
    private void createFolder()
    {
        try
        {
            // The folder sits next to the running page (MapPath(".")). doImport writes its
            // temporary file there.
            if (!Directory.Exists(HttpContext.Current.Server.MapPath(".") + "\\ImportFiles"))
            {
                Directory.CreateDirectory(HttpContext.Current.Server.MapPath(".") + "\\ImportFiles");
            }
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: createFolder: Error: " + eExcel.Message);
        }
    }

    /// <summary>
    /// Delete import file from file system
    /// </summary>
    /// <param name="fileName"></param>
    private void deleteFile(string fileName)
    {
        try
        {
            // Missing files are ignored and delete errors are only logged, so cleanup does not
            // interrupt the import result.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }
        catch (Exception excpFile)
        {
            LogWriter.WriteLog("import: deleteFile: Error: " + excpFile.Message);
        }
    }

    /// <summary>
    /// Main function for import which coordinates downloading and importing
    /// </summary>
    /// <param name="targetObject"></param>
    /// <param name="file"></param>
    /// <returns></returns>
    private string doImport(string targetObject, string file)
    {
        // Runs one import: fetch the stored file bytes, write them to a temporary file, parse it,
        // then run the before-import events, importData and the after-import events. The returned
        // text is empty on success. The click handlers ignore it, and the user sees the outcome
        // through lblStatusUpload.
        HDDatabase hdImport = new HDDatabase();
        SqlCommand cmd = null;
        createFolder();
        string strRetVal = "";
        // The temporary path is the record key plus the original extension, e.g. key K1 and
        // leads.CSV give ...\ImportFiles\K1.CSV. Imports with different records therefore write
        // different files.
        string path = HttpContext.Current.Server.MapPath(".") + "\\ImportFiles\\" + p_simple_import_af_row_id.Value + "." + file.Substring(file.LastIndexOf(".") + 1);

        // The bytes are read by the key in the hidden field, not taken from the upload, so
        // uploadFile must have stored them first.
        string sQuery = "select import_source_file from sy_simple_import where af_row_id=@rowid";

        cmd = new SqlCommand(sQuery);
        cmd.Parameters.AddWithValue("@rowid", p_simple_import_af_row_id.Value);
        hdImport = new HDDatabase();
        cmd.Connection = hdImport.GetConnection();
        SqlDataReader sdr = null;

        try
        {
            cmd.Connection.Open();
            // CloseConnection ties the connection to the reader. The finally block closes the
            // connection itself.
            sdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);

            if (sdr.HasRows)
            {
                while (sdr.Read())
                {
                    // A record without stored bytes is reported instead of parsed.
                    if (sdr.IsDBNull(0))
                    {
                        strRetVal = "no import source file found";
                    }
                    else
                    {
                        //Get import source binary content from database
                        SqlBytes t = sdr.GetSqlBytes(0);
                        //Write import content to file
                        BinaryWriter Writer = new BinaryWriter(File.Open(path, FileMode.Create));
                        // The SqlBytes stream is copied into one array and written with
                        // FileMode.Create, which replaces any leftover file with the same name.
                        byte[] data = new byte[t.Stream.Length];
                        t.Stream.Read(data, 0, (int)t.Stream.Length);
                        Writer.Write(data);
                        Writer.Flush();
                        Writer.Close();
                        Writer = null;
                        //Now proceed to import
                        DataSet dsSource = null;
                        //Read source data
                        //Read in file level
                        if (path.ToLower().EndsWith(".csv"))
                        {
                            // The lowercased path decides the parser: .csv goes to the text
                            // parser, and every other accepted extension goes to the OLE DB Excel
                            // reader.
                            dsSource = extractCSVData(path);
                        }
                        else
                        {
                            dsSource = extractExcelData(path);
                        }
                        // Empty results are reported in three steps: no DataSet, no table, or a
                        // table with no rows. No statistics row is created in these cases.
                        if (dsSource == null)
                        {
                            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"error\"></img>&nbsp;Unable to retrieve import data", true);
                        }
                        else if (dsSource.Tables.Count < 1)
                        {
                            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"error\"></img>&nbsp;Unable to retrieve import data", true);
                        }
                        else if (dsSource.Tables[0].Rows.Count < 1)
                        {
                            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"error\"></img>&nbsp;No source data to import", true);
                        }
                        else
                        {
                            //Extract object schema from target object 
                            string targetTable = "";
                            // The order matters. The schema must exist before the before-import
                            // (BI) events run against it, importData then fills it with rows, and
                            // the after-import (AI) events see those rows.
                            DataSet dsTarget = extractMBObjectSchema(ref hdImport, targetObject, ref targetTable);

                            // Invoke BI event before upload
                            loadInvokeMethod(targetObject, dsSource, dsTarget,targetTable,ref hdImport, "BI");

                            //Import the data
                            importData(dsSource, dsTarget, targetTable, ref hdImport);

                            // Invoke AI event after upload
                            loadInvokeMethod(targetObject, dsSource, dsTarget,targetTable,ref hdImport, "AI");
                        }
                    }
                }
            }
            else
            {
                // No record matched the key in the hidden field.
                strRetVal = "no import source file found";
            }

        }
        catch (Exception ex)
        {
            // Any failure during parsing or import is shown with its message and returned.
            strRetVal = ex.Message;
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error Occured." + ex.Message, true);
        }

        finally
        {
            // Cleanup runs whatever the outcome: the temporary file is deleted and the connection
            // closed, so the file exists only during this request.
            hdImport = null;
            //Delete the source file from file system
            deleteFile(path);
            if (cmd.Connection != null)
            {
                if (cmd.Connection.State != ConnectionState.Closed)
                {
                    cmd.Connection.Close();
                }
                cmd = null;
            }
        }
        return strRetVal;
    }

    /// <summary>
    /// Check whether event is defined for target object
    /// </summary>
    /// <param name="targetObject"></param>
    /// <returns></returns>
    public bool checkEventExists(string targetObject)
    {
        string strEventFunction = "";
        bool bExist = false;

        try
        {
            HDDatabase objHDB = new HDDatabase();
            string strPageId = objHDB.GetColumnValue("select af_row_id from sy_pg where [object_id]=(select object_id from sy_obj where af_row_id='" + targetObject.Replace("'", "''") + "')");
            strEventFunction = objHDB.GetColumnValue("select page_event from sy_pg_evnt where page_id='" + strPageId + "'");

            if (strEventFunction.Trim() != null && strEventFunction.Trim() != "")
            {
                bExist = true;
            }
        }
        catch (Exception exp)
        {
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"error\"></img>&nbsp;Error Occured.<br>" + exp.Message, true);
        }

        return bExist;
    }

    /// <summary>
    /// Get page events before and after import setups are fetched
    /// </summary>
    /// <param name="targetObject"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public DataTable GetpageEvent(string targetObject, string mode)
    {
        // Returns the sy_pg_evnt rows for the page whose table is the target object's table. BI
        // selects the codes PL, PS and PU, and any other mode selects PAS and PAU. A failure
        // leaves an empty table, so no event runs.
        DataTable dt2 = new DataTable();
        HDDatabase objHDB = new HDDatabase();
        if (mode == "BI")
        {
            // mode is reused to hold a quoted list that is placed into the IN clause.
            mode = "'PL','PS','PU'";
        }
        else
        {
            mode = "'PAS','PAU'";
        }
        try
        {
            string strPageId = objHDB.GetColumnValue("select af_row_id from sy_pg where [page_table_name]=(select object_table from sy_obj where af_row_id='" 
                + targetObject.Replace("'", "''") + "')");
            dt2 = objHDB.GetDataTable("select * from sy_pg_evnt where page_id='" + strPageId + "' and page_event in (" + mode + ")");
        }
        catch (Exception exp)
        {
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error Occured.<br>" + exp.Message, true);
        }
        finally
        {
            objHDB = null;
        }
        return dt2;
    }

    /// <summary>
    /// Execute before or after import methods
    /// </summary>
    /// <param name="targetObject"></param>
    /// <param name="dsSource"></param>
    /// <param name="dsTarget"></param>
    /// <param name="targetTable"></param>
    /// <param name="hdImport"></param>
    /// <param name="mode"></param>
    public void loadInvokeMethod(string targetObject, DataSet dsSource, DataSet dsTarget,string targetTable,ref HDDatabase hdImport, string mode)
    {
        // Runs every configured page event of the given phase in the order returned. The events
        // share one field-assignment table and one function-name buffer, and any failure stops the
        // rest and is shown in the status label.
        try
        {
            string sFnName = "";
            DataTable PageInfo = new DataTable();
            DataRow[] drSource;           
            Hashtable htFields = new Hashtable();                 
            // Handlers receive all rows of the target table as it is now. At the BI call in
            // doImport it holds only the schema, so the array is empty. At the AI call it holds
            // every row importData built, including rows whose insert failed.
            drSource = dsTarget.Tables[0].Select("1=1");

            DataTable dt1 = GetpageEvent(targetObject, mode);
           
            // The page_id lookup result is passed as PageInfo to events that run script code.
            PageInfo = getPageID(targetObject);
            foreach (DataRow dr in dt1.Rows)
            {
                invokeEvent(PageInfo, ref sFnName, ref htFields, dr, drSource);
            }
        }
        catch (Exception exp)
        {
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error Occured.<br>" + exp.Message, true);
        }
    }

    //To get page info
    private DataTable getPageID(string targetObject)
    {
        // Matches the page by table name, as GetpageEvent does, and returns its page_id column. An
        // error leaves an empty table.
        HDDatabase objHDB = new HDDatabase();
        DataTable dt = new DataTable();

        try
        {
            dt = objHDB.GetDataTable("select page_id from sy_pg where [page_table_name]=(select object_table from sy_obj where af_row_id='" + targetObject.Replace("'", "''") + "')");
        }
        catch (Exception exp)
        {
            lblStatusUpload.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error Occured.<br>" + exp.Message, true);
        }
        finally
        {
            objHDB = null;
        }
        return dt;
    }

    /// <summary>
    /// Execute Before/After Import advanced method
    /// </summary>
    /// <param name="PageInfo"></param>
    /// <param name="FunctionName"></param>
    /// <param name="hsAssignControls"></param>
    /// <param name="drEventInfo"></param>
    /// <param name="drSource"></param>
    private void invokeEvent(DataTable PageInfo, ref string FunctionName, ref Hashtable hsAssignControls, DataRow drEventInfo, DataRow[] drSource)
    {           
        // Dispatches one event row. Type ad runs a registered method from an assembly; any other
        // type runs stored script code through getEvent and executeEvent.
        HDDatabase objHD = new HDDatabase();
        DataRow[] drParams = null;
        DataTable dtParams = null;
        if (drEventInfo["Event_Type"].ToString() == "ad")
        {
            //Method defined in another assembly
            string strPageEvent = "";
            // Maps the stored event code to the name passed to the assembly method, e.g. PAS
            // becomes AFTER_INSERT. An unknown code passes "".
            switch (drEventInfo["page_event"].ToString().ToUpper())
            {
                case "PL":
                    strPageEvent = "LOAD";
                    break;
                case "PS":
                    strPageEvent = "INSERT";
                    break;
                case "PU":
                    strPageEvent = "UPDATE";
                    break;
                case "PAS":
                    strPageEvent = "AFTER_INSERT";
                    break;
                case "PAU":
                    strPageEvent = "AFTER_UPDATE";
                    break;
                default:
                    break;
            }
            // event_function is the key of the sy_page_events_advanced row that names the dll,
            // namespace, class and method.
            DataRow drAdvanceMethod = objHD.GetTableRow("select * from sy_page_events_advanced where af_row_id = '" + drEventInfo["event_function"].ToString() + "'");
            // The assembly is loaded from the CustomFunctions folder next to this page, and the
            // type name is the namespace and the class joined by a dot.
            runMethod(HttpContext.Current.Server.MapPath(".") + "\\CustomFunctions\\" + drAdvanceMethod["dll_name"].ToString().Trim() + ".dll",
                drAdvanceMethod["namespace"].ToString().Trim() + "." + drAdvanceMethod["class"].ToString().Trim(),
                            drAdvanceMethod["function_name"].ToString().Trim(), strPageEvent, drSource);
            drAdvanceMethod = null;
            return;
        }
        else // simple code
        {
            // getEvent runs first and fills FunctionName, drParams and dtParams through ref before
            // executeEvent uses them.
            executeEvent(getEvent(drEventInfo["Event_Function"].ToString(), ref FunctionName, ref drParams, ref dtParams), ref drParams, ref dtParams, PageInfo, ref FunctionName, drEventInfo["Event_Type"].ToString(), ref hsAssignControls, drEventInfo);
        }
    }

    /// <summary>
    /// Execute Delete advanced method
    /// </summary>
    /// <param name="dtPageInfo"></param>
    /// <param name="strOpr"></param>
    /// <param name="strPageKeys"></param>
    /// <param name="drPageEvent"></param>
    private void invokeEvent(DataTable dtPageInfo, string strOpr, string strPageKeys, DataRow drPageEvent, string tablename)
    {
        // Delete-time variant: runs the advanced method with AFTER_DELETE and hands it the rows
        // read before deletion. Failures are only logged, so the delete flow continues.
        HDDatabase objHDB = new HDDatabase();

        try
        {
            DataRow[] drSource = dtPageInfo.Select("1=1");

            DataRow drAdvFunction = objHDB.GetTableRow("select * from sy_page_events_advanced where af_row_id = '"
                + drPageEvent["event_function"].ToString() + "'");

            runMethod(HttpContext.Current.Server.MapPath(".") + "\\CustomFunctions\\" + drAdvFunction["dll_name"].ToString().Trim() + ".dll",
                drAdvFunction["namespace"].ToString().Trim() + "." + drAdvFunction["class"].ToString().Trim(),
                drAdvFunction["function_name"].ToString().Trim(), "AFTER_DELETE", drSource);

            drAdvFunction = null;
            drSource = null;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("invokeEvent : error : " + ex.Message);
        }
        finally
        {
            objHDB = null;
        }
    }

    /// <summary>
    /// Check if file extension is Excel/CSV
    /// </summary>
    /// <returns></returns>
    private Boolean validFile()
    {
        // Checks the extension of the client file name. A name without an extension gives "" and
        // is rejected.
        string extension = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLower();
        string[] validFileTypes = { ".xls",".xlsx", ".xlsm", ".xlsb", ".csv" };

        foreach (string validextension in validFileTypes)
        {
            // Matching is by substring, so .xlsx, .xlsm and .xlsb already pass on the .xls entry.
            if (extension.IndexOf(validextension) > -1)
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// To display import download error/messages
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="isError"></param>
    /// <returns></returns>
    private string wrapItAsMessage(string msg, bool isError)
    {
        // Error and plain messages differ only in their CSS class. msg is inserted as HTML, so
        // callers pass ready markup such as the icon tags.
        return "<div class=\"" + (isError ? "mbErrorMessage" : "mbMessage") + "\">" + msg + "</div>";
    }

    //When 'Import' button is pressed
    protected void btnImport_ServerClick(object sender, System.EventArgs e)
    {
        // Import flow: reset the messages, check the extension, insert the record, store the file,
        // import it, then refresh the template links and hide the statistics panel.
        HideStatsPanel();
        setErrorTRVisible(false);
        lblStatusUpload.Text = "";
        lbl_message.Text = "";
        errors = new StringBuilder();
        if (!validate()) return;
        // The extension is checked before SaveData, so no record is created for a wrong extension.
        if (!validFile())
        {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Invalid File specified.", true);
            p_simple_import_target_object_SelectedIndexChanged(null, null);
            HideStatsPanel();
            return;
        }
        if (SaveData())
        {
            string strFileName = "";
            // false selects insert behaviour: when no file was posted, uploadFile deletes the
            // record just saved.
            string strErr = uploadFile(false, ref strFileName);
            if (strErr != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error occurred during upload. Error: "
                    + strErr, true);
                return;
            }
            // The file name is passed only for its extension. doImport reads the content from the
            // database.
            doImport(p_simple_import_target_object.SelectedValue, strFileName);
        }
        else
        {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error:"
                + ErrorMessage, true);
        }
        // The links are rebuilt after the import. The upload-error return above skips this step.
        p_simple_import_target_object_SelectedIndexChanged(null, null);
        HideStatsPanel();
    }

    //In case of advanced events, code is retrieved from input parameters
    private string getExpression(ref DataRow dr, DataRow drEventInfo, ref Hashtable hsAssignControl, ref DataTable PageInfo)
    {
        // Prepares expression code for executeEvent. On a multiple-records page it evaluates the
        // code once per PageInfo row, with [objectid.column] tokens replaced by that row's values,
        // and stores each result in hsAssignControl. On other pages it substitutes tokens from the
        // session system variables. It returns the code with those single-page substitutions
        // applied, or unchanged on a multiple-records page.
        HDDatabase objHDB = new HDDatabase();
        string macro_func = "";

        try
        {
            macro_func = dr["fn_code"].ToString();

            //To check whether multiple records page or not
            string strCmd = "Select * from sy_pg where page_id='" + PageInfo.TableName + "'";
            // The page row is looked up by a page_id equal to PageInfo's table name. Any failure
            // in this method is logged, and the code gathered so far is returned.
            DataRow drPageInfo = objHDB.GetTableRow(strCmd);
            string strReturnValue = drPageInfo["multiple_recs_page"].ToString();
            // An empty multiple_recs_page counts as false.
            bool blnCheck = Convert.ToBoolean(strReturnValue == "" ? "false" : strReturnValue);

            string sTableName = drPageInfo["page_table_name"].ToString();
            string sTableId = drPageInfo["object_id"].ToString();
            strCmd = null;
            drPageInfo = null;
            ScriptControl MyScript;

            if (blnCheck)
            {
                MyScript = new ScriptControl();
                MyScript.Language = "vbscript";

                string colName = drEventInfo["event_ass_cont"].ToString();
                for (int j = 0; j < PageInfo.Rows.Count; j++)
                {
                    string tempscript = macro_func;
                    DataRow drPage = PageInfo.Rows[j];
                    foreach (DataColumn dc in PageInfo.Columns)
                    {
                        // Tokens use the object id, not the table name, e.g. [CON.city] takes the
                        // city value of the current row.
                        string sColumnName = "[" + sTableId + "." + dc.ColumnName + "]";
                        if (tempscript.IndexOf(sColumnName) != -1)
                        {
                            tempscript = tempscript.Replace(sColumnName, drPage[dc.ColumnName].ToString());
                        }
                    }
                    object vReturn = MyScript.Eval(tempscript);
                    // Keys combine the event_ass_cont value and the row index, e.g. status_0 and
                    // status_1, giving one value per row. A later run with the same key overwrites
                    // the earlier value.
                    if (!hsAssignControl.Contains(colName + "_" + j.ToString()))
                    {
                        hsAssignControl.Add(colName + "_" + j.ToString(), vReturn);
                    }
                    else
                    {
                        hsAssignControl[colName + "_" + j.ToString()] = vReturn;
                    }
                }
            }
            else
            {
                Hashtable htSysVars = (Hashtable)HttpContext.Current.Session["SysVar"];
                if (htSysVars != null)
                {
                    foreach (string key in htSysVars.Keys)
                    {
                        if (key.Contains("."))
                        {
                            // Session keys of the form table.column are rewritten to the token
                            // form. With table contacts and object id CON, the key contacts.city
                            // matches [CON.city] in the code.
                            string colName = "[" + key.Replace(sTableName, sTableId) + "]";
                            if (macro_func.IndexOf(colName) != -1)
                            {
                                macro_func = macro_func.Replace(colName, htSysVars[key].ToString());
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exp)
        {
            LogWriter.WriteLog("getExpression : error : " + exp.Message);
        }
        finally
        {
            objHDB = null;
        }
        return macro_func;
    }

    /// <summary>
    /// Execute code inserted in page event (used in import)
    /// </summary>
    /// <param name="dr"></param>
    /// <param name="Parameters"></param>
    /// <param name="dtParams"></param>
    /// <param name="PageInfo"></param>
    /// <param name="FunctionName"></param>
    /// <param name="Event_Type"></param>
    /// <param name="hsAssignControls"></param>
    /// <param name="drEventInfo"></param>
    /// <returns>Returns code execution output</returns>
    private object executeEvent(DataRow dr, ref DataRow[] Parameters, ref DataTable dtParams, DataTable PageInfo, ref string FunctionName, string Event_Type, ref Hashtable hsAssignControls, DataRow drEventInfo)
    {
        // Runs one stored script function through the VBScript script control and returns its
        // result. When anything throws, the error is logged and false is returned.
        HDDatabase objHDB = new HDDatabase();
        object obj = null;
        MSScriptControl.ScriptControl MyScript1;
        try
        {
            FunctionName = "The Event " + FunctionName;
            if (dr != null)
            {
                MyScript1 = new ScriptControl();
                MyScript1.Language = "vbscript";
                // Expression-type functions are evaluated as a single expression after
                // getExpression has substituted the tokens.
                if (dr["fn_type"].ToString().ToLower() == "expression")
                {
                    string strExpression = getExpression(ref dr, drEventInfo, ref hsAssignControls, ref PageInfo);
                    obj = MyScript1.Eval(strExpression);
                }
                else
                {
                    string func = dr["fn_code"].ToString();
                    // Other functions are added as code, and every procedure defined in that code
                    // is run in turn.
                    MyScript1.AddCode(func);

                    foreach (MSScriptControl.Procedure pr in MyScript1.Procedures)
                    {
                        string ProcName = pr.Name;
                        // One argument slot per declared parameter. Slots that are not filled
                        // below stay null.
                        object[] parameters = new object[pr.NumArgs];
                        if (pr.NumArgs > 0)
                        {
                            FunctionName += " with parameter(s) :";
                            // Parameter names are read from the code text between the brackets
                            // after "function <name>", e.g. Function Tax(amount, rate) gives
                            // amount and rate. A procedure with arguments declared with Sub is not
                            // found by this search, and the exception that follows ends the run.
                            int nIndex = func.IndexOf("(", func.ToLower().IndexOf("function " + ProcName.ToLower())) + 1;
                            int mIndex = func.IndexOf(")", nIndex);
                            string[] strParametersList = func.Substring(nIndex, mIndex - nIndex).Split(new char[] { ',' });

                            for (int i = 0; i < strParametersList.Length; i++)
                            {
                                // Each name is matched to a my_fn_register_child row by
                                // param_name. A name with no matching row gets "".
                                Parameters = dtParams.Select("param_name='" + strParametersList[i].Trim() + "'");
                                if (Parameters.Length > 0)
                                {
                                    string strParamValue = Parameters[0]["param_value"].ToString();
                                    FunctionName += " " + strParamValue + ",";
                                    // {!...} values come from the session system-variable table,
                                    // or "" if the key is absent. When that table itself is
                                    // missing, the slot stays null.
                                    if (strParamValue.StartsWith("{!") && strParamValue.EndsWith("}"))
                                    {
                                        Hashtable htParams = (Hashtable)HttpContext.Current.Session["SysVar"];

                                        if (htParams != null)
                                        {
                                            if (htParams.Contains(strParamValue))
                                            {
                                                parameters[i] = htParams[strParamValue].ToString();
                                            }
                                            else
                                            {
                                                parameters[i] = "";
                                            }
                                        }
                                    }
                                    else if (strParamValue.StartsWith("{@") && strParamValue.EndsWith("}"))
                                    {
                                        // {@...} values come from the application variables loaded
                                        // through security.
                                        security objSecurity = new security();
                                        Hashtable htVariables = new Hashtable();
                                        objSecurity.loadAppVariables(ref htVariables);
                                        objSecurity = null;
                                        if (htVariables != null)
                                        {
                                            if (htVariables.Contains(strParamValue))
                                            {
                                                parameters[i] = htVariables[strParamValue].ToString();
                                            }
                                            else
                                            {
                                                parameters[i] = "";
                                            }
                                        }
                                    } // end if
                                    else if (strParamValue.StartsWith("[") && strParamValue.EndsWith("]") && strParamValue.Contains("."))
                                    {
                                        // For [component.field] values the component is an object
                                        // id, e.g. [CON.city] gives CON. strParamValue then
                                        // becomes <object_table>.city.
                                        string strComponentName = strParamValue.Substring(strParamValue.IndexOf("[") + 1, strParamValue.IndexOf(".") - (strParamValue.IndexOf("[") + 1));
                                        string temp = "Select object_table from sy_obj where object_id='" + strComponentName + "'";
                                        string TableName = objHDB.GetColumnValue(temp);

                                        //To get the current details about the page(single/multiple)

                                        temp = "Select multiple_recs_page from sy_pg where page_id = 'p_" + strComponentName + "'";
                                        // multiple_recs_page is read for the page id
                                        // p_<component>, and an empty value counts as false.
                                        string strReturnValue = objHDB.GetColumnValue(temp);
                                        bool blnCheck = Convert.ToBoolean(strReturnValue == "" ? "false" : strReturnValue);
                                        strParamValue = TableName + "." + strParamValue.Substring(strParamValue.IndexOf(".") + 1, strParamValue.Length - 1 - (strParamValue.IndexOf(".") + 1));
                                        //For multi records page
                                        if (blnCheck)
                                        {
                                            string colName = drEventInfo["event_ass_cont"].ToString();
                                            for (int j = 0; j < PageInfo.Rows.Count; j++)
                                            {
                                                DataRow drPage = PageInfo.Rows[j];
                                                // On a multiple-records page the procedure runs once
                                                // per PageInfo row, with this slot set to that row's
                                                // field value.
                                                parameters[i] = drPage[strParamValue.Substring(strParamValue.IndexOf(".") + 1, (strParamValue.Length - (strParamValue.IndexOf(".") + 1)))].ToString();
                                                obj = MyScript1.Run(ProcName, ref parameters);
                                                // Validation events (v) stop at the first row whose
                                                // result is not true and return that result.
                                                // Assignment events (a) store each row's result
                                                // under the event_ass_cont value plus the row index.
                                                if (Event_Type == "v")
                                                {
                                                    if (Convert.ToBoolean(obj.ToString()))
                                                    {
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        // Removes the trailing comma from the parameter text
                                                        // before the early return.
                                                        FunctionName = FunctionName.Remove(FunctionName.Length - 1);
                                                        return obj;
                                                    }
                                                }
                                                else if (Event_Type == "a")
                                                {
                                                    if (!hsAssignControls.Contains(colName + "_" + j.ToString()))
                                                    {
                                                        hsAssignControls.Add(colName + "_" + j.ToString(), obj);
                                                    }
                                                    else
                                                    {
                                                        hsAssignControls[colName + "_" + j.ToString()] = obj;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // On a single-record page the value comes from the
                                            // session system variables by its table.field key.
                                            Hashtable htParams = (Hashtable)HttpContext.Current.Session["SysVar"];
                                            if (htParams.Contains(strParamValue))
                                            {
                                                parameters[i] = htParams[strParamValue].ToString();
                                            }
                                            else
                                            {
                                                parameters[i] = "";
                                            }
                                        }
                                    } // end if
                                    else
                                    {
                                        // Any other value is passed as written.
                                        parameters[i] = strParamValue;
                                    }
                                }
                                else
                                {
                                    parameters[i] = "";
                                }
                            }
                            // Drops the trailing comma from the text built for messages, leaving
                            // e.g. "... with parameter(s) : 100, 0.2".
                            FunctionName = FunctionName.Remove(FunctionName.Length - 1);
                        }

                        // Every procedure runs once here with the final set of arguments, also
                        // after any per-row runs above that did not return early.
                        obj = MyScript1.Run(ProcName, ref parameters);
                    }
                    MyScript1 = null;
                }
            }
        }
        catch (System.Exception exp)
        {
            Master objMstr = new Master();
            LogWriter.WriteLog("executeEvent : Error : " + exp.Message);
            objMstr.DeleteMessage = FunctionName + " terminated execution with the error : " + exp.Message;
            // Callers receive false when the script fails.
            obj = false;
        }
        return obj;
    }
   
    /// <summary>
    /// To retrieve event code from sy_pg_evnts (import event)
    /// </summary>
    /// <param name="EventFunction"></param>
    /// <param name="sFunctionName"></param>
    /// <param name="Parameters"></param>
    /// <param name="Params"></param>
    /// <returns>Returns code from sy_pg_evnts</returns>
    private DataRow getEvent(string EventFunction, ref string sFunctionName, ref DataRow[] Parameters, ref DataTable Params)
    {
        // Reads the registered function by id: its display name and selected function name from
        // my_function_register, and its parameter rows from my_fn_register_child through the
        // register's af_row_id. It returns the my_function row that holds the code.
        HDDatabase objHDB = new HDDatabase();
        string Cmd = "select fr_name from my_function_register where id='" + EventFunction + "'";
        sFunctionName = objHDB.GetColumnValue(Cmd);
        Cmd = "select fr_selected_fnExp from my_function_register where id='" + EventFunction + "'";
        string fn_name;
        fn_name = objHDB.GetColumnValue(Cmd);
        // FunctionName takes the form 'display' (function), which executeEvent uses in its
        // messages.
        sFunctionName = "'" + sFunctionName + "' (" + fn_name + ")";

        string tempFunID = objHDB.GetColumnValue("select af_row_id from my_function_register where id='" + EventFunction + "'");
        Cmd = "select * from my_fn_register_child where id ='" + tempFunID + "'";
        Params = objHDB.GetDataTable(Cmd);
        Cmd = "select * from my_function where fn_name='" + fn_name + "'";
        return objHDB.GetTableRow(Cmd);
    }

    /// <summary>
    /// Invoke advanced method registered in sy_page_events_advanced for import
    /// </summary>
    /// <param name="assemblyFileName"></param>
    /// <param name="typeName"></param>
    /// <param name="methodName"></param>
    /// <param name="Event"></param>
    /// <param name="drSource"></param>
    /// <returns>Returns method output</returns>
    private object runMethod(string assemblyFileName, string typeName, string methodName, string Event, DataRow[] drSource)
    {
        // Loads the assembly, creates the type and calls the named public method by reflection. It
        // returns the method's result, or null when loading, lookup or invocation fails; every
        // failure is logged.
        DataTable dt = new DataTable();
        object instance;
        object oRetVal = null;
        try
        {
            instance = LoadDLL(assemblyFileName, typeName, null);

            Type o = instance.GetType();
            MethodInfo m = o.GetMethod(methodName);
            object[] arg = null;

            // The argument list depends on the request. Without an MK value the method gets
            // (dbcon, company_id, user_afrowid, mn, event, rows); with MK it gets (dbcon,
            // company_id, user_afrowid, MK, mn, event) and no rows. The target method must declare
            // matching parameters.
            if (HttpContext.Current.Request["MK"] == null)
            {
                arg = new object[]
                {
                
                     HttpContext.Current.Session["dbcon"],
                     HttpContext.Current.Session["company_id"],
                     HttpContext.Current.Session["user_afrowid"],
                     HttpContext.Current.Request["mn"],
                     Event,
                     drSource
                };
            }
            else
            {
                arg = new object[]
                {
                
                     HttpContext.Current.Session["dbcon"],
                     HttpContext.Current.Session["company_id"],
                     HttpContext.Current.Session["user_afrowid"],
                     HttpContext.Current.Request["MK"],
                     HttpContext.Current.Request["mn"],
                     Event
               };

            }

            // If the method name ends with "_VER1",we can assume that it is a new version with additional arguments to pass. we added an arguments in this case.
            if (methodName.ToLower().EndsWith("_ver1"))
            {
                // Methods whose name ends with _ver1, in any letter case, receive one more
                // argument: the Hashtable from addAdditionalParam.
                Array.Resize(ref arg, arg.Length + 1);
                arg.SetValue(addAdditionalParam(drSource), arg.Length - 1);
            }

            try
            {
                // A parameter mismatch, or an exception inside the method, is caught and logged
                // here, leaving the result null.
                oRetVal = m.Invoke(instance, arg);
            }
            catch (Exception argEx)
            {
                LogWriter.WriteLog("Error Occurred in passing Arguments." + argEx.Message);
            }
            
            m = null;
            o = null;
        }
        catch (Exception Ex)
        {
            oRetVal = null;
            LogWriter.WriteLog("Error in invoking method: " + methodName + " in assembly " + assemblyFileName + ". \r\nError:\r\n" + Ex.Message);
        }
        finally
        {
            instance = null;
        }
        return oRetVal;
    }

    /// <summary>
    /// Create a container where the additional function's argument's are stored and will be passed to the new version method.
    /// </summary>
    /// <param name="DR"></param>
    /// <returns>returns object array of stored variable</returns>
    private object addAdditionalParam(DataRow[] DR)
    {
        // Packs the rows and the current and referring URLs under the keys DataRow, RequestURL and
        // URLReferer. A missing URL is stored as "".
        Hashtable htTemp = new Hashtable();
        string sCurReQuest = "";
        string sPreReQuest = "";
        try
        {
            if (HttpContext.Current.Request != null)
            {
                if (HttpContext.Current.Request.Url != null)
                    sCurReQuest = HttpContext.Current.Request.Url.ToString();

                if (HttpContext.Current.Request.UrlReferrer != null)
                    sPreReQuest = HttpContext.Current.Request.UrlReferrer.ToString();
            }

            htTemp.Add("DataRow", DR);
            htTemp.Add("RequestURL", sCurReQuest);
            htTemp.Add("URLReferer", sPreReQuest);
        }

        catch (Exception ex)
        {
            LogWriter.WriteLog("Error while getting object:" + ex.Message);
        }

        return htTemp;
    }

    /// <summary>
    /// For invoking methods defined in an assembly
    /// </summary>
    /// <param name="DLLName"></param>
    /// <param name="ClassName"></param>
    /// <param name="args"></param>
    /// <returns>Returns Object to store assembly reference</returns>
    public object LoadDLL(string DLLName, string ClassName, object[] args)
    {
        object o = null;
        try
        {
            // LoadFrom loads the assembly file by its path, and CreateInstance needs a public
            // parameterless constructor. Null comes back when the type is not found or loading
            // fails, which makes runMethod fail on GetType.
            Assembly DLL = Assembly.LoadFrom(DLLName);
            o = DLL.CreateInstance(ClassName);
        }
        catch (Exception)
        {
            return null;
        }
        return o;
    }

    /// <summary>
    /// When 'save' button is pressed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_ServerClick(object sender, System.EventArgs e)
    {
        // Follows the same insert, upload and import path as the Import button, but without
        // resetting the messages or checking the extension first.
        if (!validate())
        {
            return;
        }
        if (SaveData())
        {
            string strFileName = "";
            string strErr = uploadFile(false, ref strFileName);
            if (strErr != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error occurred during upload. Error: " 
                    + strErr, true);
                return;
            }
            doImport(p_simple_import_target_object.SelectedValue, strFileName);
        }
        else
        {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error:" 
                + ErrorMessage, true);
        }
    }

    //If the 'Update' button is pressed
    protected void btnUpdate_ServerClick(object sender, System.EventArgs e)
    {
        // The extension is checked before anything is saved, so without a posted file of an
        // accepted extension the update does not proceed.
        if (!validFile())
        {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Invalid File specified.", true);
            return;

        }
        if (UpdateData())
        {
            string strFileName = "";
            // true selects update behaviour: the posted file replaces the stored one. No import
            // runs from this button.
            string strErr = uploadFile(true, ref strFileName);
            if (strErr != "")
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Error occurred during upload. Error: " 
                    + strErr, true);
                return;
            }
            string refURL = getRefURL();
            if (refURL.Length > 0)
            {
                // After a successful update the user is sent back to the page that led here, when
                // its URL is known.
                Response.Redirect(refURL);
                return;
            }
            lbl_message.Text = wrapItAsMessage("Data Updated Successfully", false);
        }
        else
        {
            lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Update not successful. Error:" 
                + ErrorMessage, true);
        }
    }

    //When 'reset' button is pressed
    protected void btnreset_ServerClick(object sender, System.EventArgs e)
    {
        string refURL = getRefURL();
        Response.Redirect(refURL);
    }

    /// <summary>
    /// Get request url
    /// </summary>
    /// <returns></returns>
    private string getRefURL()
    {
        try
        {
            // A session URL history takes precedence through Navigator. Otherwise the referrer
            // stored on the first GET is used, and any failure returns "".
            if (HttpContext.Current.Session["URLs"] != null)
            {
                return Navigator.getURL(Request.Url.ToString());
            }
            return hfRequestURL.Value;
        }
        catch (Exception inputEx)
        {
            return "";
        }

    }

    /// <summary>
    /// Read any error message
    /// </summary>
    public string ErrorMessage
    {
        get
        {
            return strErrMessage;
        }
    }
   
    /// <summary>
    /// Each time, target object is changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void p_simple_import_target_object_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The links are cleared first, so a target without templates shows none.
        lblXLSLink.Text = "";
        lblCSVLink.Text = "";
        HDDatabase objHDB = new HDDatabase();

        try
        {
            //Get current import definitions associated to selected target table
            string ObjectId = objHDB.GetColumnValue("select object_id from sy_obj where af_row_id='"
                + p_simple_import_target_object.SelectedValue.Replace("'", "''") + "'");

            // SelectedValue is the sy_obj af_row_id, and its object_id is the key of
            // sy_import_templates. No selection or an unknown key gives no links.
            if (ObjectId.Length > 0)
            {
                string sSQL = "SELECT [link] FROM sy_import_templates where object_id='" + ObjectId.Replace("'", "''") + "'";

                DataTable dt1 = new DataTable();
                dt1 = objHDB.GetDataTable(sSQL);
                if (dt1 != null)
                {
                    //Create hyperlinks to download import templates
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        if (dr1["link"] != DBNull.Value)
                        {
                            // One link per kind. If several templates share a kind, the last row
                            // read wins.
                            if (dr1["link"].ToString().ToLower().EndsWith(".xls"))
                            {
                                lblXLSLink.Text = "<a href='" + dr1["link"].ToString() + "'>Excel</a>";
                            }
                            else if (dr1["link"].ToString().ToLower().EndsWith(".csv"))
                            {
                                lblCSVLink.Text = "<a href='" + dr1["link"].ToString() + "'>CSV</a>";
                            }
                        }
                    }
                }
                // The statistics panel is hidden so it does not show figures for the previous
                // target.
                HideStatsPanel();
            }
        }
        catch (Exception excp)
        {
            LogWriter.WriteLog("Error in p_simple_import_target_object_SelectedIndexChanged function. Error: " + excp.Message);
        }
        finally
        {
            objHDB = null;
        }
    }

    //To get page set icons
    private void getpageicons()
    {
        PageIcons pi = new PageIcons();
        HDDatabase objHDb = new HDDatabase();
        try
        {
            //Get page set icon
            string sPgsid = Request.QueryString["pgs_id"].ToString();
            // Without a pgs_id query value ToString throws, and the catch prepends the default
            // icon instead.
            lblHeader.Text = "&nbsp;" + pi.geticontextfrompageset(sPgsid, 2) + "&nbsp;" + lblHeader.Text;
        }
        catch (Exception iExp)
        {
            LogWriter.WriteLog("Error :getpageicons() " + iExp.Message);
            lblHeader.Text = "<img src=" + PageIcons.strdefaulticon + "></img>&nbsp;" + lblHeader.Text;
        }
        finally
        {
            pi = null;
        }
    }
  
    /// <summary>
    /// Update import dataset with right data type and make sure binded values/fields are updated properly
    /// </summary>
    /// <param name="ds"></param>
    /// <param name="tablename"></param>
    private void updateDataSet(ref DataSet ds, string tablename)
    {
        DataSet DSControls = new DataSet();
        try
        {
            // The steps must run in this order: lowercase and retype the source, load the page
            // controls and the lookup rows for the values in the file, replace display text with
            // lookup keys, apply defaults, then insert any new linked records. Null or empty input
            // skips all of them. ds is passed by ref because UpdateDataType may return a new
            // DataSet.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                //Check if source has "owner_id" field
                bool ContainsOwnerId = CheckForOwnerIDColumn(ds);

                // Getting the table with out columns names in Lower case
                ds = UpdateDataType(ds, tablename);

                // Get the page controls & bind infromations
                DSControls = getPageInfoForTable(ds, tablename, ContainsOwnerId);

                // Accepting changes here leaves the rows loaded from the database unchanged. The
                // rows UpdateBindValues adds later are then the only ones GetChanges returns in
                // SaveMasterData.
                DSControls.AcceptChanges();

                //Check auto add events
                bool blnAuto_ADD = DSControls.Tables.Contains("import_temp") && DSControls.Tables["import_temp"].Rows[0]["autoadd_linked_records"] != DBNull.Value && Convert.ToBoolean(DSControls.Tables["import_temp"].Rows[0]["autoadd_linked_records"].ToString());

                // Assign values into bind controls
                UpdateBindValues(ref ds, ref DSControls, blnAuto_ADD);

                // Assign Default values into Source table
                UpdateDefaultValues(ds.Tables[0], DSControls.Tables["Page Controls"]);

                // Update Master Bind fields
                if (blnAuto_ADD)
                {
                    // Linked records are inserted only when the template's autoadd_linked_records
                    // is true. The flag is read from the first import_temp row; if that table
                    // exists but has no rows, the read throws and the catch skips lookups,
                    // defaults and auto-add.
                    SaveMasterData(DSControls);
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error UpdateDataSet for Bind fields :" + Ex.Message);
        }
        finally
        {
            DSControls = null;
        }
    }

    /// <summary>
    /// SAVE MASTER DATA FOR TABLE
    /// </summary>
    private void SaveMasterData(DataSet dsControls)
    {
        DataTable dtable = new DataTable();
        try
        {
            if (dsControls.Tables.Contains("Page Controls"))
            {
                // Only controls bound to a lookup (control_bind_id other than 0) can have new
                // lookup rows.
                DataRow[] Pagectrls = dsControls.Tables["Page Controls"].Select("control_bind_id <> 0");

                for (int i = 0; i < Pagectrls.Length; i++)
                {
                    string colName = Pagectrls[i]["control_attrib_id"].ToString().ToLower();
                    // Audit and owner columns are not auto-added.
                    if (colName != "created_by" && colName != "created_at" && colName != "modified_at" && colName != "modified_by" && colName != "owner_id")
                    {
                        string BindTableName = "bnd_" + Pagectrls[i]["control_bind_id"].ToString();
                        if (dsControls.Tables.Contains(BindTableName) && dsControls.Tables[BindTableName].Rows.Count > 0)
                        {
                            // GetChanges returns only the rows UpdateBindValues added after the
                            // AcceptChanges in updateDataSet, or null when there are none.
                            dtable = dsControls.Tables[BindTableName].GetChanges();
                            if (dtable != null && dtable.Rows.Count > 0)
                            {
                                AddMasterData(colName, dtable, dsControls);
                                // RejectChanges drops the added rows, so a second control bound to
                                // the same lookup finds no changes and does not insert them twice.
                                dsControls.Tables[BindTableName].RejectChanges();
                            }
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error SaveMasterData :" + Ex.Message);
        }
    }

    /// <summary>
    /// ADD THE MASTER DATA REFERRED IN MASTER TABLE
    /// </summary>
    private void AddMasterData(string columnname, DataTable dtChng, DataSet dsControls)
    {
        DataSet ds = new DataSet();
        DataSet dseCurObject = new DataSet();
        HDDatabase objHDB = new HDDatabase();

        string Qry = string.Empty;
        string text = string.Empty;
        string value = string.Empty;
        string TableName = string.Empty;
        string sKeys = string.Empty;
        string objid = string.Empty;

        try
        {
            // Needs the control list, the lookup definitions and the access rows. New rows are
            // inserted only when the user's first access row for the lookup's table allows create.
            if (dsControls.Tables.Contains("Page Controls") && dsControls.Tables.Contains("bnd_details") && dsControls.Tables.Contains("bnd_access"))
            {
                DataRow[] drtemp = null; 
                DataRow[] drAccess = null; 
                // columnname is the lowercased attribute id, matched against control_attrib_id.
                DataRow[] pagecols = dsControls.Tables["Page Controls"].Select("control_attrib_id = '" + columnname + "'");
                if (pagecols.Length > 0)
                {
                    drtemp = dsControls.Tables["bnd_details"].Select("bind_id='" + pagecols[0]["control_bind_id"].ToString() + "'");
                }
                if (drtemp.Length > 0)
                {
                    drAccess = dsControls.Tables["bnd_access"].Select("object_table='" + drtemp[0]["bind_table"].ToString() + "'");
                }
                if (drtemp.Length > 0 && drAccess.Length > 0 && Convert.ToBoolean(drAccess[0]["create"]))
                {
                    // bind_text and bind_value are lowercased, and the column tests below compare
                    // case-sensitively, so they match only lookup columns with lowercase names.
                    text = drtemp[0]["bind_text"].ToString().ToLower();
                    value = drtemp[0]["bind_value"].ToString().ToLower();
                    TableName = drtemp[0]["bind_table"].ToString().ToLower();
                    Qry = "select * from " + TableName + " where 1<>1";
                    ds = objHDB.GetDataset(Qry);
                    objid = drAccess[0]["object_id"].ToString();
                    // The lookup table's own before-import events run on its empty schema, and its
                    // after-import events run after the save, as in doImport.
                    loadInvokeMethod(objid, dseCurObject, ds, TableName, ref objHDB, "BI");

                    foreach (DataRow dr in dtChng.Rows)
                    {
                        DataRow drnew = ds.Tables[0].NewRow();
                        foreach (DataColumn dc in ds.Tables[0].Columns)
                        {
                            // continue inside the switch moves on to the next column, so audit
                            // columns skip the key and text tests below.
                            switch (dc.ColumnName.ToLower())
                            {
                                case "created_by":
                                    drnew[dc] = HttpContext.Current.Session["user_afrowid"].ToString();
                                    continue;
                                case "owner_id":
                                    drnew[dc] = HttpContext.Current.Session["user_afrowid"].ToString();
                                    continue;
                                case "created_at":
                                    drnew[dc] = DateTime.Now.ToUniversalTime().ToString();
                                    continue;
                                case "modified_by":
                                    drnew[dc] = HttpContext.Current.Session["user_afrowid"].ToString();
                                    continue;
                                case "modified_at":
                                    drnew[dc] = DateTime.Now.ToUniversalTime().ToString();
                                    continue;
                            }

                            // af_row_id gets a fresh key unless it is also the lookup value
                            // column. In that case the value test below gives it the key already
                            // written into the source row.
                            if (dc.ColumnName == "af_row_id" && dc.ColumnName != value)
                            {
                                drnew[dc] = getHashKey();
                            }
                            // The value column takes Val, the key UpdateBindValues already put
                            // into the source cell, so the source row and the lookup row stay
                            // linked.
                            if (dc.ColumnName == value)
                            {
                                drnew[dc] = dr["Val"].ToString();
                            }
                            // The text column takes Fld, the display text read from the file.
                            if (dc.ColumnName == text)
                            {
                                drnew[dc] = dr["Fld"].ToString();
                            }
                        }

                        // Keys build up as k1;k2; for the statistics text.
                        sKeys = sKeys + drnew["af_row_id"] + ";";
                        ds.Tables[0].Rows.Add(drnew);
                    }
                    // Defaults come from the controls of the lookup's own page (bnd_pg_ctr_<bind
                    // id>).
                    if (dsControls.Tables.Contains("bnd_pg_ctr_" + drtemp[0]["bind_id"].ToString()) && dsControls.Tables["bnd_pg_ctr_" + drtemp[0]["bind_id"].ToString()].Rows.Count > 0)
                    {
                        UpdateDefaultValues(ds.Tables[0], dsControls.Tables["bnd_pg_ctr_" + drtemp[0]["bind_id"].ToString()]);
                    }

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // If a fragment for this table already exists, the new keys are inserted
                        // after its bracket: ",accounts(k1;)" with new keys k2; becomes
                        // ",accounts(k2;k1;)". Otherwise ",accounts(k2;)" is appended.
                        if (sbMasterInserts.ToString().Contains(TableName))
                        {
                            sbMasterInserts.Replace(TableName + "(", TableName + "(" + sKeys);
                        }
                        else
                        {
                            sbMasterInserts.Append("," + TableName + "(" + sKeys + ")");
                        }

                        // SaveTable records this table's count in htRecordsInserted and adds its
                        // error rows to the shared errors text.
                        SaveTable(ds, Qry, TableName);
                        loadInvokeMethod(objid, dseCurObject, ds, TableName, ref objHDB, "AI");
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : AddMasterTable :" + Ex.Message);
        }
        finally
        {
            objHDB = null;
            if (ds != null)
            {
                ds.Dispose();
            }
        }
    }
    
    /// <summary>
    /// INSERT TABLE
    /// </summary>
    private void SaveTable(DataSet ds, string sQuery, string sTableName)
    {
        // Inserts all Added rows of the first table through a SqlDataAdapter whose INSERT is built
        // by SqlCommandBuilder from the columns of sQuery. Failed rows do not stop the rest, and
        // the affected count is stored in htRecordsInserted under sTableName. An exception is
        // logged and leaves no count for that table.
        HDDatabase objHDB = new HDDatabase();
        SqlCommandBuilder cmdBuilder = null;
        SqlDataAdapter SDA = null;
        int intDefaultBatchSize = 250;
        try
        {
            SDA = new SqlDataAdapter(sQuery, objHDB.GetConnection());
            cmdBuilder = new SqlCommandBuilder(SDA);
            // Only an insert command is needed, because every row was added with Rows.Add and is
            // in the Added state.
            SDA.InsertCommand = cmdBuilder.GetInsertCommand();
            SDA.ContinueUpdateOnError = true;
            SDA.RowUpdated += new SqlRowUpdatedEventHandler(sda_RowUpdated);
            try
            {
                // The batch size comes from configuration, and a missing or non-numeric value
                // falls back to 250. Example: 530 rows with a batch size of 100 go as six round
                // trips, the last one with 30 rows.
                SDA.UpdateBatchSize = int.Parse(objHDB.getAcrMemValue("101", "batch_size"));
            }
            catch (Exception ex1)
            {
                SDA.UpdateBatchSize = intDefaultBatchSize;
                LogWriter.WriteLog("Error : UpdateBatchSize : " + ex1.Message);
            }
            SDA.Update(ds.Tables[0]);
            htRecordsInserted[sTableName] = recordsAffected;
            // Reset so the next SaveTable call in the same request starts from 0.
            recordsAffected = 0;
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : SaveTable : " + Ex.Message);
        }
        finally
        {
            if (SDA != null)
            {
                SDA.Dispose();
            }
            if (cmdBuilder != null)
            {
                cmdBuilder.Dispose();
            }
        }
    }

    /// <summary>
    /// ASSIGN DEFAULT VALUES INTO SOURCE TABLE
    /// </summary>
    private void UpdateDefaultValues(DataTable dt, DataTable dtControls)
    {
        try
        {
            string colname;
            string Query;
            // Applies each control's default_value to rows whose value counts as empty: null for
            // all types, '' as well for TX, and 0 as well for NU and DC. Example: a TX control
            // status with default Open turns null or empty status cells into Open.
            foreach (DataRow dr in dtControls.Select("default_value IS NOT NULL"))
            {
                // A DBNull control_attrib_id makes this cast throw, and the catch stops the
                // remaining defaults.
                colname = (string)dr["control_attrib_id"];
                if (dt.Columns.Contains(dr["control_attrib_id"].ToString()))
                {
                    // The column name goes into the filter without brackets, so it must be a plain
                    // identifier for DataTable.Select.
                    Query = colname + "  IS NULL";
                    if (dr["control_attrib_type"].ToString() == "TX")
                    {
                        Query = colname + " IS NULL OR " + colname + "= ''";
                    }
                    else if (dr["control_attrib_type"].ToString() == "NU" || dr["control_attrib_type"].ToString() == "DC")
                    {
                        Query = colname + " IS NULL OR " + colname + "= 0";
                    }
                    foreach (DataRow drsource in dt.Select(Query))
                    {
                        drsource[colname] = dr["default_value"];
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error UpdateDefaultValues :" + Ex.Message);
        }
    }

    /// <summary>
    /// CHECK FOR OWNER_ID COLUMN
    /// </summary>
    private bool CheckForOwnerIDColumn(DataSet ds)
    {
        // Returns true only when the first table has a column named owner_id. A null or empty
        // DataSet gives false.
        bool flag = false;
        try
        {
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Columns.Count > 0)
            {
                if (ds.Tables[0].Columns.Contains("owner_id"))
                {
                    flag = true;
                }
            }
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: CheckForOwnerIDColumn: Error: " + eExcel.Message);
        }
        return flag;
    }

    /// <summary>
    /// GET PAGE DETAILS RELATED TO THE TABLE
    /// </summary>
    private DataSet getPageInfoForTable(DataSet dsSource, string tablename, bool containsOwnerIDColumn)
    {
        DataSet dsApp = new DataSet();

        HDDatabase objHDB = new HDDatabase();
        DataSet dsTables = new DataSet();
        PageInfoLoad oPgDtls = new PageInfoLoad();

        try
        {
            //Get page set id
            string sCmd = "select C.pageset_id from sy_obj A, sy_pgs_mem B,sy_pgs C where A.object_id = B.object_id and B.pageset_id = C.af_row_id and object_table = '" + tablename + "'";
            // Finds the page set that contains the object whose table is tablename, loads its page
            // definitions and then adds the lookup-related tables. An error leaves an empty
            // DataSet, and the later mapping steps then find nothing to do.
            string sPageset_id = objHDB.GetColumnValue(sCmd);

            //Get controls information
            DataSet dsobjects = oPgDtls.GetPageSetPagesSrchInfo(sPageset_id);

            //Get bind related tables
            dsTables = GetBindRelatedTables(dsSource, dsobjects);
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error getPageInfoForTable :" + Ex.Message);
        }
        finally
        {
            oPgDtls = null;
            objHDB = null;
        }

        return dsTables;
    }

    /// <summary>
    /// SET NEW BIND VALUES FOR RELATED TABLE WHICH WILL BE UPDATED WHEN AUTOADD IS TRUE
    /// </summary>
    private void UpdateBindValues(ref DataSet ds, ref DataSet dsControls, bool autoadd)
    {
        try
        {
            // Replaces lookup display text in the source with stored keys. For each cell of a
            // bound column, a matching Fld gives its Val. An unmatched non-empty value becomes a
            // new lookup row with a fresh key when auto-add and create access allow it, and
            // anything else becomes "".
            if (dsControls != null && dsControls.Tables.Count > 0 && ds != null && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drow in ds.Tables[0].Rows)
                {
                    try
                    {
                        foreach (DataColumn dcol in ds.Tables[0].Columns)
                        {
                            try
                            {
                                string colName = dcol.ColumnName.ToLower();
                                // Audit columns are left as read, because importData overwrites
                                // them.
                                if (colName != "created_by" && colName != "created_at" && colName != "modified_at" && colName != "modified_by")
                                {
                                    // A column with no control of that name makes dr[0] throw. The
                                    // per-column catch logs it, and the cell keeps its value.
                                    DataRow[] dr = dsControls.Tables["Page Controls"].Select("control_attrib_id='" + colName + "'");
                                    string BindTableName = "bnd_" + dr[0]["control_bind_id"].ToString();
                                    if (dsControls.Tables.Contains(BindTableName))
                                    {
                                        // Example: the cell Gold matches a lookup row with Fld
                                        // Gold and Val K9, so the cell becomes K9. Quotes are
                                        // doubled for the filter.
                                        DataRow[] dvalue = dsControls.Tables[BindTableName].Select("Fld='" + drow[dcol].ToString().Replace("'", "''") + "'");
                                        if (dvalue.Length > 0)
                                        {
                                            drow[dcol] = dvalue[0]["Val"].ToString().Trim();
                                        }
                                        else
                                        {
                                            // owner_id values are not auto-added as new lookup
                                            // rows.
                                            if (autoadd && drow[dcol].ToString() != "" && colName != "owner_id" && dsControls.Tables.Contains("Page Controls") && dsControls.Tables.Contains("bnd_details") && dsControls.Tables.Contains("bnd_access"))
                                            {
                                                try
                                                {
                                                    DataRow[] drtemp = null;
                                                    DataRow[] drAccess = null;
                                                    if (dr.Length > 0)
                                                    {
                                                        drtemp = dsControls.Tables["bnd_details"].Select("bind_id='" + dr[0]["control_bind_id"].ToString() + "'");
                                                    }
                                                    if (drtemp.Length > 0)
                                                    {
                                                        drAccess = dsControls.Tables["bnd_access"].Select("object_table='" + drtemp[0]["bind_table"].ToString() + "'");
                                                    }
                                                    {
                                                        if (Convert.ToBoolean(drAccess[0]["create"]))
                                                        {
                                                            // The new row is added to the in-memory lookup, so
                                                            // later cells with the same text match it and reuse
                                                            // its key instead of creating another row.
                                                            DataRow drBind = dsControls.Tables[BindTableName].NewRow();
                                                            drBind["Fld"] = drow[dcol].ToString();
                                                            drBind["Val"] = getHashKey();
                                                            drow[dcol] = drBind["Val"].ToString();
                                                            dsControls.Tables[BindTableName].Rows.Add(drBind);
                                                        }
                                                        else
                                                        {
                                                            // Without create access the unmatched value is
                                                            // blanked.
                                                            drow[dcol] = "";
                                                        }
                                                        continue;
                                                    }
                                                }
                                                catch (Exception Ex)
                                                {
                                                    drow[dcol] = "";
                                                    LogWriter.WriteLog("Error Assign New Value to bind_fields: " + Ex.Message);
                                                    continue;
                                                }
                                            }
                                            // No match and no auto-add: the cell is blanked, so
                                            // text that is not in the lookup is not imported.
                                            drow[dcol] = "";
                                        }
                                    }
                                }
                            }
                            catch (Exception Ex)
                            {
                                LogWriter.WriteLog("Error Assign Value to bind_fields: Column : " + Ex.Message);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        LogWriter.WriteLog("Error Assign Value to bind_fields: Row : " + Ex.Message);
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error UpdateBindValues :" + Ex.Message);
        }
    }

    // To GET TABLE NAMES RELATED TO PAGE SET INCLUDING BIND VALUES
    public DataSet GetTablesRelatedToPageSetID(string pageset_id, DataSet dsobjects, bool ContainsOwnerIDColumn)
    {
        StringBuilder sTables = new StringBuilder();
        BindControl oBndCtrl = new BindControl();
        HDDatabase objHDB = new HDDatabase();
        DataRow[] dr;
        int i;
        try
        {
            if (dsobjects.Tables["Page Controls"] != null && dsobjects.Tables["Page Controls"].Rows.Count > 0)
            {
                dr = dsobjects.Tables["Page Controls"].Select("control_bind_id <> 0");
                if (dr.Length > 0)
                {
                    string sBnd_ids = String.Empty;
                    for (i = 0; i < dr.Length; i++)
                    {
                        try
                        {
                            string sql = oBndCtrl.GetBindSql(dr[i]["control_bind_id"].ToString());
                            if (sql != "")
                            {
                                // TO GET A BIND TABLE
                                dsobjects.Tables.Add(objHDB.GetDataTable(sql, "bnd_" + dr[i]["control_bind_id"].ToString()).Copy());
                            }
                            //TO GET CURRENT TABLE PAGE DETAILS
                            GetBindTablePageCtrl(dr[i]["control_bind_id"].ToString(), dsobjects);
                            sBnd_ids = sBnd_ids + "'" + dr[i]["control_bind_id"].ToString() + "',";
                        }
                        catch (Exception ex)
                        {
                            LogWriter.WriteLog("Error GetTablesRelatedToPageSetID :" + ex.Message);
                        }
                    }
                    //TO GET CURRENT TABLE INFORMATION AND ACCESS
                    GetBindTableAndAcces(sBnd_ids.TrimEnd(','), dsobjects);
                }
            }
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: GetTablesRelatedToPageSetID: Error: " + eExcel.Message);
        }
        return dsobjects;
    }

    /// <summary>
    /// GET ALL PAGE COONTROLS RELATED TO THE BIND TABLE
    /// </summary>
    private void GetBindTablePageCtrl(string sBndId, DataSet dsobjects)
    {
        HDDatabase objHDB = new HDDatabase();
        try
        {
            if (!dsobjects.Tables.Contains("bnd_pg_ctr_" + sBndId))
            {
                string sQry = "select * from sy_pg_ctr where page_id = (select af_row_id from sy_pg where page_table_name = (select bind_table from sy_bnd where bind_id = '" + sBndId + "'));";
                dsobjects.Tables.Add(objHDB.GetDataTable(sQry, "bnd_pg_ctr_" + sBndId).Copy());
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error GetBindTablePageCtrl :" + Ex.Message);
        }
    }

    /// <summary>
    /// ALTER COLUMN TO THE MATCHING DATA TYPE WHEN THE DATATYPE DOES NOT MATCHES
    /// </summary>
    private DataSet UpdateDataType(DataSet ds, string tablename)
    {
        try
        {
            // ConvertDataSet leaves tables without rows untouched. The schema-only target has
            // none, so only the source names are lowercased here.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                DataSet dsTarget = ConvertDataSet(GetTempDataSet(tablename));
                ds = ConvertDataSet(ds);               
                if (dsTarget != null)
                {
                    // When the target table is found, the source columns are aligned to its types.
                    ds = CompareDataTypeandUpdate(ds, dsTarget);
                }
            }
        }
        catch (Exception eExcel)
        {
            LogWriter.WriteLog("import: UpdateDataType: Error: " + eExcel.Message);
        }
        return ds;
    }

    /// <summary>
    /// TAKE TEMP DATASET TO GET THE SCHEMA INFORMATION
    /// </summary>
    /// <param name="tablename"></param>
    /// <returns></returns>
    private DataSet GetTempDataSet(string tablename)
    {
        DataSet dsTarget = new DataSet();
        HDDatabase objHDb = new HDDatabase();

        try
        {
            // A blank name returns an empty DataSet. Otherwise the result is an empty table
            // carrying the target's columns and types.
            if (tablename.Trim() != "")
            {
                dsTarget = objHDb.GetDataset("select * from " + tablename + " where 1<>1");
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : GetTempDataSet :" + Ex.Message);
        }
        finally
        {
            objHDb = null;
        }

        return dsTarget;
    }

    /// <summary>
    /// COMPARE DATATYPE FOR SCHEMA INFORMATION AND ALTER SOURCE COLUMN TO STRING
    /// </summary>
    /// <param name="dsSource"></param>
    /// <param name="dsTarget"></param>
    /// <returns></returns>
    private DataSet CompareDataTypeandUpdate(DataSet dsSource, DataSet dsTarget)
    {
        // Returns the source unchanged unless some column whose target type is string was read
        // with another type. In that case it returns a copy of the target schema filled with the
        // source rows, with those columns converted to text. Example: an Excel zip column read as
        // Double 2134 for a varchar target becomes "2134".
        DataSet ds = new DataSet();
        try
        {
            if (dsSource != null && dsTarget != null)
            {
                //Get first table from both the Datasets
                DataTable dtSource = dsSource.Tables[0];
                DataTable dtTarget = dsTarget.Tables[0];

                ArrayList strAl = new ArrayList();

                foreach (DataColumn dc in dtSource.Columns)
                {
                    if (dtTarget.Columns.Contains(dc.ColumnName))
                    {
                        DataColumn dc1 = dtTarget.Columns[dc.ColumnName];
                        // Only string targets are listed. Other type differences are left to the
                        // DataRow conversion.
                        if ((dc.DataType.Name != dc1.DataType.Name) && dc1.DataType.Name.ToLower() == "string")
                        {
                            strAl.Add(dc1.ColumnName.ToLower());
                        }
                    }
                }

                if (strAl.Count > 0)
                {
                    DataRow drN;
                    foreach (DataRow drS in dtSource.Rows)
                    {
                        // In the converted result, columns the target lacks are dropped, and
                        // target columns the source lacks stay DBNull.
                        drN = dtTarget.NewRow();
                        foreach (DataColumn dc in dtSource.Columns)
                        {
                            if (dtTarget.Columns.Contains(dc.ColumnName.ToLower()))
                            {
                                if (strAl.Contains(dc.ColumnName.ToLower()))
                                {
                                    drN[dc.ColumnName.ToLower()] = drS[dc.ColumnName.ToLower()].ToString();
                                }
                                else
                                {
                                    drN[dc.ColumnName.ToLower()] = drS[dc.ColumnName.ToLower()];
                                }
                            }
                        }
                        dtTarget.Rows.Add(drN);
                        dtTarget.AcceptChanges();
                    }
                    // Copy detaches the table from dsTarget so it can be added to the new DataSet.
                    ds.Tables.Add(dtTarget.Copy());
                    ds.AcceptChanges();
                }
                else
                {
                    ds = dsSource;
                }
            }
            return ds;
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : CompareDataTypeandUpdate : " + Ex.Message);
            // On any error the original source is returned.
            return dsSource;
        }
    }

    /// <summary>
    /// CONVERT ALL COLUMNS TO LOWER CASE
    /// </summary>
    private DataSet ConvertDataSet(System.Data.DataSet ds)
    {
        // Lowercases the first table's column names in place, but only when the table has rows.
        // The same DataSet is returned.
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
        {
            try
            {
                foreach (DataColumn dc in ds.Tables[0].Columns)
                {
                    dc.ColumnName = dc.ColumnName.ToLower();
                }
                ds.Tables[0].AcceptChanges();
                ds.AcceptChanges();
            }
            catch (Exception Ex)
            {
                LogWriter.WriteLog("Error : ConvertDataSet :" + Ex.Message);
            }
        }
        return ds;
    }

    /// <summary>
    /// ADD PAGE TOOTTIP
    /// </summary>
    private void AddPageToolTip(DataSet dsPageInfo)
    {
        // Adds the tooltip icon to the header and the tooltip body to its cell only when the page
        // definition has a non-blank page_desc.
        if (dsPageInfo != null && dsPageInfo.Tables.Count > 0 && dsPageInfo.Tables["Page"] != null)
        {
            DataTable dtPage = dsPageInfo.Tables["Page"];
            if (dtPage.Rows.Count > 0)
            {
                lblHeader.Text = lblHeader.Text + getTootipIcon(dtPage.Rows[0]);
                Literal lit = new Literal();
                lit.Text = getTooltipContent(dtPage.Rows[0]);
                td_Page_ToolTip.Controls.Add(lit);
            }
        }
    }

    /// <summary>
    /// GET TOOTIP ICON
    /// </summary>
    private string getTootipIcon(DataRow droPage)
    {
        try
        {
            if (droPage.Table.Columns.Contains("page_desc") == false) return "";
            if (droPage["page_desc"].ToString().Trim() == "") return "";
            return "&nbsp;<img id=\"page_tooltip_img\" style=\"cursor:pointer;\" src=\"Images/collapse3.gif\" onClick=\"javascript:showHideTooltipDIV();\" border=\"0\"></img>";
        }
        catch (Exception)
        {
            return "";
        }
    }

    /// <summary>
    /// GET TOOTIP 
    /// </summary>
    private string getTooltipContent(DataRow droPage)
    {
        if (droPage.Table.Columns.Contains("page_desc") == false) return "";
        if (droPage["page_desc"].ToString().Trim() == "") return "";
        // The body is the pagetooltipcontent.txt template under scripts, with <<content>> replaced
        // by the encoded description. A missing file gives an empty body.
        return getContent(HttpContext.Current.Server.MapPath("") + "\\scripts\\pagetooltipcontent.txt").Replace("<<content>>", CommonFunctions.SafeEncode(droPage["page_desc"].ToString()));
    }

    /// <summary>
    /// OBTAINS THE PAGE CONTENT FROM THE GIVEN FILE
    /// </summary>
    private string getContent(string fileName)
    {
        try
        {
            // A missing file or a read error gives "", so the tooltip just has no body.
            if (System.IO.File.Exists(fileName) == false) return "";
            string LogData;
            System.IO.StreamReader SR = new System.IO.StreamReader(fileName);
            LogData = SR.ReadToEnd();
            SR.Close();
            SR = null;
            return LogData;
        }
        catch (Exception)
        {
            return "";
        }
    }
   
    /// <summary>
    /// Create entry into sy_simple_import_statistics, informing import is started
    /// </summary>
    /// <param name="importid"></param>
    /// <param name="dsSource"></param>
    /// <param name="object_id"></param>
    private void LogImportStart(string importid, DataSet dsSource, string object_id)
    {
        // Inserts the statistics row with status Import Started. Its counts stay empty until
        // UpdateImportStatistics finds the row by its import column.
        ScreenReader objRd = new ScreenReader();
        HDDatabase objHDB = new HDDatabase();

        try
        {
            int sourcecount = 0;
            if (dsSource != null && dsSource.Tables.Count > 0)
            {
                sourcecount = dsSource.Tables[0].Rows.Count;
            }

            string strSql = "insert into [sy_simple_import_statistics] ([object_id],[inserted_records],[updated_records],[deleted_records],[total_count],[errors],[af_row_id],[created_by],[created_at],[modified_at],[modified_by],[owner_id],[import],[source_count],[start_time],[end_time],[status])" +
            " values (@object_id,null,null,null,0,null,@af_row_id,@user_id,@created_at,@modified_at,@user_id,@user_id,@import,@source_count,@start_time,null,'Import Started')";

            SqlCommand cmdInsert = new SqlCommand(strSql);
            cmdInsert.Parameters.AddWithValue("@object_id", object_id);
            // The statistics row gets its own key, and the import column links it to the
            // sy_simple_import record. The grid later builds its delete buttons from this own key.
            cmdInsert.Parameters.AddWithValue("@af_row_id", objRd.getHashKey());
            cmdInsert.Parameters.AddWithValue("@user_id", Session["user_afrowid"].ToString());
            cmdInsert.Parameters.AddWithValue("@created_at", DateTime.UtcNow.ToString());
            cmdInsert.Parameters.AddWithValue("@modified_at", DateTime.UtcNow.ToString());
            cmdInsert.Parameters.AddWithValue("@import", importid);
            cmdInsert.Parameters.AddWithValue("@source_count", sourcecount);
            cmdInsert.Parameters.AddWithValue("@start_time", DateTime.UtcNow.ToString());

            objHDB.ExecuteCmdObj(cmdInsert);
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : LogImportStart : " + Ex.Message);
        }
        finally
        {
            objRd = null;
            objHDB = null;
        }
    }

    /// <summary>
    /// Update import stats in sy_simple_import_statistics
    /// </summary>
    /// <param name="importid"></param>
    /// <param name="insertedcount"></param>
    /// <param name="tablename"></param>
    /// <param name="strInsertKeys"></param>
    /// <param name="error"></param>
    /// <param name="status"></param>
    private void UpdateImportStatistics(string importid, int insertedcount, string tablename, string strInsertKeys, string error, string status)
    {
        HDDatabase objHDB = new HDDatabase();
        try
        {
            // inserted_records stores the main table's fragment followed by the linked fragments,
            // e.g. contacts(k1;k2;),accounts(k3;). total_count is the main table's inserted count
            // only.
            string importedrecords = tablename + "(" + strInsertKeys + ")" + sbMasterInserts.ToString();
            string deletedrecords = "";
            string strSql = "update sy_simple_import_statistics set inserted_records = @inserted_records,deleted_records=@deleted_records,total_count=@total_count,Errors=@errors,end_time=@end_time"
                + ",Status=@status where import = @import";

            SqlCommand cmdUpdate = new SqlCommand(strSql);
            cmdUpdate.Parameters.AddWithValue("@inserted_records", importedrecords);
            cmdUpdate.Parameters.AddWithValue("@deleted_records", deletedrecords);
            cmdUpdate.Parameters.AddWithValue("@total_count", insertedcount);
            cmdUpdate.Parameters.AddWithValue("@errors", error);
            cmdUpdate.Parameters.AddWithValue("@end_time", DateTime.UtcNow.ToString());
            cmdUpdate.Parameters.AddWithValue("@status", status);
            cmdUpdate.Parameters.AddWithValue("@import", importid);

            objHDB.ExecuteCmdObj(cmdUpdate);
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : UpdateImportStatistics : " + Ex.Message);
        }
        finally
        {
            objHDB = null;
        }
    }
    
    /// <summary>
    /// HTML control creation for each import stats page
    /// </summary>
    /// <param name="object_id"></param>
    private void LoadStats(string object_id)
    {
        HDDatabase objHDb = new HDDatabase();
        SecurityFilter Finstance = new SecurityFilter();
        try
        {
            // Lists this target's imports, newest first. The selected item's text is embedded as a
            // literal Object column, with quotes doubled.
            string sqry = "select af_row_id,inserted_records,deleted_records,delete_status,'" + p_simple_import_target_object.SelectedItem.Text.Replace("'", "''") + "' as [Object], created_at as [Execution Time],source_count as [Total Records],total_count as [Inserted Records] from sy_simple_import_statistics where object_id = '" 
                + object_id.Replace("'", "''") + "' order by created_at desc";

            // After this reset, the grid is rebuilt on the next postback only when the page sets
            // the flag again.
            hfdeleteclick.Value = "0";
            
            // If run time security is enabled, final query will be formed in below method and will be used
            sqry = Finstance.applysecurity(sqry);
            DataSet ds = new DataSet();
            
            // The query may have been rewritten by applysecurity before it runs here.
            ds = objHDb.GetDataset(sqry);
            if (ds != null && ds.Tables.Count > 0)
            {
                // Controls added to the cell are not kept across requests, so each request that
                // needs the grid builds it again.
                CreateStatsTable(ds.Tables[0],ref td_Import_stats);
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : LoadStats :" + Ex.Message);
        }
        finally
        {
            objHDb = null;
            Finstance = null;           
        }
    }

    /// <summary>
    /// Fields to be discarded in the import stats grid
    /// </summary>
    /// <param name="list"></param>
    private void UnusedFields(ref ArrayList list)
    {
        // These columns are read by CreateStatsTable for keys, delete state and messages, but are
        // not shown as grid columns.
        list.Add("af_row_id");
        list.Add("inserted_records");
        list.Add("delete_status");
        list.Add("deleted_records");
    }

    /// <summary>
    /// Creating a table and embed in HTML control
    /// </summary>
    /// <param name="dtInput"></param>
    /// <param name="htcresult"></param>
    private void CreateStatsTable(DataTable dtInput, ref HtmlTableCell htcresult)
    {
        // Renders the statistics as an HTML table: a header from the visible columns plus a delete
        // column, then one row per import with either a delete button or the stored delete
        // message.
        try
        {
            //Set unused fields in the import stats grid
            ArrayList alUnusedFields = new ArrayList();
            UnusedFields(ref alUnusedFields);

            if (dtInput != null)
            {
                HtmlTable atResults = new HtmlTable();
                HtmlTableRow atBodyRow = new HtmlTableRow();
                HtmlTableCell atBodyCol = new HtmlTableCell();
                atResults.Width = "100%";
                atResults.CellPadding = 3;
                atResults.CellSpacing = 0;
                atResults.Border = 0;

                atBodyRow.Attributes.Add("class", "Grid_Header");

                foreach (DataColumn DC in dtInput.Columns)
                {
                    if (!alUnusedFields.Contains(DC.ColumnName))
                    {
                        atBodyCol = new HtmlTableCell();
                        atBodyCol.Attributes.Add("class", "Grid_Header");
                        Label Lb = new Label();
                        Lb.Text = DC.ColumnName;
                        atBodyCol.Controls.Add(Lb);
                        atBodyRow.Controls.Add(atBodyCol);
                    }                    
                }

                atBodyCol = new HtmlTableCell();
                Label Lb1 = new Label();
                Lb1.Text = "Delete Inserted Records";
                atBodyCol.Controls.Add(Lb1);
                atBodyRow.Controls.Add(atBodyCol);
                atResults.Rows.Add(atBodyRow);

                int i = 0;
                for (int j = 0; j < dtInput.Rows.Count; j++)
                {
                    atBodyRow = new HtmlTableRow();
                    foreach (DataColumn DC in dtInput.Columns)
                    {
                        if (!alUnusedFields.Contains(DC.ColumnName))
                        {
                            atBodyCol = new HtmlTableCell();
                            Label Lb = new Label();
                            Lb.Text = dtInput.Rows[j][DC].ToString();
                            if (DC.ColumnName == "Deleted Record Count")
                            {
                                string sDelCount = dtInput.Rows[j]["Deleted Record Count"].ToString();
                                if (sDelCount.Trim() == "")
                                {
                                    Lb.Text = "0";
                                }
                                else
                                {
                                    Lb.Text = dtInput.Rows[j]["Inserted Record Count"].ToString();
                                }
                            }
                            // Execution Time is stored as UTC text and shown in the user's time
                            // zone.
                            if (DC.ColumnName == "Execution Time")
                            {
                                Lb.Text = getDateTime_UserFormat(dtInput.Rows[j][DC].ToString());
                            }
                            atBodyCol.Controls.Add(Lb);
                            atBodyRow.Controls.Add(atBodyCol);
                        }
                    }
                    atBodyCol = new HtmlTableCell();

                    // A hidden field per row carries inserted_records. img_Click only checks that
                    // the field exists and reads the keys from the database.
                    HiddenField hfs = new HiddenField();
                    hfs.ID = "hf_af_row_id_" + dtInput.Rows[j]["af_row_id"].ToString();
                    hfs.Value = dtInput.Rows[j]["inserted_records"].ToString();
                    atBodyCol.Controls.Add(hfs);                    

                    // A blank delete_status counts as not deleted. Any other value must parse as a
                    // boolean.
                    string deletestatus = dtInput.Rows[j]["delete_status"].ToString();
                    bool blnDeleteStatus = false;
                    if (deletestatus.Trim() != "")
                    {
                        blnDeleteStatus = Convert.ToBoolean(deletestatus);
                    }

                    if (blnDeleteStatus)
                    {
                        Label lblstatus = new Label();                        
                        lblstatus.Text = getDeleteMessage(dtInput.Rows[j]["deleted_records"].ToString());
                              
                        atBodyCol.Controls.Add(lblstatus);
                    }
                    else
                    {
                        ImageButton img = new ImageButton();
                        img.ImageUrl = "Images/delete.GIF";
                        // The ID img_del_<statistics key> lets img_Click recover the key from the
                        // clicked button. The same ID must be produced again on the postback for
                        // the click to be raised.
                        img.ID = "img_del_" + dtInput.Rows[j]["af_row_id"].ToString();
                        img.Click += new ImageClickEventHandler(img_Click);
                        // When the client function returns false, the postback is cancelled.
                        img.OnClientClick = "javascript:return DeleteImportedRecords('" + dtInput.Rows[j]["af_row_id"].ToString() + "');";
                        img.CausesValidation = false;
                        img.ToolTip = "Delete records inserted in this import";
                        img.Visible = true;

                        atBodyCol.Controls.Add(img);
                    }

                    atBodyRow.Controls.Add(atBodyCol);

                    // Rows alternate between the classes Grid_Row0 and Grid_Row1.
                    int sty = i % 2;
                    atBodyRow.Attributes.Add("Class", "Grid_Row" + sty.ToString());
                    atResults.Controls.Add(atBodyRow);
                    i++;
                }

                if (dtInput.Rows.Count == 0)
                {
                    atBodyCol = new HtmlTableCell();
                    atBodyRow = new HtmlTableRow();
                    Label lblNoRec = new Label();
                    lblNoRec.Text = "No records available";
                    lblNoRec.CssClass = "controlfont";

                    atBodyCol.Controls.Add(lblNoRec);
                    atBodyRow.Controls.Add(atBodyCol);
                    atResults.Controls.Add(atBodyRow);
                }

                Label lblTable = new Label();
                lblTable.Controls.Add(atResults);
                lblTable.BorderColor = System.Drawing.Color.LightGray;

                lblTable.Width = Unit.Percentage(100);
                htcresult.Controls.Add(lblTable);
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : CreateStatsTable :" + Ex.Message);
        }
    }

    /// <summary>
    /// Get delete message by requests it on PageName basis
    /// </summary>
    /// <param name="deleted_records"></param>
    /// <returns></returns>
    private string getDeleteMessage(string deleted_records)
    {
        // A stored delete message is shown as it is. Otherwise the text is read as table(keys) and
        // the keys are counted: contacts(k1;k2;) gives the table contacts and two keys.
        string strdelete = string.Empty;
        try
        {
            if (deleted_records.StartsWith("Records Deleted :"))
            {
                strdelete = deleted_records;
            }
            else
            {            
                string pageName = deleted_records.Substring(0, deleted_records.IndexOf("("));//get upto '('
                string str1 = deleted_records.Replace(pageName + "(", "").Replace(")", ""); //remove ( and ) only for records
                string[] strArray = str1.Split(';');
                // The trailing semicolon leaves an empty last element, hence the minus one.
                int count = strArray.Length - 1;
                strdelete = "Records Deleted : </br>" + getDeletedPageName(pageName, count);
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : import: getDeleteMessage :" + Ex.Message);
        }
        return strdelete;
    }

    /// <summary>
    /// Delete records imported on clicking delete button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void img_Click(object sender, ImageClickEventArgs e)
    {
        
        ImageButton Button1 = (ImageButton)sender;
        HtmlForm form1 = Button1.Page.Form;

        HDDatabase objHDb = new HDDatabase();
        DynamicDisplayI objDynDspl = new DynamicDisplayI();
        try
        {
            // The statistics key is the button ID without its img_del_ prefix.
            string strImportStatsGUID = Button1.ID.Replace("img_del_", "");
            string af_row_ids = "";
            string tableName = "";
            int delCount = 0;
            string deletedrecords = "", sql = "";
            StringBuilder strBld = new StringBuilder();
            Button1.ImageUrl = "Images/load.gif";
            Control objC = objDynDspl.FindControl(form1.Controls, "hf_af_row_id_" + strImportStatsGUID);
            
            if (objC != null)
            {
                //The hidden field's posted value can be changed in the browser: take the records stored for this import
                SqlCommand cmdRecords = new SqlCommand("select inserted_records from sy_simple_import_statistics where af_row_id = @af_row_id");
                cmdRecords.Parameters.AddWithValue("@af_row_id", strImportStatsGUID);
                af_row_ids = objHDb.GetColumnValue(cmdRecords);
            }
            
            if (af_row_ids.Trim() != "")
            {
                // inserted_records holds table(k1;k2;) fragments separated by commas, main table
                // first and linked tables after, and they are deleted in that order.
                string[] strArray = af_row_ids.Split(',');
                if (strArray.Length > 0)
                {
                    for (int RowCount = 0; RowCount < strArray.Length; RowCount++)
                    {
                        // The table name is the text before the bracket. The keys are what remains
                        // after removing the name and the brackets.
                        tableName = strArray[RowCount].Substring(0, strArray[RowCount].IndexOf("("));
                        //To filter the records
                        af_row_ids = strArray[RowCount].Replace(tableName, "").Replace("(", "").Replace(")", "");
                        string sImportedCount = objHDb.GetColumnValue("select total_count from sy_simple_import_statistics where af_row_id = '" 
                            + strImportStatsGUID + "'");
                        int ImportedCount = -1;
                        if (sImportedCount.Trim() != "")
                        {
                            ImportedCount = Convert.ToInt32(sImportedCount);
                        }
                        DataTable dtPageInfo = new DataTable();
                        if (tableName.Trim() != "")
                        {
                            // k1;k2; becomes 'k1','k2','' for the IN list. The rows are read
                            // before deletion so the after-delete handlers still see their data.
                            string strQuoteRecords = af_row_ids.Replace(";", "','");
                            strQuoteRecords = "'" + strQuoteRecords + "'";

                            string stemp = "select * from " + tableName + " where af_row_id in (" + strQuoteRecords + ")";
                            dtPageInfo = objHDb.GetDataTable(stemp);
                            // A failure inside the delete groups returns -1. This stops the loop
                            // and leaves the statistics row unmarked.
                            delCount = PerformDeleteOperation(af_row_ids, delCount, tableName);
                            if (delCount == -1)
                            {
                                break; //exit the for loop
                            }
                        }
                        
                        // Adds "<page name> : <count></br>" to the message.
                        strBld.Append(getDeletedPageName(tableName, delCount));
                        //Call Import Delete Advanced Event
                        if (delCount > 0)
                        {
                            // After-delete (PAD) events run only when something was deleted.
                            loadAdvancedfunction(af_row_ids, dtPageInfo, tableName);
                        }
                        delCount = 0;
                    }                    
                }

                if (strBld.ToString() != "" && delCount != -1)
                {
                    // Marks the import as deleted and stores the message that getDeleteMessage
                    // shows from then on. The page names were quote-doubled for this literal.
                    sql = "update sy_simple_import_statistics set delete_status = 1,deleted_records = 'Records Deleted :</br>" 
                        + strBld.ToString() + "' where af_row_id = '" + strImportStatsGUID + "'";
                    objHDb.ExecuteCmdObj(new SqlCommand(sql));
                }
                //Load statistics table 
                td_Import_stats.Controls.Clear();               
                // The grid is rebuilt, so the delete button is replaced by the message.
                LoadStats(p_simple_import_target_object.SelectedValue);                
            }
        }
        catch (Exception Ex)
        {            
            LogWriter.WriteLog("Error : Import delete :" + Ex.Message);
        }
        finally
        {
            objHDb = null;
        }
    }

    /// <summary>
    /// Get deleted page's name
    /// </summary>
    /// <param name="tablename"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private string getDeletedPageName(string tablename, int count)
    {
        HDDatabase objHDb = new HDDatabase();
        string str = string.Empty;
        try
        {
            string pageName = objHDb.GetColumnValue("select page_name from sy_pg where page_table_name = '" + tablename + "';");
            // The page name is quote-doubled because the result is placed inside a quoted SQL
            // literal in img_Click.
            str = pageName.Replace("'", "''") + " : " + count + "</br>";
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("import: getDeletedPageName : Error : " + Ex.Message);
        }
        return str;
    }

    /// <summary>
    /// Create HTML control to convert UTC to User's time zone
    /// </summary>
    /// <param name="Value"></param>
    /// <returns></returns>
    private string getDateTime_UserFormat(string Value)
    {
        string txtdt = Value;
        try
        {
            // Input that cannot be parsed, or any lookup failure, returns the value as given.
            DateTime dt = DateTime.Parse(Value);
            DynamicDisplayI ddi = new DynamicDisplayI();
            // The user's time zone is read from the sy_usr setting through sy_timezone.
            string strTimeZone = ddi.getUserSetting("sy_usr", "time_zone", "sy_timezone", "utc_offset", "timezone_id");
            ddi = null;
            Localization objLoc = new Localization();
            txtdt = objLoc.getDateTime4TimeZone(dt.ToString(), strTimeZone, false, true);
            objLoc = null;
        }
        catch (Exception iExcept)
        {
            LogWriter.WriteLog("getDateTime_UserFormat : Error : " + iExcept.Message);
        }
        return txtdt;
    }

    /// <summary>
    /// Show/hide import stats
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lnkImportStats_Click(object sender, System.EventArgs e)
    {
        //Remove stats table already generated
        td_Import_stats.Controls.Clear();
        // The grid is rebuilt on every click because dynamically added controls are not kept
        // across requests.
        LoadStats(p_simple_import_target_object.SelectedValue);

        //Toggle stats panel
        if (pnlStatistics.Style.Value.Contains("none"))
        {
            // Toggles the panel through its display style.
            pnlStatistics.Style.Add(HtmlTextWriterStyle.Display, "block");
        }
        else
        {
            pnlStatistics.Style.Add(HtmlTextWriterStyle.Display, "none");
        }
    }

    /// <summary>
    /// Hide statistics panel
    /// </summary>
    private void HideStatsPanel()
    {
        try
        {
            pnlStatistics.Style["display"] = "none";
        }
        catch
        {
        }
    }

    //To Take af_rowids to an arraylist, which contains 250 records in each item
    private void CreateBatchDeleteAfrowids(string strafrowids, ref ArrayList list)
    {
        try
        {
            // Splits "k1;k2;..." on semicolons and puts up to 250 keys into each entry, joined
            // with ',' so the caller only adds the outer quotes. Example: 600 keys plus the
            // trailing empty element give 601 items, grouped 250, 250 and 101.
            if (strafrowids.Trim() != "")
            {
                string[] strArray = strafrowids.Split(';');
                if (strArray.Length > 0)
                {
                    int batchSize = 250;
                    int totalSize = strArray.Length;
                    int i = 0;
                    // Fewer than 250 items go into a single group.
                    if (totalSize < batchSize)
                    {
                        batchSize = totalSize;
                        string strTemp = string.Join("','", strArray, i, batchSize);        
                        list.Add(strTemp);
                    }
                    else
                    {
                        for (; i < totalSize; )
                        {
                            int count = totalSize - i;
                            // The last group takes whatever is left.
                            if (count <= batchSize) batchSize = count;
                            var strTemp = string.Join("','", strArray, i, batchSize);                            
                            list.Add(strTemp);
                            i = i + batchSize;
                        }
                    }
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : CreateBatchDeleteAfrowids:" + Ex.Message);
        }
    }
   
    /// <summary>
    /// Perform delete in batch of 250 records at a time
    /// </summary>
    /// <param name="DelAfrowids"></param>
    /// <param name="DelCount"></param>
    /// <param name="tablename"></param>
    /// <returns></returns>
    private int PerformDeleteOperation(string DelAfrowids, int DelCount, string tablename)
    {
        // Deletes the keyed rows from tablename one group at a time and adds up the values
        // ExecuteCmdObj returns. DelCount is the starting total.
        HDDatabase objHDB = new HDDatabase();
        try
        {
            if (tablename.Trim() != "")
            {
                ArrayList arrlist = new ArrayList();
                CreateBatchDeleteAfrowids(DelAfrowids, ref arrlist);
                if (arrlist.Count > 0)
                {
                    string temp;
                    for (int arrCount = 0; arrCount < arrlist.Count; arrCount++)
                    {
                        temp = "";
                        if (arrlist[arrCount].ToString().Trim() != "")
                        {
                            try
                            {
                                // Wrapping a group such as k1','k2 in quotes gives 'k1','k2'.
                                temp = "'" + arrlist[arrCount].ToString() + "'";
                                int val = objHDB.ExecuteCmdObj(new SqlCommand("delete from " + tablename + " where af_row_id in (" + temp + ")"));
                                DelCount = DelCount + val;
                            }
                            catch (Exception exp)
                            {
                                LogWriter.WriteLog("Error : PerformDeleteOperation : " + exp.Message);
                                // A failing group sets the total to -1, which img_Click reads as
                                // the signal to stop.
                                DelCount = -1; //TO BREAK THE IMPORT LOOP 
                            }
                        }
                        
                    }                    
                }
            }
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error : PerformDelete : " + Ex.Message);            
        }
        finally
        {
            objHDB = null;
        }
        return DelCount;
    }

    /// <summary>
    /// Load advanced function to execute import event
    /// </summary>
    /// <param name="DelAfrowids"></param>
    /// <param name="dtPageInfo"></param>
    /// <param name="tablename"></param>
    private void loadAdvancedfunction(string DelAfrowids, DataTable dtPageInfo, string tablename)
    {
        HDDatabase objHDB = new HDDatabase();

        DataTable dtPageEvent = new DataTable();

        try
        {
            string strPageKeys = "";
            // Finds the PAD events of the page whose table is tablename and runs each one with the
            // rows read before deletion.
            string tStr = "select * from sy_pg_evnt where page_id=(select af_row_id from sy_pg where page_table_name='"+tablename+"')"
                        + "and page_event='PAD'";
            dtPageEvent = objHDB.GetDataTable(tStr);

            foreach (DataRow dr1 in dtPageEvent.Rows)
            {
                invokeEvent(dtPageInfo, "DELETE", strPageKeys, dr1, tablename);
            }
        }
        catch (Exception exp)
        {
            LogWriter.WriteLog("loadAdvancedfunction : error : " + exp.Message);
        }
        finally
        {
            objHDB = null;
            dtPageInfo = null;
            dtPageEvent = null;
        }
    }

    //Not used
    private bool ShowDeleteButton(string tablename, string af_row_ids)
    {
        bool flag = true;
        HDDatabase objHDB = new HDDatabase();
        try
        {
            string strCmd = "select top 1 af_row_id from " + tablename + " where af_row_id in (" + af_row_ids + ");";
            flag = objHDB.isDataRecordExists(strCmd);
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error: ShowDeleteButton :" + Ex.Message);           
        }
        finally
        {
            objHDB = null;
        }
        return flag;
    }

    /// <summary>
    /// Get bind values for all lookup fields
    /// </summary>
    /// <param name="dsSource"></param>
    /// <param name="dsobjects"></param>
    /// <returns></returns>
    private DataSet GetBindRelatedTables(DataSet dsSource, DataSet dsobjects)
    {
        // Builds a quoted list of the distinct lookup ids used by the page controls, e.g. '3','7'.
        // It then adds import_temp, bnd_details and bnd_access before the lookup data, because
        // GetBindDataTable needs bnd_details for bind_text and bind_table.
        StringBuilder sTables = new StringBuilder();
        DataRow[] dr;
        int i;
        try
        {
            if (dsobjects.Tables.Contains("Page Controls"))
            {
                //Check for 'control_bind_id' column value is not empty in datatable 'Page Controls'. 
                dr = dsobjects.Tables["Page Controls"].Select("control_bind_id <> 0");

                for (i = 0; i < dr.Length; i++)
                {
                    // The check looks for the quoted id, so 3 is not treated as present because of
                    // 31.
                    if (!sTables.ToString().Contains("'" + dr[i]["control_bind_id"].ToString() + "'"))
                    {
                        sTables.Append("'" + dr[i]["control_bind_id"].ToString() + "',");
                    }
                }
                if (sTables.ToString() != "")
                {
                    GetBindTableAndAcces(sTables.ToString().TrimEnd(','), dsobjects);
                    GetBindDataTable(dsSource, dsobjects);
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error GetBindRelatedTables " + ex.Message);
        }
        finally
        {
            sTables = null;
        }
        return dsobjects;
    }

    /// <summary>
    /// Get table 'bnd_details' with details for target object and 'bnd_access' with access details for target object
    /// </summary>
    /// <param name="sBnd_ids"></param>
    /// <param name="dsobjects"></param>
    private void GetBindTableAndAcces(string sBnd_ids, DataSet dsobjects)
    {
        string sql = string.Empty;
        try
        {
            // Sends three queries in one batch: the target's import templates, the lookup
            // definitions for the listed ids, and the current user's role permissions on each
            // lookup table.
            sql = "select * from sy_import_templates where object_id= (select object_id from sy_obj where af_row_id='" + p_simple_import_target_object.SelectedValue.Replace("'", "''") + "');" + "select * from sy_bnd where bind_id in (" + sBnd_ids + "); select obj.af_row_id as object_id, obj.object_table, acc.[read], acc.[create], acc.[edit], acc.[delete] from sy_obj obj inner join sy_obj_acc acc on acc.object_id=obj.object_id inner join sy_bnd B on obj.object_table = B.bind_table and B.bind_id in (" + sBnd_ids + ") inner join sy_rol rol on rol.af_row_id=acc.role_id inner join sy_usr_rol usr_rol on usr_rol.role_id=rol.af_row_id and user_id in (select af_row_id from sy_usr where user_id='" + HttpContext.Current.Session["userid"].ToString().Replace("'", "''") + "');";
            string[] strArray = new string[] { "import_temp", "bnd_details", "bnd_access" };
            // GetTables names the results import_temp, bnd_details and bnd_access in that order. A
            // user with several roles gets several access rows per table, and callers read only
            // the first.
            GetTables(sql, strArray, dsobjects);
        }
        catch (Exception Ex)
        {
            LogWriter.WriteLog("Error GetBindTableAndAcces :" + Ex.Message);
        }
        finally
        {
            sql = string.Empty;
        }
    }

    /// <summary>
    /// Get revelant data information
    /// </summary>
    /// <param name="dsSource"></param>
    /// <param name="dsobjects"></param>
    private void GetBindDataTable(DataSet dsSource, DataSet dsobjects)
    {
        BindControl oBnd = new BindControl();
        HDDatabase objHDB = new HDDatabase();
        StringBuilder sql = new StringBuilder();
        ArrayList arTables = new ArrayList();
        try
        {
            // For each distinct lookup id, loads only the lookup rows whose display text occurs in
            // the file, plus the control definitions of the lookup's own page, all in one batch.
            if (dsobjects.Tables.Contains("bnd_details") && dsobjects.Tables.Contains("Page Controls"))
            {
                DataRow[] dr = dsobjects.Tables["Page Controls"].Select("control_bind_id <> 0");
                for (int i = 0; i < dr.Length; i++)
                {
                    if (!arTables.Contains("bnd_" + dr[i]["control_bind_id"].ToString()))
                    {
                        // The lookup query must return Fld and Val columns, which UpdateBindValues
                        // and AddMasterData read.
                        string query = oBnd.GetBindSql(dr[i]["control_bind_id"].ToString());
                        if (query != "")
                        {
                            string sBindValues = string.Empty;
                            // Values are gathered from every source column bound to this lookup.
                            DataRow[] rows = dsobjects.Tables["Page Controls"].Select("control_bind_id in ('" + dr[i]["control_bind_id"].ToString() + "')");
                            foreach (DataRow dr1 in rows)
                            {
                                string val = dr1["control_attrib_id"].ToString().ToLower();
                                sBindValues += GetColValues(val, dr1["control_attrib_type"].ToString(), dsSource);
                            }
                            DataRow[] dsbind = dsobjects.Tables["bnd_details"].Select("bind_id ='" + dr[i]["control_bind_id"].ToString() + "'");
                            if (sBindValues != "" && sBindValues.EndsWith(","))
                            {
                                sBindValues = sBindValues.TrimEnd(',');
                                // Narrows the query by replacing its where 1=1. With the bind text
                                // column name and the file values Gold and Silver it becomes where
                                // name in ('Gold','Silver'). With no values, or no where 1=1 in
                                // the query, the full lookup is loaded.
                                query = query.Replace("where 1=1", "where " + dsbind[0]["bind_text"].ToString() + " in (" + sBindValues + ") ");
                            } // end if							
                            sql.Append(query);
                            arTables.Add("bnd_" + dr[i]["control_bind_id"].ToString());
                            //GET BIND TABLE OTHER PAGE CONTROL INFO
                            query = "select * from sy_pg_ctr where page_id = (select af_row_id from sy_pg where page_table_name = '" 
                                + dsbind[0]["bind_table"].ToString() + "');";
                            sql.Append(query);
                            // Names are recorded in the same order as the queries, because
                            // GetTables assigns names by result position.
                            arTables.Add("bnd_pg_ctr_" + dr[i]["control_bind_id"].ToString());
                        }
                    }
                }
                if (sql.ToString() != "")
                {
                    GetTables(sql.ToString(), (string[])arTables.ToArray(typeof(string)), dsobjects);
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error GetBindRelatedTables " + ex.Message);
        }
        finally
        {
            oBnd = null;
            arTables = null;
            sql = null;
        }
    }

    /// <summary>
    /// Get column values
    /// </summary>   
    private string GetColValues(string sColName, string sDataType, DataSet dsSource)
    {
        StringBuilder sValues = new StringBuilder();
        string sRetVal = String.Empty;
        try
        {
            // Returns the column's non-empty values as a comma-terminated list for an IN clause.
            // Values are quoted with quotes doubled, except for NU, AN and FL, which stay bare;
            // for example, the text O'Neil gives 'O''Neil',.
            if (dsSource.Tables[0].Columns.Contains(sColName))
            {
                DataRow[] dr = dsSource.Tables[0].Select(sColName + "<>''");
                string sSep = sDataType == "NU" || sDataType == "AN" || sDataType == "FL" ? "" : "'";
                decimal dNumber;
                for (int i = 0; i < dr.Length; i++)
                {
                    //A value that goes in without quotes must be a number
                    if (sSep == "" && !decimal.TryParse(dr[i][sColName].ToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dNumber))
                    {
                        continue;
                    }
                    sValues.Append(sSep + dr[i][sColName].ToString().Replace("'", "''") + sSep + ",");
                }
            }
            sRetVal = sValues.ToString();
            return sRetVal;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error GetColValues : " + ex.Message);
            return sRetVal;
        }
        finally
        {
            sValues = null;
            sRetVal = String.Empty;
        }
    }

    /// <summary>
    /// Runs a multi-statement query and copies each result table into dsobjects under the name at
    /// the same position. When the number of results differs from the number of names, nothing is
    /// added.
    /// </summary>
    private void GetTables(string Sql, string[] sTableName, DataSet dsobjects)
    {
        HDDatabase objHDB = new HDDatabase();
        DataSet ds = new DataSet();

        try
        {
            ds = objHDB.GetDataset(Sql);

            if (ds != null && sTableName != null && ds.Tables.Count == sTableName.Length)
            {
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    ds.Tables[i].TableName = sTableName[i];
                    // Copy is needed because a DataTable can belong to only one DataSet. A name
                    // already present in dsobjects makes Add throw, which leaves the later results
                    // out.
                    dsobjects.Tables.Add(ds.Tables[i].Copy());
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error GetTables " + ex.Message);
        }
        finally
        {
            objHDB = null;
            sTableName = null;
            Sql = String.Empty;

            if (ds != null)
            {
                ds.Dispose();
            }
        }
    }
}
