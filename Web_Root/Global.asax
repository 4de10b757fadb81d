<%@ Application Language="C#" %>
<script runat="server">
    /// <summary>
    /// Every screen sets its theme from the session before it checks the sign-in, so each new
    /// session starts with the default theme.
    /// </summary>
    void Session_Start(object sender, EventArgs e)
    {
        Session["Theme"] = System.Configuration.ConfigurationManager.AppSettings["DefaultTheme"];
    }
</script>
