/*
 * Drives the import screen through a browser session and checks each outcome directly in the
 * database. A shared helper imports a CSV under a fresh name, opens the statistics view on the
 * same browser, then finds the statistics row by first looking up the import's row id from that
 * name. The tests read the statistics grid's cells with regexes and compare them with stored
 * values. Each test tags its rows with a new GUID, so its counts cannot pick up rows left by other
 * runs.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace ImportScreen.Tests;

/// <summary>The import statistics and the delete of one import's records.</summary>
public class StatisticsTests
{
    /// <summary>Imports a file, then opens the statistics from the same screen.</summary>
    private static async Task<(Browser browser, string statisticsId)> ImportAndShowStatistics(byte[] file)
    {
        // A GUID in the name makes the name lookup below match only this import's row.
        string name = "Import " + Guid.NewGuid().ToString("N");
        Browser browser = await ImportTests.Import("contacts.csv", file, name: name);
        await browser.Submit("lnkImportStats");
        // The statistics row is keyed by the import's row id, so this two-step lookup yields the
        // id used in the delete button names.
        string importId = (string)Db.Scalar("select af_row_id from sy_simple_import where import_name = $0", name);
        return (browser, (string)Db.Scalar("select af_row_id from sy_simple_import_statistics where import = $0", importId));
    }

    /// <summary>The cells of the statistics table's rows, newest first.</summary>
    private static List<string[]> StatisticsRows(Browser browser) =>
        Regex.Matches(browser.Html, "<tr[^>]*class=\"Grid_Row\\d\"[^>]*>(.*?)</tr>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
            .Select(row => Regex.Matches(row.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline)
                .Select(cell => Regex.Replace(Regex.Replace(cell.Groups[1].Value, "<(?!input)[^>]*>", " "), "\\s+", " ").Trim()).ToArray())
            .ToList();

    [Fact]
    public async Task Statistics_list_the_imports_newest_first_in_the_users_time_zone()
    {
        // The earlier import guarantees at least two grid rows, so row 0 being the new import
        // actually tests the ordering.
        await ImportTests.Import("contacts.csv", ImportTests.Csv("last_name", "Older"));
        await Task.Delay(1100); // the statistics keep whole seconds
        (Browser browser, string statisticsId) = await ImportAndShowStatistics(ImportTests.Csv("last_name", "One", "Two"));

        string[] newest = StatisticsRows(browser)[0];
        DateTime createdAt = DateTime.Parse((string)Db.Scalar("select created_at from sy_simple_import_statistics where af_row_id = $0", statisticsId), CultureInfo.InvariantCulture);
        // The expected time is the stored value plus 5.5 hours, so 12:00:00 stored must show as
        // 17:30:00. The two counts both equal the two imported rows.
        Assert.Equal(new[] { "Contacts", createdAt.AddHours(5.5).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture), "2", "2" }, newest.Take(4));
        Assert.Contains("img_del_" + statisticsId, newest[4]);
        Assert.True(StatisticsRows(browser).Count >= 2);
    }

    [Fact]
    public async Task Deleting_an_import_removes_its_rows_and_auto_added_records()
    {
        string tag = Guid.NewGuid().ToString("N");
        (Browser browser, string statisticsId) = await ImportAndShowStatistics(ImportTests.Csv("email,last_name,company_id", tag + ",One,New " + tag, tag + ",Two,Acme Corp"));
        Assert.Equal(1L, Db.Scalar("select count(*) from companies where company_name = $0", "New " + tag));

        // The hidden field must be "1" alongside the image button for the postback to count as a
        // delete.
        await browser.Submit("img_del_" + statisticsId, new() { ["hfdeleteclick"] = "1" });

        Assert.Equal(0L, Db.Scalar("select count(*) from contacts where email = $0", tag));
        Assert.Equal(0L, Db.Scalar("select count(*) from companies where company_name = $0", "New " + tag));
        // The pre-existing company must survive because this import did not create it.
        Assert.Equal(1L, Db.Scalar("select count(*) from companies where af_row_id = 'cmp_acme'"));
        // Other imports share the grid, so the row is found by this statistic's hidden field.
        string status = StatisticsRows(browser).Single(row => row[4].Contains("hf_af_row_id_" + statisticsId))[4];
        Assert.EndsWith("/> Records Deleted : Contacts : 2 Companies : 1", status);
        Assert.Equal(1L, Db.Scalar("select delete_status from sy_simple_import_statistics where af_row_id = $0", statisticsId));
    }

    [Fact]
    public async Task Delete_of_more_than_250_records_removes_them_all_in_batches()
    {
        string tag = Guid.NewGuid().ToString("N");
        (Browser browser, string statisticsId) = await ImportAndShowStatistics(
            ImportTests.Csv(new[] { "email,last_name" }.Concat(Enumerable.Range(1, 260).Select(i => tag + ",Row " + i)).ToArray()));
        Assert.Equal(260L, Db.Scalar("select count(*) from contacts where email = $0", tag));

        await browser.Submit("img_del_" + statisticsId, new() { ["hfdeleteclick"] = "1" });

        Assert.Equal(0L, Db.Scalar("select count(*) from contacts where email = $0", tag));
        // The stored deleted-records text must report all 260, so every batch is counted.
        Assert.Contains("Contacts : 260", (string)Db.Scalar("select deleted_records from sy_simple_import_statistics where af_row_id = $0", statisticsId));
    }
}
