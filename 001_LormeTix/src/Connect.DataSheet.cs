/*
 * Keeps an Excel survey workbook's data sheet in step with a survey's field definitions and member
 * roster, and prepares and starts the reply email. Sheet positions come from fixed config cells as
 * "column:row" text. C26 gives the column after which field columns begin, C19 the email column,
 * and C36 the field list saved as XML. Row 1 of the data sheet holds field headers: a Multiple
 * Selection field has a header merged over one column per item, with the item names in row 2.
 * Member rows start at row 3. UpdateDataField compares the survey's fields with the stored list
 * and passes each difference to the add, rename, retype and item helpers, which share the
 * mobjConfig and mobjDataSheet fields; UpdateAddress prunes and rewrites the member rows.
 */
using System ;
using System.Collections ;
using System.Collections.Generic ;
using System.Data ;
using System.Xml ;
using System.Reflection ;
using System.Management;

using Extensibility ;
using EXCEL = Microsoft.Office.Interop.Excel;
using OUTLOOK = Microsoft.Office.Interop.Outlook ;
using Microsoft.Office.Core ;

using System.Windows.Forms;
using OutlookParser ;
using Redemption ;
namespace LormeTix
{
	/// <summary>
	///   The object for implementing an Add-in.
	/// </summary>
	public partial class Connect : IDTExtensibility2, OfficeRibbon.IRibbonExtensibility
	{
        #region －－－ method ---
        /// <summary>
        /// Reads the anonymity flag from cell C44 of the given sheet. Returns false when the sheet
        /// is null, the cell is empty, or its text is not a boolean Convert.ToBoolean accepts:
        /// "True" or "TRUE" give true, while "1" or "yes" throw inside the try and leave false.
        /// </summary>
        private bool GetAnonymousofSurvey(EXCEL.Worksheet configSheet)
        {
            bool anonymous = false;
            if (configSheet != null)
            {
                EXCEL.Range workingRange = configSheet.get_Range("C44", System.Reflection.Missing.Value);
                if ((workingRange != null) && (workingRange.Value2 != null) && (workingRange.Value2.ToString().Length > 0))
                {
                    try
                    {
                        anonymous = Convert.ToBoolean(workingRange.Value2.ToString());
                    }
                    catch { }
                }
            }

            return anonymous;
        }

        /// <summary>
        /// Acts only on Announcement surveys. It takes the number before the colon in config cell
        /// C24 (e.g. "3:1" gives column 3) and hides that whole data-sheet column. It makes the
        /// field and template sheets very hidden, so Excel's own unhide command cannot show them,
        /// and shades A1:G2. Any other survey type leaves the workbook unchanged.
        /// </summary>
        private void HideExcelContentofAnnouncement(Servey survey,EXCEL.Workbook workbook)
        {
            EXCEL.Worksheet configSheet = GetConfigSheet(workbook);
            EXCEL.Worksheet dataSheet = GetDataSheet(workbook);
            EXCEL.Worksheet fieldSheet = GetFieldSheet(workbook);
            EXCEL.Worksheet templateSheet = GetTemplateSheet(workbook);
            if (survey.SurveyType == SurveyType.Announcement)
            {
                EXCEL.Range workingRange = configSheet.get_Range("C24", System.Reflection.Missing.Value);
                string range = GetExcelRangeValue(workingRange);
                int topColumn = Convert.ToInt16(range.Split(':')[0]);
                EXCEL.Range rng = (Microsoft.Office.Interop.Excel.Range)dataSheet.Cells[1, topColumn];
                rng.EntireColumn.Hidden = true;
                if (fieldSheet != null)
                {
                    fieldSheet.Visible = EXCEL.XlSheetVisibility.xlSheetVeryHidden;
                }

                if (templateSheet != null)
                {
                    templateSheet.Visible = EXCEL.XlSheetVisibility.xlSheetVeryHidden;
                }

                EXCEL.Range r = dataSheet.get_Range("A1:G2", Missing.Value);
                r.Interior.ColorIndex = 36;
            }
        }

