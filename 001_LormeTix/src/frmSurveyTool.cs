/*
 * Keeps identity metadata for a survey workbook: a version, the file path, a GUID, a MAC address
 * and a sent flag, stored as a small XML string in cell C42 of the Config sheet, or read from the
 * workbook's Keywords when that cell is empty. The constructor parses it; newSurvey stamps fresh
 * values, writes them back, resets two other Config cells and saves the record through
 * RosterSystem. UpdateSurveyInfo asks isCopyOf whether the open workbook is a copy of the one
 * described and, if so, restamps it as a new survey. Distribution only holds an ID and a name.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Data.SqlClient;
using System.Management;
using Outlook=Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;

using Microsoft.Office.Core;
using Excel=Microsoft.Office.Interop.Excel;
using DevComponents.DotNetBar;

namespace LormeTix
{
	#region class Distribution
	/// <summary> 抽象邮件列表
	/// 
	/// </summary>
	class Distribution
	{

		#region Distribution的成员属性及有关方法

		private string _ID = "";
        private string _Name = "";
		/// <summary>
		/// 发送管理主键
		/// </summary>
		public string ID
		{
			get
			{
				return this._ID;
			}
			set
			{
				_ID = value;
			}
		}
		/// <summary>
		/// 发送主题
		/// </summary>
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				_Name = value;
			}
		}
		#endregion

		#region Distribution构造函数
		public Distribution()
		{
		}
		#endregion
	}
	#endregion


	public class SurveyMetaInfor
	{
		private string _version = "";
		private const string THIS_VERSION = "1";

		private string _MachineId = "";
		private string _fileName = "";
		private string _guid = "";

		private bool _isSend = false;
		/// <summary>
		/// Kept from construction; newSurvey, UpdateSurveyInfo and UpdateKeyword all work through
		/// it.
		/// </summary>
		private Excel.Workbook _workbook;

		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		public string MacId
		{
			get { return _MachineId; }
			set { _MachineId = value; }
		}

		public string SurveyID
		{
			get { return _guid; }
			set { _guid = value; }
		}

		public string FileName
		{
			get { return _fileName; }
			set { _fileName = value; }
		}



		public bool IsSend
		{
			get { return _isSend; }
			set { _isSend = value; }
		}

		public SurveyMetaInfor(Excel.Workbook workbook)
		{
			string metainfor = "";
			Excel.Worksheet sheetConfig = this.GetConfigWorksheet(workbook);
			metainfor = this.GetRootInfomation(sheetConfig);
			// A missing Config sheet and a blank C42 both give an empty string here, which sends
			// the read to Keywords.
			if (metainfor.Length == 0)
			{
                //readInfo from key word
				metainfor = workbook.Keywords;
			}
			this._workbook = workbook;
			if (metainfor.Trim().Equals("")) return;

			// Each element is read in its own try, so a missing one leaves its field empty (or
			// IsSend false) while the rest load; text that is not XML leaves every field empty and
			// IsSurveyExcel returns false.
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(metainfor);

				//get metadata
				try
				{
					_version = xmlDoc.SelectSingleNode("//Version").InnerText;
				}
				catch { }

				try
				{
					_fileName = xmlDoc.SelectSingleNode("//FileName").InnerText;
				}
				catch { }

				try
				{
					_guid = xmlDoc.SelectSingleNode("//Id").InnerText;

				}
				catch { }

				try
				{
					_MachineId = xmlDoc.SelectSingleNode("//Mac").InnerText;
				}
				catch { }

				try
				{
					string isSend = xmlDoc.SelectSingleNode("//IsSend").InnerText;
					// Only the text 1 counts as sent.
					_isSend = isSend=="1"?true:false;
				}
				catch { }

			}
			catch (Exception)
			{
                //invalid metainfo(,dispose on loading,when save again sysn with others sheet)
			}
		}

		/// <summary>
		/// 判断是否为调查表文件
		/// </summary>
		/// <returns></returns>
		public bool IsSurveyExcel()
		{
			// A workbook counts as a survey by a non-empty Id alone.
			if (!_guid.Equals(""))
			{
				return true;
			}

			return false;
		}

		public void newSurvey()
		{
			_fileName = this._workbook.FullName;
			_guid = getNewGuid();
			_MachineId = getMac();
			_version = THIS_VERSION;
			_isSend = false;

			// SetRootInfomation needs a non-null sheet, so a workbook with no Config sheet makes
			// newSurvey throw before the reset and the save.
			Excel.Worksheet sheetConfig = this.GetConfigWorksheet(this._workbook);
            //while in save survey update
			this.SetRootInfomation(sheetConfig);

            //Firstly,when meetting new,auto clear AOC ans and Comments
            this.ResetConfigSheet(sheetConfig);
			//must update ex-data db
			RosterSystem.SaveSurveyInfo(this);

		}
        /// <summary> Firstly,when meetting new,auto clear AOC ans and Comments
        /// 
        /// </summary>
        /// <param name="aobjSheetConfig"></param>
        private void ResetConfigSheet(Excel.Worksheet aobjSheetConfig)
        {
            if (aobjSheetConfig == null) return;
            Excel.Range objRange = aobjSheetConfig.get_Range("C37", System.Reflection.Missing.Value);
            if (objRange != null)
            {
                objRange.Value2 = "0";
            }
            Excel.Range objRange2 = aobjSheetConfig.get_Range("E37", System.Reflection.Missing.Value);
            if (objRange2 != null)
            {
                objRange2.Value2 = "";
            }
        }

		private Excel.Worksheet GetConfigWorksheet(Excel.Workbook workbook)
		{
			try
			{
				Excel.Worksheet worksheet = null;

				if (workbook != null)
				{
					try
					{
						// A sheet name that does not exist throws from the interop call, and the
						// empty catch turns that into null.
						worksheet = workbook.Worksheets["Config"] as Excel.Worksheet;
					}
					catch
					{
					}
				}

				return worksheet;
			}
			catch
			{
				throw;
			}
		}

		private string GetRootInfomation(Excel.Worksheet worksheet)
		{
			try
			{
				string metainfo = "";

				if (worksheet != null)
				{
					// Row 42, column 3 is C42, the same cell SetRootInfomation writes, so the two
					// must stay in step.
					Excel.Range range = (Excel.Range)worksheet.Cells[42 , 3];

					if (range != null)
					{
						metainfo = (range.Value2 != null) ? range.Value2.ToString() : "";
					}
				}
				return metainfo.Trim();
			}
			catch
			{
				throw;
			}
		}

		private void SetRootInfomation(Excel.Worksheet worksheet)
		{
			try
			{
				Excel.Range range = (Excel.Range)worksheet.Cells[42 , 3];
				Excel.Range commentRange = (Excel.Range)worksheet.Cells[42 , 4];

				if (range != null)
				{
					Utils.SetRangeVaule2(range,  getMetaXml());
				}

				if (commentRange != null)
				{
					commentRange.Value2 = "//Survey summary infomation";
				}
			}
			catch
			{
				throw;
			}

		}

		private string getMetaXml()
		{
			string strSend = "0";
			if (_isSend)
			{
				strSend = "1";
			}
			// For a new survey this gives
			// <Root><Version>1</Version><FileName>path</FileName><Id>guid</Id><Mac>mac</Mac><IsSend>0</IsSend></Root>,
			// with only the path escaped.
			string metaXml = "<Root><Version>" + _version + "</Version><FileName>" + System.Security.SecurityElement.Escape(_fileName) + "</FileName>" +
				"<Id>" + _guid + "</Id><Mac>" + _MachineId + "</Mac><IsSend>" + strSend + "</IsSend></Root>";

			return metaXml;
		}

        //we update when meet save ex-cel
		public bool UpdateSurveyInfo()
		{
            //Just reset history when copying excels
            if (this.isCopyOf(this._workbook))
            {
                // A detected copy gets a new GUID, the current path and MAC, and a reset Config
                // sheet.
                newSurvey();
                return true;

            }
            return false;
           

		}

		private string getMac()
		{
			string result = "";
			try
			{
				ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
				ManagementObjectCollection moc = mc.GetInstances();
				// Each adapter with no MacAddress throws on ToString and is skipped; the first
				// readable one wins, and none or a WMI failure gives an empty string.
				foreach (ManagementObject mo in moc)
				{
					try
					{
						result = mo["MacAddress"].ToString();
					}
					catch
					{ }

					mo.Dispose();
					if (!result.Equals("")) break;
				}
			}
			catch (Exception)
			{
			}
			return result;

		}

		private string getNewGuid()
		{
			return Guid.NewGuid().ToString();
		}

        /// <summary>
        /// rewrite for copy once once;
        /// </summary>
        /// <param name="workbookSource"></param>
        /// <returns></returns>
		public bool isCopyOf(Excel.Workbook workbookSource)
		{
            // At the recorded path, a copy means a MAC was recorded and the current one differs,
            // such as the file opened on another machine.
            string sourceFileName = workbookSource.FullName;
            if (sourceFileName.Equals(_fileName,StringComparison.CurrentCultureIgnoreCase))
            {
                //isCopty was't created in excels
                if (_MachineId.Equals(""))
                {
                    return false;
                }
                string nowMachineId = this.getMac();
                if (nowMachineId.Equals(_MachineId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return false;
                }
                   

                return true;
            }
            else
            {
                // If the recorded file still exists, this one is a copy. If it is gone, the new
                // path is adopted and written to C42 even when true is returned, and a matching or
                // empty MAC saves the record and returns false. So A.xlsx renamed to B.xlsx on one
                // machine keeps its GUID, while B.xlsx beside an existing A.xlsx gets a new one.
                bool bSameWithMac = false;
                //copy only once
                if (!File.Exists(_fileName))
                {
                    string now_Mac = getMac();
                    if (_MachineId.Equals(""))
                    {
                        _MachineId = now_Mac;
                        bSameWithMac = true;
                    }
                    if (now_Mac.Equals(_MachineId, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bSameWithMac = true;
                    }
                    _fileName = sourceFileName;

                    this.UpdateKeyword();

                    if (bSameWithMac)
                    {
                        //must update ex-data db
                        RosterSystem.SaveSurveyInfo(this);
                        return false;
                    }

                }
                return true;
            }
		}

		/// <summary>
		/// Rewrites C42 from the current fields; isCopyOf calls it after adopting a new path.
		/// </summary>
		public void UpdateKeyword()
		{
			Excel.Worksheet sheetConfig = this.GetConfigWorksheet(this._workbook);
			this.SetRootInfomation(sheetConfig);
		}

	}

}
