/*
 * Checks the import screen when it is opened with PK for an existing import record: edit mode and
 * its save, the file-type check on save, copy mode, and view mode. Each test first imports a CSV
 * under a fresh unique name through ImportTests.Import. It then reads that record's id from the
 * database and reopens the screen in the same signed-in browser, adding query flags to the menu
 * link.
 */
using System.Text.RegularExpressions;

namespace ImportScreen.Tests;

/// <summary>An import definition opened from elsewhere to edit, copy or view.</summary>
public class EditTests
{
    /// <summary>Imports a file and returns the new import record's id.</summary>
    private static async Task<(Browser browser, string id)> ImportRecord(string name)
    {
        Browser browser = await ImportTests.Import("first.csv", ImportTests.Csv("last_name", "Edit"), name: name);
        // The Guid in the name makes it unique, so this lookup finds exactly the record just
        // imported.
        return (browser, (string)Db.Scalar("select af_row_id from sy_simple_import where import_name = $0", name));
    }

    [Fact]
    public async Task Edit_shows_the_import_and_save_updates_it_and_goes_back()
    {
        string name = "Edit " + Guid.NewGuid().ToString("N");
        (Browser browser, string id) = await ImportRecord(name);

        // The Referer is the menu link, as when the screen is reached from within the site.
        await browser.Get(Browser.MenuLink + "&PK=" + id, Browser.MenuLink);
        Assert.Contains("Import - Edit", browser.Text("lblHeader"));
        Assert.Contains("value=\"" + name + "\"", browser.Html);
        Assert.Contains("<option selected=\"selected\" value=\"obj_contacts\">", browser.Html);
        Assert.Contains("from the tests", browser.Text("p_simple_import_notes"));

        byte[] file = ImportTests.Csv("last_name", "Second");
        // Only the name is changed in the form. The notes field keeps its rendered value, and the
        // new file with its name goes in the file part.
        await browser.Submit("btnUpdate", new() { ["p_simple_import_import_name"] = name + " renamed" }, "second.csv", file);

        // After a successful save, the browser ends on the bare menu link.
        Assert.EndsWith(Browser.MenuLink, browser.Url.PathAndQuery);
        Dictionary<string, object> record = Db.Rows("select * from sy_simple_import where af_row_id = $0", id).Single();
        // The notes are unchanged, while the name and the file name take the posted values.
        Assert.Equal((name + " renamed", "from the tests", "second.csv"), (record["import_name"], record["notes"], record["file_name"]));
        Assert.Equal(file, (byte[])record["import_source_file"]);
    }

    [Fact]
    public async Task Save_with_a_file_that_is_not_excel_or_csv_is_refused()
    {
        string name = "Edit " + Guid.NewGuid().ToString("N");
        (Browser browser, string id) = await ImportRecord(name);

        await browser.Get(Browser.MenuLink + "&PK=" + id, Browser.MenuLink);
        // A .txt file name is refused even though the bytes are CSV.
        await browser.Submit("btnUpdate", new() { ["p_simple_import_import_name"] = name + " renamed" }, "second.txt", ImportTests.Csv("x"));

        Assert.Contains("Invalid File specified.", browser.Text("lbl_message"));
        // Nothing is saved on refusal, so the record keeps its original name.
        Assert.Equal(name, Db.Scalar("select import_name from sy_simple_import where af_row_id = $0", id));
    }

    [Fact]
    public async Task Copy_fills_the_form_and_view_mode_disables_every_input()
    {
        string name = "Edit " + Guid.NewGuid().ToString("N");
        (Browser browser, string id) = await ImportRecord(name);

        // CPY=0 with PK opens copy mode, which fills the form from the record.
        await browser.Get(Browser.MenuLink + "&CPY=0&PK=" + id, Browser.MenuLink);
        Assert.Contains("Import - Copy", browser.Text("lblHeader"));
        Assert.Contains("value=\"" + name + "\"", browser.Html);

        await browser.Get(Browser.MenuLink + "&VMODE=1&PK=" + id, Browser.MenuLink);
        // The lookahead skips hidden inputs, so this counts only the visible inputs, lists and
        // text areas.
        MatchCollection inputs = Regex.Matches(browser.Html, "<(?:input(?![^>]*type=\"hidden\")|select|textarea)\\b[^>]*>");
        Assert.Equal(6, inputs.Count);
        Assert.All(inputs, input => Assert.Contains("disabled=\"disabled\"", input.Value));
    }
}