		/// <summary>
		/// Reorders the field columns to the right of the C26 column so they follow
		/// aobjServey.FieldList. Each field's column is matched by case-insensitive header text and
		/// copied whole to the first free column on the right. After all fields are done, the
		/// original span topColumn+1..rightColumn is deleted, so the copies slide left in field
		/// order. Example: topColumn 4 with headers C, A, B in columns 5–7 gives copies in 8, 9 and
		/// 10; columns 5–7 are then deleted, leaving A, B, C in 5–7.
		/// </summary>
		private void	AdjustOrder( Servey aobjServey ) 
		{	
            EXCEL.Range workingRange = mobjConfig.get_Range("C26", System.Reflection.Missing.Value);
            string range = GetExcelRangeValue(workingRange);
            char[] splitStr = { ':' };
            int topColumn = Convert.ToInt16(range.Split(splitStr)[0]);

            // Fixed before any paste, so the search below visits only original columns and never a
            // copy appended during the loop.
            int rightColumn = mobjDataSheet.UsedRange.Columns.Count;

	        for(int i=0;i<aobjServey.FieldList.Count;i++)
	        {
	            Field field=aobjServey.FieldList[i];
                for (int j = topColumn + 1; j <= rightColumn; j++)
                {
                    workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                    if (GetExcelRangeValue(workingRange).ToLower() == field.Name.ToLower())
                    {
                        if (field.NumberFormatName != "Multiple Selection")
                        {
                            workingRange.EntireColumn.Copy(System.Reflection.Missing.Value);
                        }
                        else
                        {
                            // A Multiple Selection header is merged over one column per item, so
                            // the whole merge area is copied; e.g. a three-item header at column 6
                            // copies columns 6 to 8.
                            workingRange = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, j], mobjDataSheet.Cells[1, j + workingRange.MergeArea.Count - 1]);
                            workingRange.EntireColumn.Copy(System.Reflection.Missing.Value);
                        }

                        // Recomputed for each paste because every paste widens the used range.
                        int mostright = mobjDataSheet.UsedRange.Columns.Count;
                        EXCEL.Range rng = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, mostright + 1];
                        rng.EntireColumn.PasteSpecial(
                                Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll,
                                Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
                                false, false);
                        // Only the first matching header per field is copied. Any original column
                        // whose header matches no field is not copied, so the delete below removes
                        // it.
                        break;
                    }
                }
	        }

            // With no field columns, the inner loop never ran, nothing was copied and nothing is
            // deleted.
            if (rightColumn > topColumn)
            {
                workingRange = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, topColumn + 1], mobjDataSheet.Cells[1, rightColumn]);
                workingRange.EntireColumn.Delete(System.Reflection.Missing.Value);
                // Reselects cell B3 only when the data sheet is active; a failing Select is
                // ignored.
                if (mobjExcelApplication.ActiveSheet == mobjDataSheet)
                {
                    try
                    {
                        ((EXCEL.Range)mobjDataSheet.Cells[3, 2]).Select();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Brings the data-sheet headers from the field list stored as XML in config cell C36 to
        /// the current fields of aobjServey. Each survey field is matched to a stored FieldList
        /// child by its id attribute. The stored type and name decide whether the column is
        /// retyped, renamed, given new items or left alone. A field with no usable match is
        /// appended by AddNewField, and finally every header that no longer names a survey field is
        /// deleted.
        /// </summary>
        private void UpdateDataField(Servey aobjServey)
        {
            bool IsEmptyXml = false;

            EXCEL.Range workingRange;
            XmlDocument myDoc = new XmlDocument();
            workingRange = mobjConfig.get_Range("C36", System.Reflection.Missing.Value);
            // An empty C36 means no stored list: all columns after topColumn are cleared below and
            // every field then falls through to AddNewField.
            if (GetExcelRangeValue(workingRange).Length == 0)
            {
                myDoc.LoadXml("<FieldList></FieldList>");
                IsEmptyXml = true;
            }
            else
            {
                myDoc.LoadXml(GetExcelRangeValue(workingRange));
            }
            workingRange = mobjConfig.get_Range("C26", System.Reflection.Missing.Value);
            string range = GetExcelRangeValue(workingRange);
            char[] splitStr = { ':' };

            int topColumn = Convert.ToInt16(range.Split(splitStr)[0]);
            if (IsEmptyXml)
            {
                ClearField(topColumn);
            }
            XmlNodeList childnodeList = myDoc.SelectSingleNode("//FieldList").ChildNodes;

            ArrayList surveyfields = new ArrayList();
            for (int i = 0; i < aobjServey.FieldList.Count; i++)
            {
                bool isFound = false;
                Field field = aobjServey.FieldList[i];
                // Every field name is recorded, Descriptive Text ones included, and the cleanup
                // loop keeps any header found in this list.
                surveyfields.Add(field.Name);
                foreach (XmlNode childnode in childnodeList)
                {
                    XmlElement childXmlElement = (XmlElement)childnode;
                    if (field.Id == childXmlElement.GetAttribute("id"))
                    {
                        // sourceType is the field's current type and targetType the type stored
                        // with the old list, so each Change call below is named from the old type
                        // to the new one.
                        string sourceType = field.NumberFormatName;
                        string targetType = childXmlElement.GetAttribute("type");

                        // A stored Descriptive Text entry has no column, so the field counts as
                        // unmatched and goes to AddNewField, which itself skips Descriptive Text.
                        if (targetType == "Descriptive Text")
                        {
                            isFound = false;
                            break;
                        }
                        else
                        {
                            // Set before the type checks so that every other matched branch
                            // suppresses AddNewField.
                            isFound = true;
                        }
                        if (sourceType != targetType)
                        {
                            if (sourceType != "Multiple Selection" && targetType == "Multiple Selection")
                            {
                                ChangeMultipleToCommon(field, topColumn, childXmlElement.GetAttribute("name"));
                                break;
                            }
                            else if (sourceType == "Multiple Selection" && targetType != "Multiple Selection")
                            {
                                ChangeCommonToMultiple(field, topColumn, childXmlElement.GetAttribute("name"));
                                break;
                            }
                            else
                            {
                                // Both types here are single-column types. Becoming Descriptive
                                // Text deletes the column found under the old name; otherwise only
                                // a changed name is written.
                                if (sourceType == "Descriptive Text")
                                {
                                    DeleteExcelColumn(mobjDataSheet, childXmlElement.GetAttribute("name"));
                                    break;
                                }
                                else if (field.Name == childXmlElement.GetAttribute("name"))
                                {
                                    break;
                                }
                                else
                                {
                                    ChangeFieldName(field.Name, childXmlElement.GetAttribute("name"), topColumn);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The item lists are compared as the raw Formula1 string. Any
                            // difference, including a change in item order, sends the field
                            // through ChangeMultipleItems; a new name then goes into its header.
                            if (sourceType == "Multiple Selection" && targetType == "Multiple Selection" &&
                                field.Formula1 != childXmlElement.GetAttribute("value"))
                            {
                                ChangeMultipleItems(field, topColumn, childXmlElement.GetAttribute("name"));
                                ChangeFieldName(field.Name, childXmlElement.GetAttribute("name"), topColumn);
                                break;
                            }
                            else if (field.Name == childXmlElement.GetAttribute("name"))
                            {
                                break;
                            }
                            else
                            {
                                ChangeFieldName(field.Name, childXmlElement.GetAttribute("name"), topColumn);
                                break;
                            }
                        }
                    }
                }
                // Reached when no stored element has the field's id or the stored element was
                // Descriptive Text.
                if (!isFound)
                {
                    AddNewField(aobjServey.FieldList, i, topColumn);
                }
            }
            // Walks headers from the right, so deleting a column never shifts one not yet visited.
            // Only the first cell of a merged header holds its text; the other cells read as empty
            // and are skipped. Name matching here is exact and case-sensitive.
            for (int i = mobjDataSheet.UsedRange.Columns.Count; i >= ((topColumn + 1)); --i)
            {
                workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, i];
                if (GetExcelRangeValue(workingRange) != string.Empty && !surveyfields.Contains(GetExcelRangeValue(workingRange)))
                {
                    if (workingRange.MergeArea.Cells.Count > 1)
                    {
                        // Deletes each column of the merged block from its last column back to its
                        // first; e.g. a block of 3 at column 9 deletes 11, 10 and then 9.
                        for (int j = workingRange.MergeArea.Cells.Count; j > 0; j--)
                        {
                            workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, i + j - 1];
                            workingRange.EntireColumn.Delete(System.Reflection.Missing.Value);
                        }
                    }
                    else
                    {
                        workingRange.EntireColumn.Delete(System.Reflection.Missing.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the data-sheet columns from column+1 through one past the used range's column
        /// count, removing all field columns after the fixed ones.
        /// </summary>
        private void ClearField(int column)
        {
            EXCEL.Range workingRange;
            workingRange = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, column + 1], mobjDataSheet.Cells[1, mobjDataSheet.UsedRange.Columns.Count + 1]);
            workingRange.EntireColumn.Delete(System.Reflection.Missing.Value);
        }

        /// <summary>
        /// Appends field k after the last used column. Descriptive Text gets no column. A
        /// single-valued field gets its name in row 1. A Multiple Selection field gets a header
        /// merged over one column per item, with the item names in row 2.
        /// </summary>
        private void AddNewField(List<Field> aryFieldList, int k, int column)
        {
            Field field = aryFieldList[k];
            string numberFormatName = field.NumberFormatName;
            if (numberFormatName == "Descriptive Text")
            {
                return;
            }
            int newColumn = mobjDataSheet.UsedRange.Columns.Count + 1;
            if (numberFormatName != "Multiple Selection")
            {
                EXCEL.Range rng = (EXCEL.Range)mobjDataSheet.Cells[1, newColumn];
                rng.Value2 = field.Name;
                rng.EntireColumn.AutoFit();
            }
            else if (numberFormatName == "Multiple Selection")
            {
                // Formula1 is split on the two-character text backslash-zero (the C# literal
                // "\\0", not a null character), dropping empty pieces. Example: Red\0Blue\0Green
                // gives three items, so with newColumn 8 the header spans columns 8–10 and row 2
                // reads Red, Blue, Green.
                string[] mulitpleItems = field.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                EXCEL.Range rng = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, newColumn], mobjDataSheet.Cells[1, newColumn + mulitpleItems.Length - 1]);
                rng.Merge(Missing.Value);
                rng.HorizontalAlignment = EXCEL.XlVAlign.xlVAlignCenter;
                rng.Value2 = field.Name;
                rng.EntireColumn.AutoFit();
                for (int i = 0; i < mulitpleItems.Length; i++)
                {
                    rng = (EXCEL.Range)mobjDataSheet.Cells[2, newColumn + i];
                    rng.Value2 = mulitpleItems[i];
                }
            }
        }

        /// <summary>
        /// Renames the first row-1 header right of column whose text equals oldName exactly, then
        /// autofits it; with no match the sheet is unchanged. Callers pass the survey's current
        /// name first and the stored name second.
        /// </summary>
        private void ChangeFieldName(string newName, string oldName, int column)
        {
            EXCEL.Range workingRange;
            for (int j = column + 1; j <= mobjDataSheet.UsedRange.Columns.Count; j++)
            {
                workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                if (GetExcelRangeValue(workingRange) == oldName)
                {
                    workingRange.Value2 = newName;
                    workingRange.EntireColumn.AutoFit();
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the merged header named name and reconciles its row-2 items with the field's
        /// Formula1 list. Items not yet present are added at the right end of the block, then items
        /// no longer listed are removed. Example: current A, B, C and new A, C, D give adds {D} and
        /// deletes {B}, leaving A, C, D. A pure reordering gives no adds and no deletes, so the
        /// block keeps its old order.
        /// </summary>
        private void ChangeMultipleItems(Field aobjField, int column, string name)
        {
            EXCEL.Range workingRange;
            EXCEL.Range itemRange;
            for (int j = column + 1; j <= mobjDataSheet.UsedRange.Columns.Count; j++)
            {
                workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                if (GetExcelRangeValue(workingRange) == name)
                {
                    string[] mulitpleItems = aobjField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                    ArrayList aryDeletes = new ArrayList();
                    ArrayList aryAdds = new ArrayList();
                    ArrayList sorceItems = new ArrayList();
                    ArrayList aryItems = GetMultipleItem(workingRange, j);
                    for (int i = 0; i < mulitpleItems.Length; i++)
                    {
                        sorceItems.Add(mulitpleItems[i].ToString());
                    }
                    for (int i = 0; i < mulitpleItems.Length; i++)
                    {
                        if (!aryItems.Contains(mulitpleItems[i]))
                        {
                            aryAdds.Add(mulitpleItems[i]);
                        }
                    }

                    for (int i = 0; i < workingRange.MergeArea.Cells.Count; i++)
                    {
                        itemRange=(Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[2, j + i];
                        if (!sorceItems.Contains(GetExcelRangeValue(itemRange)))
                        {
                            aryDeletes.Add(GetExcelRangeValue(itemRange));
                        }
                    }
                    // Both helpers re-read the merge area from cell (1, j), so the remove step
                    // sees the width left by the add step.
                    AddMultipleItem(workingRange, aryAdds, j);
                    RemoveMultipleItem(workingRange, aryDeletes, j);
                    break;
                }
            }
        }

        /// <summary>
        /// For each item to drop, rescans row 2 of the current merge area from right to left and
        /// deletes the whole column of the first cell whose text matches. The width is re-read for
        /// each item because every delete narrows the block. The header text lives in the block's
        /// first cell and is lost if that column is deleted, so it is captured first and written
        /// back to (1, column) at the end.
        /// </summary>
        private void RemoveMultipleItem(EXCEL.Range Range, ArrayList aryDeleteItems, int column)
        {
            if (aryDeleteItems.Count == 0)
            {
                return;
            }
            EXCEL.Range rng;
            string value2 = Range.Value2.ToString();
            for (int i = 0; i < aryDeleteItems.Count; i++)
            {
                Range = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, column];
                for (int j = Range.MergeArea.Cells.Count - 1; j >= 0; j--)
                {
                    rng = (EXCEL.Range)mobjDataSheet.Cells[2, column + j];
                    if (GetExcelRangeValue(rng) == aryDeleteItems[i].ToString())
                    {
                        rng.EntireColumn.Delete(System.Reflection.Missing.Value);
                        break;
                    }
                }
            }

            rng = (EXCEL.Range)mobjDataSheet.Cells[1, column];
            rng.Value2 = value2;
            rng.HorizontalAlignment = EXCEL.XlVAlign.xlVAlignCenter;
        }

        /// <summary>
        /// Widens the merged block at column with one inserted column per new item, placed after
        /// its current last column so later columns shift right. It then merges row 1 over the
        /// wider span and writes the new names into row 2 of the added columns. Example: a block of
        /// width 3 at column 5 with two new items inserts columns 8 and 9, merges 5–9 and writes
        /// the items into row 2 of columns 8 and 9.
        /// </summary>
        private void AddMultipleItem(EXCEL.Range Range, ArrayList aryAddItems, int column)
        {
            if (aryAddItems.Count == 0)
            {
                return;
            }
            Range = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, column];
            EXCEL.Range rng;
            int toContent = Range.MergeArea.Cells.Count;
            for (int i = 0; i < aryAddItems.Count; i++)
            {
                rng = (EXCEL.Range)mobjDataSheet.Columns[column + toContent + i, System.Reflection.Missing.Value];
                rng.Insert(
                    EXCEL.XlInsertShiftDirection.xlShiftToRight,
                    EXCEL.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
            }

            rng = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, column], mobjDataSheet.Cells[1, column + toContent + aryAddItems.Count - 1]);
            rng.Merge(Missing.Value);
            rng.HorizontalAlignment = EXCEL.XlVAlign.xlVAlignCenter;
            for (int i = 0; i < aryAddItems.Count; i++)
            {
                rng = (EXCEL.Range)mobjDataSheet.Cells[2, column + toContent + i];
                rng.Value2 = aryAddItems[i].ToString();
            }
        }

        /// <summary>
        /// Returns the row-2 texts under the merged header Range, one per column of its merge area,
        /// starting at column and in sheet order.
        /// </summary>
        private ArrayList GetMultipleItem(EXCEL.Range Range, int column)
        {
            EXCEL.Range rng;
            ArrayList aryItems = new ArrayList();
            for (int i = 0; i < Range.MergeArea.Cells.Count; i++)
            {
                rng = (EXCEL.Range)mobjDataSheet.Cells[2, column + i];
                aryItems.Add(GetExcelRangeValue(rng));
            }
            return aryItems;
        }

        /// <summary>
        /// Turns the single column headed name into a Multiple Selection block. It inserts one
        /// column per extra item right after that column, merges row 1 across the block under the
        /// field's name and writes the items into row 2. Existing data stays in the first column of
        /// the block. Example: three items with the header at column 6 insert columns 7 and 8 and
        /// merge 6–8.
        /// </summary>
        private void ChangeCommonToMultiple(Field aobjField, int column, string name)
        {
            EXCEL.Range workingRange;
            for (int j = column + 1; j <= mobjDataSheet.UsedRange.Columns.Count; j++)
            {
                workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                if (GetExcelRangeValue(workingRange) == name)
                {
                    string[] mulitpleItems = aobjField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < mulitpleItems.Length - 1; i++)
                    {
                        workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Columns[j + i + 1, System.Reflection.Missing.Value];
                        workingRange.Insert(
                            EXCEL.XlInsertShiftDirection.xlShiftToRight,
                            EXCEL.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                    }
                    workingRange = mobjDataSheet.get_Range(mobjDataSheet.Cells[1, j], mobjDataSheet.Cells[1, j + mulitpleItems.Length - 1]);
                    workingRange.Merge(Missing.Value);
                    workingRange.Value2 = aobjField.Name;
                    workingRange.HorizontalAlignment = EXCEL.XlVAlign.xlVAlignCenter;
                    workingRange.EntireColumn.AutoFit();
                    for (int i = 0; i < mulitpleItems.Length; i++)
                    {
                        workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[2, j + i];
                        workingRange.Value2 = mulitpleItems[i].ToString();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Deletes every column of the merged block headed name. Unless the field became
        /// Descriptive Text, a new empty column is inserted at the same position under the new
        /// name, so values from the old item columns are not carried over.
        /// </summary>
        private void ChangeMultipleToCommon(Field aobjField, int column, string name)
        {
            EXCEL.Range workingRange;
            for (int j = column + 1; j <= mobjDataSheet.UsedRange.Columns.Count; j++)
            {
                workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                if (GetExcelRangeValue(workingRange) == name)
                {
                    workingRange.MergeArea.EntireColumn.Delete(System.Reflection.Missing.Value);
                    if (aobjField.NumberFormatName != "Descriptive Text")
                    {
                        workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Columns[j, System.Reflection.Missing.Value];
                        workingRange.Insert(
                            EXCEL.XlInsertShiftDirection.xlShiftToRight,
                            EXCEL.XlInsertFormatOrigin.xlFormatFromRightOrBelow);
                        workingRange = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[1, j];
                        workingRange.Value2 = aobjField.Name;
                        workingRange.EntireColumn.AutoFit();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Syncs the data sheet's member rows with dtMember. After its first row is removed, each
        /// row of ds.Tables[0] is paired with a sheet row starting at row 3. Sheet rows whose email
        /// is blank or missing from dtMember are deleted. The rows from row 3 down are then
        /// overwritten with the Status, Email, Name and Mode of every member, in table order.
        /// </summary>
        private void	UpdateAddress(	DataSet ds , DataTable dtMember ) 
		{
            EXCEL.Range workingRange;
            Hashtable htServeyRoster = new Hashtable();
            Hashtable htRoster = new Hashtable();
            foreach (DataRow row in dtMember.Rows)
            {
                // Emails are trimmed but not lowercased, so roster matching is case-sensitive. A
                // repeated email in dtMember makes Hashtable.Add throw ArgumentException.
                htRoster.Add(row["Email"].ToString().Trim(), null);
            }
			int i = 3 ;
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Delete followed by AcceptChanges removes the first row outright, so the
                // numbering below starts with the table's second row at sheet row 3.
                ds.Tables[0].Rows[0].Delete();
                ds.Tables[0].AcceptChanges();
            }
			foreach (DataRow row in ds.Tables[0].Rows ) 
			{
				htServeyRoster.Add( i , row["Email"].ToString().Trim());
				i ++ ;
			}
            RemoveRosterFromDataSheet(htRoster, htServeyRoster);
            if (dtMember.Rows.Count == 0) 
			{
				return ;
			}
            // Built as one object[rows,4] array, so columns A to D from row 3 are written in a
            // single Value2 assignment; e.g. 5 members fill A3:D7.
            object[,] arrRange = new object[dtMember.Rows.Count, 4];
            for (int j = 0; j < dtMember.Rows.Count; j++)
            {
                arrRange[j, 0] = dtMember.Rows[j]["Status"].ToString();
                arrRange[j, 1] = dtMember.Rows[j]["Email"].ToString();
                arrRange[j, 2] = dtMember.Rows[j]["Name"].ToString();
                arrRange[j, 3] = dtMember.Rows[j]["Mode"].ToString();
            }
            workingRange = mobjDataSheet.get_Range("A3", System.Reflection.Missing.Value);
            workingRange = workingRange.get_Resize(dtMember.Rows.Count, 4);
            workingRange.Value2 = arrRange;
		}

        /// <summary>
        /// Empties the three template-sheet cells whose "column:row" positions are stored in C28,
        /// C29 and C30. It then trims rows from the field sheet and the template sheet using the
        /// row parts of C8 and C4.
        /// </summary>
        private void ClearTemplete()
        {
            EXCEL.Range workingRange;


            workingRange = mobjConfig.get_Range("C28", System.Reflection.Missing.Value);
            string range = GetExcelRangeValue(workingRange);
            char[] splitStr = { ':' };

            int leftColumn = Convert.ToInt16(range.Split(splitStr)[0]);
            // The row is the part after the colon; e.g. "2:5" clears the cell at row 5, column 2.
            int upRow = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[1]);
            workingRange = (EXCEL.Range)mobjTemplateSheet.Cells[upRow, leftColumn];
            workingRange.Value2 = "";

            workingRange = mobjConfig.get_Range("C29", System.Reflection.Missing.Value);
            leftColumn = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[0]);
            upRow = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[1]);
            workingRange = (EXCEL.Range)mobjTemplateSheet.Cells[upRow, leftColumn];
            workingRange.Value2 = "";

            workingRange = mobjConfig.get_Range("C30", System.Reflection.Missing.Value);
            leftColumn = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[0]);
            upRow = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[1]);
            workingRange = (EXCEL.Range)mobjTemplateSheet.Cells[upRow, leftColumn];
            workingRange.Value2 = "";


            workingRange = mobjConfig.get_Range("C8", System.Reflection.Missing.Value);
            // Deletes field-sheet rows from bottomIndex-1 up to row 4, bottom first so the
            // remaining indexes stay valid. Example: a row part of 10 removes rows 9 to 4, and old
            // row 10 moves up to row 4. A value of 4 or less deletes nothing.
            int bottomIndex = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[1]);
            for (int i = bottomIndex - 1; i >= 4; i--)
            {
                workingRange = (EXCEL.Range)mobjField.Cells[i, 1];
                workingRange.EntireRow.Delete(System.Reflection.Missing.Value);
            }

            workingRange = mobjConfig.get_Range("C4", System.Reflection.Missing.Value);
            int lowerRow = Convert.ToInt16(GetExcelRangeValue(workingRange).Split(splitStr)[1]);
            // Removes every template row below lowerRow, from the bottom up, treating the used
            // range's row count as the last row.
            for (int i = mobjTemplateSheet.UsedRange.Rows.Count; i > lowerRow; i--)
            {
                workingRange = (EXCEL.Range)mobjTemplateSheet.Cells[i, 1];
                workingRange.EntireRow.Delete(System.Reflection.Missing.Value);
            }
        }

        //发reply邮件
        private void SendEmail(SendReplySurveyInfo sendSurveyInfo)
        {
            // Unless CheckFreedBackEmail returns true, looks up the reply name and address through
            // an RDO session and the Utils helpers and saves them to EasyRosterLinkConfig. If no
            // address is found, it opens frmConfig to ask for them instead. Cancelling that form
            // ends the method without sending.
            if (!CheckFreedBackEmail())
            {
                string displayName = "";
                string address = "";
                RDOSession session = null;
                // Any exception during the lookup is swallowed, leaving whatever was not yet read
                // empty. The finally block logs off only a session that actually logged on.
                try
                {
                    string exchURL = "";
                    string mailboxDN = "";

                    session = new RDOSessionClass();
                    session.Logon("", "", false, false, null, false);
                    RDOAccount account = Utils.GetDefaultAccountInOutlook(session);
                    Utils.GetExchangeUserInfo(session, ref exchURL, ref mailboxDN);
                    address = Utils.GetAccountAddress(account, exchURL);
                    displayName = Utils.GetAccountUserName(account, mailboxDN);
                }
                catch { }
                finally
                {
                    if (session != null && session.LoggedOn)
                    {
                        session.Logoff();
                    }
                }

                if (displayName == null)
                {
                    displayName = "";
                }
                if (address == null)
                {
                    address = "";
                }

                if (address.Length == 0)
                {
                    frmConfig frmconfig = new frmConfig();
                    // Set from the first two characters of the Excel version: "12.0" gives 12 and
                    // sets RestartExcel, while "11.0" gives 11 and clears it.
                    frmconfig.RestartExcel = Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) > 11;
                    frmconfig.Display(1, true);
                    if (frmconfig.DialogResult != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                }
                else
                {
                    EasyRosterLinkConfig eec = new EasyRosterLinkConfig();
                    eec.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyName,displayName);
                    eec.SetConfigValue(EasyRosterLinkConfig.ConfigItem.ReplyEmail,address);
                    eec.Save();
                }
            }
            // The background send in SendMode.Send starts only when the survey has a non-empty ID.
            if (sendSurveyInfo.SurveyMeta.SurveyID != string.Empty)
            {
                CreateBackgroundWorker(SendMode.Send, sendSurveyInfo);
            }
        }

        /// <summary>
        /// Opens the master roster manager modally through its ShowDialog overload, which returns a
        /// change flag by reference.
        /// </summary>
        private void AddSystemMember()
        {
            bool Haschange = false;
            frmMasterRosterManager frm = new frmMasterRosterManager();
            frm.ShowDialog(ref Haschange);
        }               

        /// <summary>
        /// Collects the email of each data row, from row 3 through the used-row count. Each email
        /// is read from the column named before the colon in config cell C19, then trimmed and
        /// lowercased. Blank cells are skipped and duplicates are kept.
        /// </summary>
        private ArrayList GetExcelEmailList()
        {
            ArrayList list = new ArrayList();
            EXCEL.Range rng;
            for (int i = 3; i <= mobjDataSheet.UsedRange.Rows.Count; i++)
            {
                EXCEL.Range workingRange = mobjConfig.get_Range("C19", System.Reflection.Missing.Value);
                string range = GetExcelRangeValue(workingRange);
                char[] splitStr = { ':' };

                int topColumn = Convert.ToInt16(range.Split(splitStr)[0]);
                rng = (Microsoft.Office.Interop.Excel.Range)mobjDataSheet.Cells[i, topColumn];
                string email = GetExcelRangeValue(rng).Trim().ToLower();
                if (email.Length > 0)
                {
                    list.Add(email);
                }
            }
            return list;
        }

        /// <summary>
        /// Deletes the data-sheet rows listed in htServeyRoster (sheet row number to email) whose
        /// email is empty or is not a key of htRoster.
        /// </summary>
        private void RemoveRosterFromDataSheet(Hashtable htRoster, Hashtable htServeyRoster)
        {
            EXCEL.Range workingRange;
            workingRange = mobjConfig.get_Range("C19", System.Reflection.Missing.Value);
            string range = GetExcelRangeValue(workingRange);
            char[] splitStr = { ':' };

            int topColumn = Convert.ToInt16(range.Split(splitStr)[0]);
            int rightRow = mobjDataSheet.UsedRange.Rows.Count;
            ArrayList rowsToDelete = new ArrayList();
            foreach (DictionaryEntry de in htServeyRoster)
            {
                if (!htRoster.ContainsKey(de.Value.ToString()) || de.Value.ToString() == string.Empty)
                {
                    rowsToDelete.Add(Convert.ToInt32(de.Key));
                }
            }
            // Hashtable enumeration order is unspecified, so the row numbers are sorted and
            // deleted highest first. Deleting a lower row first would shift every later target up
            // by one. Example: rows 4 and 7 marked for removal delete 7 and then 4.
            rowsToDelete.Sort();
            for (int i = rowsToDelete.Count - 1; i >= 0; i--)
            {
                workingRange = (EXCEL.Range)mobjDataSheet.Cells[(int)rowsToDelete[i], topColumn];
                workingRange.EntireRow.Delete(System.Reflection.Missing.Value);
            }
        }
		#endregion

	}

}
