<%@ Page Language="C#" MasterPageFile="app-frame.master" %>
<%-- Stand-in for the application's sign-in, which is not part of the import screen: pick a user of
     sy_usr; the session then holds the values the application's screens read, and the browser goes
     on to the import screen through its menu link. No password, no key. --%>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Data.SqlClient" %>
<script runat="server">
    void Page_PreInit(object sender, EventArgs e)
    {
        Theme = Session["Theme"].ToString();
    }

    void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack) return;
        HDDatabase objHDb = new HDDatabase();
        ddlUser.DataSource = objHDb.GetDataTable("select af_row_id, user_id from sy_usr order by user_id");
        ddlUser.DataTextField = "user_id";
        ddlUser.DataValueField = "af_row_id";
        ddlUser.DataBind();
    }

    void btnSignIn_Click(object sender, EventArgs e)
    {
        HDDatabase objHDb = new HDDatabase();
        DataRow[] users = objHDb.GetDataTable("select af_row_id, user_id from sy_usr").Select("af_row_id='" + ddlUser.SelectedValue.Replace("'", "''") + "'");
        if (users.Length == 0) return;
        string connection = System.Configuration.ConfigurationManager.ConnectionStrings["dbcon"].ConnectionString;

        Session["userid"] = users[0]["user_id"].ToString();
        Session["user_afrowid"] = users[0]["af_row_id"].ToString();
        Session["dbcon"] = connection;
        Session["company_id"] = new SqlConnectionStringBuilder(connection).InitialCatalog;
        Hashtable sysVars = new Hashtable();
        sysVars["{!userid}"] = Session["userid"];
        sysVars["{!user_afrowid}"] = Session["user_afrowid"];
        sysVars["{!company_id}"] = Session["company_id"];
        Session["SysVar"] = sysVars;
        Response.Redirect("import.aspx?mn=obj_simple_import&pgs_id=pgs_simple_import");
    }
</script>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder3" runat="server">
    <div class="defaultFont" style="padding:8px">
        Sign in as <asp:DropDownList ID="ddlUser" runat="server" CssClass="controlfont" />
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
    </div>
</asp:Content>
