namespace ImportScreen.Tests;

/// <summary>Opening the screen, the access rules around it, the template links and downloads.</summary>
public class ScreenTests
{
    [Fact]
    public async Task Signed_in_user_opens_the_screen_from_the_menu()
    {
        Browser browser = await Browser.SignedIn();

        Assert.EndsWith(Browser.MenuLink, browser.Url.PathAndQuery);
        string header = browser.Text("lblHeader");
        Assert.Contains("Import from Excel/CSV", header);
        Assert.Contains("Images/pageset_import.gif", browser.Html);
        Assert.Contains("page_tooltip_img", browser.Html);
        Assert.Contains("div_page_tooltip", browser.Html);
        Assert.Contains(">Contacts</option>", browser.Html);
        Assert.Contains(">Companies</option>", browser.Html);
        Assert.Contains("file=tpl_contacts.xls", browser.Text("lblXLSLink") + browser.Html);
        Assert.Contains("value=\"Import now\"", browser.Html);
        Assert.Contains("Import Statistics", browser.Html);
        Assert.Equal(1L, Db.Scalar("select count(*) from sy_menu_log where user_id = 'usr_admin' and menu_id = 'obj_simple_import' and clicked_at >= datetime('now', '-5 minutes')") is long n && n > 0 ? 1L : 0L);
    }
}
