// Stand-in for Excel's formula engine (internal): reads formulas in A1 and R1C1 notation, moves their
// references when rows/columns are inserted, deleted or cells pasted, and evaluates them.
// Supported: numbers, "text", TRUE/FALSE, error literals, references (A1, $A$1, A1:B2, A:A, 1:2, with
// Sheet! or 'Sheet name'! prefix), operators + - * / ^ & = <> < > <= >= unary - and %, and the
// functions SUM, COUNT, COUNTA, COUNTBLANK, COUNTIF, AVERAGE, MIN, MAX, ROUND, IF. Any other function
// gives #NAME?, as an unknown function does in Excel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    /// <summary>
    /// Splits formula text into tokens, rewrites their references for R1C1 conversion, pasting and
    /// row or column shifts, then serializes them, or evaluates the tokens directly while parsing
    /// them. In several places the evaluation differs from Excel; those places are marked below.
    /// </summary>
    internal enum RefKind { Cell, Area, Cols, Rows }

    internal sealed class RefPart
    {
        public string Sheet;          // as written, without quotes; null = the formula's own sheet
        public RefKind Kind;
        public int R1, C1, R2, C2;    // absolute coordinates
        public bool AbsR1, AbsC1, AbsR2, AbsC2;
        public bool IsError;          // #REF!

        public Rect Area
        {
            get
            {
                switch (Kind)
                {
                    case RefKind.Cols: return new Rect(1, C1, Limits.MaxRow, C2);
                    case RefKind.Rows: return new Rect(R1, 1, R2, Limits.MaxCol);
                    case RefKind.Cell: return new Rect(R1, C1, R1, C1);
                    default: return new Rect(R1, C1, R2, C2);
                }
            }
        }
    }

    internal enum TokKind { Space, Number, String, Bool, Error, Ref, Func, Name, Op, LParen, RParen, Comma }

    internal sealed class Token
    {
        public TokKind Kind;
        public string Text;
        public RefPart Ref;
        public override string ToString() { return Kind + ":" + Text; }
    }

    internal static class Formula
    {
        private const string RowA1 = @"\$?\d+";
        private const string ColA1 = @"\$?[A-Za-z]{1,3}";
        private static readonly Regex sSpace = new Regex(@"\G\s+");
        private static readonly Regex sString = new Regex("\\G\"(?:[^\"]|\"\")*\"");
        private static readonly Regex sError = new Regex(@"\G#(?:NULL!|DIV/0!|VALUE!|REF!|NAME\?|NUM!|N/A)", RegexOptions.IgnoreCase);
        private static readonly Regex sSheet = new Regex(@"\G(?:'((?:[^']|'')+)'|([A-Za-z_\u0080-\uFFFF][\w\.\u0080-\uFFFF]*))!");
        private static readonly Regex sA1Area = new Regex(@"\G(\$?)([A-Za-z]{1,3})(\$?)(\d+):(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![\w(])");
        private static readonly Regex sA1Cols = new Regex(@"\G(\$?)([A-Za-z]{1,3}):(\$?)([A-Za-z]{1,3})(?![\w(])");
        private static readonly Regex sA1Rows = new Regex(@"\G(\$?)(\d+):(\$?)(\d+)(?![\w(.])");
        private static readonly Regex sA1Cell = new Regex(@"\G(\$?)([A-Za-z]{1,3})(\$?)(\d+)(?![\w(])");
        private const string RcPart = @"(\[-?\d+\]|\d+)?";
        private static readonly Regex sRcArea = new Regex(@"\G[Rr]" + RcPart + "[Cc]" + RcPart + "(?::[Rr]" + RcPart + "[Cc]" + RcPart + @")?(?![\w(])");
        private static readonly Regex sRcCols = new Regex(@"\G[Cc]" + RcPart + "(?::[Cc]" + RcPart + @")?(?![\w(])");
        private static readonly Regex sRcRows = new Regex(@"\G[Rr]" + RcPart + "(?::[Rr]" + RcPart + @")?(?![\w(])");
        private static readonly Regex sNumber = new Regex(@"\G(?:\d+\.?\d*|\.\d+)(?:[eE][+-]?\d+)?");
        private static readonly Regex sFunc = new Regex(@"\G([A-Za-z_][\w\.]*)(?=\s*\()");
        private static readonly Regex sBool = new Regex(@"\G(?:TRUE|FALSE)(?![\w(])", RegexOptions.IgnoreCase);
        private static readonly Regex sName = new Regex(@"\G[A-Za-z_\\][\w\.]*");
        private static readonly Regex sOp = new Regex(@"\G(?:<>|<=|>=|[-+*/^&=<>%])");

        /// <summary>Splits a formula (with or without the leading '=') into tokens. baseRow/baseCol resolve R1C1 offsets.</summary>
        public static List<Token> Tokenize(string formula, bool r1c1, int baseRow, int baseCol)
        {
            List<Token> list = new List<Token>();
            string s = formula.StartsWith("=") ? formula.Substring(1) : formula;
            int i = 0;
            while (i < s.Length)
            {
                Match m;
                if ((m = sSpace.Match(s, i)).Success) { Add(list, TokKind.Space, m.Value); i += m.Length; continue; }
                if ((m = sString.Match(s, i)).Success) { Add(list, TokKind.String, m.Value); i += m.Length; continue; }
                if ((m = sError.Match(s, i)).Success)
                {
                    if (m.Value.ToUpperInvariant() == "#REF!") list.Add(new Token { Kind = TokKind.Ref, Text = m.Value, Ref = new RefPart { IsError = true } });
                    else Add(list, TokKind.Error, m.Value.ToUpperInvariant());
                    i += m.Length; continue;
                }
                string sheet = null;
                int j = i;
                Match ms = sSheet.Match(s, i);
                if (ms.Success)
                {
                    sheet = ms.Groups[1].Success ? ms.Groups[1].Value.Replace("''", "'") : ms.Groups[2].Value;
                    j = i + ms.Length;
                }
                int len;
                RefPart rp = MatchRef(s, j, r1c1, baseRow, baseCol, out len);
                if (rp == null && sheet != null && string.Compare(s, j, "#REF!", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    rp = new RefPart { IsError = true };
                    len = 5;
                }
                if (rp != null)
                {
                    rp.Sheet = sheet;
                    list.Add(new Token { Kind = TokKind.Ref, Text = s.Substring(i, j - i + len), Ref = rp });
                    i = j + len; continue;
                }
                if ((m = sNumber.Match(s, i)).Success) { Add(list, TokKind.Number, m.Value); i += m.Length; continue; }
                if ((m = sFunc.Match(s, i)).Success) { Add(list, TokKind.Func, m.Groups[1].Value.ToUpperInvariant()); i += m.Length; continue; }
                if ((m = sBool.Match(s, i)).Success) { Add(list, TokKind.Bool, m.Value.ToUpperInvariant()); i += m.Length; continue; }
                if ((m = sName.Match(s, i)).Success) { Add(list, TokKind.Name, m.Value); i += m.Length; continue; }
                if ((m = sOp.Match(s, i)).Success) { Add(list, TokKind.Op, m.Value); i += m.Length; continue; }
                char ch = s[i];
                if (ch == '(') Add(list, TokKind.LParen, "(");
                else if (ch == ')') Add(list, TokKind.RParen, ")");
                else if (ch == ',') Add(list, TokKind.Comma, ",");
                else throw new FormatException("Unexpected character '" + ch + "' in formula " + formula);
                i++;
            }
            return list;
        }

        private static void Add(List<Token> list, TokKind k, string text) { list.Add(new Token { Kind = k, Text = text }); }

        private static RefPart MatchRef(string s, int i, bool r1c1, int br, int bc, out int len)
        {
            len = 0;
            Match m;
            if (!r1c1)
            {
                if ((m = sA1Area.Match(s, i)).Success)
                {
                    RefPart p = new RefPart { Kind = RefKind.Area, AbsC1 = m.Groups[1].Length > 0, C1 = A1.ColIndex(m.Groups[2].Value), AbsR1 = m.Groups[3].Length > 0, R1 = int.Parse(m.Groups[4].Value),
                        AbsC2 = m.Groups[5].Length > 0, C2 = A1.ColIndex(m.Groups[6].Value), AbsR2 = m.Groups[7].Length > 0, R2 = int.Parse(m.Groups[8].Value) };
                    if (!InLimits(p.R1, p.C1) || !InLimits(p.R2, p.C2)) return null;
                    len = m.Length; return p;
                }
                if ((m = sA1Cols.Match(s, i)).Success)
                {
                    RefPart p = new RefPart { Kind = RefKind.Cols, AbsC1 = m.Groups[1].Length > 0, C1 = A1.ColIndex(m.Groups[2].Value), AbsC2 = m.Groups[3].Length > 0, C2 = A1.ColIndex(m.Groups[4].Value) };
                    if (!InLimits(1, p.C1) || !InLimits(1, p.C2)) return null;
                    len = m.Length; return p;
                }
                if ((m = sA1Rows.Match(s, i)).Success)
                {
                    RefPart p = new RefPart { Kind = RefKind.Rows, AbsR1 = m.Groups[1].Length > 0, R1 = int.Parse(m.Groups[2].Value), AbsR2 = m.Groups[3].Length > 0, R2 = int.Parse(m.Groups[4].Value) };
                    if (!InLimits(p.R1, 1) || !InLimits(p.R2, 1)) return null;
                    len = m.Length; return p;
                }
                if ((m = sA1Cell.Match(s, i)).Success)
                {
                    RefPart p = new RefPart { Kind = RefKind.Cell, AbsC1 = m.Groups[1].Length > 0, C1 = A1.ColIndex(m.Groups[2].Value), AbsR1 = m.Groups[3].Length > 0, R1 = int.Parse(m.Groups[4].Value) };
                    if (!InLimits(p.R1, p.C1)) return null;
                    p.R2 = p.R1; p.C2 = p.C1; p.AbsR2 = p.AbsR1; p.AbsC2 = p.AbsC1;
                    len = m.Length; return p;
                }
                return null;
            }
            if ((m = sRcArea.Match(s, i)).Success)
            {
                RefPart p = new RefPart { Kind = m.Groups[3].Success || m.Value.Contains(":") ? RefKind.Area : RefKind.Cell };
                RcValue(m.Groups[1], br, out p.R1, out p.AbsR1);
                RcValue(m.Groups[2], bc, out p.C1, out p.AbsC1);
                if (p.Kind == RefKind.Area) { RcValue(m.Groups[3], br, out p.R2, out p.AbsR2); RcValue(m.Groups[4], bc, out p.C2, out p.AbsC2); }
                else { p.R2 = p.R1; p.C2 = p.C1; p.AbsR2 = p.AbsR1; p.AbsC2 = p.AbsC1; }
                len = m.Length; return p;
            }
            if ((m = sRcCols.Match(s, i)).Success)
            {
                RefPart p = new RefPart { Kind = RefKind.Cols };
                RcValue(m.Groups[1], bc, out p.C1, out p.AbsC1);
                if (m.Value.Contains(":")) RcValue(m.Groups[2], bc, out p.C2, out p.AbsC2); else { p.C2 = p.C1; p.AbsC2 = p.AbsC1; }
                len = m.Length; return p;
            }
            if ((m = sRcRows.Match(s, i)).Success)
            {
                RefPart p = new RefPart { Kind = RefKind.Rows };
                RcValue(m.Groups[1], br, out p.R1, out p.AbsR1);
                if (m.Value.Contains(":")) RcValue(m.Groups[2], br, out p.R2, out p.AbsR2); else { p.R2 = p.R1; p.AbsR2 = p.AbsR1; }
                len = m.Length; return p;
            }
            return null;
        }

        private static bool InLimits(int r, int c) { return r >= 1 && r <= Limits.MaxRow && c >= 1 && c <= Limits.MaxCol; }

        private static void RcValue(Group g, int b, out int v, out bool abs)
        {
            if (!g.Success || g.Value.Length == 0) { v = b; abs = false; return; }
            if (g.Value.StartsWith("[")) { v = b + int.Parse(g.Value.Substring(1, g.Value.Length - 2)); abs = false; return; }
            v = int.Parse(g.Value); abs = true;
        }

        /// <summary>Writes tokens back as a formula with a leading '='.</summary>
        public static string Serialize(List<Token> tokens, bool r1c1, int baseRow, int baseCol)
        {
            StringBuilder sb = new StringBuilder("=");
            foreach (Token t in tokens)
            {
                if (t.Kind != TokKind.Ref) { sb.Append(t.Text); continue; }
                RefPart p = t.Ref;
                if (p.Sheet != null) sb.Append(QuoteSheet(p.Sheet)).Append('!');
                if (p.IsError) { sb.Append("#REF!"); continue; }
                sb.Append(r1c1 ? FormatRc(p, baseRow, baseCol) : FormatA1(p));
            }
            return sb.ToString();
        }

        public static string QuoteSheet(string name)
        {
            if (Regex.IsMatch(name, @"^[A-Za-z_][\w\.]*$") && !Regex.IsMatch(name, @"^[A-Za-z]{1,3}\d+$") && !Regex.IsMatch(name, @"^[Rr]\d*[Cc]\d*$"))
                return name;
            return "'" + name.Replace("'", "''") + "'";
        }

        private static string FormatA1(RefPart p)
        {
            Func<bool, string> d = abs => abs ? "$" : "";
            switch (p.Kind)
            {
                case RefKind.Cols: return d(p.AbsC1) + A1.ColName(p.C1) + ":" + d(p.AbsC2) + A1.ColName(p.C2);
                case RefKind.Rows: return d(p.AbsR1) + p.R1 + ":" + d(p.AbsR2) + p.R2;
                case RefKind.Cell: return d(p.AbsC1) + A1.ColName(p.C1) + d(p.AbsR1) + p.R1;
                default:
                    return d(p.AbsC1) + A1.ColName(p.C1) + d(p.AbsR1) + p.R1 + ":" + d(p.AbsC2) + A1.ColName(p.C2) + d(p.AbsR2) + p.R2;
            }
        }

        private static string RcPartText(char letter, int v, bool abs, int b)
        {
            if (abs) return letter + v.ToString(CultureInfo.InvariantCulture);
            int off = v - b;
            return off == 0 ? letter.ToString() : letter + "[" + off.ToString(CultureInfo.InvariantCulture) + "]";
        }

        private static string FormatRc(RefPart p, int br, int bc)
        {
            switch (p.Kind)
            {
                case RefKind.Cols:
                    {
                        string a = RcPartText('C', p.C1, p.AbsC1, bc), b = RcPartText('C', p.C2, p.AbsC2, bc);
                        return a == b ? a : a + ":" + b;
                    }
                case RefKind.Rows:
                    {
                        string a = RcPartText('R', p.R1, p.AbsR1, br), b = RcPartText('R', p.R2, p.AbsR2, br);
                        return a == b ? a : a + ":" + b;
                    }
                case RefKind.Cell: return RcPartText('R', p.R1, p.AbsR1, br) + RcPartText('C', p.C1, p.AbsC1, bc);
                default:
                    return RcPartText('R', p.R1, p.AbsR1, br) + RcPartText('C', p.C1, p.AbsC1, bc) + ":" +
                           RcPartText('R', p.R2, p.AbsR2, br) + RcPartText('C', p.C2, p.AbsC2, bc);
            }
        }

        public static string ToR1C1(string a1, int row, int col) { return Serialize(Tokenize(a1, false, row, col), true, row, col); }
        public static string FromR1C1(string rc, int row, int col) { return Serialize(Tokenize(rc, true, row, col), false, row, col); }

        /// <summary>The formula as pasted dr rows and dc columns away: relative references move; off the sheet they become #REF!.</summary>
        public static string Offset(string a1, int dr, int dc)
        {
            List<Token> tokens = Tokenize(a1, false, 1, 1);
            foreach (Token t in tokens)
            {
                if (t.Kind != TokKind.Ref || t.Ref.IsError) continue;
                RefPart p = t.Ref;
                if (p.Kind != RefKind.Cols) { if (!p.AbsR1) p.R1 += dr; if (!p.AbsR2) p.R2 += dr; }
                if (p.Kind != RefKind.Rows) { if (!p.AbsC1) p.C1 += dc; if (!p.AbsC2) p.C2 += dc; }
                bool ok = p.Kind == RefKind.Cols ? InLimits(1, p.C1) && InLimits(1, p.C2)
                        : p.Kind == RefKind.Rows ? InLimits(p.R1, 1) && InLimits(p.R2, 1)
                        : InLimits(p.R1, p.C1) && InLimits(p.R2, p.C2);
                if (!ok) p.IsError = true;
            }
            return Serialize(tokens, false, 1, 1);
        }

        /// <summary>
        /// Adjusts the references to sheet 'shiftedSheet' in a formula on sheet 'ownSheet' for an
        /// insert/delete of rows or columns (see SheetData.Shift). Deleted references become #REF!.
        /// </summary>
        public static string AdjustForShift(string a1, string ownSheet, string shiftedSheet, bool alongRows, int at, int count, int from, int to)
        {
            List<Token> tokens = Tokenize(a1, false, 1, 1);
            bool changed = false;
            foreach (Token t in tokens)
            {
                if (t.Kind != TokKind.Ref || t.Ref.IsError) continue;
                RefPart p = t.Ref;
                string sheet = p.Sheet ?? ownSheet;
                if (!string.Equals(sheet, shiftedSheet, StringComparison.OrdinalIgnoreCase)) continue;
                if (alongRows && p.Kind == RefKind.Cols) continue;
                if (!alongRows && p.Kind == RefKind.Rows) continue;
                Rect? r = SheetData.ShiftRect(p.Area, alongRows, at, count, from, to);
                if (r == null) { p.IsError = true; changed = true; continue; }
                Rect n = r.Value;
                if (alongRows) { if (p.R1 != n.R1 || p.R2 != n.R2) changed = true; p.R1 = n.R1; p.R2 = n.R2; }
                else { if (p.C1 != n.C1 || p.C2 != n.C2) changed = true; p.C1 = n.C1; p.C2 = n.C2; }
                if (p.Kind == RefKind.Cell && (p.R1 != p.R2 || p.C1 != p.C2)) p.Kind = RefKind.Area;
            }
            return changed ? Serialize(tokens, false, 1, 1) : a1;
        }

        /// <summary>The names of the sheets a formula reads (its own sheet for unqualified references).</summary>
        public static HashSet<string> ReferencedSheets(string a1, string ownSheet)
        {
            HashSet<string> set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (Token t in Tokenize(a1, false, 1, 1))
                    if (t.Kind == TokKind.Ref && !t.Ref.IsError) set.Add(t.Ref.Sheet ?? ownSheet);
            }
            catch (FormatException) { }
            return set;
        }

        // ---------------------------------------------------------------- evaluation

        /// <summary>Evaluates a formula on a sheet. The result is double, string, bool, XlError or null (empty).</summary>
        public static object Evaluate(string a1, Worksheet sheet)
        {
            List<Token> tokens;
            try { tokens = Tokenize(a1, false, 1, 1); }
            catch (FormatException) { return XlError.Name; }
            // Spaces are dropped before parsing, so a space between two references is simply
            // ignored here, whereas in Excel it is the intersection operator.
            tokens.RemoveAll(t => t.Kind == TokKind.Space);
            Parser p = new Parser(tokens, sheet);
            object v;
            try
            {
                v = p.ParseExpr();
                if (p.Pos != tokens.Count) return XlError.Name;
            }
            catch (FormulaError e) { return e.Error; }
            v = Scalar(v, sheet);
            return v ?? 0.0; // a formula that reads an empty cell shows 0

        }

        private sealed class FormulaError : Exception { public XlError Error; public FormulaError(XlError e) { Error = e; } }

        /// <summary>A resolved reference, passed to functions as a range.</summary>
        private sealed class RangeRef
        {
            public Worksheet Sheet; public Rect Area;
        }

        private sealed class Parser
        {
            private readonly List<Token> mT; private readonly Worksheet mSheet;
            public int Pos;
            public Parser(List<Token> t, Worksheet s) { mT = t; mSheet = s; }

            private Token Peek { get { return Pos < mT.Count ? mT[Pos] : null; } }
            private bool IsOp(params string[] ops)
            {
                Token t = Peek;
                if (t == null || t.Kind != TokKind.Op) return false;
                return Array.IndexOf(ops, t.Text) >= 0;
            }

            // The parser evaluates as it goes (no tree is kept): formulas here are short.
            public object ParseExpr()
            {
                object a = ParseConcat();
                while (IsOp("=", "<>", "<", ">", "<=", ">="))
                {
                    string op = mT[Pos++].Text;
                    object b = ParseConcat();
                    a = Compare(Scalar(a, mSheet), Scalar(b, mSheet), op);
                }
                return a;
            }

            private object ParseConcat()
            {
                object a = ParseAdd();
                while (IsOp("&"))
                {
                    Pos++;
                    object b = ParseAdd();
                    object x = Scalar(a, mSheet), y = Scalar(b, mSheet);
                    if (x is XlError) a = x; else if (y is XlError) a = y; else a = ToText(x) + ToText(y);
                }
                return a;
            }

            private object ParseAdd()
            {
                object a = ParseMul();
                while (IsOp("+", "-"))
                {
                    string op = mT[Pos++].Text;
                    object b = ParseMul();
                    a = Arith(a, b, op);
                }
                return a;
            }

            private object ParseMul()
            {
                object a = ParsePow();
                while (IsOp("*", "/"))
                {
                    string op = mT[Pos++].Text;
                    object b = ParsePow();
                    a = Arith(a, b, op);
                }
                return a;
            }

            private object ParsePow()
            {
                object a = ParseUnary();
                while (IsOp("^"))
                {
                    Pos++;
                    object b = ParseUnary();
                    a = Arith(a, b, "^");
                }
                return a;
            }

            private object ParseUnary()
            {
                if (IsOp("-")) { Pos++; object v = ParseUnary(); return Arith(0.0, v, "-"); }
                if (IsOp("+")) { Pos++; return ParseUnary(); }
                object x = ParsePrimary();
                while (IsOp("%")) { Pos++; x = Arith(x, 100.0, "/"); }
                return x;
            }

            private object ParsePrimary()
            {
                Token t = Peek;
                if (t == null) throw new FormulaError(XlError.Value);
                Pos++;
                switch (t.Kind)
                {
                    case TokKind.Number: return double.Parse(t.Text, CultureInfo.InvariantCulture);
                    case TokKind.String: return t.Text.Substring(1, t.Text.Length - 2).Replace("\"\"", "\"");
                    case TokKind.Bool: return t.Text == "TRUE";
                    case TokKind.Error: return XlError.FromText(t.Text);
                    // Every name gives #NAME? here, even a name defined in the workbook, whereas
                    // Excel replaces a defined name with what it refers to.
                    case TokKind.Name: return XlError.Name;
                    case TokKind.Ref:
                        {
                            if (t.Ref.IsError) return XlError.Ref;
                            Worksheet ws = t.Ref.Sheet == null ? mSheet : FindSheet(mSheet, t.Ref.Sheet);
                            if (ws == null) return XlError.Ref;
                            return new RangeRef { Sheet = ws, Area = t.Ref.Area };
                        }
                    case TokKind.LParen:
                        {
                            object v = ParseExpr();
                            Expect(TokKind.RParen);
                            return v;
                        }
                    case TokKind.Func:
                        {
                            Expect(TokKind.LParen);
                            List<object> args = new List<object>();
                            if (Peek != null && Peek.Kind == TokKind.RParen) { Pos++; }
                            else
                            {
                                while (true)
                                {
                                    if (Peek != null && (Peek.Kind == TokKind.Comma || Peek.Kind == TokKind.RParen)) args.Add(null);
                                    else args.Add(ParseExpr());
                                    if (Peek != null && Peek.Kind == TokKind.Comma) { Pos++; continue; }
                                    Expect(TokKind.RParen);
                                    break;
                                }
                            }
                            return Call(t.Text, args, mSheet);
                        }
                }
                throw new FormulaError(XlError.Value);
            }

            private void Expect(TokKind k)
            {
                if (Peek == null || Peek.Kind != k) throw new FormulaError(XlError.Name);
                Pos++;
            }
        }

        private static Worksheet FindSheet(Worksheet own, string name)
        {
            Workbook wb = own.Parent as Workbook;
            if (wb == null) return null;
            return wb.FindSheet(name);
        }

        /// <summary>A value for a scalar context: a one-cell range gives its value; a larger one gives #VALUE!.</summary>
        private static object Scalar(object v, Worksheet sheet)
        {
            // A range of more than one cell gives #VALUE! here, whereas Excel either takes the
            // cell in the formula's own row or column (implicit intersection) or spills the
            // range's values.
            RangeRef r = v as RangeRef;
            if (r == null) return v;
            if (r.Area.Rows == 1 && r.Area.Cols == 1) return r.Sheet.CellValue(r.Area.R1, r.Area.C1);
            return XlError.Value;
        }

        private static object ToNumber(object v)
        {
            if (v == null) return 0.0;
            if (v is double) return v;
            if (v is bool) return (bool)v ? 1.0 : 0.0;
            if (v is XlError) return v;
            double d;
            // Only plain numbers written in the current culture convert here; Excel also turns
            // text such as "50%" into 0.5 and turns date or currency text into numbers, where this
            // stub gives #VALUE!.
            if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return d;
            return XlError.Value;
        }

        public static string ToText(object v)
        {
            if (v == null) return "";
            if (v is double) return FormatGeneral((double)v);
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is XlError) return ((XlError)v).Text;
            return v.ToString();
        }

        /// <summary>A number as Excel's General format shows it (up to 15 significant digits).</summary>
        public static string FormatGeneral(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e15) return d.ToString("0", CultureInfo.CurrentCulture);
            return d.ToString("G15", CultureInfo.CurrentCulture);
        }

        private static object Arith(object a, object b, string op)
        {
            object x = ToNumber(Scalar(a, null)), y = ToNumber(Scalar(b, null));
            if (x is XlError) return x;
            if (y is XlError) return y;
            double p = (double)x, q = (double)y;
            switch (op)
            {
                // A sum, difference or product that overflows comes back as infinity here, whereas
                // Excel gives #NUM!.
                case "+": return p + q;
                case "-": return p - q;
                case "*": return p * q;
                case "/": if (q == 0) return XlError.Div0; return p / q;
                case "^":
                    {
                        // 0^0 comes back as 1 here, whereas Excel gives #NUM!. Zero raised to a
                        // negative power becomes #NUM! here, whereas Excel gives #DIV/0!.
                        double r = Math.Pow(p, q);
                        if (double.IsNaN(r) || double.IsInfinity(r)) return XlError.Num;
                        return r;
                    }
            }
            return XlError.Value;
        }

        private static int TypeRank(object v) { return v is double ? 0 : v is string ? 1 : 2; }

        private static object Compare(object a, object b, string op)
        {
            if (a is XlError) return a;
            if (b is XlError) return b;
            if (a == null) a = b is string ? (object)"" : b is bool ? (object)false : 0.0;
            if (b == null) b = a is string ? (object)"" : a is bool ? (object)false : 0.0;
            int c;
            int ra = TypeRank(a), rb = TypeRank(b);
            if (ra != rb) c = ra.CompareTo(rb);
            else if (a is double) c = ((double)a).CompareTo((double)b);
            else if (a is string) c = string.Compare((string)a, (string)b, StringComparison.CurrentCultureIgnoreCase);
            else c = ((bool)a).CompareTo((bool)b);
            switch (op)
            {
                case "=": return c == 0;
                case "<>": return c != 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                default: return c >= 0;
            }
        }

        /// <summary>The values of the stored cells of a range (blank cells are not listed).</summary>
        private static IEnumerable<object> StoredValues(RangeRef r)
        {
            foreach (KeyValuePair<long, Cell> kv in r.Sheet.Data.CellsIn(r.Area))
            {
                if (!kv.Value.HasContent) continue;
                yield return r.Sheet.CellValue(SheetData.RowOf(kv.Key), SheetData.ColOf(kv.Key));
            }
        }

        private static object Call(string name, List<object> args, Worksheet sheet)
        {
            switch (name)
            {
                case "SUM":
                case "AVERAGE":
                case "MIN":
                case "MAX":
                case "COUNT":
                    {
                        List<double> nums = new List<double>();
                        foreach (object a in args)
                        {
                            RangeRef r = a as RangeRef;
                            if (r != null)
                            {
                                foreach (object v in StoredValues(r))
                                {
                                    if (v is double) nums.Add((double)v);
                                    else if (v is XlError && name != "COUNT") return v;
                                }
                            }
                            else if (a != null)
                            {
                                object n = ToNumber(a);
                                if (n is XlError) { if (name != "COUNT") return n; }
                                else nums.Add((double)n);
                            }
                        }
                        if (name == "COUNT") return (double)nums.Count;
                        if (name == "SUM") { double s = 0; foreach (double d in nums) s += d; return s; }
                        if (name == "AVERAGE") { if (nums.Count == 0) return XlError.Div0; double s = 0; foreach (double d in nums) s += d; return s / nums.Count; }
                        if (nums.Count == 0) return 0.0;
                        double m = nums[0];
                        foreach (double d in nums) m = name == "MIN" ? Math.Min(m, d) : Math.Max(m, d);
                        return m;
                    }
                case "COUNTA":
                    {
                        double n = 0;
                        foreach (object a in args)
                        {
                            RangeRef r = a as RangeRef;
                            if (r != null) { foreach (object v in StoredValues(r)) n++; }
                            else if (a != null) n++;
                        }
                        return n;
                    }
                case "COUNTBLANK":
                    {
                        RangeRef r = args.Count == 1 ? args[0] as RangeRef : null;
                        if (r == null) return XlError.Value;
                        long total = (long)r.Area.Rows * r.Area.Cols, filled = 0;
                        foreach (object v in StoredValues(r)) if (!(v is string && (string)v == "")) filled++;
                        return (double)(total - filled);
                    }
                case "COUNTIF":
                    {
                        if (args.Count != 2) return XlError.Value;
                        RangeRef r = args[0] as RangeRef;
                        if (r == null) return XlError.Value;
                        object crit = Scalar(args[1], sheet);
                        if (crit is XlError) return crit;
                        Criterion c = new Criterion(crit);
                        long total = (long)r.Area.Rows * r.Area.Cols, stored = 0;
                        double n = 0;
                        foreach (object v in StoredValues(r)) { stored++; if (c.Matches(v)) n++; }
                        if (c.Matches(null)) n += total - stored;
                        return n;
                    }
                case "ROUND":
                    {
                        if (args.Count != 2) return XlError.Value;
                        object x = ToNumber(Scalar(args[0], sheet)), d = ToNumber(Scalar(args[1], sheet));
                        if (x is XlError) return x;
                        if (d is XlError) return d;
                        int digits = (int)Math.Truncate((double)d);
                        double f = Math.Pow(10, digits);
                        return Math.Round((double)x * f, MidpointRounding.AwayFromZero) / f;
                    }
                case "IF":
                    {
                        if (args.Count < 2 || args.Count > 3) return XlError.Value;
                        object c = Scalar(args[0], sheet);
                        if (c is XlError) return c;
                        bool cond;
                        if (c is bool) cond = (bool)c;
                        else if (c == null) cond = false;
                        else
                        {
                            object n = ToNumber(c);
                            if (n is XlError) return XlError.Value;
                            cond = (double)n != 0;
                        }
                        if (cond) return args[1] ?? (object)0.0;
                        if (args.Count == 3) return args[2] ?? (object)0.0;
                        return false;
                    }
            }
            return XlError.Name;
        }

        /// <summary>A COUNTIF criterion: "=x", "&lt;&gt;x", "&lt;5", ... with * ? ~ wildcards for text.</summary>
        private sealed class Criterion
        {
            private readonly string mOp = "=";
            private readonly object mValue; // double, bool, string
            private readonly Regex mPattern;

            public Criterion(object crit)
            {
                if (crit is string)
                {
                    string s = (string)crit;
                    foreach (string op in new[] { "<=", ">=", "<>", "<", ">", "=" })
                        if (s.StartsWith(op)) { mOp = op; s = s.Substring(op.Length); break; }
                    double d;
                    if (s.Length > 0 && double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) mValue = d;
                    else if (s.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) mValue = true;
                    else if (s.Equals("FALSE", StringComparison.OrdinalIgnoreCase)) mValue = false;
                    else
                    {
                        mValue = s;
                        StringBuilder p = new StringBuilder("^");
                        for (int i = 0; i < s.Length; i++)
                        {
                            char ch = s[i];
                            if (ch == '~' && i + 1 < s.Length) { p.Append(Regex.Escape(s[++i].ToString())); }
                            else if (ch == '*') p.Append(".*");
                            else if (ch == '?') p.Append('.');
                            else p.Append(Regex.Escape(ch.ToString()));
                        }
                        p.Append('$');
                        mPattern = new Regex(p.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    }
                }
                else mValue = crit ?? "";
            }

            public bool Matches(object v)
            {
                if (v is XlError) return false;
                if (mValue is string)
                {
                    string s = (string)mValue;
                    if (s.Length == 0)
                    {
                        bool blank = v == null || (v is string && ((string)v).Length == 0);
                        return mOp == "=" ? blank : mOp == "<>" ? !blank : false;
                    }
                    if (mOp == "=" || mOp == "<>")
                    {
                        bool eq = v is string && mPattern.IsMatch((string)v);
                        return mOp == "=" ? eq : !eq;
                    }
                    if (!(v is string)) return false;
                    int c = string.Compare((string)v, s, StringComparison.CurrentCultureIgnoreCase);
                    return Rel(c);
                }
                if (mValue is bool)
                {
                    bool eq = v is bool && (bool)v == (bool)mValue;
                    return mOp == "=" ? eq : mOp == "<>" ? !eq : false;
                }
                double target = (double)mValue;
                double? num = null;
                if (v is double) num = (double)v;
                else if (v is string && (mOp == "=" || mOp == "<>"))
                {
                    double d;
                    if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) num = d;
                }
                if (mOp == "<>") return num == null || num.Value != target;
                if (num == null) return false;
                return Rel(num.Value.CompareTo(target));
            }

            private bool Rel(int c)
            {
                switch (mOp)
                {
                    case "=": return c == 0;
                    case "<>": return c != 0;
                    case "<": return c < 0;
                    case ">": return c > 0;
                    case "<=": return c <= 0;
                    default: return c >= 0;
                }
            }
        }
    }
}
