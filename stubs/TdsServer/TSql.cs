// Part of the SQL Server stand-in (see Program.cs): the T-SQL rewrites SQLite needs.
using System.Text;
using System.Text.RegularExpressions;

namespace TdsServer;

/// <summary>
/// Splits T-SQL into statements and rewrites, outside string literals, the T-SQL that SQLite does not take:
/// N'…' → '…', 0x0102AB → X'0102AB', nvarchar/varchar/varbinary(max) → (-1), and SELECT TOP n → LIMIT n.
/// </summary>
static class TSql
{
    static readonly Regex GoLine = new(@"^[ \t]*GO[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
    static readonly Regex MaxLength = new(@"\G\(\s*max\s*\)", RegexOptions.IgnoreCase);
    static readonly Regex MaxTypes = new(@"\b(n?varchar|varbinary)\s*$", RegexOptions.IgnoreCase);
    static readonly Regex Top = new(@"^\s*select\s+(distinct\s+)?top\s*\(?\s*(\d+)\s*\)?\s+", RegexOptions.IgnoreCase);
    static readonly Regex SelectWord = new(@"\bselect\b", RegexOptions.IgnoreCase);
    static readonly Regex TrailingSet = new(@"\s+(set\s+(fmtonly|no_browsetable)\s+(on|off))$", RegexOptions.IgnoreCase);

    /// <summary>Splits a script into batches at lines holding only GO.</summary>
    public static IEnumerable<string> Batches(string script) => GoLine.Split(script);

    /// <summary>Splits a batch at semicolons into rewritten statements; comments are dropped.</summary>
    public static List<string> Statements(string batch)
    {
        var statements = new List<string>();
        var sb = new StringBuilder();
        int i = 0;
        while (i < batch.Length)
        {
            char c = batch[i];
            char next = i + 1 < batch.Length ? batch[i + 1] : '\0';
            bool wordBefore = i > 0 && (char.IsLetterOrDigit(batch[i - 1]) || batch[i - 1] is '_' or '@' or '#' or '$');
            if (c is '\'' or '"' or '[')
            {
                int end = EndOfQuoted(batch, i, c == '[' ? ']' : c);
                sb.Append(batch, i, end - i);
                i = end;
            }
            else if (c == '-' && next == '-')
            {
                int end = batch.IndexOf('\n', i);
                i = end < 0 ? batch.Length : end;
            }
            else if (c == '/' && next == '*')
            {
                int end = batch.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? batch.Length : end + 2;
                sb.Append(' ');
            }
            else if (c == ';')
            {
                AddStatement(statements, sb.ToString());
                sb.Clear();
                i++;
            }
            else if (c is 'N' or 'n' && next == '\'' && !wordBefore)
            {
                i++;
            }
            else if (c == '0' && next is 'x' or 'X' && !wordBefore)
            {
                int end = i + 2;
                while (end < batch.Length && Uri.IsHexDigit(batch[end])) end++;
                string hex = batch[(i + 2)..end];
                sb.Append("X'").Append(hex.Length % 2 == 1 ? "0" : "").Append(hex).Append('\'');
                i = end;
            }
            else if (c == '(' && MaxLength.Match(batch, i) is { Success: true } max && MaxTypes.IsMatch(batch[Math.Max(0, i - 20)..i]))
            {
                sb.Append("(-1)");
                i += max.Length;
            }
            else
            {
                sb.Append(c);
                i++;
            }
        }
        AddStatement(statements, sb.ToString());
        return statements;
    }

    static int EndOfQuoted(string s, int start, char close)
    {
        int i = start + 1;
        while (i < s.Length)
        {
            if (s[i] == close)
            {
                if (i + 1 < s.Length && s[i + 1] == close) i += 2; // doubled quote
                else return i + 1;
            }
            else i++;
        }
        return s.Length;
    }

    static void AddStatement(List<string> statements, string statement)
    {
        statement = statement.Trim();
        if (statement.Length == 0) return;
        // For CommandBehavior.KeyInfo SqlClient appends " SET NO_BROWSETABLE OFF;" to the command, without a ';' before it.
        var set = TrailingSet.Match(statement);
        if (set.Success)
        {
            AddStatement(statements, statement[..set.Index]);
            statements.Add(set.Groups[1].Value);
            return;
        }
        var top = Top.Match(statement);
        // Only a statement with exactly one SELECT has its TOP turned into LIMIT. In a subquery, a
        // UNION or any statement with a second SELECT, TOP stays as written, and SQLite rejects it
        // where SQL Server would accept it.
        if (top.Success && SelectWord.Matches(statement).Count == 1)
            statement = "select " + top.Groups[1].Value + statement[top.Length..] + " LIMIT " + top.Groups[2].Value;
        statements.Add(statement);
    }

    /// <summary>The first word of a statement, lower-cased.</summary>
    public static string Verb(string statement) => Regex.Match(statement, @"^\w+").Value.ToLowerInvariant();
}
