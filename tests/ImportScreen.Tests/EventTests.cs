/*
 * Registers page events for the contacts page directly in the database, runs an import and a
 * delete through the screen, and checks what the events did. Results are read from the site's
 * import.log and from a file written by a compiled library. The constructor builds that library
 * with mcs into the site's CustomFunctions folder and inserts rows linking it to the PAS and PAD
 * event codes, which the tests show to run after insert and after delete. Dispose deletes the
 * library, the file and the rows whose ids end with the instance's tag. xUnit creates a new
 * instance for each test, so each test gets its own tag, files and rows.
 */
using System.Diagnostics;

namespace ImportScreen.Tests;

/// <summary>
/// Page events around an import and a delete: a simple function run through the script control,
/// and an advanced method of a customer's assembly in the site's CustomFunctions folder.
/// </summary>
public class EventTests : IDisposable
{
    private static readonly string Site = Path.Combine(Browser.RunDir, "site");
    /// <summary>
    /// Every file name and row id made here ends with this tag, which is how Dispose finds exactly
    /// what this instance created.
    /// </summary>
    private readonly string tag = Guid.NewGuid().ToString("N");
    private readonly string eventsLog;

    public EventTests()
    {
        // The log file sits in the served site's App_Data folder, so the site's process writes it
        // and the test reads it.
        eventsLog = Path.Combine(Site, "App_Data", "events_" + tag + ".log");
        // The customer's assembly writes the event, the menu and the rows' ids it was called with.
        string source = Path.Combine(Path.GetTempPath(), "events_" + tag + ".cs");
        File.WriteAllText(source, "using System.Data; using System.IO;\n"
            + "namespace Customer { public class Events {\n"
            + "  public void Record(string dbcon, string company, string user, string mn, string evt, DataRow[] rows) {\n"
            + "    string ids = \"\"; foreach (DataRow row in rows) ids += row[\"af_row_id\"] + \";\";\n"
            + "    File.AppendAllText(@\"" + eventsLog + "\", evt + \" \" + mn + \" \" + user + \" \" + ids + \"\\n\"); } } }\n");
        // mcs must be on the PATH. A failed compile gives a nonzero exit code and fails the setup
        // of every test in the class.
        Process compiler = Process.Start("mcs", new[] { "-target:library", "-r:System.Data.dll", "-out:" + Path.Combine(Site, "CustomFunctions", "Events" + tag + ".dll"), source });
        compiler.WaitForExit();
        Assert.Equal(0, compiler.ExitCode);

        // $1 names the library file without .dll, and the last three values match the namespace,
        // class and method of the generated source.
        Db.Execute("insert into sy_page_events_advanced values ($0, $1, 'Customer', 'Events', 'Record')", "adv_" + tag, "Events" + tag);
        // Both event rows point at the same advanced row, so one method records both the insert
        // and the delete.
        Db.Execute("insert into sy_pg_evnt values ($0, 'pg_contacts', 'PAS', 'ad', $1, null), ($2, 'pg_contacts', 'PAD', 'ad', $1, null)", "pas_" + tag, "adv_" + tag, "pad_" + tag);
    }

    public void Dispose()
    {
        File.Delete(eventsLog);
        File.Delete(Path.Combine(Site, "CustomFunctions", "Events" + tag + ".dll"));
        // In LIKE, "_" matches any single character, so the pattern still matches only ids that
        // end with this tag.
        Db.Execute("delete from sy_pg_evnt where af_row_id like $0", "%_" + tag);
        Db.Execute("delete from sy_page_events_advanced where af_row_id like $0", "%_" + tag);
        Db.Execute("delete from my_function_register where af_row_id like $0", "%_" + tag);
        Db.Execute("delete from my_fn_register_child where af_row_id like $0", "%_" + tag);
        Db.Execute("delete from my_function where af_row_id like $0", "%_" + tag);
        Db.Execute("delete from sy_app_var where af_row_id like $0", "%_" + tag);
    }

    /// <summary>Registers an after-insert simple event: a VBScript function with one parameter.</summary>
    private void RegisterSimpleEvent(string name, string code, string parameterValue)
    {
        // These rows form a chain: the function holds the code; the register row names it; the
        // child row gives its parameter qty a value; and the page event row of type 's' points at
        // the register row. Each id is prefixed so that Dispose's pattern finds it.
        Db.Execute("insert into my_function values ($0, $1, 'function', $2)", "fn_" + name + tag, name + tag, code);
        Db.Execute("insert into my_function_register values ($0, $1, $2, $3)", "fr_" + name + tag, "reg_" + name + tag, name, name + tag);
        Db.Execute("insert into my_fn_register_child values ($0, $1, 'qty', $2)", "frc_" + name + tag, "fr_" + name + tag, parameterValue);
        Db.Execute("insert into sy_pg_evnt values ($0, 'pg_contacts', 'PAS', 's', $1, null)", "ev_" + name + tag, "reg_" + name + tag);
    }

