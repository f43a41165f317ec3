/*
 * Builds a new survey workbook from an installed template and finds the workbook's special
 * worksheets by their code names. NewSurvey calls LoadStencil to copy the template to a path the
 * user picks and open it. It then shows the questionnaire form on a fresh Servey, may mark the
 * config sheet for an announcement, and saves. FillAttachment, FillFieldSheet, CopyCommonStyle and
 * CopyFormat write survey data into the template and field sheets through the cached sheet fields,
 * so those fields must already point at the active workbook's sheets, as InitSheet sets them.
 * GetRosterDataSet reads the data sheet through OLE DB and renames its columns from a
 * message-defined map.
 */
namespace LormeTix
{
    using Extensibility;
    using System;
    using System.IO;
    using System.Management;
    using Microsoft.Office.Core;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Excel;
    using System.Reflection;
    
    using System.Collections.Generic;
    using System.Web;
    using System.Data;
    using System.Data.OleDb;
    using Microsoft.Win32;


    public partial class Connect: IDTExtensibility2, OfficeRibbon.IRibbonExtensibility
    {
        /// <summary>
        /// Create a new survey
        /// </summary>
        private void NewSurvey()
        {
            //Create a new ExcelTemplate
            if(!LoadStencil())
            {
                // A cancelled save dialog or a failed copy or open leaves nothing to initialise,
                // so the survey setup is skipped entirely.
                return;
            }

            // Workbooks.Open makes the opened file the active workbook, so this is the copy
            // LoadStencil just created.
            Workbook workBook = mobjExcelApplication.ActiveWorkbook;
            // A fresh Servey is stored in the shared field, and the save and send delegates and
            // the announcement branch below all read it.
            mobjServey=new Servey();

            //Initializing the meta info
            mWorkbookMetaInfor = new SurveyMetaInfor(workBook);
            // The meta info object is tied to this workbook and must be initialised before the
            // form runs, because the form's save and send callbacks work on the new survey.
            mWorkbookMetaInfor.newSurvey();

            //Passing the save and send delegate functions to the design guidance form
            Utils.delegateApplyQuestion objDelegateSaveSurvey = new Utils.delegateApplyQuestion(this.DelegateSurveySave);
            // Both callbacks share the delegateApplyQuestion signature, so the form can save or
            // send without a reference to this class.
            Utils.delegateApplyQuestion objDelegateSendSurvey = new Utils.delegateApplyQuestion(this.DelegateSurveySend); 

            //Create new instance frmQuestionnaire
            frmQuestionnaire objNewSurvey = new frmQuestionnaire();

            // The survey object is passed in and filled by the form, and its SurveyType is read
            // below once the form reports back.
            objNewSurvey.ShowNewSurvey(mobjServey, null, objDelegateSaveSurvey,objDelegateSendSurvey);
           
            //Get the Promtion created status
            if (objNewSurvey.DialogResult == System.Windows.Forms.DialogResult.No)
            {
                //Set the wheather annnouncement is necessary
                if (mobjServey.SurveyType == SurveyType.Announcement)
                {
                    // Screen updating is turned off so the unprotect, write, hide and protect
                    // steps do not redraw one by one, and it is turned back on only at the end of
                    // this branch.
                    mobjExcelApplication.ScreenUpdating = false;
                    UnprotectERLSheet();
                    // mobjConfig is used as-is here, so it must already refer to the new
                    // workbook's config sheet, and that sheet has to be unprotected before C41 can
                    // be written.
                    Range objRange = mobjConfig.get_Range("C41", System.Reflection.Missing.Value);
                    
                    //Show the announcement of Promotion
                    if (objRange != null)
                    {
                        // C41 receives the enum member's name as text, for example "Announcement".
                        objRange.Value2 = mobjServey.SurveyType.ToString();
                    }

                    //Hide the excel content of annoncement
                    HideExcelContentofAnnouncement(mobjServey,workBook);
                    // Protection is put back only after the announcement content has been hidden,
                    // because hiding needs the sheet unlocked.
                    ProtectERLSheet();
                    mobjExcelApplication.ScreenUpdating = true;
                }	
            }
            
            //Save the excel sheet
            try
            {
                // Any error while saving is swallowed, so the method still goes on to refresh the
                // button state.
                workBook.Save();
            }
            catch
            {
            }
           
            // Runs on every path past LoadStencil, whatever the form's result was.
            InitButtonStatus();
        }
        /// <summary>
        /// Lets the user choose a file name, copies the template there and opens it.
        /// </summary>
        private bool LoadStencil()
        {
            // The dialog only picks the target path. The file itself is made by copying the
            // template to that path.
            System.Windows.Forms.SaveFileDialog saveExcelFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveExcelFileDialog.Filter = "All Excel Files(*.xl*;*.xlsx;*.xls)|*.xls";
            saveExcelFileDialog.FilterIndex = 2;
            saveExcelFileDialog.FileName = "Untitled.xls";
            saveExcelFileDialog.RestoreDirectory = true;
            string templateFilePath;

            // Any result other than OK, such as Cancel, falls through to return false without
            // touching any file.
            if (saveExcelFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The template path is the install directory joined directly with the template
                // file name, so GetInstallDIR's result must end in a separator.
                templateFilePath = Utils.GetInstallDIR() + VELRADOR_TEMPLATE_FILE;
                saveExcelFileDialog.Dispose();
                try
                {
                    // Any existing file at the chosen path is removed first so the copy below does
                    // not fail on an existing target. File.Delete does nothing if the file is
                    // missing, so it only throws when the file cannot be removed, for example
                    // while it is open.
                    File.Delete(saveExcelFileDialog.FileName);
                }
                catch
                {
                     // The chosen path is put into message MT_0109, and false tells NewSurvey not
                     // to go on.
                     Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0109", new string[1]{saveExcelFileDialog.FileName}));
                     return false;
                }

                //Add a new excel file
                File.Copy(templateFilePath, saveExcelFileDialog.FileName);

                //Open new excel file
                try
                {
                    // Every optional argument of Workbooks.Open is passed as Missing.Value so
                    // Excel uses its defaults.
                    mobjExcelApplication.Workbooks.Open(saveExcelFileDialog.FileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value,  Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                }
                catch
                {
                    // The copy stays on disk when opening fails. Only the message and the false
                    // result report the failure.
                    Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0103",new string[1]{saveExcelFileDialog.FileName}));
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the Show Log status
        /// </summary>
        private bool IsShowLog()
        {
            EasyRosterLinkConfig objERLConfig = new EasyRosterLinkConfig();

            // Only the exact string "1" turns logging on. Any other value, empty text included,
            // gives false.
            if (objERLConfig.GetConfigValue(EasyRosterLinkConfig.ConfigItem.SendLog) == "1")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// init sheet list
        /// </summary>
        private void InitSheet()
        {
            // All five sheet fields are cleared first, so a sheet missing from this workbook
            // leaves null instead of a sheet from a workbook handled earlier.
            mobjConfig = null;
            mobjTemplateSheet = null;
            mobjTptstyle = null;
            mobjDataSheet = null;
            mobjField = null;

            // Worksheets is 1-based, hence 1 + i1. There is no break, so if two sheets share a
            // code name, the later one wins, unlike the Get*Sheet helpers, which keep the first.
            for (int i1 = 0; i1 < mobjExcelApplication.ActiveWorkbook.Worksheets.Count; i1++)
            {
                Worksheet sheet = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];

                // Matching on CodeName instead of Name means renaming a tab in Excel does not
                // break the lookup.
                if (sheet.CodeName == VELRADOR_SHEET_CODENAME_CONFIG)
                {
                    mobjConfig = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];
                }
                else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_DATA)
                {
                    mobjDataSheet = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];
                }
                else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_STYLE)
                {
                    mobjTptstyle = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];
                }
                else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_TEMPLATE)
                {
                    mobjTemplateSheet = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];
                }
                else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_FIELD)
                {
                    mobjField = (Worksheet)mobjExcelApplication.ActiveWorkbook.Worksheets[1 + i1];
                }
            }
        }

        /// <summary>
        /// Get the config sheet of the workbook
        /// </summary>
        /// <param name="workBook">the workbook to search</param>
        /// <returns>the config sheet, or null if there is none</returns>
        private Worksheet GetConfigSheet(Workbook workBook)
        {
            // Stays null when the workbook is null, has no sheets, or has no sheet with the config
            // code name.
            Worksheet sheet = null;

            // The null check comes first, so a null workbook never reaches the Worksheets access.
            if (workBook != null &&
                workBook.Worksheets.Count > 0)
            {
                for (int i1 = 0; i1 < workBook.Worksheets.Count; i1++)
                {
                    Worksheet tmpSheet = (Worksheet)workBook.Worksheets[1 + i1];

                    // The loop stops at the first sheet whose code name matches, and that sheet is
                    // returned.
                    if (tmpSheet.CodeName == VELRADOR_SHEET_CODENAME_CONFIG)
                    {
                        sheet = (Worksheet)workBook.Worksheets[1 + i1];
                        break;
                    }
                }
            }

            return sheet;
        }

        /// <summary>
        /// Get the data sheet of the workbook
        /// </summary>
        /// <param name="workBook">the workbook to search</param>
        /// <returns>the data sheet, or null if there is none</returns>
        private Worksheet GetDataSheet(Workbook workBook)
        {
            // Same search as GetConfigSheet but for the data code name: it returns the first
            // match, or null when there is no workbook or no match.
            Worksheet sheet = null;

            if (workBook != null &&
                workBook.Worksheets.Count > 0)
            {
                for (int i1 = 0; i1 < workBook.Worksheets.Count; i1++)
                {
                    Worksheet tmpSheet = (Worksheet)workBook.Worksheets[1 + i1];
                    
                    if (tmpSheet.CodeName == VELRADOR_SHEET_CODENAME_DATA)
                    {
                        sheet = (Worksheet)workBook.Worksheets[1 + i1];
                        break;
                    }
                }
            }

            return sheet;
        }

        /// <summary>
        /// Get the style sheet of the workbook
        /// </summary>
        /// <param name="workBook">the workbook to search</param>
        /// <returns>the style sheet, or null if there is none</returns>
        private Worksheet GetStyleSheet(Workbook workBook)
        {
            // Same first-match search by code name, here for the style sheet. It returns null when
            // nothing matches.
            Worksheet sheet = null;

            if (workBook != null &&
                workBook.Worksheets.Count > 0)
            {
                for (int i1 = 0; i1 < workBook.Worksheets.Count; i1++)
                {
                    Worksheet tmpSheet = (Worksheet)workBook.Worksheets[1 + i1];

                    if (tmpSheet.CodeName == VELRADOR_SHEET_CODENAME_STYLE)
                    {
                        sheet = (Worksheet)workBook.Worksheets[1 + i1];
                        break;
                    }
                }
            }

            return sheet;
        }

        /// <summary>
        /// Get the template sheet of the workbook
        /// </summary>
        /// <param name="workBook">the workbook to search</param>
        /// <returns>the template sheet, or null if there is none</returns>
        private Worksheet GetTemplateSheet(Workbook workBook)
        {
            // Same first-match search by code name, for the template sheet. It returns null when
            // nothing matches.
            Worksheet sheet = null;

            if (workBook != null &&
                workBook.Worksheets.Count > 0)
            {
                for (int i1 = 0; i1 < workBook.Worksheets.Count; i1++)
                {
                    Worksheet tmpSheet = (Worksheet)workBook.Worksheets[1 + i1];
                    
                    if (tmpSheet.CodeName == VELRADOR_SHEET_CODENAME_TEMPLATE)
                    {
                        sheet = (Worksheet)workBook.Worksheets[1 + i1];
                        break;
                    }
                }
            }

            return sheet;
        }

        /// <summary>
        /// Get the field sheet of the workbook
        /// </summary>
        /// <param name="workBook">the workbook to search</param>
        /// <returns>the field sheet, or null if there is none</returns>
        private Worksheet GetFieldSheet(Workbook workBook)
        {
            // Same first-match search by code name, for the field sheet. It returns null when
            // nothing matches.
            Worksheet sheet = null;

            if (workBook != null &&
                workBook.Worksheets.Count > 0)
            {
                for (int i1 = 0; i1 < workBook.Worksheets.Count; i1++)
                {
                    Worksheet tmpSheet = (Worksheet)workBook.Worksheets[1 + i1];
                    
                    if (tmpSheet.CodeName  == VELRADOR_SHEET_CODENAME_FIELD)
                    {
                        sheet = (Worksheet)workBook.Worksheets[1 + i1];
                        break;
                    }
                }
            }

            return sheet;
        }

        /// <summary>
        /// Fiil Attachment data to template sheet
        /// </summary>
        /// <param name="aobjServey"></param>
        private void FillAttachment(Servey aobjServey)
        {
            // An empty Attachments string adds no rows. Otherwise it is split on ';' with empty
            // parts dropped, so "a.doc;;b.pdf" gives two entries.
            if (aobjServey.Attachments != string.Empty)
            {
                //Get attachment list from servey object
                string[] strAttachmentList = aobjServey.Attachments.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                Range objRange;

                // Each attachment gets its own new row, placed just below the template sheet's
                // used range as it stands at that moment.
                for (int iFlag = 0; iFlag < strAttachmentList.Length; iFlag++)
                {
                    //Insert a row for each attachment
                    int iRowCount = mobjTemplateSheet.UsedRange.Rows.Count;
                    // The row after the count of used rows is the target. With a used range
                    // starting at row 1 and 10 rows, row 11 is used. That row is then filled, so
                    // the next attachment lands on row 12.
                    objRange = (Range)mobjTemplateSheet.Rows[iRowCount + 1, Missing.Value];
                    
                    // The insert shifts the row down and keeps the formatting from above, so
                    // content already at that row is not overwritten.
                    objRange.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);

                    //Copy the attachment cell style to this row
                    objRange = mobjTptstyle.get_Range("I42", Missing.Value);
                    // Style sheet cell I42 is the pattern for an attachment cell. Pasting all of
                    // it copies its format and contents before the file name replaces the value.
                    objRange.Copy(Missing.Value);
                    objRange = mobjTemplateSheet.get_Range("C" + (iRowCount + 1).ToString(), Missing.Value);
                    objRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                    // Set Attachment filename
                    objRange.Value2 = strAttachmentList[iFlag];

                    //Browse sign's clickevent
                    objRange = mobjTemplateSheet.get_Range("D" + (iRowCount + 1).ToString(), Missing.Value);
                    // Column D gets a hyperlink with an empty address that shows "Browse..." and
                    // has the ScreenTip "Browse".
                    objRange.Hyperlinks.Add(objRange, "", Missing.Value, "Browse", "Browse...");
                }
            }
        }

        /// <summary>
        /// Filld all field's config info into field sheet.
        /// </summary>
        /// <param name="aobjServey"></param>
        private void FillFieldSheet(Servey aobjServey)
        {
            // MT_0194 is a ';'-separated list of type labels read by position: 0 Multiple
            // Selection, 1 Single Selection, 2 Text, 3 Number, 4 Date, 5 Multi-line Text, 6 List
            // Box Selection. It needs at least seven entries.
            string strSheetName = Utils.GetMessage("MT_0194");

            Range objRange;
            string[] strSheetNameArray = strSheetName.Split(';');

            // Fields are written in list order. An empty FieldList writes nothing.
            for (int i1 = 0; i1 <= aobjServey.FieldList.Count - 1; i1++)
            {
                Field objField = aobjServey.FieldList[i1];
                // Config C8 holds text whose part after the first ':' is the field sheet row to
                // insert at. Every insert in this method and its helpers re-reads it, so each one
                // uses the row the cell reports at that moment.
                objRange = mobjConfig.get_Range("C8", Missing.Value);
                string strWorkSheetName = objRange.Value2.ToString();

                //Insert a row and copy the field style row to it
                objRange = (Range)mobjField.Rows[strWorkSheetName.Split(':')[1], Missing.Value];
                // A blank row is inserted at that row, and the field's name row is built there.
                objRange.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);

                // Row 44 of the style sheet gives only formats to the field's name row. Its values
                // are not pasted.
                objRange = (Range)mobjTptstyle.Rows[44, Missing.Value];
                objRange.Copy(Missing.Value);

                objRange = (Range)mobjField.Rows[strWorkSheetName.Split(':')[1], Missing.Value];
                objRange.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);

                //Filling 'Field Name' data into Field sheet's column "D".
                objRange = (Range)mobjField.Cells[strWorkSheetName.Split(':')[1], 4];
                // Column 4 is column D, the field name column.
                objRange.Value2 = objField.Name;

                // The four plain types only differ in their label in column H. Each then adds one
                // default-value row through CopyCommonStyle. A type name matching none of the
                // branches gets a name row only.
                if (objField.NumberFormatName == "Text")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[2];

                    //Copy other common style from config row to this sheet
                    CopyCommonStyle(objField);
                }
                else if (objField.NumberFormatName == "Number")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[3];

                    //Copy other common style from config row to this sheet
                    CopyCommonStyle(objField);
                }
                else if (objField.NumberFormatName == "Date")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[4];

                    //Copy other common style from config row to this sheet
                    CopyCommonStyle(objField);
                }
                else if (objField.NumberFormatName == "Multi-line Text")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[5];

                    //Copy other common style from config row to this sheet
                    CopyCommonStyle(objField);
                } 
                else if (objField.NumberFormatName == "Single Selection")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[1];

                    // Choices are split on the literal two-character text backslash-zero, not on a
                    // NUL character. So "Red\0Blue" written out that way gives "Red" and "Blue",
                    // and each gets its own row.
                    string[] strFormula1 = objField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int iFlag = 0; iFlag < strFormula1.Length; iFlag++)
                    {
                        // C8 is read again for each choice so the new row goes where the cell now
                        // points.
                        objRange = mobjConfig.get_Range("C8", Missing.Value);
                        strWorkSheetName = objRange.Value2.ToString();

                        //Insert a choice row with the option style
                        CopyFormat(strWorkSheetName);

                        //Copy choice selection style to added row
                        objRange = mobjConfig.get_Range("C32", Missing.Value);
                        objRange.Copy(Missing.Value);
                        objRange = mobjField.get_Range("E" + strWorkSheetName.Split(':')[1], Missing.Value);
                        // Config C32 is the marker cell for a single-selection choice. It is
                        // pasted whole into column E of the choice row.
                        objRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                        //Insert datas into every choice row
                        objRange = mobjField.get_Range("F" + strWorkSheetName.Split(':')[1], Missing.Value);
                        // Setting the Text format "@" before the value keeps choices such as "007"
                        // or "1-2" as typed, instead of Excel turning them into numbers or dates.
                        objRange.NumberFormatLocal = "@";
                        objRange.Value2 = strFormula1[iFlag];
                    }
                }
                else if (objField.NumberFormatName == "Multiple Selection")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[0];

                    // Multiple selection works like single selection, except the label comes from
                    // entry 0 and the marker cell is config C33.
                    string[] strFormula1 = objField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int iFlag = 0; iFlag < strFormula1.Length; iFlag++)
                    {
                        objRange = mobjConfig.get_Range("C8", Missing.Value);
                        strWorkSheetName = objRange.Value2.ToString();

                        CopyFormat(strWorkSheetName);
                     
                        // C33 is the multiple-selection marker copied into column E of each choice
                        // row.
                        objRange = mobjConfig.get_Range("C33", Missing.Value);
                        objRange.Copy(Missing.Value);
                        objRange = mobjField.get_Range("E" + strWorkSheetName.Split(':')[1], Missing.Value);
                        objRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                        objRange = mobjField.get_Range("F" + strWorkSheetName.Split(':')[1], Missing.Value);
                        objRange.NumberFormatLocal = "@";
                        objRange.Value2 = strFormula1[iFlag];
                    }
                }
                else if (objField.NumberFormatName == "List Box Selection")
                {
                    objRange = mobjField.get_Range("H" + strWorkSheetName.Split(':')[1], Missing.Value);
                    objRange.Value2 = strSheetNameArray[6];

                    string[] strFormula1 = objField.Formula1.Split(new string[] { "\\0" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int iFlag = 0; iFlag < strFormula1.Length; iFlag++)
                    {
                        objRange = mobjConfig.get_Range("C8", Missing.Value);
                        strWorkSheetName = objRange.Value2.ToString();

                        CopyFormat(strWorkSheetName);

                        // List box choices use config C31 as their column E marker. The rest of
                        // the steps match the other two selection types.
                        objRange = mobjConfig.get_Range("C31", Missing.Value);
                        objRange.Copy(Missing.Value);
                        objRange = mobjField.get_Range("E" + strWorkSheetName.Split(':')[1], Missing.Value);
                        objRange.PasteSpecial(XlPasteType.xlPasteAll, XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);

                        objRange = mobjField.get_Range("F" + strWorkSheetName.Split(':')[1], Missing.Value);
                        objRange.NumberFormatLocal = "@";
                        objRange.Value2 = strFormula1[iFlag];
                    }
                }
            }
        }

        /// <summary>
        /// Insert a default value row for the field into the field sheet
        /// </summary>
        /// <param name="field"></param>
        private void CopyCommonStyle(Field field)
        {
            Range objRange;

            // The insert row comes from config C8's text after ':', the same way FillFieldSheet
            // gets it.
            objRange = mobjConfig.get_Range("C8", Missing.Value);
            string strWorkSheetName = objRange.Value2.ToString();

            //Insert a row with the option style
            CopyFormat(strWorkSheetName);

            //Insert the default value
            objRange = mobjField.get_Range("F" + strWorkSheetName.Split(':')[1], Missing.Value);
            // The default value is written as text so Excel keeps it exactly as stored in the
            // field.
            objRange.NumberFormatLocal = "@";
            objRange.Value2 = field.DefaultValue;

            //Default Value label
            objRange = mobjField.get_Range("E" + strWorkSheetName.Split(':')[1], Missing.Value);
            // Column E gets the localised "default" label, which marks this row as the
            // default-value row.
            objRange.Value2 = Utils.GetMessage("Excel_FieldSheet_Default");
        }

        /// <summary>
        /// Insert a row into the field sheet and copy the option style from the style sheet
        /// </summary>
        /// <param name="str"></param>
        private void CopyFormat(string str)
        {
            Range objRange;
            // str must contain ':' followed by a row reference. The row is inserted there and
            // shifts existing rows down.
            objRange = (Range)mobjField.Rows[str.Split(':')[1], Missing.Value];
            objRange.Insert(XlInsertShiftDirection.xlShiftDown, XlInsertFormatOrigin.xlFormatFromLeftOrAbove);

            // Row 45 of the style sheet holds the option-row formatting, and only its formats are
            // pasted onto the new row.
            objRange = (Range)mobjTptstyle.Rows[45, Missing.Value];
            objRange.Copy(Missing.Value);

            objRange = (Range)mobjField.Rows[str.Split(':')[1], Missing.Value];
            objRange.PasteSpecial(XlPasteType.xlPasteFormats, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
        }

        /// <summary>
        /// Get roster data
        /// </summary>
        /// <returns></returns>
        private DataSet GetRosterDataSet()
        {
            // If no data sheet is found, this empty DataSet with no tables is returned.
            DataSet dataSet = new DataSet();
            string worksheetName = "";

            foreach (Worksheet worksheet in mobjExcelApplication.ActiveWorkbook.Worksheets)
            {
                if (worksheet.CodeName == VELRADOR_SHEET_CODENAME_DATA)
                {
                    //Get Data Sheet's name
                    worksheetName = worksheet.Name;
                    break;
                }
            }

            // An empty name means no sheet had the data code name, so no query is made.
            if (worksheetName.Length > 0)
            {
                OleDbConnectionStringBuilder connectionBuilder = new OleDbConnectionStringBuilder();
                connectionBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                // The Jet provider reads the workbook file at FullName from disk, so the result
                // reflects the last saved state, not unsaved edits.
                connectionBuilder.DataSource = mobjExcelApplication.ActiveWorkbook.FullName;
                connectionBuilder["Extended Properties"] = "Excel 8.0";
                string connectionString = connectionBuilder.ConnectionString;
                OleDbConnection oleDbConn = new OleDbConnection(connectionString);
                try
                {
                    oleDbConn.Open();
                    // The sheet name plus '$' in brackets selects the whole sheet, with the first
                    // row read as column names. The rows go into a table named "table0".
                    OleDbDataAdapter adapter = new OleDbDataAdapter("select * from [" + worksheetName + "$]", oleDbConn);
                    adapter.Fill(dataSet, "table0");
                }
                finally
                {
                    // The connection is closed even if Open or Fill throws. Errors from Close
                    // itself are ignored, while the original exception still propagates.
                    try
                    {
                        oleDbConn.Close();
                    }
                    catch
                    {
                    }
                }

                // The map is a flat list split on both ';' and ',', read in pairs: new name first,
                // then the existing column name. "EmpId,Employee No;Name,Full Name" renames
                // "Employee No" to "EmpId" and "Full Name" to "Name".
                string mapString = Utils.GetMessage("Excel_DataSheet_Column_Map");
                string[] mapColumns = mapString.Split(new string[] { ";", "," },System.StringSplitOptions.None);

                // Pairs whose source column is not in the table are skipped, so the map may list
                // columns the sheet lacks.
                for (int i1 = 0; i1 < mapColumns.Length; i1 = i1 + 2)
                {
                    if (dataSet.Tables[0].Columns.Contains(mapColumns[i1 + 1]))
                    {
                        try
                        {
                            dataSet.Tables[0].Columns[mapColumns[i1 + 1]].ColumnName = mapColumns[i1];
                        }
                        catch (System.Data.DuplicateNameException)
                        {
                            // If a column already has the target name, the rename throws
                            // DuplicateNameException. That existing column is removed and the
                            // rename is retried, so the mapped column replaces it.
                            dataSet.Tables[0].Columns.Remove(mapColumns[i1]);
                            dataSet.Tables[0].Columns[mapColumns[i1 + 1]].ColumnName = mapColumns[i1];
                        }
                    }
                }
                // Marks all rows as unchanged, so callers see the renamed table with no pending
                // row changes.
                dataSet.AcceptChanges();
            }
            // Either the empty DataSet or one holding the single renamed "table0" table.
            return dataSet;
        }
    }
}
