/*
 * Holds a survey's settings and its field and roster lists, turns the field definitions into XML
 * and back, and keeps page count, survey type and a last-reply timestamp in fixed cells of an
 * Excel config sheet. SummaryReport builds a "Summary" sheet from the "Data" sheet. It maps each
 * Data header name to its column and reads a layout XML from the install directory. It then writes
 * a summary section and one block per field through the row helpers. Those helpers evaluate each
 * templated formula by writing it into the scratch cell W1 and reading the result back.
 * CreateExcelChart draws a chart only for sections where some count row is nonzero.
 * GetAnnouncementEmailBody inserts a logo fragment into the description HTML.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Drawing;

namespace LormeTix
{
    /// <summary>
    /// The properties are plain get/set wrappers with no validation; the list setters replace the
    /// list instance, so a caller still holding the old list will not see later changes made
    /// through this object.
    /// </summary>
    public class Servey
    {
        /// <summary>
        /// Unlike the other string fields, the title has no initializer and starts as null.
        /// </summary>
        private string _Title;

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Instruction = "";

        public string Instruction
        {
            get { return _Instruction; }
            set { _Instruction = value; }
        }

        private string _Description = "";

        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        /// <summary>
        /// Drives GetFieldDefineXML, SetFieldDefineXML and the per-field blocks of SummaryReport,
        /// always walked in list order.
        /// </summary>
        private List<Field> _FieldList = new List<Field>();

        public List<Field> FieldList
        {
            get { return _FieldList; }
            set { _FieldList = value; }
        }

        private string _Attachments = "";

        public string Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }

        private List<Roster> _RosterList = new List<Roster>();

        public List<Roster> RosterList
        {
            get { return _RosterList; }
            set { _RosterList = value; }
        }

        private string _Subject = "";

        public string Subject
        {
            get { return _Subject; }
            set { _Subject = value; }
        }
        private bool _FieldChange = false;

        public bool FieldChange
        {
            get { return _FieldChange; }
            set { _FieldChange = value; }
        }

        private bool _RosterChange = false;

        public bool RosterChange
        {
            get { return _RosterChange; }
            set { _RosterChange = value; }
        }
        private int _Style = 0;

        public int Style
        {
            get { return _Style; }
            set { _Style = value; }
        }

        private string _LogoURL = "";

        public string LogoURL
        {
            get { return _LogoURL; }
            set { _LogoURL = value; }
        }

        private float _LogoWidth = 0f;

        public float LogoWidth
        {
            get { return _LogoWidth; }
            set { _LogoWidth = value; }
        }

        private float _LogoHeight = 0f;

        public float LogoHeight
        {
            get { return _LogoHeight; }
            set { _LogoHeight = value; }
        }

        /// <summary>
        /// Stored in cell C38 of the config sheet by SaveConfigToExcel and LoadConfigFromExcel.
        /// </summary>
        private int _PageCount = 0;

        public int PageCount
        {
            get { return _PageCount; }
            set { _PageCount = value; }
        }

        /// <summary>
        /// Stored in cell C41 of the config sheet by the same two methods.
        /// </summary>
        private int _SurveyType = 0;

        public int SurveyType
        {
            get { return _SurveyType; }
            set { _SurveyType = value; }
        }

        /// <summary>
        /// Written only through the Actived setter; GetAnnouncementEmailBody passes it to Utils to
        /// decide whether the logo fragment is added.
        /// </summary>
        private bool _IsActived = false;

        /// <summary>
        /// Setter only, so the flag can be changed from outside but not read back.
        /// </summary>
        public bool Actived
        {
            set { _IsActived = value; }
        }

        private bool _Anonymous = false;

        public bool Anonymous
        {
            get { return _Anonymous; }
            set { _Anonymous = value; }
        }

        private string _GoogleAppURL = "";

        public string GoogleAppURL { 
            get {return _GoogleAppURL;}
            set { _GoogleAppURL = value;}
        }

        private string _SurveyID = "";

        public string SurveyID { 
            get { return _SurveyID;}
            set { _SurveyID = value;}
        }
        /// <summary>
        /// Builds a FieldList root with one child per field, in list order, from each
        /// Field.ToXMLElement; the nodes are created against the same XmlDocument so they can be
        /// appended. An empty list yields a FieldList element with no children.
        /// </summary>
        public string GetFieldDefineXML()
        {
            XmlDocument objXML = new XmlDocument();
            XmlElement objFieldListNode = objXML.CreateElement("FieldList");
            for (int i = 0; i < _FieldList.Count; i++)
            {
                Field objField = _FieldList[i];
                XmlElement objFieldNode = objField.ToXMLElement(objXML);
                objFieldListNode.AppendChild(objFieldNode);
            }
            objXML.AppendChild(objFieldListNode);
            return objXML.OuterXml;
        }

        /// <summary>
        /// Inverse of GetFieldDefineXML: replaces the whole field list with one new Field per child
        /// of the first FieldList element, in document order.
        /// </summary>
        public void SetFieldDefineXML(string astrXML)
        {
            XmlDocument objXML = new XmlDocument();
            // Parsing happens before the list is cleared, so malformed XML throws while the
            // existing field list is still intact.
            objXML.LoadXml(astrXML);
            _FieldList.Clear();
            XmlNodeList objFieldNodes = objXML.SelectSingleNode("//FieldList").ChildNodes;
            foreach(XmlElement objFieldNode in objFieldNodes)
            {
                Field objField = new Field();
                objField.InitFromXMLElement(objFieldNode);
                _FieldList.Add(objField);
            }
        }

        /// <summary>
        /// Writes both values as strings into C38 and C41; a null sheet means nothing is written.
        /// </summary>
        public void SaveConfigToExcel(Microsoft.Office.Interop.Excel.Worksheet aobjSheetConfig)
        {
            if (aobjSheetConfig == null)
            {
                return;
            }
            Range objRangePageCount = aobjSheetConfig.get_Range("C38",Type.Missing);
            if (objRangePageCount != null)
            {
                objRangePageCount.Value2 = _PageCount.ToString();
            }

            Range objRangeSurveyType = aobjSheetConfig.get_Range("C41", Type.Missing);
            if (objRangeSurveyType != null)
            {
                objRangeSurveyType.Value2 = _SurveyType.ToString();
            }
        }

        /// <summary>
        /// Reads back what SaveConfigToExcel wrote. An empty cell leaves the current value
        /// unchanged. Convert.ToInt16 limits values to -32768..32767; anything outside that range
        /// throws OverflowException.
        /// </summary>
        public void LoadConfigFromExcel(Microsoft.Office.Interop.Excel.Worksheet aobjSheetConfig)
        {
            if (aobjSheetConfig == null)
            {
                return;
            }
            Range objRangePageCount = aobjSheetConfig.get_Range("C38", Type.Missing);
            if (objRangePageCount.Value2 != null)
            {
                _PageCount = Convert.ToInt16(objRangePageCount.Value2);
            }

            Range objRangeSurveyType = aobjSheetConfig.get_Range("C41", Type.Missing);
            if (objRangeSurveyType.Value2 != null)
            {
                _SurveyType = Convert.ToInt16(objRangeSurveyType.Value2);
            }
        }
        /// <summary>
        /// Returns the text in C39 only if it converts to a DateTime; otherwise it returns the
        /// fixed default timestamp string below, as it also does for a null sheet or an empty cell.
        /// </summary>
        public string GetGAELastUpdateReplyTime(Worksheet aobjSheetConfig) {
            string strTime = "2009-09-01 00:00:00.000000";
            if (aobjSheetConfig != null) {
                Range objRangeGAEDateTime = aobjSheetConfig.get_Range("C39", Type.Missing);
                if (objRangeGAEDateTime.Value2 != null) {
                    try {
                        // The converted value is thrown away; the call only tests validity, and
                        // any exception is swallowed so the default is kept.
                        // SetGAELastUpdateReplyTime stores the cell as text, so a string reaches
                        // this check.
                        Convert.ToDateTime(objRangeGAEDateTime.Value2);
                        strTime = objRangeGAEDateTime.Value2.ToString();
                    } catch {
                    }
                }
            }
            return strTime;
        }
        public void SetGAELastUpdateReplyTime(Worksheet aobjSheetConfig, string astrTime) {
            if (aobjSheetConfig == null) {
                return;
            }
            Range objRangeGAEDateTime = aobjSheetConfig.get_Range("C39", Type.Missing);
            if (objRangeGAEDateTime != null) {
                // "@" is Excel's Text number format, so the timestamp is kept as the exact string
                // instead of being turned into a date serial number.
                objRangeGAEDateTime.NumberFormat = "@";
                objRangeGAEDateTime.Value2 = astrTime;
            }
        }

        private const string SHEET_SUMMARY_NAME = "Summary";
        private const string SHEET_DATA_NAME = "Data";
        /// <summary>
        /// Concatenated directly onto Utils.GetInstallDIR() with no separator added here.
        /// </summary>
        private const string REPORT_DEFINE_XML_FILE = @"ReportDefine.xml";

        /// <summary>
        /// Rebuilds the Summary sheet from scratch. It returns silently when there is no sheet
        /// named "Data". The layout XML's Report/Summary and Report/FieldList sections position
        /// everything relative to a running rowIndex, so each section starts below the previous
        /// one.
        /// </summary>
        public void SummaryReport(Workbook aobjWorkbook, XlChartType aChartType)
        {
            Worksheet objSheetData=null;
            Worksheet objSheet = null;
            int rowIndex = 0;
            // Sheets are matched by exact name; any other sheets are ignored.
            foreach (Worksheet objSheetTmp in aobjWorkbook.Worksheets)
            {
                if (objSheetTmp.Name == SHEET_DATA_NAME)
                {
                    objSheetData = objSheetTmp;
                }
                else if (objSheetTmp.Name == SHEET_SUMMARY_NAME)
                {
                    objSheet = objSheetTmp;
                }
            }
            if (objSheetData == null)
            {
                return;
            }
            if (objSheet == null)
            {
                // A missing Summary sheet is added after the current last sheet.
                objSheet = (Worksheet)aobjWorkbook.Worksheets.Add(Type.Missing, aobjWorkbook.Worksheets[aobjWorkbook.Worksheets.Count], Type.Missing, Type.Missing);
                objSheet.Name = SHEET_SUMMARY_NAME;
            }
            objSheet.Activate();
            // Old charts and used cells are removed so a rerun does not stack new output on the
            // previous report.
            ChartObjects objChartObjects = (ChartObjects)objSheet.ChartObjects(Type.Missing);
            if (objChartObjects.Count > 0)
            {
                objChartObjects.Delete();
            }
            objSheet.UsedRange.Delete(XlDeleteShiftDirection.xlShiftUp);

            //feed name and columns in excel number relation into hash table
            Hashtable objExcelColums = new Hashtable();
            // Scans the Data header row from right to left. Hashtable.Add throws on a duplicate
            // key and the catch ignores it, so the rightmost column wins: headers "Q1" in columns
            // 3 and 7 map "Q1" to 7. Empty headers are skipped.
            for (int colIndex = objSheetData.UsedRange.Columns.Count; colIndex > 0 ; colIndex--)
            {
                Range objRangeTemp = (Range)objSheetData.Cells[1, colIndex];
                if (objRangeTemp != null && objRangeTemp.Value2 != null)
                {
                    string strName = objRangeTemp.Value2.ToString();
                    if (strName != null && strName.Length > 0)
                    {
                        try
                        {
                            objExcelColums.Add(strName, colIndex);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            // Scratch cell: every template formula is written here, Excel computes it, and the
            // value is read back. It is cleared at the end of the method.
            Range objComputeRange = objSheet.get_Range("W1",Type.Missing);

            //set report name and ranges user required fromm xml
            XmlDocument objXMLDoc = new XmlDocument();
            objXMLDoc.Load(Utils.GetInstallDIR()+REPORT_DEFINE_XML_FILE);
            XmlElement objColListNode = (XmlElement)objXMLDoc.SelectSingleNode("Report/ColumnList");
            // The i-th ColumnList child sets the width of sheet column i+1 from its width
            // attribute.
            for (int i = 0; i < objColListNode.ChildNodes.Count; i++)
            {
                XmlElement objColNode = (XmlElement)objColListNode.ChildNodes[i];
                Range objRangeTemp = (Range)objSheet.Cells[Type.Missing, i+1];
                objRangeTemp.ColumnWidth = objColNode.GetAttribute("width");
            }

            XmlElement objSumNode = (XmlElement)objXMLDoc.SelectSingleNode("Report/Summary");
            // Offsets and column count come from attributes through Convert.ToInt16; a missing
            // attribute reads as "" and throws FormatException.
            int intSumJoinRow = Convert.ToInt16(objSumNode.GetAttribute("rowOffset"));
            int intSumJoinCol = Convert.ToInt16(objSumNode.GetAttribute("colOffset"));
            int intSumColCount = Convert.ToInt16(objSumNode.GetAttribute("colCount"));

            // rowIndex starts at 0, so with rowOffset 2 the first summary row goes to sheet row 3.
            rowIndex = rowIndex + intSumJoinRow;
            bool blnDrawChart = false;
            foreach(XmlElement objRowNode in objSumNode.SelectNodes("Row"))
            {
                rowIndex++;
                // Summary rows pass a null field and index 0. The helper returns true when the
                // row's last count-type cell equals "0".
                bool blnZeroCountRow = SummaryReportAddFieldRow(objSheet, rowIndex, intSumJoinCol, objRowNode, objComputeRange, null, 0, objExcelColums,intSumColCount);
                if (!blnZeroCountRow)
                {
                    // This becomes true when at least one summary row reports a nonzero count,
                    // and only then is a chart drawn. If every count is zero, no chart is
                    // created.
                    blnDrawChart = true;
                }
            }

            if (blnDrawChart)
            {
                // The table spans columns colOffset+1 to colOffset+colCount, so the chart anchor
                // leaves two empty columns after it; with colOffset 1 and colCount 4 the table is
                // columns 2–5 and the chart starts at column 8.
                Range objRangeChartNow = (Range)objSheet.Cells[intSumJoinRow + 1, intSumJoinCol + intSumColCount + 3];
                // Fixed four-row series: with rowOffset 2 the chart reads rows 7 through 10,
                // labels from column colOffset+2 and values from column colOffset+4.
                CreateExcelChart(objSheet, intSumJoinRow + 4, intSumJoinCol + 2, intSumJoinCol + 4, 4, objRangeChartNow, aChartType);
            }

            XmlElement objFieldListNode = (XmlElement)objXMLDoc.SelectSingleNode("Report/FieldList");
            int intFieldListJoinRow = Convert.ToInt16(objFieldListNode.GetAttribute("rowOffset"));
            int intFieldListJoinCol = Convert.ToInt16(objFieldListNode.GetAttribute("colOffset"));
            int intFieldIndex = 0;

            // The field-list offset is added to the row reached after the summary, so it is
            // relative to the end of that section.
            rowIndex = rowIndex + intFieldListJoinRow;
            foreach (Field objField in _FieldList)
            {
                string strFieldType = objField.NumberFormatName;
                blnDrawChart = false;
                // The template is chosen by matching its type attribute to the field's
                // NumberFormatName. A field with no matching template gets no block and does not
                // take a number, because intFieldIndex is only increased inside this branch.
                XmlElement objFieldNode = (XmlElement)objFieldListNode.SelectSingleNode("Field[@type='" + strFieldType + "']");
                if (objFieldNode != null)
                {
                    #region field block
                    // Two rows of spacing before each block. The header then starts at rowIndex+1,
                    // but the bordered table starts one row lower: with rowIndex 12 after this
                    // line, the first header row is 13 and the border begins at 14.
                    rowIndex = rowIndex + 2;
                    intFieldIndex++;
                    int intTableBeginRow = rowIndex + 2;
                    // Column 1 of the template maps to colOffset+1, matching how the row helpers
                    // add colOffset to each col attribute.
                    int intTableBeginCol = intFieldListJoinCol + 1;

                    //add field header
                    int intColCount = Convert.ToInt16(objFieldNode.GetAttribute("colCount"));
                    XmlElement objHeaderNode = (XmlElement)objFieldNode.SelectSingleNode("Header");
                    foreach (XmlElement objRowNode in objHeaderNode.SelectNodes("Row"))
                    {
                        rowIndex++;
                        SummaryReportAddFieldRow(objSheet, rowIndex, intFieldListJoinCol, objRowNode, objComputeRange, objField, intFieldIndex, objExcelColums,intColCount);
                    }

                    //add field body
                    int intOptionCount = 0;
                    XmlElement objBodyNode = (XmlElement)objFieldNode.SelectSingleNode("Body");
                    switch (strFieldType)
                    {
                        case "Single Selection":
                        case "List Box Selection":
                            // Options are split on the two-character text backslash-zero, dropping
                            // empty entries: "Yes\0No\0" gives 2 options. Every body Row template
                            // is repeated per option. Index and count 0 make "$" resolve to the
                            // field's own column.
                            string[] arrStrfieldOptions = objField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                            intOptionCount = arrStrfieldOptions.Length;
                            for (int optionIndex = 0; optionIndex < intOptionCount; optionIndex++)
                            {
                                foreach (XmlElement objRowNode in objBodyNode.SelectNodes("Row"))
                                {
                                    rowIndex++;
                                    bool blnZeroCountRow = SummaryReportAddOptionRow(objSheet, rowIndex, intFieldListJoinCol, objRowNode, objComputeRange, 
                                        objField, arrStrfieldOptions[optionIndex], objExcelColums, 0, 0,intColCount);
                                    if (!blnZeroCountRow)
                                    {
                                        blnDrawChart = true;
                                    }
                                }
                            }
                            break;
                        case "Multiple Selection":
                            // A multiple-selection field has one Data column per option, starting
                            // at the field's header column. Option i uses column base+i, and the
                            // index and count also feed the "@" and "?" placeholders.
                            string[] arrStrOptions = objField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                            intOptionCount = arrStrOptions.Length;
                            for (int optionIndex = 0; optionIndex < intOptionCount ; optionIndex++)
                            {
                                foreach (XmlElement objRowNode in objBodyNode.SelectNodes("Row"))
                                {
                                    rowIndex++;
                                    bool blnZeroCountRow = SummaryReportAddOptionRow(objSheet, rowIndex, intFieldListJoinCol, objRowNode, objComputeRange,
                                        objField, arrStrOptions[optionIndex], objExcelColums, optionIndex, intOptionCount, intColCount);
                                    if (!blnZeroCountRow)
                                    {
                                        blnDrawChart = true;
                                    }
                                }
                            }
                            break;
                        default:
                            // Any other field type writes its body rows once with field-level
                            // values. blnDrawChart stays false and intOptionCount stays 0, so no
                            // chart is drawn for it.
                            foreach (XmlElement objRowNode in objBodyNode.SelectNodes("Row"))
                            {
                                rowIndex++;
                                SummaryReportAddFieldRow(objSheet, rowIndex, intFieldListJoinCol, objRowNode, objComputeRange, objField, intFieldIndex,objExcelColums,intColCount);
                            }
                            break;
                    }

                    //add field footer
                    XmlElement objFooterNode = (XmlElement)objFieldNode.SelectSingleNode("Footer");
                    foreach (XmlElement objRowNode in objFooterNode.SelectNodes("Row"))
                    {
                        rowIndex++;
                        SummaryReportAddFieldRow(objSheet, rowIndex, intFieldListJoinCol, objRowNode, objComputeRange, objField, intFieldIndex, objExcelColums, intColCount);
                    }

                    //add excel table border
                    Range objTableBeginNow = (Range)objSheet.Cells[intTableBeginRow, intTableBeginCol];
                    // The table covers intTableBeginRow through the last written row; begin 14 and
                    // rowIndex 20 give 7 rows by intColCount columns.
                    Range objTableRange = objTableBeginNow.get_Resize(rowIndex-intTableBeginRow+1,intColCount);
                    objTableRange.BorderAround(XlLineStyle.xlContinuous, XlBorderWeight.xlThin, XlColorIndex.xlColorIndexAutomatic, 0);
                    // The thin automatic outline is drawn first, then all four edges are recolored
                    // with the same fixed color value.
                    objTableRange.Borders[XlBordersIndex.xlEdgeTop].Color = -39373;
                    objTableRange.Borders[XlBordersIndex.xlEdgeBottom].Color = -39373;
                    objTableRange.Borders[XlBordersIndex.xlEdgeLeft].Color = -39373;
                    objTableRange.Borders[XlBordersIndex.xlEdgeRight].Color = -39373;

                    //add excel chart
                    if (blnDrawChart) {
                        // The chart anchor leaves two empty columns after the table, the same
                        // spacing used for the summary chart.
                        Range objRangeChartNow = (Range)objSheet.Cells[intTableBeginRow, intTableBeginCol + intColCount + 2];
                        // The chart reads rows intTableBeginRow+1 through
                        // intTableBeginRow+intOptionCount, labels from column colOffset+2 and
                        // values from column colOffset+4.
                        CreateExcelChart(objSheet, intTableBeginRow, intFieldListJoinCol + 2, intFieldListJoinCol + 4, intOptionCount, objRangeChartNow,aChartType);
                    }

                    #endregion
                }
            }
            // Clears the scratch formula and value so they do not stay on the finished report.
            objComputeRange.Formula = "";
            objComputeRange.Value2 = "";
        }

        /// <summary>
        /// Writes one option row. For each child element it computes the value, then applies the
        /// format, align, bold ("1" means bold) and optional color attributes at column
        /// col+colOffset. It returns true unless the value under a "Count" element is something
        /// other than "0". If there are several Count elements, the last one decides; with none,
        /// the result is true.
        /// </summary>
        private bool SummaryReportAddOptionRow(Worksheet aobjSheet, int intRow, int colOffset, XmlElement xmlNodeRow,
            Range objComputeRange, Field objField, string strOption, Hashtable hatExcelColums,int intMulOptionIndex,int intMulOptionCount,int intColCount)
        {
            bool blnZeroCount = true;
            for (int colIndex = 0; colIndex < xmlNodeRow.ChildNodes.Count; colIndex++)
            {
                XmlElement xmlNodeCol = (XmlElement)xmlNodeRow.ChildNodes[colIndex];
                int intCol = Convert.ToInt16(xmlNodeCol.GetAttribute("col"));

                string strValue = SummaryReportGetOptionValue(xmlNodeCol, objComputeRange, objField, hatExcelColums, strOption,intMulOptionIndex,intMulOptionCount);
                if (xmlNodeCol.Name == "Count")
                {
                    blnZeroCount = (strValue == "0");
                }

                string strFormat = xmlNodeCol.GetAttribute("format");
                string strAlign = xmlNodeCol.GetAttribute("align");
                string strBold = xmlNodeCol.GetAttribute("bold");
                string strColor = xmlNodeCol.GetAttribute("color");

                Range objRangeTemp = (Range)aobjSheet.Cells[intRow, intCol + colOffset];
                objRangeTemp.NumberFormat = strFormat;
                // Windows line breaks are reduced to LF, the line break Excel uses inside a cell.
                objRangeTemp.Value2 = strValue.Replace("\r\n", "\n");
                objRangeTemp.Font.Bold = (strBold=="1");
                objRangeTemp.HorizontalAlignment = GetExcelAlign(strAlign);
                if (strColor.Length > 0)
                {
                    objRangeTemp.Font.Color = strColor;
                }
            }
            // A backcolor attribute fills the row from column colOffset+1 across intColCount
            // columns.
            string strDataRowBackColor = xmlNodeRow.GetAttribute("backcolor");
            if (strDataRowBackColor.Length > 0)
            {
                Range objRangeTemp = (Range)aobjSheet.Cells[intRow, 1 + colOffset];
                Range objTableRange = objRangeTemp.get_Resize(1,intColCount);
                objTableRange.Interior.Color = strDataRowBackColor;
            }
            return blnZeroCount;
        }

        /// <summary>
        /// Same layout work as SummaryReportAddOptionRow, but values come from
        /// SummaryReportGetFieldValue. The zero check looks at any of the four response or error
        /// count elements, with the last one in the row deciding.
        /// </summary>
        private bool SummaryReportAddFieldRow(Worksheet aobjSheet, int intRow, int colOffset, XmlElement xmlNodeRow, 
            Range objComputeRange, Field objField, int intFieldIndex, Hashtable hatExcelColums, int intColCount)
        {
            bool blnZeroCount = true;
            for (int colIndex = 0; colIndex < xmlNodeRow.ChildNodes.Count; colIndex++)
            {
                XmlElement xmlNodeCol = (XmlElement)xmlNodeRow.ChildNodes[colIndex];
                int intCol = Convert.ToInt16(xmlNodeCol.GetAttribute("col"));

                string strValue = SummaryReportGetFieldValue(xmlNodeCol, objComputeRange, objField,intFieldIndex, hatExcelColums);
                string strNodeName = xmlNodeCol.Name;
                if (strNodeName == "SendErrorCount" || strNodeName == "ResponseCount" 
                    || strNodeName == "UnresponseCount" || strNodeName == "ResponseErrorCount")
                {
                    blnZeroCount = (strValue == "0");
                }
                string strFormat  = xmlNodeCol.GetAttribute("format");
                string strAlign = xmlNodeCol.GetAttribute("align");
                string strBold = xmlNodeCol.GetAttribute("bold");
                string strColor = xmlNodeCol.GetAttribute("color");
                
                Range objRangeTemp = (Range)aobjSheet.Cells[intRow, intCol + colOffset];
                objRangeTemp.NumberFormat = strFormat;
                objRangeTemp.Value2 = strValue.Replace("\r\n", "\n");
                objRangeTemp.Font.Bold = (strBold == "1");
                objRangeTemp.HorizontalAlignment = GetExcelAlign(strAlign);
                if (strColor.Length > 0)
                {
                    objRangeTemp.Font.Color = strColor;
                }
            }
            string strDataRowBackColor = xmlNodeRow.GetAttribute("backcolor");
            if (strDataRowBackColor.Length > 0)
            {
                Range objRangeTemp = (Range)aobjSheet.Cells[intRow, 1 + colOffset];
                Range objTableRange = objRangeTemp.get_Resize(1, intColCount);
                objTableRange.Interior.Color = strDataRowBackColor;
            }
            return blnZeroCount;
        }

        /// <summary>
        /// When the text attribute is "%%", the value is computed: OptionName gives the option
        /// text, and any other element evaluates its formula template. Any other text is used as a
        /// message key for Utils.GetMessage. An empty formula gives "".
        /// </summary>
        private string SummaryReportGetOptionValue(XmlElement axmlNodeCol, Range aobjComputeRange, Field objField, 
            Hashtable hatExcelColums, string strOption, int intMulOptionIndex, int intMulOptionCount)
        {
            string strValue = "";
            string strSummaryElementType = axmlNodeCol.Name;
            string strText = axmlNodeCol.GetAttribute("text");
            if (strText == "%%")
            {
                if (strSummaryElementType == "OptionName")
                {
                    strValue = strOption;
                }
                else {
                    string strTemp = axmlNodeCol.GetAttribute("formula");
                    if (strTemp.Length != 0) {
                        //replace data column repalce with current field
                        if (strTemp.Contains("$"))
                        {
                            // A field whose name is not a Data header yields an empty value
                            // instead of a formula.
                            if (!hatExcelColums.ContainsKey(objField.Name))
                            {
                                return strValue;
                            }
                            int intExceIndexBase =(int) hatExcelColums[objField.Name];
                            // Worked example, with the field header in column 5 and three options:
                            // for option index 1, "$" becomes the name of column 6, "@" of column
                            // 5 and "?" of column 7. String.Replace substitutes every occurrence.
                            string strExcelIndex = Utils.ExcelColumnIndexToName(intExceIndexBase + intMulOptionIndex);
                            strTemp = strTemp.Replace("$", strExcelIndex);
                            #region multi selection multi columns

                            if (strTemp.Contains("@"))
                            {
                                strExcelIndex = Utils.ExcelColumnIndexToName(intExceIndexBase);
                                strTemp = strTemp.Replace("@", strExcelIndex);
                            }
                            if (strTemp.Contains("?"))
                            {
                                strExcelIndex = Utils.ExcelColumnIndexToName(intExceIndexBase + intMulOptionCount - 1);
                                strTemp = strTemp.Replace("?", strExcelIndex);
                            }
                            #endregion
                        }
                        //replace option name reference
                        if (strTemp.Contains("%%"))
                        {
                            // Option text is inserted after the column placeholders, so "%%"
                            // inside a formula becomes the literal option text.
                            strTemp = strTemp.Replace("%%", strOption);
                        }

                        // Excel evaluates the formula in the scratch cell, and the computed Value2
                        // is returned as a string for the zero-count check and for writing.
                        aobjComputeRange.Formula = "=" + strTemp;
                        strValue = aobjComputeRange.Value2.ToString();
                    }
                }
            }
            else
            {
                strValue = Utils.GetMessage(strText);
            }
            return strValue;
        }

        /// <summary>
        /// Field-level counterpart of SummaryReportGetOptionValue. SummaryDate gives today's short
        /// date through a formatted message, and FieldName gives the block number and field name.
        /// In formulas, "$" becomes the field's own Data column and "%%" becomes the field name.
        /// </summary>
        private string SummaryReportGetFieldValue(XmlElement axmlNodeCol, Range aobjComputeRange,Field objField,int intFieldIndex, Hashtable hatExcelColums)
        {
            string strValue = "";
            string strSummaryElementType = axmlNodeCol.Name;
            string strText = axmlNodeCol.GetAttribute("text");
            if (strText == "%%")
            {
                if (strSummaryElementType == "SummaryDate")
                {
                    strValue = Utils.GetMessageFomatted("Report_Summary_Date", System.DateTime.Today.ToShortDateString());
                }
                else if (strSummaryElementType == "FieldName")
                {
                    // Field index 3 named "Age" gives "3. Age".
                    strValue = intFieldIndex.ToString() + ". " + objField.Name;
                }
                else
                {
                    string strTemp = axmlNodeCol.GetAttribute("formula");
                    if (strTemp.Length != 0)
                    {
                        //replace data column repalce with current field
                        if (strTemp.Contains("$"))
                        {
                            if (!hatExcelColums.ContainsKey(objField.Name))
                            {
                                return strValue;
                            }
                            string strExcelIndex = Utils.ExcelColumnIndexToName((int)hatExcelColums[objField.Name]);
                            strTemp = strTemp.Replace("$", strExcelIndex);
                        }
                        //replace option name reference
                        if (strTemp.Contains("%%"))
                        {
                            strTemp = strTemp.Replace("%%", objField.Name);
                        }
                        // The scratch cell gets a two-decimal number format before the formula is
                        // evaluated.
                        aobjComputeRange.NumberFormat = "0.00";
                        aobjComputeRange.Formula = "=" + strTemp;
                        strValue = aobjComputeRange.Value2.ToString();
                    }
                }
            }
            else
            {
                strValue = Utils.GetMessage(strText);
            }
            return strValue;
        }

        /// <summary>
        /// Only the exact lowercase strings left, center and right are recognised; anything else,
        /// including a missing attribute, gives general alignment.
        /// </summary>
        private XlHAlign GetExcelAlign(string astrAlign)
        {
            if (astrAlign == "left")
            {
                return XlHAlign.xlHAlignLeft;
            }
            else if (astrAlign == "center")
            {
                return XlHAlign.xlHAlignCenter;
            }
            else if (astrAlign == "right")
            {
                return XlHAlign.xlHAlignRight;
            }
            return XlHAlign.xlHAlignGeneral;
        }

        /// <summary>
        /// Builds a two-area range of the title and value columns joined by a comma. With
        /// intRowIndex 4 and intRowCount 4, both areas cover rows 5 through 8. Height is 12.75
        /// points per (rows + 4), so 4 rows give 102. Width is 336, or 48 per (rows + 3) for
        /// clustered columns, which also gives 336 for 4 rows.
        /// </summary>
        private void CreateExcelChart(Worksheet aobjWorksheet, int intRowIndex,int intColumnIndexTitle,int intColumnIndexValue,int intRowCount,
            Range objRangePosition, XlChartType aChartType)
        {
            string strTitleCol = Utils.ExcelColumnIndexToName(intColumnIndexTitle);
            string strValueCol = Utils.ExcelColumnIndexToName(intColumnIndexValue);
            string strChartRange = strTitleCol + (intRowIndex+1) + ":" + strTitleCol + (intRowIndex + intRowCount) +
                "," + strValueCol + (intRowIndex+1) + ":" + strValueCol + (intRowIndex + intRowCount);

            Range objRangeChart = aobjWorksheet.get_Range(strChartRange,Type.Missing);
            double dblWidth = 336d;
            double dblHeight = 12.75 * (intRowCount + 4);
            if (aChartType == XlChartType.xlColumnClustered)
            {
                dblWidth = 48 *(intRowCount+3);
            }
            ChartObjects objChartObjects = (ChartObjects)aobjWorksheet.ChartObjects(Type.Missing);
            // The chart's top-left corner is placed at the top-left of the given anchor cell.
            ChartObject objChartObject = objChartObjects.Add(Convert.ToDouble(objRangePosition.Left),
                Convert.ToDouble(objRangePosition.Top), dblWidth, dblHeight);
            Microsoft.Office.Interop.Excel.Chart objChart = objChartObject.Chart;
            // Series are read by column from the two-area range.
            objChart.SetSourceData(objRangeChart, XlRowCol.xlColumns);
            objChart.ChartType = aChartType;
            // The 3-D pie gets a fixed rotation and elevation, and its data labels show
            // percentages; clustered columns show values and take the series name from a message
            // key.
            if (aChartType == XlChartType.xl3DPie)
            {
                objChart.Rotation = 30;
                objChart.Elevation = 20;
            }
            objChart.ChartArea.Border.LineStyle = XlLineStyle.xlLineStyleNone;
            objChart.ChartArea.Interior.Color = Color.FromArgb(255, 204, 153).ToArgb();
            objChart.ChartArea.AutoScaleFont = false;
            objChart.ChartArea.Font.Size = 9;
            objChart.PlotArea.Border.LineStyle = XlLineStyle.xlLineStyleNone;
            objChart.PlotArea.Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
            Series objSeries1 = (Series)objChart.SeriesCollection(1);
            objSeries1.Border.LineStyle = XlLineStyle.xlLineStyleNone;

            if (aChartType == XlChartType.xl3DPie)
            {
                objSeries1.ApplyDataLabels(XlDataLabelsType.xlDataLabelsShowPercent, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, true, Type.Missing, Type.Missing);
            }
            else if (aChartType == XlChartType.xlColumnClustered)
            {
                objChart.HasTitle = false;
                objSeries1.Name = Utils.GetMessage("MT_0123");
                objSeries1.ApplyDataLabels(XlDataLabelsType.xlDataLabelsShowValue, true, Type.Missing, Type.Missing,
                       Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            // Legend and chart area styling are applied for every chart type.
            objChart.Legend.Border.LineStyle = XlLineStyle.xlLineStyleNone;
            objChart.Legend.Interior.Color = Color.FromArgb(153, 204, 255).ToArgb();

        }

        /// <summary>
        /// Treats the description as HTML and inserts the logo fragment just before the first
        /// closing body tag, matched case-insensitively up to its first "&gt;". Without such a tag
        /// the fragment is appended at the end. When the logo is not shown, the fragment is empty
        /// and the description comes back unchanged.
        /// </summary>
        public string GetAnnouncementEmailBody()
        {
            string strEmailBody = _Description;

            string strBodyPattern = "</body.*?>";
            System.Text.RegularExpressions.Regex objRegBody = new System.Text.RegularExpressions.Regex(strBodyPattern, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match objMatch = objRegBody.Match(strEmailBody);
            string strWireLogoBody = "";
            if (Utils.IsDisplayBelraTecLogo(_IsActived))
            {
                // The message text contains the literal placeholder "GetInstallDIR()", which is
                // replaced with the real install directory.
                strWireLogoBody = Utils.GetMessage("Email_Body_CooWire_Logo").Replace("GetInstallDIR()", Utils.GetInstallDIR());
            }
            if (objMatch.Value.Length == 0)
            {
                strEmailBody = strEmailBody + strWireLogoBody;
            }
            else
            {
                // Replace acts on every occurrence of the matched tag text, so identical closing
                // tags each get the fragment; "<p>Hi</p></BODY>" becomes "<p>Hi</p>", then the
                // fragment, then "</BODY>".
                strEmailBody = strEmailBody.Replace(objMatch.Value, strWireLogoBody + objMatch.Value);
            }
            return strEmailBody;
        }
    }
}