    /// <summary>
    /// import.log is shared by the whole site, so the assertions look for entries named with this
    /// test's tag rather than expecting exact contents.
    /// </summary>
    private static string Log => File.ReadAllText(Path.Combine(Site, "App_Data", "import.log"));

    [Fact]
    public async Task An_import_runs_its_simple_and_advanced_after_insert_events()
    {
        // The application variable is named zero plus the tag and holds '0'. The parameter value
        // {@zero…} below refers to it.
        Db.Execute("insert into sy_app_var values ($0, $1, '0')", "av_" + tag, "zero" + tag);
        // With its parameter taken from the application variable, the function divides by zero.
        RegisterSimpleEvent("Ratio", "Function Ratio" + tag + "(qty)\r\n  Ratio" + tag + " = 10 / qty\r\nEnd Function", "{@zero" + tag + "}");
        // "qty *" is an incomplete expression, so this function fails to compile rather than
        // failing at run time.
        RegisterSimpleEvent("Broken", "Function Broken" + tag + "(qty)\r\n  Broken" + tag + " = qty *\r\nEnd Function", "1");
        // Each function of an event's code runs; the second of these two divides by zero.
        RegisterSimpleEvent("Pair", "Function First" + tag + "(qty)\r\n  First" + tag + " = qty\r\nEnd Function\r\nFunction Second" + tag + "(qty)\r\n  Second" + tag + " = 10 / qty\r\nEnd Function", "{@zero" + tag + "}");

        Browser browser = await ImportTests.Import("contacts.csv", ImportTests.Csv("email,last_name", tag + ",One", tag + ",Two"));

        // Failing simple events are logged, but they do not stop the import: both rows are still
        // counted.
        Assert.Contains("2 out of 2 records imported.", browser.Text("lblStatusUpload"));
        Assert.Contains("executeEvent : Error : VBScript runtime error: Division by zero (in 'Ratio" + tag + "', line 2)", Log);
        Assert.Contains("executeEvent : Error : VBScript compilation error", Log);
        Assert.Contains("executeEvent : Error : VBScript runtime error: Division by zero (in 'Second" + tag + "', line 5)", Log);
        string ids = string.Concat(Db.Rows("select af_row_id from contacts where email = $0", tag).Select(r => r["af_row_id"] + ";"));
        Assert.Equal(2, ids.Split(';', StringSplitOptions.RemoveEmptyEntries).Length);
        // The library writes a single line for the insert: the event, the menu, the user and the
        // ids joined by ";".
        string[] call = File.ReadAllText(eventsLog).Trim().Split(' ');
        Assert.Equal(new[] { "AFTER_INSERT", "obj_simple_import", "usr_admin" }, call.Take(3));
        // The ids are compared in sorted order because the order in which the rows are passed is
        // not fixed. Both strings end with ";", so both have one trailing empty entry.
        Assert.Equal(ids.Split(';').Order(), call[3].Split(';').Order());
    }

    [Fact]
    public async Task Deleting_an_imports_records_runs_the_after_delete_event_with_them()
    {
        string name = "Import " + tag;
        Browser browser = await ImportTests.Import("contacts.csv", ImportTests.Csv("email,last_name", tag + ",One"), name: name);
        string id = (string)Db.Scalar("select af_row_id from contacts where email = $0", tag);
        // The statistics row of this import gives the id that the delete image's name is built
        // from.
        string statisticsId = (string)Db.Scalar("select s.af_row_id from sy_simple_import_statistics s join sy_simple_import i on i.af_row_id = s.import where i.import_name = $0", name);

        // Opens the statistics list, where each import has its own delete image.
        await browser.Submit("lnkImportStats");
        // The delete is posted with the hidden hfdeleteclick field set to 1.
        await browser.Submit("img_del_" + statisticsId, new() { ["hfdeleteclick"] = "1" });

        // The file must hold exactly these two lines in this order, both carrying the one imported
        // row's id.
        Assert.Equal(new[] { "AFTER_INSERT obj_simple_import usr_admin " + id + ";", "AFTER_DELETE obj_simple_import usr_admin " + id + ";" },
            File.ReadAllLines(eventsLog));
    }
}
