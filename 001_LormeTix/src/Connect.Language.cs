using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Conv = System.Convert;
using Excel = Microsoft.Office.Interop.Excel;
using System.Management;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Net.Mail;
using System.Reflection;

namespace LormeTix
{
	/// <summary>
	///   The object for implementing an Add-in.
	///   The public class must be named "Connect".
	/// </summary>
	public partial class Connect : Object, Extensibility.IDTExtensibility2, LormeTix.OfficeRibbon.IRibbonExtensibility
	{
		#region Implementation
		//---This method changes the question language of ERL file
		private void ChangeSurveyLanguage(Excel.Workbook workbook)
		{
			if (workbook == null)
			{
				return;
			}

			//---Initialize variables
			Excel.Worksheet workDataSheet = null;
			Excel.Worksheet workTemplateSheet = null;
			Excel.Worksheet workFieldSheet = null;
			Excel.Worksheet workConfigSheet = null;
			// Worksheets is a 1-based COM collection, hence intIndex + 1. Sheets are matched by
			// code name, which does not change when a user renames the tab.
			for(int intIndex = 0; intIndex < workbook.Worksheets.Count; intIndex ++)
			{
				Excel.Worksheet sheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				if (sheet.CodeName == VELRADOR_SHEET_CODENAME_CONFIG)
				{
					workConfigSheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				}
				else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_DATA)
				{
					workDataSheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				}
				else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_STYLE)
				{
					Excel.Worksheet workStyleSheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				}
				else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_TEMPLATE)
				{
					workTemplateSheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				}
				else if (sheet.CodeName == VELRADOR_SHEET_CODENAME_FIELD)
				{
					workFieldSheet = (Excel.Worksheet)workbook.Worksheets[intIndex + 1];
				}
			}

			if (workConfigSheet == null)
			{
				return;
			}

			Excel.Range languageRange = workConfigSheet.get_Range("C43", Type.Missing);
			string workbookLanguage = GetExcelRangeValue(languageRange);

			// An empty language cell is treated as English, so older workbooks without the setting
			// are translated from English.
			if (workbookLanguage.Length == 0)
			{
				workbookLanguage = "en-us";
			}

			//---If the workbook already uses the current language then return directly
			string osCultureLanguage = Utils.GetCurrentCultureLanguage();
			// Comparison is ordinal and case-sensitive, so "en-US" and "en-us" count as different
			// and would trigger a full rewrite.
			if (workbookLanguage == osCultureLanguage)
			{
				return;
			}

			mobjExcelApplication.ScreenUpdating = false;
			// The data sheet must be unprotected before any cell is written; the sheet is assumed
			// present once the config sheet is found, otherwise this path fails on a null sheet.
			this.UnprotectERLDataSheet(workDataSheet);

			//---Change the table header in data sheet
			string dataSheetColumnHeaderValue = Utils.GetMessage("Excel_DataSheet_Column");
			// The resource string is a flat list of address/value pairs, split on both ';' and
			// ','; an odd count throws at index+1, and a translated header must not itself contain
			// ';' or ','.
			string[] dataSheetColumnArray = dataSheetColumnHeaderValue.Split(new string[] { ";", "," }, StringSplitOptions.None);
			for (int intColumnIndex = 0; intColumnIndex < dataSheetColumnArray.Length; intColumnIndex += 2)
			{
				string rangeAddress = dataSheetColumnArray[intColumnIndex];
				string dataSheetColumnNewValue = dataSheetColumnArray[intColumnIndex + 1];

				Excel.Range valueRange = workConfigSheet.get_Range(rangeAddress, Type.Missing);
				string dataSheetIndexValue = GetExcelRangeValue(valueRange);

				// The config cell holds "a:b"; the first part is used as the column and the second
				// as the row, so "4:2" writes row 2, column 4. A value without ':' throws on
				// indexArray[1].
				string[] indexArray = dataSheetIndexValue.Split(new Char[] {':'});
				int intColIndex = Conv.ToInt16(indexArray[0]);
				int intRowIndex = Conv.ToInt16(indexArray[1]);
				Excel.Range cell = (Excel.Range)workDataSheet.Cells[intRowIndex, intColIndex];
				cell.Value2 = dataSheetColumnNewValue;
			}

			//---Change Roster question name and options
			if (workDataSheet.UsedRange.Rows.Count > 2)
			{
				//---Convert formatting roster status value
				ResourceManager rm = new ResourceManager("LormeTix.Resources.Message", Assembly.GetExecutingAssembly());
				// CultureInfo throws for a stored language tag it does not recognise, which aborts
				// the change with screen updating still off.
				CultureInfo cultureInfo = new CultureInfo(workbookLanguage);
				// Keys are the workbook-language texts and values the system-language texts;
				// Hashtable.Add throws if two status resources translate to the same text in the
				// workbook language.
				Hashtable statusValuePair = new Hashtable();
				statusValuePair.Add(rm.GetString("Roster_Status_Received", cultureInfo), Utils.GetMessage("Roster_Status_Received"));
				statusValuePair.Add(rm.GetString("Roster_Status_ReceiveFailed", cultureInfo), Utils.GetMessage("Roster_Status_ReceiveFailed"));
				statusValuePair.Add(rm.GetString("Roster_Status_SendFailed", cultureInfo), Utils.GetMessage("Roster_Status_SendFailed"));
				statusValuePair.Add(rm.GetString("Roster_Status_Sent", cultureInfo), Utils.GetMessage("Roster_Status_Sent"));
				statusValuePair.Add(rm.GetString("Roster_Status_UnSent", cultureInfo), Utils.GetMessage("Roster_Status_UnSent"));

				Excel.Range statusHeaderRange = workConfigSheet.get_Range("C34", Type.Missing);
				string statusIndex = GetExcelRangeValue(statusHeaderRange);
				int intColumnStatusIndex = Conv.ToInt16(statusIndex.Split(new Char[] { ':' })[0]);
				// The range starts at row 3 but ends at UsedRange row count + 1, so with 10 used
				// rows it reads rows 3..11; this assumes the used range begins at row 1 or 2.
				Excel.Range statusColumnRange = workDataSheet.get_Range(workDataSheet.Cells[3, intColumnStatusIndex], workDataSheet.Cells[workDataSheet.UsedRange.Rows.Count + 1, intColumnStatusIndex]);
				// Value2 of a multi-cell range is a 1-based object[,], hence the loops start at 1.
				// A single-cell range returns a scalar and this cast would throw; the "> 2 rows"
				// check keeps the range at least two cells tall.
				object[,] statusColumnArray = (object[,])statusColumnRange.Value2;
				for (int statusRowIndex = 1; statusRowIndex <= statusColumnArray.GetLength(0); statusRowIndex++)
				{
					if (statusColumnArray[statusRowIndex, 1] != null)
					{
						string statusValue = statusColumnArray[statusRowIndex, 1].ToString();
						if (statusValuePair.ContainsKey(statusValue))
						{
							statusColumnArray[statusRowIndex, 1] = statusValuePair[statusValue].ToString();
						}
					}
				}
				// The whole column is written back in one assignment, so unmatched and empty cells
				// are rewritten with their own values.
				statusColumnRange.Value2 = statusColumnArray;

				//---Convert formatting roster mode value
				Hashtable modeValuePair = new Hashtable();
				modeValuePair.Add(rm.GetString("Roster_Mode_Email", cultureInfo), Utils.GetMessage("Roster_Mode_Email"));
				modeValuePair.Add(rm.GetString("Roster_Mode_Form", cultureInfo), Utils.GetMessage("Roster_Mode_Form"));
				Excel.Range modeHeaderRange = workConfigSheet.get_Range("C25", Type.Missing);
				string modeIndex = GetExcelRangeValue(modeHeaderRange);
				int intColumnModeIndex = Conv.ToInt16(modeIndex.Split(new Char[] { ':' })[0]);
				Excel.Range modeColumnRange = workDataSheet.get_Range(workDataSheet.Cells[3, intColumnModeIndex], workDataSheet.Cells[workDataSheet.UsedRange.Rows.Count + 1, intColumnModeIndex]);
				object[,] modeColumnArray = (object[,])modeColumnRange.Value2;
				for (int modeRowIndex = 1; modeRowIndex <= modeColumnArray.GetLength(0); modeRowIndex++)
				{
					if (modeColumnArray[modeRowIndex, 1] != null)
					{
						string modeValue = modeColumnArray[modeRowIndex, 1].ToString();
						if (modeValuePair.ContainsKey(modeValue))
						{
							modeColumnArray[modeRowIndex, 1] = modeValuePair[modeValue].ToString();
						}
					}
				}
				modeColumnRange.Value2 = modeColumnArray;
			}

			this.ProtectERLDataSheet(workDataSheet);
			// Each sheet is unprotected only around its own edits and protected again straight
			// after, so a failure part-way leaves at most the current sheet unprotected.
			this.UnprotectERLTemplateSheet(workTemplateSheet);

			//---Change the table template
			string templateSheetLabelValue= Utils.GetMessage("Excel_TemplateSheet_Label");
			string[] templateSheetLabelArray = templateSheetLabelValue.Split(new string[] { ";", "," }, StringSplitOptions.None);
			for (int intLabelIndex = 0; intLabelIndex < templateSheetLabelArray.Length; intLabelIndex += 2)
			{
				string rangeAddress = templateSheetLabelArray[intLabelIndex];
				string labelValue = templateSheetLabelArray[intLabelIndex + 1];
				Excel.Range labelRange = workTemplateSheet.get_Range(rangeAddress, Type.Missing);
				labelRange.Value2 = labelValue;
			}
			this.ProtectERLTemplateSheet(workTemplateSheet);

			this.UnprotectERLFieldSheet(workFieldSheet);

			//---Change the table header in field sheet
			string fieldSheetColumnHeaderValue = Utils.GetMessage("Excel_FieldSheet_Column");
			string[] fieldSheetColumnArray = fieldSheetColumnHeaderValue.Split(new string[] { ";", "," }, StringSplitOptions.None);
			for (int intFieldSheetColumnIndex = 0; intFieldSheetColumnIndex < fieldSheetColumnArray.Length; intFieldSheetColumnIndex += 2)
			{
				string rangeAddress = fieldSheetColumnArray[intFieldSheetColumnIndex];
				string fieldSheetColumnNewValue = fieldSheetColumnArray[intFieldSheetColumnIndex + 1];
				Excel.Range valueRange = workFieldSheet.get_Range(rangeAddress, Type.Missing);
				valueRange.Value2 = fieldSheetColumnNewValue;
			}

			if (workFieldSheet.UsedRange.Rows.Count > 2)
			{
				//---Convert formatting field type value
				ResourceManager rm = new ResourceManager("LormeTix.Resources.Message", Assembly.GetExecutingAssembly());
				CultureInfo cultureInfo = new CultureInfo(workbookLanguage);
				Hashtable typeValuePair = new Hashtable();
				typeValuePair.Add(rm.GetString("Field_Date", cultureInfo), Utils.GetMessage("Field_Date"));
				typeValuePair.Add(rm.GetString("Field_Label", cultureInfo), Utils.GetMessage("Field_Label"));
				typeValuePair.Add(rm.GetString("Field_List", cultureInfo), Utils.GetMessage("Field_List"));
				typeValuePair.Add(rm.GetString("Field_MulSelect", cultureInfo), Utils.GetMessage("Field_MulSelect"));
				typeValuePair.Add(rm.GetString("Field_MulText", cultureInfo), Utils.GetMessage("Field_MulText"));
				typeValuePair.Add(rm.GetString("Field_Number", cultureInfo), Utils.GetMessage("Field_Number"));
				typeValuePair.Add(rm.GetString("Field_Satisfaction", cultureInfo), Utils.GetMessage("Field_Satisfaction"));
				typeValuePair.Add(rm.GetString("Field_Select", cultureInfo), Utils.GetMessage("Field_Select"));
				typeValuePair.Add(rm.GetString("Field_Text", cultureInfo), Utils.GetMessage("Field_Text"));

				// The field sheet type column is fixed at column 8 and the default column at
				// column 5, unlike the data sheet which reads its column numbers from the config
				// sheet.
				int columnTypeIndex = 8;
				Excel.Range typeColumnRange = workFieldSheet.get_Range(workFieldSheet.Cells[3, columnTypeIndex], workFieldSheet.Cells[workFieldSheet.UsedRange.Rows.Count + 1, columnTypeIndex]);
				object[,] typeColumnArray = (object[,])typeColumnRange.Value2;
				for (int typeRowIndex = 1; typeRowIndex <= typeColumnArray.GetLength(0); typeRowIndex++)
				{
					if (typeColumnArray[typeRowIndex, 1] != null)
					{
						string typeValue = typeColumnArray[typeRowIndex, 1].ToString();
						if (typeValuePair.ContainsKey(typeValue))
						{
							typeColumnArray[typeRowIndex, 1] = typeValuePair[typeValue].ToString();
						}
					}
				}
				typeColumnRange.Value2 = typeColumnArray;

				//---Convert formatting default value
				string defaultValueKey = rm.GetString("Excel_FieldSheet_Default", cultureInfo);
				string defaultValueValue = Utils.GetMessage("Excel_FieldSheet_Default");

				int columnDefaultIndex = 5;
				Excel.Range defaultColumnRange = workFieldSheet.get_Range(workFieldSheet.Cells[3, columnDefaultIndex], workFieldSheet.Cells[workFieldSheet.UsedRange.Rows.Count + 1, columnDefaultIndex]);
				object[,] defaultColumnArray = (object[,])defaultColumnRange.Value2;
				for (int defaultRowIndex = 1; defaultRowIndex <= defaultColumnArray.GetLength(0); defaultRowIndex++)
				{
					if (defaultColumnArray[defaultRowIndex, 1] != null)
					{
						string typeValue = defaultColumnArray[defaultRowIndex, 1].ToString();
						// Only an exact match of the whole cell with the workbook-language default
						// text is replaced; other default values are left as typed.
						if (typeValue == defaultValueKey)
						{
							defaultColumnArray[defaultRowIndex, 1] = defaultValueValue;
						}
					}
				}
				defaultColumnRange.Value2 = defaultColumnArray;
			}

			this.ProtectERLFieldSheet(workFieldSheet);

			mobjExcelApplication.ScreenUpdating = true;
			// The stored language is updated only after every sheet is rewritten, so a run that
			// throws earlier is retried on the next open.
			languageRange.Value2 = osCultureLanguage;

			//---Save the workbook
			workbook.Save();
		}

		private delegate void DisableButtonsCallbak();

		private struct ProgressStatus
		{
			public string Subject;								//---Subject of survey
			public string Progress;								//---Progress message
			public frmProgressBar Bar;							//---Prgress bar object
		};

		private enum SendMode
		{
			SendAll = 0,										//---Send all survey in Data Sheet
			SendSelect = 1,										//---Send the survey in the selected rows
			Resend = 2,											//---Resend the survey in the selected rows
			ReceiveReply = 3,									//---Receive all workers' surveys
			Send = 4											//---Send the selected rows
		};

		private struct SendReplyResult
		{
			public Excel.Workbook Workbook;
			public SurveyMetaInfor SurveyMeta;
			public Dictionary<int, string> DicFail;
			public Dictionary<int, string> DicSuccess;
			public string WorkerId;								//---For getting the worker contact information

			public frmProgressBar Bar;
		};

		private struct SendReplySurveyInfo
		{
			public Excel.Workbook Workbook;
			public SurveyMetaInfor SurveyMeta;
			public Servey Survey;
			public frmProgressBar Bar;
			public string WorkerID;
		}

		private delegate void delegateShowProgress(frmProgressBar bar);
		
		/// <summary>
		/// Specifies the data type of the restriction used for data validation. Used with the Validation.Add method, and with the XlEnableSelection enumeration.
		/// </summary>
		/// <remarks>Use different data types for different input situations</remarks>
		private enum enXlDVType
		{
			/// <summary>
			/// Data can be of any type.
			/// </summary>
			xlValidateInputOnly = 0,
			/// <summary>
			/// Operators can be used.
			/// </summary>
			xlValidateWholeNumber = 1,
			/// <summary>
			/// Specifies the data type of the restriction used for data validation. Used with the Validation.Add method, and with the XlEnableSelection enumeration.
			/// </summary>
			xlValidateDecimal = 2,
			/// <summary>
			/// Specifies the data type of the restriction used for data validation. Used with the Validation.Add method, and with the XlEnableSelection enumeration.
			/// </summary>
			xlValidateList = 3,
			/// <summary>
			/// Specifies the data type of the restriction used for data validation. Used with the Validation.Add method, and with the XlEnableSelection enumeration.
			/// </summary>
			xlValidateDate = 4,
			/// <summary>
			/// Specifies the data type of the restriction used for data validation. Used with the Validation.Add method, and with the XlEnableSelection enumeration.
			/// </summary>
			xlValidateTime = 5,
			/// <summary>
			/// Data is treated as text.
			/// </summary>
			xlValidateTextLength = 6,
			/// <summary>
			/// No value allowed.
			/// </summary>
			xlValidateCustom = 7,
		}
		#endregion
	}


}
