/*
 * Checks how the screen opens and who may reach it. A signed-in user gets its header, target
 * objects, template links and a logged menu click; it also opens without the menu query or a
 * Referer. An unsigned visitor is sent to sign in, and a user whose roles lack the menu is
 * refused. Changing the target object posts back and swaps the template links, and a stored
 * template downloads. Each test starts its own Browser, so no cookies carry over between tests.
 */
namespace ImportScreen.Tests;

/// <summary>Opening the screen, the access rules around it, the template links and downloads.</summary>
public class ScreenTests
{
    [Fact]
    public async Task Signed_in_user_opens_the_screen_from_the_menu()
    {
        Browser browser = await Browser.SignedIn();

        // Signing in ends on the menu link, because the sign-in page moves on to the screen.
        Assert.EndsWith(Browser.MenuLink, browser.Url.PathAndQuery);
        Assert.Contains("Import from Excel/CSV", browser.Text("lblHeader"));
        Assert.Contains("Images/pageset_import.gif", browser.Html);
        Assert.Contains("page_tooltip_img", browser.Html);
        Assert.Contains("div_page_tooltip", browser.Html);
        Assert.Contains(">Contacts</option>", browser.Html);
        Assert.Contains(">Companies</option>", browser.Html);
        Assert.Contains("file=tpl_contacts.xls'>Excel</a>", browser.Html);
        Assert.Contains("file=tpl_contacts.csv'>CSV</a>", browser.Html);
        Assert.Contains("value=\"Import now\"", browser.Html);
        Assert.Contains(">Import Statistics</a>", browser.Html);
        // Opening the screen from the menu logs the click with a time for the user and menu.
        Assert.NotNull(Db.Scalar("select clicked_at from sy_menu_log where user_id = 'usr_admin' and menu_id = 'obj_simple_import'"));
    }

    [Fact]
    public async Task The_screen_opens_without_a_menu_link_or_a_referrer()
    {
        Browser browser = await Browser.SignedIn();
        await browser.Get("import.aspx");

        Assert.Equal(System.Net.HttpStatusCode.OK, browser.Response.StatusCode);
        Assert.Contains("Import from Excel/CSV", browser.Text("lblHeader"));
    }

    [Fact]
    public async Task Without_sign_in_the_screen_goes_to_the_sign_in()
    {
        Browser browser = new Browser();
        // The new browser has no session cookie, so the screen redirects to the sign-in page.
        await browser.Get(Browser.MenuLink, "signin.aspx");

        Assert.EndsWith("/signin.aspx", browser.Url.AbsolutePath);
        Assert.Contains("Sign in", browser.Html);
    }

    [Fact]
    public async Task User_whose_roles_lack_the_menu_is_refused()
    {
        Browser browser = await Browser.SignedIn("usr_guest");

        Assert.Contains("You do not have sufficient access permission.", browser.Text("lblMess"));
        // A refused user gets no file input at all.
        Assert.DoesNotContain("type=\"file\"", browser.Html);
    }

    [Fact]
    public async Task Changing_the_target_object_shows_its_templates()
    {
        Browser browser = await Browser.SignedIn();
        // The list is its own postback target, so its new value is posted with the list named as
        // the event target.
        await browser.Submit("p_simple_import_target_object", new() { ["p_simple_import_target_object"] = "obj_companies" });

        Assert.Contains("file=tpl_companies.xls'>Excel</a>", browser.Html);
        Assert.Contains("file=tpl_companies.csv'>CSV</a>", browser.Html);
        Assert.DoesNotContain("file=tpl_contacts", browser.Html);
    }

    [Fact]
    public async Task A_stored_template_downloads_as_an_attachment()
    {
        Browser browser = new Browser();
        // A fresh browser with no sign-in is used for the download.
        await browser.Get("import.aspx?file=tpl_contacts.xls&name=Contacts");

        Assert.Equal("attachment", browser.Response.Content.Headers.ContentDisposition.DispositionType);
        // The download name is the name parameter plus the stored template's extension.
        Assert.Equal("Contacts.xls", browser.Response.Content.Headers.ContentDisposition.FileName);
        // The response body is exactly the bytes stored for that template.
        Assert.Equal((byte[])Db.Scalar("select template_content from sy_import_templates where af_row_id = 'tpl_contacts.xls'"),
            await browser.Response.Content.ReadAsByteArrayAsync());
    }
}
