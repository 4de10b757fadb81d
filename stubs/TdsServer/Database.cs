// Part of the SQL Server stand-in (see Program.cs): the SQLite database that runs the SQL.
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace TdsServer;

/// <summary>Per-connection SET options that change what a statement sends back.</summary>
sealed class SessionOptions
{
    public bool FmtOnly, Browse;

    /// <summary>
    /// Only FMTONLY and NO_BROWSETABLE change anything here. SQL Server also applies every other
    /// SET option, which this stub ignores, as it does any statement the pattern does not match.
    /// </summary>
    public void Apply(string setStatement)
    {
        var m = Regex.Match(setStatement, @"^set\s+(\w+)\s+(on|off)\b", RegexOptions.IgnoreCase);
        bool on = m.Groups[2].Value.Equals("on", StringComparison.OrdinalIgnoreCase);
        switch (m.Groups[1].Value.ToLowerInvariant())
        {
            case "fmtonly": FmtOnly = on; break;
            case "no_browsetable": Browse = on; break;
        }
    }
}

/// <summary>The SQLite database behind the server; one connection, used by one request at a time.</summary>
sealed class Database
{
    readonly SqliteConnection _conn;

    public Database(string path, string scriptsFolder)
    {
        bool create = !File.Exists(path);
        _conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false }.ToString());
        _conn.Open();
        _conn.CreateFunction("tds_datetime", (object v) => ColumnType.Canonical(
            v is string s ? ColumnType.ParseDateTime(s) : throw new FormatException("Conversion failed when converting to datetime.")),
            isDeterministic: true);
        _conn.CreateFunction("tds_bit", (object v) => (v is string s ? ColumnType.ParseBit(s) : Convert.ToDouble(v) != 0) ? 1L : 0L,
            isDeterministic: true);
        Run("PRAGMA foreign_keys = ON");
        if (create && scriptsFolder != null)
        {
            try
            {
                RunScripts(scriptsFolder);
            }
            catch
            {
                _conn.Dispose();
                File.Delete(path);
                throw;
            }
        }
        AddNormalizingTriggers();
    }

    void RunScripts(string folder)
    {
        foreach (string file in Directory.GetFiles(folder, "*.sql").Order(StringComparer.Ordinal))
        {
            foreach (string batch in TSql.Batches(File.ReadAllText(file)))
            {
                foreach (string statement in TSql.Statements(batch))
                {
                    try
                    {
                        Run(statement);
                    }
                    catch (SqliteException e)
                    {
                        throw new InvalidDataException($"{Path.GetFileName(file)}: {e.Message}\n{statement}", e);
                    }
                }
            }
        }
    }

    void Run(string statement)
    {
        // SET statements in the setup scripts are skipped, while SQL Server would apply them.
        if (TSql.Verb(statement) == "set") return;
        using var cmd = new SqliteCommand(statement, _conn);
        cmd.ExecuteNonQuery();
        if (TSql.Verb(statement) is "create" or "alter") AddNormalizingTriggers();
    }

    /// <summary>
    /// Triggers that store datetime columns as 'yyyy-MM-dd HH:mm:ss.fff' and bit columns as 1/0,
    /// whatever form the client sent them in.
    /// </summary>
    void AddNormalizingTriggers()
    {
        var columns = new List<(string Table, string Column, string Function)>();
        using (var cmd = new SqliteCommand(
            "select m.name, p.name, p.type from sqlite_master m join pragma_table_info(m.name) p " +
            "where m.type = 'table' and m.name not like 'sqlite_%'", _conn))
        using (var reader = cmd.ExecuteReader())
        {
            while (reader.Read())
            {
                var kind = ColumnType.FromDeclared(reader.GetString(2)).Kind;
                if (kind is SqlKind.DateTime or SqlKind.Bit)
                    columns.Add((reader.GetString(0), reader.GetString(1), kind == SqlKind.Bit ? "tds_bit" : "tds_datetime"));
            }
        }
        foreach (var (table, column, function) in columns)
        {
            string t = Quote(table), c = Quote(column);
            foreach (var (suffix, evt) in new[] { ("ins", "INSERT"), ("upd", "UPDATE OF " + c) })
            {
                using var cmd = new SqliteCommand(
                    $"CREATE TRIGGER IF NOT EXISTS {Quote($"tds_{table}_{column}_{suffix}")} AFTER {evt} ON {t} " +
                    $"FOR EACH ROW WHEN NEW.{c} IS NOT NULL BEGIN " +
                    $"UPDATE {t} SET {c} = {function}(NEW.{c}) WHERE rowid = NEW.rowid; END", _conn);
                cmd.ExecuteNonQuery();
            }
        }
    }

    static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

    /// <summary>
    /// Runs the statements of a batch (or of an sp_executesql call when inProc), writing each one's results
    /// and DONE (DONEINPROC), or an ERROR token for the first that fails. Returns false after an error.
    /// </summary>
    public bool Execute(string sql, IReadOnlyList<(string Name, object Value)> parameters, SessionOptions options,
        TdsWriter w, bool inProc)
    {
        byte done = inProc ? TdsWriter.DoneInProc : TdsWriter.Done;
        var statements = TSql.Statements(sql);
        lock (_conn)
        {
            foreach (string statement in statements)
            {
                try
                {
                    ExecuteStatement(statement, parameters, options, w, done);
                }
                catch (Exception e)
                {
                    w.Error(ErrorNumber(e), e.Message);
                    if (!inProc) w.DoneToken(done, TdsWriter.DoneError);
                    // Any failing statement ends the whole batch here. In SQL Server many errors,
                    // such as a constraint violation, end only that statement, and the batch goes
                    // on.
                    return false;
                }
            }
        }
        if (statements.Count == 0 && !inProc) w.DoneToken(done, 0);
        return true;
    }

    /// <summary>
    /// Only these SQLite errors get SQL Server's numbers. Every other failure is reported as 50000,
    /// which is the number SQL Server uses for user-raised messages.
    /// </summary>
    static int ErrorNumber(Exception e) => (e as SqliteException)?.SqliteExtendedErrorCode switch
    {
        1555 or 2067 => 2627, // primary key, unique
        1299 => 515,          // not null
        1 when e.Message.Contains("syntax error") => 102,
        _ => 50000,
    };

    void ExecuteStatement(string statement, IReadOnlyList<(string Name, object Value)> parameters, SessionOptions options,
        TdsWriter w, byte done)
    {
        string verb = TSql.Verb(statement);
        bool query = verb is "select" or "with";
        if (verb == "set" || options.FmtOnly && !query)
        {
            if (verb == "set") options.Apply(statement);
            w.DoneToken(done, 0);
            return;
        }
        using var cmd = new SqliteCommand(statement, _conn);
        foreach (var (name, value) in parameters) cmd.Parameters.AddWithValue(name, value);
        using var reader = cmd.ExecuteReader();
        if (reader.FieldCount == 0)
        {
            ushort command = verb switch
            {
                "insert" => TdsWriter.CmdInsert,
                "update" => TdsWriter.CmdUpdate,
                "delete" => TdsWriter.CmdDelete,
                _ => 0,
            };
            w.DoneToken(done, command != 0 ? TdsWriter.DoneCount : (ushort)0, command, Math.Max(reader.RecordsAffected, 0));
            if (verb is "create" or "alter") AddNormalizingTriggers();
            return;
        }

        var rows = new List<object[]>();
        while (!options.FmtOnly && reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        var columns = Describe(reader, rows);
        foreach (var row in rows)
            for (int i = 0; i < row.Length; i++) row[i] = columns[i].Type.Convert(row[i]);

        w.ColMetadata(columns);
        if (options.Browse) w.BrowseInfo(columns);
        foreach (var row in rows) w.Row(columns, row);
        w.DoneToken(done, TdsWriter.DoneCount, TdsWriter.CmdSelect, rows.Count);
    }

    /// <summary>Result columns typed from their declared types, or from their values when they have none.</summary>
    List<Column> Describe(SqliteDataReader reader, List<object[]> rows)
    {
        var schema = reader.GetSchemaTable();
        var columns = new List<Column>();
        for (int i = 0; i < reader.FieldCount; i++)
        {
            DataRow info = schema.Rows[i];
            string table = info["BaseTableName"] as string, column = info["BaseColumnName"] as string;
            if (string.IsNullOrEmpty(table) || string.IsNullOrEmpty(column)) table = column = null;
            string declared = table == null ? null : DeclaredType(table, column);
            var type = declared != null ? ColumnType.FromDeclared(declared) : ColumnType.FromValues(rows.Select(r => r[i]));
            columns.Add(new Column(reader.GetName(i), type, table, column, info["IsKey"] is true));
        }
        return columns;
    }

    string DeclaredType(string table, string column)
    {
        using var cmd = new SqliteCommand("select type from pragma_table_info($t) where name = $c collate nocase", _conn);
        cmd.Parameters.AddWithValue("$t", table);
        cmd.Parameters.AddWithValue("$c", column);
        return cmd.ExecuteScalar() as string is { Length: > 0 } type ? type : null;
    }
}
