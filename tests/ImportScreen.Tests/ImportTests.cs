/*
 * Imports CSV files through the screen and checks the database afterwards: the rows, lookups,
 * defaults, the stored import record and its statistics. It also checks the messages for rejected
 * files and for rows that fail. Csv builds the file bytes, with every line ending in CRLF, so
 * Csv("a","b") gives "a\r\nb\r\n". Import signs in a fresh browser and submits btnImport with a
 * name, notes and target object; EditTests and EventTests reuse both helpers. Tests that change
 * shared settings restore them in a finally block, and a Guid tag in the email or name tells each
 * test's rows apart in the shared database.
 */
using System.Text;

namespace ImportScreen.Tests;

/// <summary>Importing CSV files into the target tables, and the mistakes the screen checks.</summary>
public class ImportTests
{
    /// <summary>A CSV file with lines ending in CRLF.</summary>
    public static byte[] Csv(params string[] lines) => Encoding.UTF8.GetBytes(string.Join("\r\n", lines) + "\r\n");

    /// <summary>Imports a file into the chosen target object from a signed-in screen.</summary>
    public static async Task<Browser> Import(string fileName, byte[] file, string target = "obj_contacts", string name = null)
    {
        // Each import signs in anew, as usr_admin by default, so it does not depend on another
        // browser's state.
        Browser browser = await Browser.SignedIn();
        await browser.Submit("btnImport", new()
        {
            ["p_simple_import_import_name"] = name ?? "Import " + Guid.NewGuid().ToString("N"),
            ["p_simple_import_notes"] = "from the tests",
            ["p_simple_import_target_object"] = target
        }, fileName, file);
        return browser;
    }

    [Fact]
    public async Task Csv_import_stores_the_file_and_cleaned_rows_with_lookups_defaults_and_statistics()
    {
        string tag = Guid.NewGuid().ToString("N");
        string newCompany = "Company " + tag;
        // The first data row tests quoting: "Smith, Jr." and "$1,250.50" each stay one field
        // despite their commas. The second row names a company that does not exist yet, and the
        // third leaves every optional field empty.
        byte[] file = Csv("first_name,last_name,email,company_id,amount,active,status",
            "\"Smith, Jr.\",Adams," + tag + "a,Acme Corp,\"$1,250.50\",true,Active",
            "Bea,Brown," + tag + "b," + newCompany + ",300,false,",
            "Carl,Clark," + tag + "c,,,,");

        Browser browser = await Import("contacts.csv", file, name: "Contacts " + tag);

        Assert.Contains("3 out of 3 records imported.", browser.Text("lblStatusUpload"));
        Dictionary<string, object> smith = Db.Rows("select * from contacts where email = $0", tag + "a").Single();
        Dictionary<string, object> bea = Db.Rows("select * from contacts where email = $0", tag + "b").Single();
        Dictionary<string, object> carl = Db.Rows("select * from contacts where email = $0", tag + "c").Single();
        // "Acme Corp" resolves to the existing id cmp_acme, "$1,250.50" becomes 1250.5, and "true"
        // is stored as 1. The amount goes through Convert because the numeric type that SQLite
        // returns may vary.
        Assert.Equal(("Smith, Jr.", "cmp_acme", 1250.5, 1L, "Active"), (smith["first_name"], smith["company_id"], Convert.ToDouble(smith["amount"]), smith["active"], smith["status"]));
        // An empty status takes the control's default, "New".
        Assert.Equal((300.0, 0L, "New"), (Convert.ToDouble(bea["amount"]), bea["active"], bea["status"]));
        // With no company given, company_id stays an empty string, not null, and the amount is 0.
        Assert.Equal((0.0, 0L, "New", ""), (Convert.ToDouble(carl["amount"]), carl["active"], carl["status"], carl["company_id"]));
        // The unknown company name was added to companies, and its new id was stored on Bea's row.
        Assert.Equal(newCompany, Db.Scalar("select company_name from companies where af_row_id = $0", bea["company_id"]));
        Assert.Equal("usr_admin", smith["created_by"]);

        Dictionary<string, object> record = Db.Rows("select * from sy_simple_import where import_name = $0", "Contacts " + tag).Single();
        Assert.Equal(("obj_contacts", "contacts.csv"), (record["target_object"], record["file_name"]));
        // The stored file holds exactly the uploaded bytes.
        Assert.Equal(file, (byte[])record["import_source_file"]);
        Dictionary<string, object> statistics = Db.Rows("select * from sy_simple_import_statistics where import = $0", record["af_row_id"]).Single();
        Assert.Equal(("Completed", 3L, 3L), (statistics["status"], statistics["source_count"], statistics["total_count"]));
        // The new company's id is listed in the form companies(id;).
        Assert.Contains("companies(" + bea["company_id"] + ";)", (string)statistics["inserted_records"]);
    }

    [Fact]
    public async Task Lines_ending_in_LF_alone_a_trailing_comma_and_a_last_line_without_a_break_are_imported()
    {
        string tag = Guid.NewGuid().ToString("N");

        // The first file has a trailing comma on its first data row and no line break after its
        // last line; the second file uses LF alone. Each file contributes two rows.
        await Import("contacts.csv", Encoding.UTF8.GetBytes("email,last_name\r\n" + tag + ",One,\r\n" + tag + ",Two"));
        await Import("contacts.csv", Encoding.UTF8.GetBytes("email,last_name\n" + tag + ",Three\n" + tag + ",Four\n"));

        // Sorting by last_name gives a fixed order for all four rows from both files.
        Assert.Equal(new object[] { "Four", "One", "Three", "Two" }, Db.Rows("select last_name from contacts where email = $0 order by last_name", tag).Select(r => r["last_name"]));
    }

