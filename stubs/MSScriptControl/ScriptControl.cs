// A stand-in for the Windows MSScriptControl COM component (msscript.ocx), which does not exist
// under Mono. It evaluates only the small VBScript subset the page events use:
//  - expressions: numbers, "strings" ("" escapes a quote), True/False, & + - * / \ Mod, unary minus,
//    parentheses, = <> < > <= >=, Not/And/Or, variables and calls of script functions;
//  - AddCode of Function/Sub blocks whose bodies hold Dim, `name = expression`, blank lines and ' comments.
// Values follow VBScript: numeric strings act as numbers in arithmetic and comparisons with numbers,
// "+" of two strings concatenates. Anything outside the subset, and every runtime error, throws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Expr = System.Func<System.Collections.Generic.Dictionary<string, object>, object>;

namespace MSScriptControl
{
    public class Procedure
    {
        internal Procedure(string name, string[] args, bool isFunction)
        {
            Name = name;
            Args = args;
            IsFunction = isFunction;
        }

        public string Name { get; }
        public int NumArgs => Args.Length;
        internal readonly string[] Args;
        internal readonly bool IsFunction;
        internal readonly List<Stmt> Body = new List<Stmt>();
    }

    internal sealed class Stmt
    {
        internal Stmt(int line, string[] names, Expr expr = null)
        {
            Line = line;
            Names = names;
            Expr = expr;
        }

        internal readonly int Line;
        internal readonly string[] Names;   // the declared names (Dim) or the assigned name
        internal readonly Expr Expr;        // the assigned value; null for Dim
    }

