// Stand-in for Excel's in-memory sheet storage (internal): cells, their formats, row and column
// settings, merged areas, hyperlinks and validation lists, and the shifting done when rows or columns
// are inserted or deleted. The public object model in Excel.cs works on this.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ExcelStandIn
{
    /// <summary>
    /// Holds each worksheet's cells in a dictionary keyed by row and column packed into one long,
    /// with row and column settings, merged areas, hyperlinks and validations kept beside them. A
    /// cell's format falls back to its row's, then its column's, then the sheet's. Shift moves all
    /// of these together for an insert or delete. A1 turns rectangles into address text and back,
    /// and throws a COMException with Excel's 0x800A03EC code for text it cannot read.
    /// </summary>
    internal static class Limits
    {
        // The template is an Excel 97-2003 workbook: 65536 rows by 256 columns.
        public const int MaxRow = 65536;
        public const int MaxCol = 256;
    }

    internal struct Rect
    {
        public int R1, C1, R2, C2;
        public Rect(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }
        public int Rows { get { return R2 - R1 + 1; } }
        public int Cols { get { return C2 - C1 + 1; } }
        public bool Contains(int r, int c) { return r >= R1 && r <= R2 && c >= C1 && c <= C2; }
        public bool Intersects(Rect o) { return R1 <= o.R2 && o.R1 <= R2 && C1 <= o.C2 && o.C1 <= C2; }
        public bool IsEntireRows { get { return C1 == 1 && C2 == Limits.MaxCol; } }
        public bool IsEntireCols { get { return R1 == 1 && R2 == Limits.MaxRow; } }
        public static Rect Union(Rect a, Rect b) { return new Rect(Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2)); }
        public override string ToString() { return A1.Address(this, false); }
    }

    /// <summary>An Excel error value (#DIV/0! etc.). Value2 returns its Int32 code, as Excel does.</summary>
    internal sealed class XlError
    {
        public readonly string Text; public readonly int Code;
        private XlError(string t, int c) { Text = t; Code = c; }
        public static readonly XlError Null = new XlError("#NULL!", -2146826288);
        public static readonly XlError Div0 = new XlError("#DIV/0!", -2146826281);
        public static readonly XlError Value = new XlError("#VALUE!", -2146826273);
        public static readonly XlError Ref = new XlError("#REF!", -2146826265);
        public static readonly XlError Name = new XlError("#NAME?", -2146826259);
        public static readonly XlError Num = new XlError("#NUM!", -2146826252);
        public static readonly XlError NA = new XlError("#N/A", -2146826246);
        public static readonly XlError[] All = { Null, Div0, Value, Ref, Name, Num, NA };
        public static XlError FromText(string t)
        {
            foreach (XlError e in All) if (string.Equals(e.Text, t, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }
        public override string ToString() { return Text; }
    }

    /// <summary>
    /// The format of a cell, row, column or sheet, as a set of named properties:
    /// NumberFormat, Font.Name, Font.Size, Font.Bold, Font.Italic, Font.Underline, Font.Color,
    /// Interior.Color (absent = no fill), HorizontalAlignment, VerticalAlignment, WrapText, Locked,
    /// Border.{XlBordersIndex}.LineStyle/.Weight/.Color.
    /// </summary>
    internal sealed class CellStyle
    {
        public readonly Dictionary<string, object> P = new Dictionary<string, object>();

        public static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { "NumberFormat", "General" }, { "Font.Name", "Arial" }, { "Font.Size", 10.0 },
            { "Font.Bold", false }, { "Font.Italic", false }, { "Font.Underline", -4142 }, { "Font.Color", 0 },
            { "HorizontalAlignment", 1 }, { "VerticalAlignment", -4107 }, { "WrapText", false }, { "Locked", true },
        };

        public static CellStyle CreateDefault()
        {
            CellStyle s = new CellStyle();
            foreach (KeyValuePair<string, object> kv in Defaults) s.P[kv.Key] = kv.Value;
            return s;
        }

        public object Get(string key)
        {
            object v;
            if (P.TryGetValue(key, out v)) return v;
            if (Defaults.TryGetValue(key, out v)) return v;
            return null;
        }

        public void Set(string key, object value)
        {
            if (value == null) P.Remove(key); else P[key] = value;
        }

        public CellStyle Clone()
        {
            CellStyle s = new CellStyle();
            foreach (KeyValuePair<string, object> kv in P) s.P[kv.Key] = kv.Value;
            return s;
        }

        /// <summary>A text that is equal for equal styles (used to share one ss:Style per format when saving).</summary>
        public string Key()
        {
            List<string> keys = new List<string>(P.Keys);
            keys.Sort(StringComparer.Ordinal);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string k in keys)
                sb.Append(k).Append('=').Append(Convert.ToString(P[k], CultureInfo.InvariantCulture)).Append(';');
            return sb.ToString();
        }
    }

    internal sealed class Cell
    {
        public object Value;      // null, string, double, bool or XlError
        public string Formula;    // A1 text starting with '=', or null
        public CellStyle Style;   // null: the row's, column's or sheet's format applies
        public bool HasContent { get { return Formula != null || Value != null; } }
        public Cell Clone() { return new Cell { Value = Value, Formula = Formula, Style = Style == null ? null : Style.Clone() }; }
    }

    /// <summary>Settings of one row or column. Size is the height in points / the width in characters.</summary>
    internal sealed class LineInfo
    {
        public double? Size;
        public bool Hidden;
        public CellStyle Style;
        public LineInfo Clone() { return new LineInfo { Size = Size, Hidden = Hidden, Style = Style == null ? null : Style.Clone() }; }
    }

    internal sealed class HyperlinkData
    {
        public Rect Anchor;
        public string Address = "";
        public string SubAddress = "";
        public string ScreenTip = "";
    }

    /// <summary>A data validation (list etc.) as read from the file: the areas and the other child elements kept as they are.</summary>
    internal sealed class ValidationData
    {
        public List<Rect> Areas = new List<Rect>();
        public List<XmlElement> Settings = new List<XmlElement>();
    }

    /// <summary>The cells and settings of one worksheet.</summary>
    internal sealed class SheetData
    {
        public readonly Dictionary<long, Cell> Cells = new Dictionary<long, Cell>();
        public readonly Dictionary<int, LineInfo> Rows = new Dictionary<int, LineInfo>();
        public readonly Dictionary<int, LineInfo> Cols = new Dictionary<int, LineInfo>();
        public CellStyle DefaultStyle = CellStyle.CreateDefault();
        public readonly List<Rect> Merges = new List<Rect>();
        public readonly List<HyperlinkData> Links = new List<HyperlinkData>();
        public readonly List<ValidationData> Validations = new List<ValidationData>();
        public double DefaultColumnWidth = 8.43;
        public double DefaultRowHeight = 12.75;

        public static long Key(int r, int c) { return ((long)r << 16) | (uint)c; }
        public static int RowOf(long k) { return (int)(k >> 16); }
        public static int ColOf(long k) { return (int)(k & 0xFFFF); }

        public Cell Get(int r, int c) { Cell x; Cells.TryGetValue(Key(r, c), out x); return x; }

        public Cell GetOrCreate(int r, int c)
        {
            long k = Key(r, c);
            Cell x;
            if (!Cells.TryGetValue(k, out x)) { x = new Cell(); Cells[k] = x; }
            return x;
        }

        public CellStyle Effective(int r, int c)
        {
            Cell x = Get(r, c);
            if (x != null && x.Style != null) return x.Style;
            LineInfo li;
            if (Rows.TryGetValue(r, out li) && li.Style != null) return li.Style;
            if (Cols.TryGetValue(c, out li) && li.Style != null) return li.Style;
            return DefaultStyle;
        }

        /// <summary>The cells stored inside a rectangle (content or own format), in row-major order.</summary>
        public List<KeyValuePair<long, Cell>> CellsIn(Rect a)
        {
            List<KeyValuePair<long, Cell>> list = new List<KeyValuePair<long, Cell>>();
            foreach (KeyValuePair<long, Cell> kv in Cells)
            {
                int r = RowOf(kv.Key), c = ColOf(kv.Key);
                if (a.Contains(r, c)) list.Add(kv);
            }
            list.Sort((x, y) => x.Key.CompareTo(y.Key));
            return list;
        }

        public double ColumnWidth(int c)
        {
            LineInfo li;
            if (Cols.TryGetValue(c, out li) && li.Size.HasValue) return li.Size.Value;
            return DefaultColumnWidth;
        }

        public double RowHeight(int r)
        {
            LineInfo li;
            if (Rows.TryGetValue(r, out li) && li.Size.HasValue) return li.Size.Value;
            return DefaultRowHeight;
        }

        public bool ColHidden(int c) { LineInfo li; return Cols.TryGetValue(c, out li) && li.Hidden; }
        public bool RowHidden(int r) { LineInfo li; return Rows.TryGetValue(r, out li) && li.Hidden; }

        public LineInfo Line(bool row, int i)
        {
            Dictionary<int, LineInfo> d = row ? Rows : Cols;
            LineInfo li;
            if (!d.TryGetValue(i, out li)) { li = new LineInfo(); d[i] = li; }
            return li;
        }

        /// <summary>Column width in characters to points, as Excel measures with Arial 10 (7 pixels a digit).</summary>
        public static double WidthToPoints(double chars) { return chars <= 0 ? 0 : Math.Truncate(chars * 7 + 5) * 0.75; }
        public static double PointsToWidth(double points) { double px = points / 0.75; return px <= 5 ? Math.Max(0, px / 12) : Math.Round((px - 5) / 7, 2); }

        public Rect? MergeAt(int r, int c)
        {
            foreach (Rect m in Merges) if (m.Contains(r, c)) return m;
            return null;
        }

        /// <summary>
        /// Shifts the sheet for an insert (count &gt; 0) or delete (count &lt; 0) of rows (alongRows) or
        /// columns at index 'at', limited to the other axis' span [from, to] (the whole sheet for
        /// entire rows/columns). Merged areas, hyperlinks and validations move or grow/shrink with it.
        /// </summary>
        public void Shift(bool alongRows, int at, int count, int from, int to)
        {
            bool entire = alongRows ? (from == 1 && to == Limits.MaxCol) : (from == 1 && to == Limits.MaxRow);
            int max = alongRows ? Limits.MaxRow : Limits.MaxCol;
            List<KeyValuePair<long, Cell>> moved = new List<KeyValuePair<long, Cell>>();
            List<long> remove = new List<long>();
            foreach (KeyValuePair<long, Cell> kv in Cells)
            {
                int r = RowOf(kv.Key), c = ColOf(kv.Key);
                int idx = alongRows ? r : c, other = alongRows ? c : r;
                if (other < from || other > to) continue;
                int n = ShiftIndex(idx, at, count, max);
                if (n == idx) continue;
                remove.Add(kv.Key);
                if (n > 0) moved.Add(new KeyValuePair<long, Cell>(alongRows ? Key(n, c) : Key(r, n), kv.Value));
            }
            foreach (long k in remove) Cells.Remove(k);
            foreach (KeyValuePair<long, Cell> kv in moved) Cells[kv.Key] = kv.Value;

            if (entire)
            {
                Dictionary<int, LineInfo> d = alongRows ? Rows : Cols;
                List<KeyValuePair<int, LineInfo>> lines = new List<KeyValuePair<int, LineInfo>>(d);
                d.Clear();
                foreach (KeyValuePair<int, LineInfo> kv in lines)
                {
                    int n = ShiftIndex(kv.Key, at, count, max);
                    if (n > 0) d[n] = kv.Value;
                }
            }

            for (int i = Merges.Count - 1; i >= 0; i--)
            {
                Rect? m = ShiftRect(Merges[i], alongRows, at, count, from, to);
                if (m == null || (m.Value.Rows == 1 && m.Value.Cols == 1)) Merges.RemoveAt(i); else Merges[i] = m.Value;
            }
            for (int i = Links.Count - 1; i >= 0; i--)
            {
                Rect? m = ShiftRect(Links[i].Anchor, alongRows, at, count, from, to);
                if (m == null) Links.RemoveAt(i); else Links[i].Anchor = m.Value;
            }
            foreach (ValidationData v in Validations)
            {
                for (int i = v.Areas.Count - 1; i >= 0; i--)
                {
                    Rect? m = ShiftRect(v.Areas[i], alongRows, at, count, from, to);
                    if (m == null) v.Areas.RemoveAt(i); else v.Areas[i] = m.Value;
                }
            }
            Validations.RemoveAll(v => v.Areas.Count == 0);
        }

        /// <summary>New index of a row/column after the shift, or 0 when it was deleted.</summary>
        public static int ShiftIndex(int idx, int at, int count, int max)
        {
            if (count > 0)
            {
                if (idx < at) return idx;
                int n = idx + count;
                // Cells pushed past the last row or column are dropped here, whereas Excel refuses
                // such an insert with an error when those cells hold data.
                return n > max ? 0 : n;
            }
            int del = -count;
            if (idx < at) return idx;
            if (idx < at + del) return 0;
            return idx - del;
        }

        /// <summary>Moves, grows or shrinks a rectangle for a shift; null when it is deleted entirely.</summary>
        public static Rect? ShiftRect(Rect a, bool alongRows, int at, int count, int from, int to)
        {
            int o1 = alongRows ? a.C1 : a.R1, o2 = alongRows ? a.C2 : a.R2;
            if (o1 < from || o2 > to) return a; // only areas wholly inside the shifted span move
            int i1 = alongRows ? a.R1 : a.C1, i2 = alongRows ? a.R2 : a.C2;
            int max = alongRows ? Limits.MaxRow : Limits.MaxCol;
            int n1, n2;
            if (count > 0)
            {
                if (i1 == 1 && i2 == max) return a; // an entire row/column span stays entire
                n1 = i1 >= at ? i1 + count : i1;
                n2 = i2 >= at ? i2 + count : i2;
                if (n1 > max) return null;
                n2 = Math.Min(n2, max);
            }
            else
            {
                int del = -count, last = at + del - 1;
                if (i1 >= at && i2 <= last) return null;
                if (i1 == 1 && i2 == max) return a;
                n1 = i1 < at ? i1 : (i1 <= last ? at : i1 - del);
                n2 = i2 < at ? i2 : (i2 <= last ? at - 1 : i2 - del);
                if (n2 < n1) return null;
            }
            return alongRows ? new Rect(n1, a.C1, n2, a.C2) : new Rect(a.R1, n1, a.R2, n2);
        }

        /// <summary>The used area: every stored cell with content or its own format. Null for an empty sheet.</summary>
        public Rect? UsedRect()
        {
            bool any = false;
            int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
            foreach (KeyValuePair<long, Cell> kv in Cells)
            {
                if (!kv.Value.HasContent && kv.Value.Style == null) continue;
                int r = RowOf(kv.Key), c = ColOf(kv.Key);
                any = true;
                r1 = Math.Min(r1, r); r2 = Math.Max(r2, r); c1 = Math.Min(c1, c); c2 = Math.Max(c2, c);
            }
            foreach (Rect m in Merges) { any = true; r1 = Math.Min(r1, m.R1); r2 = Math.Max(r2, m.R2); c1 = Math.Min(c1, m.C1); c2 = Math.Max(c2, m.C2); }
            if (!any) return null;
            return new Rect(r1, c1, r2, c2);
        }
    }

    /// <summary>A1 addresses: column letters and "A1", "A1:B2", "A:A", "1:2".</summary>
    internal static class A1
    {
        public static string ColName(int c)
        {
            string s = "";
            while (c > 0) { int m = (c - 1) % 26; s = (char)('A' + m) + s; c = (c - 1) / 26; }
            return s;
        }

        public static int ColIndex(string letters)
        {
            int c = 0;
            foreach (char ch in letters.ToUpperInvariant()) c = c * 26 + (ch - 'A' + 1);
            return c;
        }

        public static string Address(Rect a, bool absolute)
        {
            string d = absolute ? "$" : "";
            if (a.IsEntireCols && !a.IsEntireRows) return d + ColName(a.C1) + ":" + d + ColName(a.C2);
            if (a.IsEntireRows && !a.IsEntireCols) return d + a.R1 + ":" + d + a.R2;
            string first = d + ColName(a.C1) + d + a.R1;
            if (a.R1 == a.R2 && a.C1 == a.C2) return first;
            return first + ":" + d + ColName(a.C2) + d + a.R2;
        }

        private static readonly System.Text.RegularExpressions.Regex sCell =
            new System.Text.RegularExpressions.Regex(@"^\$?([A-Za-z]{1,3})\$?(\d+)$");
        private static readonly System.Text.RegularExpressions.Regex sCol =
            new System.Text.RegularExpressions.Regex(@"^\$?([A-Za-z]{1,3})$");
        private static readonly System.Text.RegularExpressions.Regex sRow =
            new System.Text.RegularExpressions.Regex(@"^\$?(\d+)$");

        /// <summary>Parses one area ("A1", "B2:C5", "A:C", "1:2"). Throws for anything else.</summary>
        public static Rect ParseArea(string text)
        {
            string t = text.Trim();
            int bang = t.LastIndexOf('!');
            if (bang >= 0) t = t.Substring(bang + 1);
            string[] parts = t.Split(':');
            if (parts.Length == 1)
            {
                System.Text.RegularExpressions.Match m = sCell.Match(parts[0]);
                if (!m.Success) throw Bad(text);
                int r = int.Parse(m.Groups[2].Value), c = ColIndex(m.Groups[1].Value);
                Check(r, c, text);
                return new Rect(r, c, r, c);
            }
            if (parts.Length != 2) throw Bad(text);
            System.Text.RegularExpressions.Match a = sCell.Match(parts[0]), b = sCell.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int r1 = int.Parse(a.Groups[2].Value), c1 = ColIndex(a.Groups[1].Value);
                int r2 = int.Parse(b.Groups[2].Value), c2 = ColIndex(b.Groups[1].Value);
                Check(r1, c1, text); Check(r2, c2, text);
                return new Rect(r1, c1, r2, c2);
            }
            a = sCol.Match(parts[0]); b = sCol.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int c1 = ColIndex(a.Groups[1].Value), c2 = ColIndex(b.Groups[1].Value);
                Check(1, c1, text); Check(1, c2, text);
                return new Rect(1, c1, Limits.MaxRow, c2);
            }
            a = sRow.Match(parts[0]); b = sRow.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int r1 = int.Parse(a.Groups[1].Value), r2 = int.Parse(b.Groups[1].Value);
                Check(r1, 1, text); Check(r2, 1, text);
                return new Rect(r1, 1, r2, Limits.MaxCol);
            }
            throw Bad(text);
        }

        private static void Check(int r, int c, string text)
        {
            if (r < 1 || r > Limits.MaxRow || c < 1 || c > Limits.MaxCol) throw Bad(text);
        }

        private static Exception Bad(string text)
        {
            return new System.Runtime.InteropServices.COMException("Exception from HRESULT: 0x800A03EC (bad range address '" + text + "')", unchecked((int)0x800A03EC));
        }
    }
}
