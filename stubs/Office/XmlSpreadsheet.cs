// Stand-in for Excel's XML Spreadsheet 2003 file format (internal): the workbooks of the Excel stand-in
// are opened from and saved to these files, whatever their extension (the shipped "CooWire Template.xls"
// is one).
//
// FORMAT READ AND WRITTEN (namespaces: default and ss: = urn:schemas-microsoft-com:office:spreadsheet,
// o: = urn:schemas-microsoft-com:office:office, x: = urn:schemas-microsoft-com:office:excel):
//
// <?xml version="1.0"?><?mso-application progid="Excel.Sheet"?>
// <Workbook xmlns="urn:schemas-microsoft-com:office:spreadsheet" xmlns:o="..office" xmlns:x="..excel" xmlns:ss="..spreadsheet">
//  <DocumentProperties xmlns="urn:schemas-microsoft-com:office:office">
//    <Keywords>..</Keywords> <Title>..</Title> <Author>..</Author>       (Workbook.Keywords/Title/Author)
//  </DocumentProperties>
//  <ExcelWorkbook xmlns="urn:schemas-microsoft-com:office:excel"><ActiveSheet>0</ActiveSheet></ExcelWorkbook>
//                                                          (0-based position of the active sheet; optional)
//  <Styles>
//   <Style ss:ID="Default" ss:Name="Normal"> ... </Style>  (the format of cells that name no style)
//   <Style ss:ID="s21" ss:Parent="Default">               (ss:Parent optional: starts from that style)
//    <Alignment ss:Horizontal="Left|Center|Right|Fill|Justify|CenterAcrossSelection|Distributed"
//               ss:Vertical="Top|Center|Bottom|Justify|Distributed" ss:WrapText="1"/>
//    <Borders><Border ss:Position="Left|Top|Right|Bottom|DiagonalLeft|DiagonalRight"
//               ss:LineStyle="Continuous|Dash|Dot|Double|DashDot|DashDotDot|SlantDashDot" ss:Weight="0|1|2|3"
//               ss:Color="#RRGGBB"/></Borders>          (weight 0 hairline, 1 thin, 2 medium, 3 thick)
//    <Font ss:FontName="Arial" ss:Size="10" ss:Bold="1" ss:Italic="1" ss:Underline="Single|Double" ss:Color="#RRGGBB"/>
//    <Interior ss:Color="#RRGGBB" ss:Pattern="Solid"/>    (fill colour)
//    <NumberFormat ss:Format="@"/>                        (Excel format text: @ = text, 0.00, 0%, yyyy-mm-dd ...;
//                                                          also the names General, General Number, Fixed, Standard,
//                                                          Percent, Short Date, Long Time ...)
//    <Protection ss:Protected="0"/>                       (0 = cell not locked; cells are locked by default)
//   </Style>
//  </Styles>
//  <Worksheet ss:Name="Config" ss:Protected="1">          (tab name; ss:Protected="1" = sheet protected)
//   <Table ss:DefaultColumnWidth="48" ss:DefaultRowHeight="12.75" ss:StyleID="s21">   (points; all optional;
//                                                          StyleID = the format of the sheet's other cells)
//    <Column ss:Index="2" ss:Span="3" ss:Width="120" ss:Hidden="1" ss:StyleID="s21"/>
//                                                          (width in points; Span = this many more columns alike)
//    <Row ss:Index="5" ss:Height="25.5" ss:Hidden="1" ss:StyleID="s21">   (Index optional: next row)
//     <Cell ss:Index="3" ss:StyleID="s21" ss:MergeAcross="2" ss:MergeDown="1"
//           ss:Formula="=COUNTIF(Data!C[2],&quot;Done&quot;)" ss:HRef="http://..|#Sheet!A1|" x:HRefScreenTip="..">
//      <Data ss:Type="String|Number|Boolean|DateTime|Error">value</Data>
//     </Cell>                                              (Index optional: next column; a merge's top-left cell
//                                                          carries MergeAcross/MergeDown = extra columns/rows;
//                                                          formulas are R1C1; ss:HRef present (even "") = a
//                                                          hyperlink on the cell, "#.." = sub-address; text with
//                                                          line breaks as &#10;)
//    </Row>
//   </Table>
//   <WorksheetOptions xmlns="urn:schemas-microsoft-com:office:excel">
//    <CodeName>Sheet1</CodeName>                          (the sheet's code name, CodeName/_CodeName; this element
//                                                          is the stand-in's own: XML Spreadsheet keeps no VBA names.
//                                                          Without it a sheet gets Sheet1, Sheet2, ...)
//    <Visible>SheetHidden|SheetVeryHidden</Visible>       (absent = visible)
//    <Selected/>                                          (the active sheet, when ExcelWorkbook/ActiveSheet is absent)
//    <ProtectObjects>True</ProtectObjects><ProtectScenarios>True</ProtectScenarios>
//    <AllowFormatCells/> <AllowSizeCols/> <AllowSizeRows/> <AllowInsertCols/> <AllowInsertRows/>
//    <AllowInsertHyperlinks/> <AllowDeleteCols/> <AllowDeleteRows/> <AllowSort/> <AllowFilter/> <AllowUsePivotTables/>
//                                                          (what a protected sheet still allows)
//   </WorksheetOptions>
//   <DataValidation xmlns="urn:schemas-microsoft-com:office:excel">   (validation lists: kept and moved with
//    <Range>R3C5:R500C5</Range><Type>List</Type><Value>&quot;Yes,No&quot;</Value>   rows/columns, not enforced)
//   </DataValidation>
//  </Worksheet>
// </Workbook>
//
// Not kept: charts (the format has none; Excel drops them too), named ranges, comments, sheet passwords.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    /// <summary>
    /// Reads and writes whole workbooks as XML Spreadsheet 2003. Load resolves the styles first,
    /// following ss:Parent chains into cloned CellStyle values. It then reads each Worksheet's
    /// table, options, protection and validations, and finally gives duplicate code names new ones
    /// and picks a visible active sheet. Save makes a dry pass over every sheet into a null stream,
    /// so that idOf collects each distinct style under an ID before the Styles element has to be
    /// written. It then writes the styles ahead of the sheets to a .tmp file that replaces the
    /// target. Colours are swapped between #RRGGBB and Excel's BGR integers, and formulas between
    /// A1 in memory and R1C1 in the file.
    /// </summary>
    internal static class XmlSpreadsheet
    {
        public const string NsSS = "urn:schemas-microsoft-com:office:spreadsheet";
        public const string NsO = "urn:schemas-microsoft-com:office:office";
        public const string NsX = "urn:schemas-microsoft-com:office:excel";

        private static readonly string[] sPositions = { "Left", "7", "Top", "8", "Bottom", "9", "Right", "10", "DiagonalLeft", "5", "DiagonalRight", "6" };
        private static readonly string[] sLineStyles = { "Continuous", "1", "Dash", "-4115", "Dot", "-4118", "Double", "-4119", "DashDot", "4", "DashDotDot", "5", "SlantDashDot", "13" };
        private static readonly string[] sHAlign = { "Left", "-4131", "Center", "-4108", "Right", "-4152", "Fill", "5", "Justify", "-4130", "CenterAcrossSelection", "7", "Distributed", "-4117", "General", "1" };
        private static readonly string[] sVAlign = { "Top", "-4160", "Center", "-4108", "Bottom", "-4107", "Justify", "-4130", "Distributed", "-4117" };
        private static readonly string[] sWeights = { "0", "1", "1", "2", "2", "-4138", "3", "4" };
        private static readonly string[] sNamedFormats =
        {
            "General", "General", "General Number", "General", "Fixed", "0.00", "Standard", "#,##0.00", "Percent", "0.00%",
            "Scientific", "0.00E+00", "Short Date", "m/d/yyyy", "Medium Date", "d-mmm-yy", "Long Date", "dddd, mmmm d, yyyy",
            "General Date", "m/d/yyyy h:mm", "Short Time", "h:mm", "Medium Time", "h:mm AM/PM", "Long Time", "h:mm:ss",
            "Currency", "$#,##0.00", "Yes/No", "\"Yes\";\"Yes\";\"No\"", "True/False", "\"True\";\"True\";\"False\"", "On/Off", "\"On\";\"On\";\"Off\""
        };

        private static string Map(string[] pairs, string key, bool forward)
        {
            for (int i = 0; i < pairs.Length; i += 2)
            {
                if (forward && string.Equals(pairs[i], key, StringComparison.OrdinalIgnoreCase)) return pairs[i + 1];
                if (!forward && pairs[i + 1] == key) return pairs[i];
            }
            return null;
        }

        private static string Attr(XmlElement e, string name, string ns = NsSS)
        {
            XmlAttribute a = e.GetAttributeNode(name, ns);
            return a == null ? null : a.Value;
        }

        private static int ColorFromHex(string hex)
        {
            string h = hex.Trim().TrimStart('#');
            int rgb = int.Parse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return ((rgb & 0xFF) << 16) | (rgb & 0xFF00) | ((rgb >> 16) & 0xFF);
        }

        private static string HexFromColor(object excelColor)
        {
            int c = Convert.ToInt32(excelColor, CultureInfo.InvariantCulture) & 0xFFFFFF;
            int rgb = ((c & 0xFF) << 16) | (c & 0xFF00) | ((c >> 16) & 0xFF);
            return "#" + rgb.ToString("X6", CultureInfo.InvariantCulture);
        }

        #region load
        public static Workbook Load(Microsoft.Office.Interop.Excel.Application app, string path)
        {
            XmlDocument doc = new XmlDocument();
            try { doc.Load(path); }
            catch (XmlException e)
            {
                throw new System.Runtime.InteropServices.COMException("Excel cannot open the file '" + Path.GetFileName(path) +
                    "' because the file format or file extension is not valid (" + e.Message + ").", unchecked((int)0x800A03EC));
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ss", NsSS); ns.AddNamespace("o", NsO); ns.AddNamespace("x", NsX);
            XmlElement root = doc.DocumentElement;
            if (root == null || root.LocalName != "Workbook" || root.NamespaceURI != NsSS)
                throw new System.Runtime.InteropServices.COMException("Excel cannot open the file '" + Path.GetFileName(path) +
                    "' because the file format or file extension is not valid.", unchecked((int)0x800A03EC));

            Workbook wb = new Workbook(app);
            XmlElement props = root.SelectSingleNode("o:DocumentProperties", ns) as XmlElement;
            if (props != null)
            {
                XmlNode k = props.SelectSingleNode("o:Keywords", ns); if (k != null) wb.Keywords = k.InnerText;
                XmlNode t = props.SelectSingleNode("o:Title", ns); if (t != null) wb.Title = t.InnerText;
                XmlNode a = props.SelectSingleNode("o:Author", ns); if (a != null) wb.Author = a.InnerText;
            }

            // styles
            Dictionary<string, XmlElement> styleEls = new Dictionary<string, XmlElement>();
            foreach (XmlElement s in root.SelectNodes("ss:Styles/ss:Style", ns)) styleEls[Attr(s, "ID") ?? ""] = s;
            Dictionary<string, CellStyle> styles = new Dictionary<string, CellStyle>();
            Func<string, CellStyle> resolve = null;
            resolve = id =>
            {
                CellStyle cs;
                if (styles.TryGetValue(id, out cs)) return cs;
                XmlElement e;
                if (!styleEls.TryGetValue(id, out e)) return id == "Default" ? CellStyle.CreateDefault() : resolve("Default");
                styles[id] = CellStyle.CreateDefault(); // guards against a cycle of parents
                string parent = Attr(e, "Parent");
                CellStyle baseStyle = id == "Default" ? CellStyle.CreateDefault() : resolve(parent ?? "Default");
                cs = baseStyle.Clone();
                ReadStyle(e, cs, ns);
                styles[id] = cs;
                return cs;
            };
            CellStyle defaultStyle = resolve("Default");

            int position = 0, active = -1;
            XmlNode activeNode = root.SelectSingleNode("x:ExcelWorkbook/x:ActiveSheet", ns);
            if (activeNode != null) active = int.Parse(activeNode.InnerText, CultureInfo.InvariantCulture);

            foreach (XmlElement wsEl in root.SelectNodes("ss:Worksheet", ns))
            {
                Worksheet ws = wb.AddSheet(null, null, Attr(wsEl, "Name") ?? ("Sheet" + (position + 1)));
                SheetData d = ws.Data;
                d.DefaultStyle = defaultStyle.Clone();
                XmlElement opts = wsEl.SelectSingleNode("x:WorksheetOptions", ns) as XmlElement;
                XmlElement table = wsEl.SelectSingleNode("ss:Table", ns) as XmlElement;
                if (table != null) ReadTable(table, ws, d, styles, resolve, ns);

                if (opts != null)
                {
                    XmlNode cn = opts.SelectSingleNode("x:CodeName", ns);
                    if (cn != null && cn.InnerText.Trim().Length > 0) ws._CodeName = cn.InnerText.Trim();
                    XmlNode vis = opts.SelectSingleNode("x:Visible", ns);
                    if (vis != null)
                    {
                        string v = vis.InnerText.Trim();
                        if (v == "SheetHidden") ws.SetVisibleRaw(XlSheetVisibility.xlSheetHidden);
                        else if (v == "SheetVeryHidden") ws.SetVisibleRaw(XlSheetVisibility.xlSheetVeryHidden);
                    }
                    if (active < 0 && opts.SelectSingleNode("x:Selected", ns) != null) active = position;
                }
                if (Attr(wsEl, "Protected") == "1")
                {
                    ws.SetProtectionRaw(true, null);
                    if (opts != null)
                    {
                        Func<string, bool> has = n => opts.SelectSingleNode("x:" + n, ns) != null;
                        ws.AllowFormattingCells = has("AllowFormatCells");
                        ws.AllowFormattingColumns = has("AllowSizeCols");
                        ws.AllowFormattingRows = has("AllowSizeRows");
                        ws.AllowInsertingColumns = has("AllowInsertCols");
                        ws.AllowInsertingRows = has("AllowInsertRows");
                        ws.AllowInsertingHyperlinks = has("AllowInsertHyperlinks");
                        ws.AllowDeletingColumns = has("AllowDeleteCols");
                        ws.AllowDeletingRows = has("AllowDeleteRows");
                        ws.AllowSorting = has("AllowSort");
                        ws.AllowFiltering = has("AllowFilter");
                        ws.AllowUsingPivotTables = has("AllowUsePivotTables");
                    }
                }

                foreach (XmlElement dv in wsEl.SelectNodes("x:DataValidation", ns))
                {
                    ValidationData v = new ValidationData();
                    foreach (XmlNode child in dv.ChildNodes)
                    {
                        XmlElement ce = child as XmlElement;
                        if (ce == null) continue;
                        if (ce.LocalName == "Range") v.Areas.AddRange(ParseRcAreas(ce.InnerText));
                        else v.Settings.Add(ce);
                    }
                    if (v.Areas.Count > 0) d.Validations.Add(v);
                }
                position++;
            }
            // code names: the ones in the file, Sheet1.. for the others
            foreach (Worksheet ws in wb.SheetList)
            {
                int same = 0;
                foreach (Worksheet o in wb.SheetList) if (string.Equals(o.CodeName, ws.CodeName, StringComparison.OrdinalIgnoreCase)) same++;
                if (same > 1 && !CodeNameFromFile(root, ws, ns)) ws._CodeName = wb.NewCodeName();
            }
            if (wb.SheetList.Count == 0)
                throw new System.Runtime.InteropServices.COMException("The file '" + Path.GetFileName(path) + "' has no worksheet.", unchecked((int)0x800A03EC));
            Worksheet act = active >= 0 && active < wb.SheetList.Count ? wb.SheetList[active] : wb.SheetList[0];
            if (act.Visible != XlSheetVisibility.xlSheetVisible)
                foreach (Worksheet w in wb.SheetList) if (w.Visible == XlSheetVisibility.xlSheetVisible) { act = w; break; }
            wb.SetActiveSheet(act);
            return wb;
        }

        private static bool CodeNameFromFile(XmlElement root, Worksheet ws, XmlNamespaceManager ns)
        {
            foreach (XmlElement wsEl in root.SelectNodes("ss:Worksheet", ns))
                if (Attr(wsEl, "Name") == ws.Name) return wsEl.SelectSingleNode("x:WorksheetOptions/x:CodeName", ns) != null;
            return false;
        }

        /// <summary>Areas from R1C1 text such as "R3C5:R500C5,R2C1,C7".</summary>
        private static IEnumerable<Rect> ParseRcAreas(string text)
        {
            List<Rect> list = new List<Rect>();
            foreach (string part in text.Split(','))
            {
                if (part.Trim().Length == 0) continue;
                List<Token> t = Formula.Tokenize(part.Trim(), true, 1, 1);
                foreach (Token tok in t) if (tok.Kind == TokKind.Ref && !tok.Ref.IsError) list.Add(tok.Ref.Area);
            }
            return list;
        }

        private static void ReadStyle(XmlElement e, CellStyle cs, XmlNamespaceManager ns)
        {
            foreach (XmlNode n in e.ChildNodes)
            {
                XmlElement c = n as XmlElement;
                if (c == null) continue;
                string v;
                switch (c.LocalName)
                {
                    case "Alignment":
                        if ((v = Attr(c, "Horizontal")) != null && Map(sHAlign, v, true) != null) cs.Set("HorizontalAlignment", int.Parse(Map(sHAlign, v, true)));
                        if ((v = Attr(c, "Vertical")) != null && Map(sVAlign, v, true) != null) cs.Set("VerticalAlignment", int.Parse(Map(sVAlign, v, true)));
                        if ((v = Attr(c, "WrapText")) != null) cs.Set("WrapText", v == "1");
                        break;
                    case "Borders":
                        foreach (XmlElement b in c.SelectNodes("ss:Border", ns))
                        {
                            string pos = Map(sPositions, Attr(b, "Position") ?? "", true);
                            if (pos == null) continue;
                            string ls = Map(sLineStyles, Attr(b, "LineStyle") ?? "Continuous", true);
                            if (ls == null) continue;
                            cs.Set("Border." + pos + ".LineStyle", int.Parse(ls));
                            cs.Set("Border." + pos + ".Weight", int.Parse(Map(sWeights, Attr(b, "Weight") ?? "1", true) ?? "2"));
                            if ((v = Attr(b, "Color")) != null) cs.Set("Border." + pos + ".Color", ColorFromHex(v));
                        }
                        break;
                    case "Font":
                        if ((v = Attr(c, "FontName")) != null) cs.Set("Font.Name", v);
                        if ((v = Attr(c, "Size")) != null) cs.Set("Font.Size", double.Parse(v, CultureInfo.InvariantCulture));
                        if ((v = Attr(c, "Bold")) != null) cs.Set("Font.Bold", v == "1");
                        if ((v = Attr(c, "Italic")) != null) cs.Set("Font.Italic", v == "1");
                        // Any value other than Double or None, the accounting underlines included,
                        // becomes a single underline here, whereas Excel keeps the accounting
                        // styles.
                        if ((v = Attr(c, "Underline")) != null) cs.Set("Font.Underline", v == "Double" ? -4119 : v == "None" ? -4142 : 2);
                        if ((v = Attr(c, "Color")) != null && v.StartsWith("#")) cs.Set("Font.Color", ColorFromHex(v));
                        break;
                    case "Interior":
                        // Any fill pattern other than None is kept here as a plain fill in the
                        // given colour and is saved back as Solid, whereas Excel keeps the
                        // pattern.
                        if ((v = Attr(c, "Color")) != null && v.StartsWith("#") && Attr(c, "Pattern") != "None") cs.Set("Interior.Color", ColorFromHex(v));
                        break;
                    case "NumberFormat":
                        v = Attr(c, "Format");
                        cs.Set("NumberFormat", string.IsNullOrEmpty(v) ? "General" : (Map(sNamedFormats, v, true) ?? v));
                        break;
                    case "Protection":
                        if ((v = Attr(c, "Protected")) != null) cs.Set("Locked", v != "0");
                        break;
                }
            }
        }

        private static void ReadTable(XmlElement table, Worksheet ws, SheetData d, Dictionary<string, CellStyle> styles,
            Func<string, CellStyle> resolve, XmlNamespaceManager ns)
        {
            string v;
            if ((v = Attr(table, "DefaultColumnWidth")) != null) d.DefaultColumnWidth = SheetData.PointsToWidth(double.Parse(v, CultureInfo.InvariantCulture));
            if ((v = Attr(table, "DefaultRowHeight")) != null) d.DefaultRowHeight = double.Parse(v, CultureInfo.InvariantCulture);
            if ((v = Attr(table, "StyleID")) != null) d.DefaultStyle = resolve(v).Clone();
            int col = 0;
            foreach (XmlElement ce in table.SelectNodes("ss:Column", ns))
            {
                col = Attr(ce, "Index") != null ? int.Parse(Attr(ce, "Index")) : col + 1;
                int span = Attr(ce, "Span") != null ? int.Parse(Attr(ce, "Span")) : 0;
                for (int c = col; c <= col + span && c <= Limits.MaxCol; c++)
                {
                    LineInfo li = d.Line(false, c);
                    if ((v = Attr(ce, "Width")) != null) li.Size = SheetData.PointsToWidth(double.Parse(v, CultureInfo.InvariantCulture));
                    if (Attr(ce, "Hidden") == "1") li.Hidden = true;
                    if ((v = Attr(ce, "StyleID")) != null) li.Style = resolve(v).Clone();
                }
                col += span;
            }
            int row = 0;
            foreach (XmlElement re in table.SelectNodes("ss:Row", ns))
            {
                row = Attr(re, "Index") != null ? int.Parse(Attr(re, "Index")) : row + 1;
                int span = Attr(re, "Span") != null ? int.Parse(Attr(re, "Span")) : 0;
                for (int r = row; r <= row + span; r++)
                {
                    if ((v = Attr(re, "Height")) != null) d.Line(true, r).Size = double.Parse(v, CultureInfo.InvariantCulture);
                    if (Attr(re, "Hidden") == "1") d.Line(true, r).Hidden = true;
                    if ((v = Attr(re, "StyleID")) != null) d.Line(true, r).Style = resolve(v).Clone();
                }
                int c = 0;
                foreach (XmlElement cellEl in re.SelectNodes("ss:Cell", ns))
                {
                    c = Attr(cellEl, "Index") != null ? int.Parse(Attr(cellEl, "Index")) : c + 1;
                    Cell cell = d.GetOrCreate(row, c);
                    if ((v = Attr(cellEl, "StyleID")) != null) cell.Style = resolve(v).Clone();
                    XmlElement data = cellEl.SelectSingleNode("ss:Data", ns) as XmlElement;
                    if (data != null) cell.Value = ReadData(data);
                    if ((v = Attr(cellEl, "Formula")) != null && v.Length > 1)
                    {
                        try { cell.Formula = Formula.FromR1C1(v, row, c); }
                        catch (FormatException) { cell.Formula = v; }
                    }
                    int across = Attr(cellEl, "MergeAcross") != null ? int.Parse(Attr(cellEl, "MergeAcross")) : 0;
                    int down = Attr(cellEl, "MergeDown") != null ? int.Parse(Attr(cellEl, "MergeDown")) : 0;
                    if (across > 0 || down > 0) d.Merges.Add(new Rect(row, c, row + down, c + across));
                    if ((v = Attr(cellEl, "HRef")) != null)
                    {
                        HyperlinkData h = new HyperlinkData { Anchor = new Rect(row, c, row, c) };
                        if (v.StartsWith("#")) h.SubAddress = v.Substring(1); else h.Address = v;
                        h.ScreenTip = Attr(cellEl, "HRefScreenTip", NsX) ?? "";
                        d.Links.Add(h);
                    }
                    if (!cell.HasContent && cell.Style == null) d.Cells.Remove(SheetData.Key(row, c));
                    c += across;
                }
                row += span;
            }
        }

        private static object ReadData(XmlElement data)
        {
            string type = Attr(data, "Type") ?? "String";
            string text = data.InnerText;
            switch (type)
            {
                case "Number":
                    double d;
                    if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                    return text;
                case "Boolean": return text.Trim() == "1" || text.Trim().Equals("TRUE", StringComparison.OrdinalIgnoreCase);
                case "DateTime":
                    DateTime dt;
                    // A date becomes its OLE Automation serial number here, and Save writes it
                    // back with Type Number, whereas Excel writes date-formatted cells with Type
                    // DateTime.
                    if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) return dt.ToOADate();
                    return text;
                case "Error": return (object)XlError.FromText(text.Trim()) ?? text;
                default: return text;
            }
        }
        #endregion

        #region save
        public static void Save(Workbook wb, string path)
        {
            Dictionary<string, string> styleIds = new Dictionary<string, string>();
            List<KeyValuePair<string, CellStyle>> styleList = new List<KeyValuePair<string, CellStyle>>();
            CellStyle standard = CellStyle.CreateDefault();
            styleIds[standard.Key()] = "Default";
            styleList.Add(new KeyValuePair<string, CellStyle>("Default", standard));
            Func<CellStyle, string> idOf = cs =>
            {
                string k = cs.Key(), id;
                if (!styleIds.TryGetValue(k, out id))
                {
                    id = "s" + (20 + styleList.Count);
                    styleIds[k] = id;
                    styleList.Add(new KeyValuePair<string, CellStyle>(id, cs));
                }
                return id;
            };

            // A first pass over the sheets collects the styles they use.
            using (XmlWriter dry = XmlWriter.Create(Stream.Null))
            {
                dry.WriteStartElement("x");
                foreach (Worksheet ws in wb.SheetList) WriteSheet(dry, wb, ws, idOf);
                dry.WriteEndElement();
            }

            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), NewLineHandling = NewLineHandling.Entitize };
            string tmp = path + ".tmp";
            using (XmlWriter w = XmlWriter.Create(tmp, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("", "Workbook", NsSS);
                w.WriteAttributeString("xmlns", "", null, NsSS);
                w.WriteAttributeString("xmlns", "o", null, NsO);
                w.WriteAttributeString("xmlns", "x", null, NsX);
                w.WriteAttributeString("xmlns", "ss", null, NsSS);

                w.WriteStartElement("", "DocumentProperties", NsO);
                if (!string.IsNullOrEmpty(wb.Title)) w.WriteElementString("", "Title", NsO, wb.Title);
                if (!string.IsNullOrEmpty(wb.Author)) w.WriteElementString("", "Author", NsO, wb.Author);
                if (!string.IsNullOrEmpty(wb.Keywords)) w.WriteElementString("", "Keywords", NsO, wb.Keywords);
                w.WriteEndElement();

                w.WriteStartElement("", "ExcelWorkbook", NsX);
                w.WriteElementString("", "ActiveSheet", NsX, Math.Max(0, wb.SheetList.IndexOf(wb.ActiveSheet as Worksheet)).ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();

                w.WriteStartElement("", "Styles", NsSS);
                foreach (KeyValuePair<string, CellStyle> kv in styleList) WriteStyle(w, kv.Key, kv.Value);
                w.WriteEndElement();

                foreach (Worksheet ws in wb.SheetList) WriteSheet(w, wb, ws, idOf);
                w.WriteEndElement();
                w.WriteEndDocument();
            }
            if (File.Exists(path)) File.Delete(path);
            File.Move(tmp, path);
        }

        private static void WriteStyle(XmlWriter w, string id, CellStyle cs)
        {
            w.WriteStartElement("", "Style", NsSS);
            w.WriteAttributeString("ss", "ID", NsSS, id);
            if (id == "Default") w.WriteAttributeString("ss", "Name", NsSS, "Normal");

            w.WriteStartElement("", "Alignment", NsSS);
            string h = Map(sHAlign, Convert.ToString(cs.Get("HorizontalAlignment"), CultureInfo.InvariantCulture), false);
            if (h != null && h != "General") w.WriteAttributeString("ss", "Horizontal", NsSS, h);
            w.WriteAttributeString("ss", "Vertical", NsSS, Map(sVAlign, Convert.ToString(cs.Get("VerticalAlignment"), CultureInfo.InvariantCulture), false) ?? "Bottom");
            if (true.Equals(cs.Get("WrapText"))) w.WriteAttributeString("ss", "WrapText", NsSS, "1");
            w.WriteEndElement();

            bool bordersOpen = false;
            foreach (int pos in new[] { 7, 8, 10, 9, 5, 6 })
            {
                object ls = cs.Get("Border." + pos + ".LineStyle");
                if (ls == null || Convert.ToInt32(ls) == -4142) continue;
                string name = Map(sLineStyles, Convert.ToString(ls, CultureInfo.InvariantCulture), false);
                if (name == null) continue;
                if (!bordersOpen) { w.WriteStartElement("", "Borders", NsSS); bordersOpen = true; }
                w.WriteStartElement("", "Border", NsSS);
                w.WriteAttributeString("ss", "Position", NsSS, Map(sPositions, pos.ToString(CultureInfo.InvariantCulture), false));
                w.WriteAttributeString("ss", "LineStyle", NsSS, name);
                object wt = cs.Get("Border." + pos + ".Weight");
                w.WriteAttributeString("ss", "Weight", NsSS, Map(sWeights, Convert.ToString(wt ?? 2, CultureInfo.InvariantCulture), false) ?? "1");
                object col = cs.Get("Border." + pos + ".Color");
                if (col != null) w.WriteAttributeString("ss", "Color", NsSS, HexFromColor(col));
                w.WriteEndElement();
            }
            if (bordersOpen) w.WriteEndElement();

            w.WriteStartElement("", "Font", NsSS);
            w.WriteAttributeString("ss", "FontName", NsSS, Convert.ToString(cs.Get("Font.Name")));
            w.WriteAttributeString("ss", "Size", NsSS, Convert.ToString(cs.Get("Font.Size"), CultureInfo.InvariantCulture));
            if (true.Equals(cs.Get("Font.Bold"))) w.WriteAttributeString("ss", "Bold", NsSS, "1");
            if (true.Equals(cs.Get("Font.Italic"))) w.WriteAttributeString("ss", "Italic", NsSS, "1");
            int ul = Convert.ToInt32(cs.Get("Font.Underline"));
            if (ul == 2) w.WriteAttributeString("ss", "Underline", NsSS, "Single");
            if (ul == -4119) w.WriteAttributeString("ss", "Underline", NsSS, "Double");
            object fc = cs.Get("Font.Color");
            if (fc != null && Convert.ToInt32(fc) != 0) w.WriteAttributeString("ss", "Color", NsSS, HexFromColor(fc));
            w.WriteEndElement();

            object ic = cs.Get("Interior.Color");
            if (ic != null)
            {
                w.WriteStartElement("", "Interior", NsSS);
                w.WriteAttributeString("ss", "Color", NsSS, HexFromColor(ic));
                w.WriteAttributeString("ss", "Pattern", NsSS, "Solid");
                w.WriteEndElement();
            }
            string nf = Convert.ToString(cs.Get("NumberFormat"));
            if (!string.IsNullOrEmpty(nf) && nf != "General")
            {
                w.WriteStartElement("", "NumberFormat", NsSS);
                w.WriteAttributeString("ss", "Format", NsSS, nf);
                w.WriteEndElement();
            }
            if (false.Equals(cs.Get("Locked")))
            {
                w.WriteStartElement("", "Protection", NsSS);
                w.WriteAttributeString("ss", "Protected", NsSS, "0");
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        private static string Num(double d) { return d.ToString("R", CultureInfo.InvariantCulture); }

        private static void WriteSheet(XmlWriter w, Workbook wb, Worksheet ws, Func<CellStyle, string> idOf)
        {
            SheetData d = ws.Data;
            w.WriteStartElement("", "Worksheet", NsSS);
            w.WriteAttributeString("ss", "Name", NsSS, ws.Name);
            if (ws.ProtectContents) w.WriteAttributeString("ss", "Protected", NsSS, "1");

            w.WriteStartElement("", "Table", NsSS);
            if (d.DefaultColumnWidth != 8.43) w.WriteAttributeString("ss", "DefaultColumnWidth", NsSS, Num(SheetData.WidthToPoints(d.DefaultColumnWidth)));
            if (d.DefaultRowHeight != 12.75) w.WriteAttributeString("ss", "DefaultRowHeight", NsSS, Num(d.DefaultRowHeight));

            // A sheet whose own default format differs (e.g. all cells unlocked) keeps it on its table.
            if (d.DefaultStyle.Key() != CellStyle.CreateDefault().Key()) w.WriteAttributeString("ss", "StyleID", NsSS, idOf(d.DefaultStyle));
            int maxCol = 0;
            foreach (int c in d.Cols.Keys) maxCol = Math.Max(maxCol, c);
            for (int c = 1; c <= maxCol; c++)
            {
                LineInfo li;
                d.Cols.TryGetValue(c, out li);
                CellStyle cs = li != null ? li.Style : null;
                if (li == null && cs == null) continue;
                w.WriteStartElement("", "Column", NsSS);
                w.WriteAttributeString("ss", "Index", NsSS, c.ToString(CultureInfo.InvariantCulture));
                if (li != null && li.Size.HasValue)
                {
                    w.WriteAttributeString("ss", "AutoFitWidth", NsSS, "0");
                    w.WriteAttributeString("ss", "Width", NsSS, Num(SheetData.WidthToPoints(li.Size.Value)));
                }
                if (li != null && li.Hidden) w.WriteAttributeString("ss", "Hidden", NsSS, "1");
                if (cs != null) w.WriteAttributeString("ss", "StyleID", NsSS, idOf(cs));
                w.WriteEndElement();
            }

            SortedDictionary<int, SortedDictionary<int, Cell>> rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();
            foreach (KeyValuePair<long, Cell> kv in d.Cells)
            {
                int r = SheetData.RowOf(kv.Key), c = SheetData.ColOf(kv.Key);
                SortedDictionary<int, Cell> row;
                if (!rows.TryGetValue(r, out row)) { row = new SortedDictionary<int, Cell>(); rows[r] = row; }
                row[c] = kv.Value;
            }
            foreach (Rect m in d.Merges)
            {
                SortedDictionary<int, Cell> row;
                if (!rows.TryGetValue(m.R1, out row)) { row = new SortedDictionary<int, Cell>(); rows[m.R1] = row; }
                if (!row.ContainsKey(m.C1)) row[m.C1] = new Cell();
            }
            foreach (HyperlinkData h in d.Links)
            {
                SortedDictionary<int, Cell> row;
                if (!rows.TryGetValue(h.Anchor.R1, out row)) { row = new SortedDictionary<int, Cell>(); rows[h.Anchor.R1] = row; }
                if (!row.ContainsKey(h.Anchor.C1)) row[h.Anchor.C1] = new Cell();
            }
            foreach (int r in d.Rows.Keys) if (!rows.ContainsKey(r)) rows[r] = new SortedDictionary<int, Cell>();

            foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in rows)
            {
                int r = row.Key;
                LineInfo li;
                d.Rows.TryGetValue(r, out li);
                w.WriteStartElement("", "Row", NsSS);
                w.WriteAttributeString("ss", "Index", NsSS, r.ToString(CultureInfo.InvariantCulture));
                if (li != null && li.Size.HasValue)
                {
                    w.WriteAttributeString("ss", "AutoFitHeight", NsSS, "0");
                    w.WriteAttributeString("ss", "Height", NsSS, Num(li.Size.Value));
                }
                if (li != null && li.Hidden) w.WriteAttributeString("ss", "Hidden", NsSS, "1");
                if (li != null && li.Style != null) w.WriteAttributeString("ss", "StyleID", NsSS, idOf(li.Style));
                foreach (KeyValuePair<int, Cell> kc in row.Value)
                {
                    int c = kc.Key;
                    Cell cell = kc.Value;
                    Rect? merge = d.MergeAt(r, c);
                    if (merge != null && (merge.Value.R1 != r || merge.Value.C1 != c)) continue; // covered by a merge
                    w.WriteStartElement("", "Cell", NsSS);
                    w.WriteAttributeString("ss", "Index", NsSS, c.ToString(CultureInfo.InvariantCulture));
                    if (merge != null)
                    {
                        if (merge.Value.Cols > 1) w.WriteAttributeString("ss", "MergeAcross", NsSS, (merge.Value.Cols - 1).ToString(CultureInfo.InvariantCulture));
                        if (merge.Value.Rows > 1) w.WriteAttributeString("ss", "MergeDown", NsSS, (merge.Value.Rows - 1).ToString(CultureInfo.InvariantCulture));
                    }
                    if (cell.Style != null) w.WriteAttributeString("ss", "StyleID", NsSS, idOf(cell.Style));
                    if (cell.Formula != null)
                    {
                        string rc;
                        try { rc = Formula.ToR1C1(cell.Formula, r, c); } catch (FormatException) { rc = cell.Formula; }
                        w.WriteAttributeString("ss", "Formula", NsSS, rc);
                    }
                    foreach (HyperlinkData h in d.Links)
                    {
                        if (h.Anchor.R1 != r || h.Anchor.C1 != c) continue;
                        w.WriteAttributeString("ss", "HRef", NsSS, h.Address + (h.SubAddress.Length > 0 ? "#" + h.SubAddress : ""));
                        if (h.ScreenTip.Length > 0) w.WriteAttributeString("x", "HRefScreenTip", NsX, h.ScreenTip);
                        break;
                    }
                    object v = cell.Formula != null ? ws.CellValue(r, c) : cell.Value;
                    if (v != null)
                    {
                        w.WriteStartElement("", "Data", NsSS);
                        if (v is double) { w.WriteAttributeString("ss", "Type", NsSS, "Number"); w.WriteString(Num((double)v)); }
                        else if (v is bool) { w.WriteAttributeString("ss", "Type", NsSS, "Boolean"); w.WriteString((bool)v ? "1" : "0"); }
                        else if (v is XlError) { w.WriteAttributeString("ss", "Type", NsSS, "Error"); w.WriteString(((XlError)v).Text); }
                        else { w.WriteAttributeString("ss", "Type", NsSS, "String"); w.WriteString(v.ToString()); }
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            w.WriteEndElement(); // Table

            w.WriteStartElement("", "WorksheetOptions", NsX);
            w.WriteElementString("", "CodeName", NsX, ws.CodeName);
            if (ws.Visible == XlSheetVisibility.xlSheetHidden) w.WriteElementString("", "Visible", NsX, "SheetHidden");
            if (ws.Visible == XlSheetVisibility.xlSheetVeryHidden) w.WriteElementString("", "Visible", NsX, "SheetVeryHidden");
            if (wb.ActiveSheet == ws) { w.WriteStartElement("", "Selected", NsX); w.WriteEndElement(); }
            if (ws.ProtectContents)
            {
                w.WriteElementString("", "ProtectObjects", NsX, ws.ProtectDrawingObjects ? "True" : "False");
                w.WriteElementString("", "ProtectScenarios", NsX, ws.ProtectScenarios ? "True" : "False");
                Action<bool, string> allow = (f, n) => { if (f) { w.WriteStartElement("", n, NsX); w.WriteEndElement(); } };
                allow(ws.AllowFormattingCells, "AllowFormatCells");
                allow(ws.AllowFormattingColumns, "AllowSizeCols");
                allow(ws.AllowFormattingRows, "AllowSizeRows");
                allow(ws.AllowInsertingColumns, "AllowInsertCols");
                allow(ws.AllowInsertingRows, "AllowInsertRows");
                allow(ws.AllowInsertingHyperlinks, "AllowInsertHyperlinks");
                allow(ws.AllowDeletingColumns, "AllowDeleteCols");
                allow(ws.AllowDeletingRows, "AllowDeleteRows");
                allow(ws.AllowSorting, "AllowSort");
                allow(ws.AllowFiltering, "AllowFilter");
                allow(ws.AllowUsingPivotTables, "AllowUsePivotTables");
            }
            w.WriteEndElement();

            foreach (ValidationData v in d.Validations)
            {
                w.WriteStartElement("", "DataValidation", NsX);
                List<string> areas = new List<string>();
                foreach (Rect a in v.Areas)
                {
                    RefPart p = new RefPart { R1 = a.R1, C1 = a.C1, R2 = a.R2, C2 = a.C2, AbsR1 = true, AbsC1 = true, AbsR2 = true, AbsC2 = true };
                    p.Kind = a.IsEntireCols && !a.IsEntireRows ? RefKind.Cols : a.IsEntireRows && !a.IsEntireCols ? RefKind.Rows : (a.Rows == 1 && a.Cols == 1 ? RefKind.Cell : RefKind.Area);
                    areas.Add(Formula.Serialize(new List<Token> { new Token { Kind = TokKind.Ref, Ref = p } }, true, 1, 1).Substring(1));
                }
                w.WriteElementString("", "Range", NsX, string.Join(",", areas.ToArray()));
                foreach (XmlElement s in v.Settings)
                    w.WriteElementString(s.LocalName, NsX, s.InnerText);
                w.WriteEndElement();
            }
            w.WriteEndElement(); // Worksheet
        }
        #endregion
    }
}