    [Fact]
    public async Task A_target_without_lookup_fields_takes_its_defaults()
    {
        string tag = Guid.NewGuid().ToString("N");
        // Gives the companies city control a default so that row A's empty city takes it. The
        // finally block clears it again.
        Db.Execute("update sy_pg_ctr set default_value = 'Nowhere' where af_row_id = 'ctr_companies_city'");
        try
        {
            // Companies has no lookup fields, which is the case this test covers.
            await Import("companies.csv", Csv("company_name,city", "A " + tag + ",", "B " + tag + ",Paris"), target: "obj_companies");

            Assert.Equal(new object[] { "Nowhere", "Paris" }, Db.Rows("select city from companies where company_name like $0 order by company_name", "% " + tag).Select(r => r["city"]));
        }
        finally
        {
            Db.Execute("update sy_pg_ctr set default_value = null where af_row_id = 'ctr_companies_city'");
        }
    }

    /// <summary>
    /// The four cases are: a wrong file extension; headers that match no field; a header with no
    /// data; and an .xls file whose bytes are not a workbook. In the second case the content brings
    /// its own CRLF, so the file has two lines.
    /// </summary>
    [Theory]
    [InlineData("contacts.txt", "first_name,last_name", "Invalid File specified.")]
    [InlineData("contacts.csv", "colour,size\r\nred,big", "Unable to find data to import")]
    [InlineData("contacts.csv", "first_name,last_name", "No source data to import")]
    [InlineData("contacts.xls", "not a workbook", "Unable to retrieve import data")]
    public async Task Mistakes_in_the_file_are_reported_and_nothing_is_imported(string fileName, string content, string message)
    {
        // The whole table is counted, so any row added by the import shows up as a difference.
        int before = Convert.ToInt32(Db.Scalar("select count(*) from contacts"));

        Browser browser = await Import(fileName, Csv(content));

        // The message can appear in either label, so both texts are searched together.
        Assert.Contains(message, browser.Text("lbl_message") + browser.Text("lblStatusUpload"));
        Assert.Equal(before, Convert.ToInt32(Db.Scalar("select count(*) from contacts")));
    }

    [Fact]
    public async Task A_row_breaking_a_constraint_is_listed_and_the_others_are_imported_and_counted()
    {
        string tag = Guid.NewGuid().ToString("N");

        // The short second row leaves last_name, which may not be null, without a value.
        Browser browser = await Import("contacts.csv", Csv("email,first_name,last_name", tag + ",Ann,Ames", tag + ",Bob", tag + ",Cid,Cole"));

        Assert.Contains("2 out of 3 records imported.", browser.Text("lblStatusUpload"));
        // The statistics table's error row is made visible when a row fails.
        Assert.Matches("display:\\s*block", System.Text.RegularExpressions.Regex.Match(browser.Html, "<tr[^>]*errorTr[^>]*>").Value);
        // The failing row's number, 2, comes before the SQLite error text.
        Assert.Matches("2\\s+SQLite Error 19: 'NOT NULL constraint failed: contacts.last_name'", browser.Text("lblStatistics"));
        Assert.Equal(new object[] { "Ann", "Cid" }, Db.Rows("select first_name from contacts where email = $0 order by first_name", tag).Select(r => r["first_name"]));
    }

    [Fact]
    public async Task A_row_error_inside_a_batch_leaves_the_other_rows_of_the_batch_imported()
    {
        string tag = Guid.NewGuid().ToString("N");
        // A batch size of 50 puts all three rows in one batch. The finally block sets it back to
        // '1'.
        Db.Execute("update sy_acr_mem set member_value = '50' where acr_id = '101' and member_name = 'batch_size'");
        try
        {
            Browser browser = await Import("contacts.csv", Csv("email,first_name,last_name", tag + ",Ann,Ames", tag + ",Bob", tag + ",Cid,Cole"));

            Assert.Contains("NOT NULL constraint failed: contacts.last_name", browser.Text("lblStatistics"));
            // count(*) comes back as a long, hence 2L. Only the failing row is missing from the
            // batch.
            Assert.Equal(2L, Db.Scalar("select count(*) from contacts where email = $0", tag));
        }
        finally
        {
            Db.Execute("update sy_acr_mem set member_value = '1' where acr_id = '101' and member_name = 'batch_size'");
        }
    }

    [Fact]
    public async Task Without_auto_add_an_unknown_lookup_text_is_left_empty()
    {
        string tag = Guid.NewGuid().ToString("N");
        // Turns off automatic adding of linked records for the contacts template. The finally
        // block turns it back on.
        Db.Execute("update sy_import_templates set autoadd_linked_records = 0 where object_id = 'contacts'");
        try
        {
            await Import("contacts.csv", Csv("email,last_name,company_id", tag + ",Known,Acme Corp", tag + ",Unknown,Company " + tag));

            // A known company name still resolves to its id.
            Assert.Equal("cmp_acme", Db.Scalar("select company_id from contacts where email = $0 and last_name = 'Known'", tag));
            // An unknown company name leaves the field empty instead of creating a company, as the
            // next line checks.
            Assert.Equal("", Db.Scalar("select company_id from contacts where email = $0 and last_name = 'Unknown'", tag));
            Assert.Equal(0L, Db.Scalar("select count(*) from companies where company_name = $0", "Company " + tag));
        }
        finally
        {
            Db.Execute("update sy_import_templates set autoadd_linked_records = 1 where object_id = 'contacts'");
        }
    }
}