    public class ScriptControl
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static readonly HashSet<string> Reserved = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "and", "or", "not", "mod", "end", "dim", "function", "sub", "true", "false" };

        readonly List<Procedure> procs = new List<Procedure>();
        string language = "VBScript";
        int depth;

        public string Language
        {
            get { return language; }
            set
            {
                // Any language other than VBScript throws here, while the COM control also accepts
                // JScript.
                if (!string.Equals(value, "vbscript", StringComparison.OrdinalIgnoreCase))
                    throw new NotSupportedException("This MSScriptControl stand-in supports only VBScript, not '" + value + "'.");
                language = value;
            }
        }

        public IEnumerable<Procedure> Procedures => procs.AsReadOnly();

        public object Eval(string expression)
        {
            var parser = new Parser(this, Tokenize(expression ?? "", 0), 0);
            Expr e = parser.Expression();
            parser.End();
            return e(new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase));
        }

        public object Run(string procedureName, ref object[] parameters)
        {
            Procedure proc = Find(procedureName);
            if (proc == null) throw Fail("Procedure not found: '" + procedureName + "'");
            return Invoke(proc, parameters ?? new object[0]);
        }

        public void AddCode(string code)
        {
            var added = new List<Procedure>();
            Procedure cur = null;
            string[] lines = (code ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                int no = i + 1;
                List<Tok> toks = Tokenize(lines[i], no);
                if (toks.Count == 0) continue;
                var ps = new Parser(this, toks, no);
                if (cur == null)
                {
                    bool isFunction = ps.Accept("function");
                    // In this stub, a top-level statement outside a Function or Sub throws, while
                    // the COM control runs such code when it is added.
                    if (!isFunction && !ps.Accept("sub")) throw Syntax("only Function and Sub blocks are supported at the top level", no);
                    string name = ps.Name();
                    var args = new List<string>();
                    if (ps.Accept("(") && !ps.Accept(")"))
                    {
                        do args.Add(ps.Name()); while (ps.Accept(","));
                        ps.Expect(")");
                    }
                    ps.End();
                    var names = new HashSet<string>(args, StringComparer.OrdinalIgnoreCase) { name };
                    if (names.Count != args.Count + 1 || Find(name) != null || added.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
                        throw Syntax("Name redefined in '" + name + "'", no);
                    cur = new Procedure(name, args.ToArray(), isFunction);
                }
                else if (ps.Accept("end"))
                {
                    ps.Expect(cur.IsFunction ? "function" : "sub");
                    ps.End();
                    added.Add(cur);
                    cur = null;
                }
                else ps.Statement(cur);
            }
            if (cur != null) throw Syntax("Expected 'End " + (cur.IsFunction ? "Function" : "Sub") + "'", lines.Length);
            procs.AddRange(added);
        }

        Procedure Find(string name) => procs.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));

        object Lookup(string name, bool call, Expr[] args, Dictionary<string, object> scope)
        {
            object value;
            // A name that is neither a local variable nor a procedure throws "Variable is
            // undefined" in this stub. VBScript without Option Explicit reads it as Empty instead.
            if (!call && scope.TryGetValue(name, out value)) return value;
            Procedure proc = Find(name);
            if (proc == null) throw Fail(call ? "Unknown function: '" + name + "'" : "Variable is undefined: '" + name + "'");
            return Invoke(proc, args.Select(a => a(scope)).ToArray());
        }

        object Invoke(Procedure proc, object[] args)
        {
            if (args.Length != proc.NumArgs)
                throw Fail("Wrong number of arguments for '" + proc.Name + "': expected " + proc.NumArgs + ", got " + args.Length);
            if (depth >= 100) throw Fail("Out of stack space (recursion too deep)");
            var scope = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Length; i++) scope[proc.Args[i]] = args[i];
            if (proc.IsFunction) scope[proc.Name] = null;
            depth++;
            try { Execute(proc, scope); }
            finally { depth--; }
            return proc.IsFunction ? scope[proc.Name] : null;
        }

        static void Execute(Procedure proc, Dictionary<string, object> scope)
        {
            foreach (Stmt st in proc.Body)
            {
                try
                {
                    if (st.Expr != null) scope[st.Names[0]] = st.Expr(scope);
                    else foreach (string n in st.Names) if (!scope.ContainsKey(n)) scope[n] = null;
                }
                catch (ScriptError e) when (!e.Located)
                {
                    throw new ScriptError(e.Message + " (in '" + proc.Name + "', line " + st.Line + ")", true);
                }
            }
        }

        // ---- values ----

        sealed class ScriptError : Exception
        {
            /// <summary>
            /// In this stub every script error surfaces as this private exception type. The COM
            /// control's errors reach .NET as COMException and are also described by its Error
            /// object.
            /// </summary>
            public ScriptError(string message, bool located) : base(message) { Located = located; }
            public readonly bool Located;
        }

        static ScriptError Fail(string message) => new ScriptError("VBScript runtime error: " + message, false);

        static ScriptError Syntax(string message, int line) =>
            new ScriptError("VBScript compilation error: " + message + (line > 0 ? " (line " + line + ")" : ""), true);

        static bool IsWhole(object v) => v == null || v is bool || v is int || v is short || v is long || v is byte;

        static bool IsText(object a, object b) => a is string && (b is string || b == null) || b is string && a == null;

        static double Num(object v)
        {
            if (v == null) return 0;
            if (v is bool) return (bool)v ? -1 : 0;
            var s = v as string;
            double d;
            bool b;
            if (s != null)
            {
                // Strings are parsed with the invariant culture, so the decimal separator is
                // always a period. VBScript's conversions follow the machine's locale settings.
                if (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d)) return d;
                if (bool.TryParse(s.Trim(), out b)) return b ? -1 : 0;
                throw Fail("Type mismatch: '" + s + "' is not a number");
            }
            try { return Convert.ToDouble(v, Inv); }
            catch (Exception) { throw Fail("Type mismatch: " + v.GetType().Name + " is not a number"); }
        }

        static long Lng(object v)
        {
            double d = Num(v);
            if (Math.Abs(d) > 9e18) throw Fail("Overflow");
            return (long)Math.Round(d, MidpointRounding.ToEven);
        }

        static object Number(double r, bool whole)
        {
            if (double.IsNaN(r) || double.IsInfinity(r)) throw Fail("Overflow");
            return whole && r >= int.MinValue && r <= int.MaxValue ? (object)(int)r : r;
        }

        static string Str(object v)
        {
            if (v == null) return "";
            if (v is bool) return (bool)v ? "True" : "False";
            if (v is double) return ((double)v).ToString("G15", Inv);
            return Convert.ToString(v, Inv);
        }

        static bool? AsBool(object v)
        {
            bool b;
            if (v is bool) return (bool)v;
            return v is string && bool.TryParse(((string)v).Trim(), out b) ? b : (bool?)null;
        }

        static object Not(object v)
        {
            bool? b = AsBool(v);
            return b.HasValue ? (object)!b.Value : Number(~Lng(v), true);
        }

        static object Negate(object v) => Number(-Num(v), IsWhole(v));

        static object Binary(string op, object a, object b)
        {
            switch (op)
            {
                case "and":
                case "or":
                    bool? x = AsBool(a), y = AsBool(b);
                    if (x.HasValue && y.HasValue) return op == "and" ? x.Value & y.Value : x.Value | y.Value;
                    long m = Lng(a), n = Lng(b);
                    return Number(op == "and" ? m & n : m | n, true);
                case "=":
                case "<>":
                case "<":
                case ">":
                case "<=":
                case ">=":
                    int c = IsText(a, b) ? string.CompareOrdinal(Str(a), Str(b)) : Num(a).CompareTo(Num(b));
                    return op == "=" ? c == 0 : op == "<>" ? c != 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
                case "&":
                    return Str(a) + Str(b);
            }
            if (op == "+" && IsText(a, b)) return Str(a) + Str(b);
            double p = Num(a), q = Num(b);
            bool whole = IsWhole(a) && IsWhole(b);
            switch (op)
            {
                case "+": return Number(p + q, whole);
                case "-": return Number(p - q, whole);
                case "*": return Number(p * q, whole);
                case "/":
                    if (q == 0) throw Fail("Division by zero");
                    return Number(p / q, false);
                default: // "\" and "mod"
                    long m = Lng(p), n = Lng(q);
                    if (n == 0) throw Fail("Division by zero");
                    return Number(op == "mod" ? m % n : m / n, true);
            }
        }

        // ---- tokens and parsing ----

        sealed class Tok
        {
            public Tok(char kind, string text, object value = null) { Kind = kind; Text = text; Value = value; }
            public readonly char Kind;     // n(umber), s(tring), i(dentifier), o(perator)
            public readonly string Text;
            public readonly object Value;
        }

        static List<Tok> Tokenize(string s, int line)
        {
            var list = new List<Tok>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) i++;
                else if (c == '\'') break;
                else if (char.IsDigit(c) || c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1]))
                {
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    if (i + 1 < s.Length && (s[i] == 'e' || s[i] == 'E') && (char.IsDigit(s[i + 1]) || "+-".IndexOf(s[i + 1]) >= 0))
                        for (i += 2; i < s.Length && char.IsDigit(s[i]); i++) { }
                    string text = s.Substring(start, i - start);
                    double d;
                    if (!double.TryParse(text, NumberStyles.Float, Inv, out d)) throw Syntax("Invalid number '" + text + "'", line);
                    list.Add(new Tok('n', text, Number(d, text.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)));
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    for (i++; ; i++)
                    {
                        if (i >= s.Length) throw Syntax("Unterminated string constant", line);
                        if (s[i] != '"') sb.Append(s[i]);
                        else if (i + 1 < s.Length && s[i + 1] == '"') sb.Append(s[i++]);
                        else break;
                    }
                    i++;
                    list.Add(new Tok('s', sb.ToString(), sb.ToString()));
                }
                else if (char.IsLetter(c))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    list.Add(new Tok('i', s.Substring(start, i - start)));
                }
                else
                {
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                    string op = two == "<>" || two == "<=" || two == ">=" ? two : "&+-*/\\()=<>,".IndexOf(c) >= 0 ? c.ToString() : null;
                    if (op == null) throw Syntax("Invalid character '" + c + "'", line);
                    i += op.Length;
                    list.Add(new Tok('o', op));
                }
            }
            return list;
        }

        sealed class Parser
        {
            // Binary operator levels, loosest first; null marks the level of unary Not.
            static readonly string[][] Levels =
            {
                new[] { "or" }, new[] { "and" }, null, new[] { "=", "<>", "<", ">", "<=", ">=" },
                new[] { "&" }, new[] { "+", "-" }, new[] { "mod" }, new[] { "\\" }, new[] { "*", "/" },
            };

            readonly ScriptControl sc;
            readonly List<Tok> toks;
            readonly int line;
            int p;

            public Parser(ScriptControl sc, List<Tok> toks, int line)
            {
                this.sc = sc;
                this.toks = toks;
                this.line = line;
            }

            Tok Peek => p < toks.Count ? toks[p] : null;

            bool Is(string s) => Peek != null && Peek.Kind != 's' && Peek.Kind != 'n' && string.Equals(Peek.Text, s, StringComparison.OrdinalIgnoreCase);

            public bool Accept(string s)
            {
                if (!Is(s)) return false;
                p++;
                return true;
            }

            public void Expect(string s)
            {
                if (!Accept(s)) throw Syntax("Expected '" + char.ToUpper(s[0]) + s.Substring(1) + "'", line);
            }

            public void End()
            {
                if (Peek != null) throw Syntax("Expected end of statement at '" + Peek.Text + "'", line);
            }

            public string Name()
            {
                Tok t = Peek;
                if (t == null || t.Kind != 'i' || Reserved.Contains(t.Text)) throw Syntax("Expected identifier", line);
                p++;
                return t.Text;
            }

            public void Statement(Procedure proc)
            {
                if (Accept("dim"))
                {
                    var names = new List<string>();
                    do names.Add(Name()); while (Accept(","));
                    proc.Body.Add(new Stmt(line, names.ToArray()));
                }
                else
                {
                    string name = Name();
                    Expect("=");
                    proc.Body.Add(new Stmt(line, new[] { name }, Expression()));
                }
                End();
            }

            public Expr Expression() => Level(0);

            Expr Level(int n)
            {
                if (n == Levels.Length) return Unary();
                if (Levels[n] == null)
                {
                    if (!Accept("not")) return Level(n + 1);
                    Expr e = Level(n);
                    return s => Not(e(s));
                }
                Expr left = Level(n + 1);
                for (string found; (found = Levels[n].FirstOrDefault(Is)) != null; )
                {
                    p++;
                    string op = found;
                    Expr l = left, r = Level(n + 1);
                    left = s => Binary(op, l(s), r(s));
                }
                return left;
            }

            Expr Unary()
            {
                if (!Accept("-")) return Primary();
                Expr e = Unary();
                return s => Negate(e(s));
            }

            Expr Primary()
            {
                Tok t = Peek;
                if (t == null) throw Syntax("Expected expression", line);
                if (t.Kind == 'n' || t.Kind == 's')
                {
                    p++;
                    return s => t.Value;
                }
                if (Accept("("))
                {
                    Expr e = Expression();
                    Expect(")");
                    return e;
                }
                if (Accept("true")) return s => true;
                if (Accept("false")) return s => false;
                if (t.Kind != 'i' || Reserved.Contains(t.Text)) throw Syntax("Expected expression at '" + t.Text + "'", line);
                p++;
                var args = new List<Expr>();
                bool call = Accept("(");
                if (call && !Accept(")"))
                {
                    do args.Add(Expression()); while (Accept(","));
                    Expect(")");
                }
                Expr[] a = args.ToArray();
                return s => sc.Lookup(t.Text, call, a, s);
            }
        }
    }
}
