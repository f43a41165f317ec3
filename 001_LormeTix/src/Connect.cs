/*
 * Connects an Excel COM add-in to the host, tracks which open workbook holds survey data, and
 * turns cells of that workbook's template and config sheets into a Servey object that a
 * questionnaire form edits or sends. OnConnection keeps the Excel application and add-in instance,
 * and UnInitHandler later detaches the workbook and sheet event handlers, deletes every toolbar
 * and menu control it holds, and releases the COM objects. mWorkbookMetaInfor is replaced whenever
 * a workbook is opened or activated, and a config sheet recalculating can replace it too. The edit
 * and send paths rebuild the survey from the sheets, show the form, and write changes back through
 * UpdateSheet.
 */
using System;
using System.Windows.Forms;
using LormeTix.OfficeRibbon;
using Extensibility;
using System.Runtime.InteropServices;
using System.Data;
using LormeTix.Properties;
using System.Runtime;
using DevComponents.DotNetBar;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using LormeTix;
using System.Net;

using System.Web;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix
{
    [GuidAttribute("C48F5A31-6661-4583-A1C4-8EF4EF626938"), ProgId("LormeTix.Connect")]
    public partial class Connect : Object,
        Extensibility.IDTExtensibility2,
        LormeTix.OfficeRibbon.IRibbonExtensibility
    {
        #region 字段

        private const int EXCEL_CELL_LIMIT = 20000;
        private const string VELRADOR_TEMPLATE_FILE = "CooWire Template.xls";
        private const string VELRADOR_TEMPLATE_SHEET_NAME = "Template";
        /// <summary>
        /// Sheet code names compared with Worksheet.CodeName. SheetCalculate looks for the config
        /// name, and the hyperlink handler reacts only to the template and field names.
        /// </summary>
        private const string VELRADOR_SHEET_CODENAME_DATA = "ERL_DATA";
        private const string VELRADOR_SHEET_CODENAME_TEMPLATE = "ERL_TEMPLATE";
        private const string VELRADOR_SHEET_CODENAME_FIELD = "ERL_FIELDS";
        private const string VELRADOR_SHEET_CODENAME_CONFIG = "ERL_CFG_SHEET";
        private const string VELRADOR_SHEET_CODENAME_STYLE = "ERL_STYLE_SHEET";
        private const string PR_ATTACH_MIME_TAG = "http://schemas.microsoft.com/mapi/proptag/0x370E001E";
        private const string PR_ATTACH_CONTENT_ID = "urn:schemas:mailheader:content-id";
        private const string PR_HIDE_ATTACH = "http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B";
        private const string ROSTER_NAME_EXAMPLE = "{%Receiver.Name%}";
        private const string ROSTER_NAME_EXAMPLE_OLD = "{Receiver.Name}";

        /// <summary>
        /// Command bar controls. UnInitHandler deletes each one that is not null and sets it to
        /// null only after its Delete call succeeds.
        /// </summary>
        private Office.CommandBarPopup menuVELRADOR;
        private Office.CommandBarButton menuNew;
        private Office.CommandBarButton menuSend;
        private Office.CommandBarButton menuSystemMemberManage;
        private Office.CommandBarButton menuReceiveReply;
        private Office.CommandBarButton menuConfig;
        private Office.CommandBarButton menuServeyManage;
        private Office.CommandBarButton menuEdit;
        private Office.CommandBarPopup menuSummaryReport;
        private Office.CommandBarButton menuSummaryReportPie;
        private Office.CommandBarButton menuSummaryReportColumn;
        private Office.CommandBarButton menuUpdateTemplate;
        private Office.CommandBarButton menuTellAFriend;
        private Office.CommandBarButton menuProductActivation;
        private Office.CommandBarButton menuBuy;
        private Office.CommandBarButton menuHelp;
        private Office.CommandBarButton menuAbout;
        private Office.CommandBar toolBar;
        private Office.CommandBarButton toolBarNew;
        private Office.CommandBarButton toolBarEdit;
        private Office.CommandBarButton toolBarSend;
        private Office.CommandBarButton toolBarReply;
        private Office.CommandBarPopup toolBarSummaryReport;
        private Office.CommandBarButton toolBarSummaryReportPie;
        private Office.CommandBarButton toolBarSummaryReportColumn;
        private Office.CommandBarButton toolBarUpdateTemplate;

        /// <summary>
        /// Cached sheets of the current survey workbook. Workbook_SheetFollowHyperlink calls
        /// InitSheet again when the template or field reference is still null.
        /// </summary>
        private Excel.Worksheet mobjTemplateSheet = null;
        private Excel.Worksheet mobjField = null;
        private Excel.Worksheet mobjDataSheet = null;
        private Excel.Worksheet mobjTptstyle = null;
        private Excel.Worksheet mobjConfig = null;
        /// <summary>
        /// Meta information for the workbook last opened or activated, or for a config sheet whose
        /// workbook's stored file name differs from its path. timer_Tick and blnExistReply read it.
        /// </summary>
        private SurveyMetaInfor mWorkbookMetaInfor = null;

        private Office.COMAddIn mobjAddInInstance;

        private Excel.Application mobjExcelApplication;

        private ThreadingManager mThreadingManager;
        private SendReplyResultManager mSendReplyResultManager;

        delegateShowProgress ShowProgress;

        DisableButtonsCallbak DisableButtons;

        private System.Windows.Forms.Control invokeControl;

        private Servey mobjServey;

        /// <summary>
        /// Counts of background analysis and sending jobs. While either is above zero,
        /// WorkbookBeforeClose cancels the close.
        /// </summary>
        private int mAnalyingCount = 0;
        private int mSendingCount = 0;

        /// <summary>
        /// Guard for UnInitHandler. It is set on the first call and never cleared in this class, so
        /// later calls return at once.
        /// </summary>
        private bool runningUnInitHandler = false;

        /// <summary>
        /// When true, IsCustomVisible hides the ribbon controls, and DelegateSurveySend copies the
        /// value into the survey's Actived flag.
        /// </summary>
        private bool mIsActived;

        /// <summary>
        /// Created on the first survey workbook open that needs a reply check, then reused for
        /// later opens.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        #endregion

        #region IDTExtensibility2 Members

        public Connect()
        {
        }
        /// <summary>
        /// 加载
        /// </summary>
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            // If either cast fails, the method returns quietly and leaves the matching field null,
            // so later handlers have no application to work on.
            try
            {
                Application.EnableVisualStyles();

                this.mobjAddInInstance = addInInst as Office.COMAddIn;
                if (this.mobjAddInInstance == null)
                    return;

                this.mobjExcelApplication = application as Excel.Application;
                if (this.mobjExcelApplication == null)
                    return;
                
                Utils.SetCurrnetThreadCulture();

                // The host calls OnStartupComplete only for add-ins loaded during startup, so an
                // add-in loaded later runs the same setup here.
                if (connectMode == ext_ConnectMode.ext_cm_AfterStartup)
                    OnStartupComplete(ref custom);
            }
            catch (Exception e)
            {
                Utils.ShowError(e);
            }
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            try
            {
                // Unloading always goes through UnInitHandler, which guards itself against a
                // second run.
                UnInitHandler();
            }
            catch (Exception e)
            {
                Utils.ShowError(e);
            }
        }
        public void OnAddInsUpdate(ref System.Array custom)
        {
        }
        /// <summary>
        /// 偵測工作表
        /// </summary>
        private void olApplication_SheetCalculate(object target)
        {
            // A config sheet's workbook gets fresh survey meta information when the path stored in
            // that information no longer matches the workbook's full path. A target that is not a
            // Worksheet makes the cast throw, and the catch reports the error.
            try
            {
                if (target == null)
                {
                    return;
                }

                Excel.Worksheet objSheet = (Excel.Worksheet)target;
                if (objSheet._CodeName == VELRADOR_SHEET_CODENAME_CONFIG)
                {
                    Excel.Workbook objWorkbook = (Excel.Workbook)objSheet.Parent;
                    SurveyMetaInfor objSurveyMetaInfor = new SurveyMetaInfor(objWorkbook);

                    // The compare is case-insensitive. A stored "C:\Data\S.xls" and a FullName of
                    // "c:\data\s.xls" count as the same file, so newSurvey is not called for that
                    // pair.
                    if (objSurveyMetaInfor.IsSurveyExcel() && objSurveyMetaInfor.FileName.ToLower() != objWorkbook.FullName.ToLower())
                    {
                        objSurveyMetaInfor.newSurvey();

                        mWorkbookMetaInfor = objSurveyMetaInfor;
                    }
                }
            }
            catch (Exception e)
            {
                Utils.ShowError(e);
            }
        }

        /// <summary>
        /// 取消Excel的操作
        /// </summary>
        private void UndoExcelChange(Excel.Application objApplication)
        {
            // Events are switched off so that Excel's Undo does not raise this add-in's own
            // workbook handlers again. A failed Undo, for example with nothing to undo, is
            // ignored. Both settings are then set back to true whatever they were before.
            objApplication.ScreenUpdating = false;
            objApplication.EnableEvents = false;
            try
            {
                objApplication.Undo();
            }
            catch
            {
            }
            objApplication.EnableEvents = true;
            objApplication.ScreenUpdating = true;
        }

        #region 工作簿事件
        private void olApplication_WorkbookActivateEventHandler(Excel.Workbook wb)
        {
            // Each activation rebuilds the meta information, the sheet references, the button
            // states and the survey language for that workbook. Any failure is ignored without a
            // message.
            try
            {
                mWorkbookMetaInfor = new SurveyMetaInfor(wb);
                InitSheet();
                InitButtonStatus();

                ChangeSurveyLanguage(wb);
            }
            catch
            {
            }
        }

        private void olApplication_WorkbookBeforeCloseEventHandler(Excel.Workbook wb, ref bool Cancel)
        {
            try
            {
                // A close is cancelled while replies are being analysed or mail is being sent, so
                // the workbook those jobs write to stays open.
                if (mAnalyingCount > 0)
                    Cancel = true;

                if (mSendingCount > 0)
                    Cancel = true;
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// 开始关闭
        /// </summary>
        public void OnBeginShutdown(ref System.Array custom)
        {
        }
        /// <summary>
        /// 卸载
        /// </summary>
        private void UnInitHandler()
        {
            try
            {
                if (runningUnInitHandler)
                    return;
                runningUnInitHandler = true;
                
                #region 停止邮件及更新程序

                // The managers are only dereferenced here. Nothing in this method stops work that
                // is already running.
                mThreadingManager = null;
                mSendReplyResultManager = null;

                // The application events of OnStartupComplete are released, so a disconnected
                // add-in handles no more workbooks.
                if (mobjExcelApplication != null)
                {
                    // Removing a freshly created delegate works because delegates compare equal
                    // when they have the same target and method.
                    mobjExcelApplication.WorkbookOpen -= new Excel.AppEvents_WorkbookOpenEventHandler(olApplication_WorkbookOpenEventHandler);
                    mobjExcelApplication.WorkbookActivate -= new Excel.AppEvents_WorkbookActivateEventHandler(olApplication_WorkbookActivateEventHandler);
                    mobjExcelApplication.WorkbookBeforeClose -= new Excel.AppEvents_WorkbookBeforeCloseEventHandler(olApplication_WorkbookBeforeCloseEventHandler);
                    mobjExcelApplication.SheetCalculate -= new Excel.AppEvents_SheetCalculateEventHandler(olApplication_SheetCalculate);
                    mobjExcelApplication.SheetFollowHyperlink -= new Excel.AppEvents_SheetFollowHyperlinkEventHandler(Workbook_SheetFollowHyperlink);
                }
     

                #endregion

                #region 删除工具条
                // Each toolbar control is deleted inside its own try block, so one failing Delete
                // does not skip the rest. A control whose delete fails keeps its reference.
                if (toolBarNew != null)
                {
                    try
                    {
                        toolBarNew.Delete(true);
                        toolBarNew = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarEdit != null)
                {
                    try
                    {
                        toolBarEdit.Delete(true);
                        toolBarEdit = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarUpdateTemplate != null)
                {
                    try
                    {
                        toolBarUpdateTemplate.Delete(true);
                        toolBarUpdateTemplate = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarSend != null)
                {
                    try
                    {
                        toolBarSend.Delete(true);
                        toolBarSend = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarReply != null)
                {
                    try
                    {
                        toolBarReply.Delete(true);
                        toolBarReply = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarSummaryReport != null)
                {
                    try
                    {
                        toolBarSummaryReport.Delete(true);
                        toolBarSummaryReport = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarSummaryReportPie != null)
                {
                    try
                    {
                        toolBarSummaryReportPie.Delete(true);
                        toolBarSummaryReportPie = null;
                    }
                    catch
                    {
                    }
                }
                if (toolBarSummaryReportColumn != null)
                {
                    try
                    {
                        toolBarSummaryReportColumn.Delete(true);
                        toolBarSummaryReportColumn = null;
                    }
                    catch
                    {
                    }
                }
                // The toolbar itself is deleted after the controls it contains.
                if (toolBar != null)
                {
                    try
                    {
                        toolBar.Delete();
                        toolBar = null;
                    }
                    catch
                    {
                    }
                }
                #endregion

                #region 删除菜单

                // Menu items follow the same pattern, and the top popup menuVELRADOR is removed
                // last, after its children.
                if (menuNew != null)
                {
                    try
                    {
                        menuNew.Delete(true);
                        menuNew = null;
                    }
                    catch
                    {
                    }
                }
                if (menuEdit != null)
                {
                    try
                    {
                        menuEdit.Delete(true);
                        menuEdit = null;
                    }
                    catch
                    {
                    }
                }
                if (menuUpdateTemplate != null)
                {
                    try
                    {
                        menuUpdateTemplate.Delete(true);
                        menuUpdateTemplate = null;
                    }
                    catch
                    {
                    }
                }
                if (menuSend != null)
                {
                    try
                    {
                        menuSend.Delete(true);
                        menuSend = null;
                    }
                    catch
                    {
                    }
                }
                if (menuSystemMemberManage != null)
                {
                    try
                    {
                        menuSystemMemberManage.Delete(true);
                        menuSystemMemberManage = null;
                    }
                    catch
                    {
                    }
                }
                if (menuReceiveReply != null)
                {
                    try
                    {
                        menuReceiveReply.Delete(true);
                        menuReceiveReply = null;
                    }
                    catch
                    {
                    }
                }
                if (menuSummaryReport != null)
                {
                    try
                    {
                        menuSummaryReport.Delete(true);
                        menuSummaryReport = null;
                    }
                    catch
                    {
                    }
                }
                if (menuSummaryReportPie != null)
                {
                    try
                    {
                        menuSummaryReportPie.Delete(true);
                        menuSummaryReportPie = null;
                    }
                    catch
                    {
                    }
                }
                if (menuSummaryReportColumn != null)
                {
                    try
                    {
                        menuSummaryReportColumn.Delete(true);
                        menuSummaryReportColumn = null;
                    }
                    catch
                    {
                    }
                }
                if (menuServeyManage != null)
                {
                    try
                    {
                        menuServeyManage.Delete(true);
                        menuServeyManage = null;
                    }
                    catch
                    {
                    }
                }
                if (menuConfig != null)
                {
                    try
                    {
                        menuConfig.Delete(true);
                        menuConfig = null;
                    }
                    catch
                    {
                    }
                }
                if (menuVELRADOR != null)
                {
                    try
                    {
                        menuVELRADOR.Delete(true);
                        menuVELRADOR = null;
                    }
                    catch
                    {
                    }
                }
                #endregion


                #region 减少引用计数
                // Releases the host objects kept by OnConnection. Any failure here is ignored so
                // that the finally block still runs.
                try
                {
                    Utils.DisposeObject(mobjExcelApplication);
                    Utils.DisposeObject(mobjAddInInstance);
                }
                catch
                {
                }
                #endregion
            }
            catch (SystemException e)
            {
                Utils.ShowError(e);
            }
            finally
            {
                // Forces collection and waits for finalizers so that COM wrappers with no
                // remaining references give up their hold on Excel during unload.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }
        #endregion

        private void olApplication_WorkbookOpenEventHandler(Excel.Workbook Target)
        {
            try
            {
                // Every opened workbook replaces the current meta information, even when it is not
                // a survey workbook.
                mWorkbookMetaInfor = new SurveyMetaInfor(Target);
                if (mWorkbookMetaInfor.IsSurveyExcel())
                {
                    ChangeSurveyLanguage(Target);
                    // When UpdateSurveyInfo returns true, the workbook is saved and no reply check
                    // is scheduled for this open.
                    if (mWorkbookMetaInfor.UpdateSurveyInfo())
                    {
                        //存起來
                        Target.Save();
                    }
                    else if (Utils.IsInternetConnected())
                    {
                        //開啟檢查回覆的部分
                        if (timer == null)
                        {
                            // Windows Forms timers raise Tick on the UI thread, so timer_Tick can
                            // show dialogs and touch Excel directly.
                            timer = new System.Windows.Forms.Timer();
                            timer.Tick += new EventHandler(timer_Tick);
                        }
                        // Starts a one-shot check about one second after the open. timer_Tick
                        // switches the timer off first, so each open triggers at most one check.
                        timer.Interval = 1000;
                        timer.Enabled = true;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// timer跑的地方
        /// 在open excel後，用來檢查是否有新的回覆，另開叫跑
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
             try
            {
                // Disabled before anything else, so an early return or an exception never lets the
                // check repeat until another workbook opens.
                timer.Enabled = false;

                //如果自己是寄出者才需要這麼做
                if (mWorkbookMetaInfor.IsSend)
                {
                    Servey objServey = new Servey();
                    // The survey settings come from the cached config sheet mobjConfig, not from
                    // the workbook that raised the open event.
                    objServey.LoadConfigFromExcel(mobjConfig);

                    //如果是Email型的，才需要Check
                    if (objServey.SurveyType == SurveyType.New)
                    {
                        //因爲GAE的狀態不一定會同步更新，必須在確認設定没有跑到dialog後進入
                        if (IsExcelInEdit())
                        {
                            //Excel正在修改中
                            return;
                        }
                        else
                        {
                            // The last reply update time stored for the survey is sent as the
                            // lower bound of the query. The user is asked only when the service
                            // reports at least one reply after it.
                            string strAfterTime = objServey.GetGAELastUpdateReplyTime(mobjConfig);
                            if (blnExistReply(strAfterTime) && Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0096")) == DialogResult.Yes)
                            {
                                SendReplySurveyInfo sendReplySurveyInfo = new SendReplySurveyInfo();
                                sendReplySurveyInfo.SurveyMeta = mWorkbookMetaInfor;
                                sendReplySurveyInfo.Survey = objServey;
                                sendReplySurveyInfo.Workbook = mobjExcelApplication.ActiveWorkbook;
                                // Reply collection runs in a background worker on the active
                                // workbook, using the meta information and survey built here.
                                CreateBackgroundWorker(SendMode.ReceiveReply, sendReplySurveyInfo);
                            }
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 打到Google APP Engine GAE看是否有新的回覆
        /// astrAfterTime:GAE上最後一個update時間
        /// return:true代表有，false代表沒有
        /// </summary>
        private bool blnExistReply(string astrAfterTime)
        {
            // A survey with no ID never reaches the network. Otherwise the service is queried with
            // ExcelID and AfterTime, and the reply is parsed as a 16-bit number: "3" gives true
            // and "0" gives false. Network errors, text that is not a number, or counts above
            // 32767 fall into the catch and give false.
            try
            {
                //如果沒有填，直接回傳false
                if (mWorkbookMetaInfor.SurveyID.Length == 0)
                {
                    return false;
                }
                System.Net.WebClient wc = new System.Net.WebClient();
                wc.QueryString.Add("ExcelID", mWorkbookMetaInfor.SurveyID);
                wc.QueryString.Add("AfterTime", astrAfterTime);
                string strResult = wc.DownloadString(Utils.GetGoogleAppURL() + "GetReplyCountAfterTime");
                if (Convert.ToInt16(strResult) > 0)
                {
                    return true;
                }
                return false;

            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// 從Excel點選BROSE改變Address 頁的值
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="link"></param>
        private void Workbook_SheetFollowHyperlink(object sheet, Excel.Hyperlink link)
        {
            try
            {
                // Links on any other sheet are ignored. The sheet references are only loaded when
                // a relevant sheet is clicked.
                Excel.Worksheet wsTemp = sheet as Excel.Worksheet;
                if (wsTemp.CodeName != VELRADOR_SHEET_CODENAME_TEMPLATE && wsTemp.CodeName != VELRADOR_SHEET_CODENAME_FIELD)
                    return;

                if (mobjTemplateSheet == null || mobjField == null)
                {
                    InitSheet();
                }
                //判定是不是點進Browse的Hyperlink
                if (link.TextToDisplay == "Browse...")
                {
                    Excel.Range rng = null;
                    // A link in D5 gives row 5 and column 4, so the path is read from and written
                    // to C5.
                    int row = link.Range.Row;
                    int col = link.Range.Column;
                    // The file path lives in the cell just left of the link, on the sheet that
                    // was clicked.
                    rng = (Excel.Range)wsTemp.Cells[row, col - 1];
                    string strFilePath = GetExcelRangeValue(rng).Trim();
                    // An empty cell opens the dialog too, so a path can be chosen for it.
                    OpenFileDialog objFileDialog = new OpenFileDialog();
                    objFileDialog.FileName = strFilePath;
                    objFileDialog.Filter = "All Files(*.*)|*.*";
                    objFileDialog.Multiselect = false;

                    // If the dialog is cancelled, the cell and the sheet protection stay as they
                    // were.
                    if (objFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // The sheet is protected, so it is unprotected just long enough to
                        // write the chosen path.
                        UnprotectERLTemplateSheet(wsTemp);
                        rng.Value2 = objFileDialog.FileName;
                        // Protection is restored with the routine that matches the sheet's code
                        // name, because the template and field sheets are protected separately.
                        if (wsTemp.CodeName == VELRADOR_SHEET_CODENAME_TEMPLATE)
                        {
                            ProtectERLTemplateSheet(wsTemp);
                        }
                        else
                        {
                            ProtectERLFieldSheet(wsTemp);
                        }
                    }
                    objFileDialog.Dispose();
                    objFileDialog = null;
                }
            }
            catch (Exception e)
            {
                Utils.ShowError(e);
            }
        }

        #region 將template的內容放到Survey
        /// <summary>
        /// 把template的內容放到servey中
        /// </summary>
        /// <returns></returns>
        private Servey CreateServeyFromTemplete(Excel.Workbook workbook)
        {
            #region 根據template,把template中的內容放到servey
            // Config cells C28, C29 and C30 each hold a "column:row" pointer into the template
            // sheet. A value of "3:5" means column 3, row 5, which is cell C5 of the template.
            // Text that does not match this pattern makes Convert.ToInt16 throw, and this method
            // does not catch it.
            Excel.Worksheet wsConfig = GetConfigSheet(workbook);
            Excel.Worksheet wsTemplate = GetTemplateSheet(workbook);

            Servey objServey = new Servey();

            Excel.Range rgData = null;

            #region 把欄位的常數取出來

            // Field constants are loaded into the survey before the pointers below are read.
            GetFieldFromRange(objServey);
            #endregion

            #region 把Subject放置address的內容取出來
            rgData = wsConfig.get_Range("C28", Type.Missing);

            int intColAddre = 0, intRowAddre = 0;

            // The part before the colon is the column and the part after it is the row. The cell
            // value is read and split once for each part.
            intColAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[0]);
            intRowAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[1]);

            // With no template sheet, Subject keeps the value the new Servey started with.
            if (wsTemplate != null)
            {
                rgData = (Excel.Range)wsTemplate.Cells[intRowAddre, intColAddre];
                objServey.Subject = GetExcelRangeValue(rgData);
            }
            #endregion

            #region 把Description放置description的內容取出來

            rgData = wsConfig.get_Range("C29", Type.Missing);

            intColAddre = 0; intRowAddre = 0;
            intColAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[0]);
            intRowAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[1]);

            // New-type surveys read the description text directly from the cell. Other types build
            // it with GetExcelAnnouncementBody from the same row and column.
            if (objServey.SurveyType == SurveyType.New)
            {
                if (wsTemplate != null)
                {
                    rgData = (Excel.Range)wsTemplate.Cells[intRowAddre, intColAddre];
                    // Line breaks inside an Excel cell are single LF characters. They are widened
                    // to CRLF here, and the same is done for the instruction below.
                    objServey.Description = GetExcelRangeValue(rgData).Replace("\n", "\r\n");
                }
            }
            else
            {
                objServey.Description = GetExcelAnnouncementBody(intRowAddre, intColAddre);
            }
            #endregion

            #region 把Anonymous的設定轉
            if (objServey.SurveyType == SurveyType.New)
            {
                // Only New-type surveys take the anonymous setting from the config sheet. Other
                // types keep the default on Servey.
                objServey.Anonymous = GetAnonymousofSurvey(wsConfig);
            }

            #endregion

            #region 把Instruction放置的內容取出來

            rgData = wsConfig.get_Range("C30", Type.Missing);
            intColAddre = 0; intRowAddre = 0;
            intColAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[0]);
            intRowAddre = Convert.ToInt16(GetExcelRangeValue(rgData).Split(':')[1]);

            if (wsTemplate != null)
            {
                rgData = (Excel.Range)wsTemplate.Cells[intRowAddre, intColAddre];
                objServey.Instruction = GetExcelRangeValue(rgData).Replace("\n", "\r\n");
            }
            #endregion

            #region 把template指定的style放到servey中
            rgData = wsConfig.get_Range("C35", Type.Missing);
            // C35 holds the style number. UpdateSheet writes it back to the same cell as text, so
            // the value survives a round trip through Convert.ToInt16.
            objServey.Style = Convert.ToInt16(GetExcelRangeValue(rgData));
            #endregion

            #region 把Attachments的內容取出來

            rgData = wsConfig.get_Range("C4", Type.Missing);
            // The text after the first colon in C4 must be a whole number, because it marks the
            // last template row. For example, a value ending in ":20" makes the attachment scan
            // start at row 21.
            int intRowTemplate = Convert.ToInt16(GetExcelRangeValue(rgData).ToString().Split(':')[1]);//Template最後一個row
            string[] strAddress;
            string strAddressData;

            // Rows from just past the template up to the used-range row count are scanned, and
            // only column C is read in each row.
            for (int i = intRowTemplate + 1; i <= wsTemplate.UsedRange.Rows.Count; i++)//先為template處理
            {
                rgData = wsTemplate.get_Range("C" + i.ToString(), Type.Missing);

                strAddressData = GetExcelRangeValue(rgData);
                if (strAddressData != string.Empty)
                {
                    //分割後加入attachment
                    strAddress = strAddressData.Split(new string[]{"\n"}, StringSplitOptions.RemoveEmptyEntries);
                    for (int j = 0; j < strAddress.Length; j++)
                    {
                        objServey.Attachments += strAddress[j].ToString() + ";";
                    }
                }

            }
            #endregion

            #endregion

            return objServey;
        }
        #endregion

        #region 按鈕管理

        #region Ribbon

        /// <summary>
        /// Ribbon按鈕是否可以執行
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsCustomEnabled(LormeTix.OfficeRibbon.IRibbonControl control)
        {
            // The same flag answers every ribbon control that uses this callback.
            return _IsRibbonEnable;
        }

         /// <summary>
         /// Ribbon state flags. The general flag starts false and the create button flag starts
         /// true.
         /// </summary>
         private bool _IsRibbonEnable = false;
         private LormeTix.OfficeRibbon.IRibbonUI m_Ribbon;
         private bool _IsNewButtonRibbonEnable = true;

        /// <summary>
        /// Ribbon建立按鈕是否可以執行
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsNewButtonEnabled(LormeTix.OfficeRibbon.IRibbonControl control)
        {
            return _IsNewButtonRibbonEnable;
        }

        /// <summary>
        /// 控制是否正顯示
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        public bool IsCustomVisible(LormeTix.OfficeRibbon.IRibbonControl control)
        {
            // Ribbon controls are visible only while mIsActived is false.
            return !mIsActived;
        }
        #endregion
        #endregion

        #region 編輯 Edit

        /// <summary>
        /// 編輯表單
        /// </summary>
        private void EditSurvey()
        {
            // Edit runs only with an active workbook that is not in cell edit mode, and only when
            // CheckEmailValid passes after the sheets have been reloaded. The wait form covers the
            // slow work of building the survey from the sheets.
            if (mobjExcelApplication.ActiveWorkbook == null)
                return;

            Excel.Workbook workbook = mobjExcelApplication.ActiveWorkbook;

            if (IsExcelInEdit())
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_Connect_Edit_Excel_In_Edit"));
                return;
            }

            InitSheet();

            if (!CheckEmailValid())
            {
                return;
            }

            frmWait objFrmWait = null;
            try
            {
                objFrmWait = new frmWait();
                objFrmWait.Show();

                mobjServey = CreateServeyFromTemplete(workbook);
                Excel.Worksheet wsConfig = GetConfigSheet(workbook);
                SurveyMetaInfor objMeta = new SurveyMetaInfor(workbook);

                // The service URL and survey ID are set from the config sheet and the meta
                // information, so the form works with the workbook's current identity.
                mobjServey.GoogleAppURL = GetSurveyGoogleAppURL(wsConfig);
                mobjServey.SurveyID = objMeta.SurveyID;

                DataSet ds = GetRosterDataSet();
                ds.BeginInit();
                // Rows are removed from the end backwards, so deleting a row does not shift the
                // rows still to be visited. A DBNull email also gives an empty string, so those
                // rows are dropped too.
                for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    if (ds.Tables[0].Rows[i]["Email"].ToString() == string.Empty)
                    {
                        ds.Tables[0].Rows[i].Delete();
                    }
                }
                // Delete only marks a row. AcceptChanges then removes the marked rows, so the form
                // sees only roster entries that have an email.
                ds.AcceptChanges();
                ds.EndInit();

                // The wait form is closed before the questionnaire opens. The finally block closes
                // it only when an exception came first.
                objFrmWait.Close();
                objFrmWait = null;

                // The form gets the save and send routines as callbacks and works on the shared
                // mobjServey.
                Utils.delegateApplyQuestion delegateSave = new Utils.delegateApplyQuestion(DelegateSurveySave);
                Utils.delegateApplyQuestion delegateSend = new Utils.delegateApplyQuestion(DelegateSurveySend);
                frmQuestionnaire frmSurvey = new frmQuestionnaire();
                frmSurvey.ShowEditSurvey(mobjServey, ds, delegateSave, delegateSend);
            }
            finally
            {
                if (objFrmWait != null)
                {
                    objFrmWait.Close();
                    objFrmWait = null;
                }
            }

            try
            {
                // The workbook is saved after the form returns, and a failed save is ignored.
                workbook.Save();
            }
            catch { }
        }

        /// <summary>
        /// 發送問卷 委托
        /// </summary>
        /// <param name="survey"></param>
        private void DelegateSurveySend(Servey survey)
        {
            // The survey is written back into the sheets before anything is sent, so the workbook
            // matches what goes out.
            Excel.Workbook workbook = mobjExcelApplication.ActiveWorkbook;

            SendReplySurveyInfo sendSurveyInfo = new SendReplySurveyInfo();
            survey.Actived = mIsActived;

            sendSurveyInfo.Survey = survey;
            sendSurveyInfo.Workbook = workbook;
            sendSurveyInfo.SurveyMeta = new SurveyMetaInfor(workbook);
            UpdateSheet(GetRosterDataSet(), DataMemberTable.mdtMember, sendSurveyInfo);

            if (sendSurveyInfo.Survey.SurveyType == SurveyType.New)
            {
                // For New-type surveys the online template is uploaded again when fields changed
                // or the config sheet says it is not up to date. If that upload fails, a warning
                // is shown and nothing is sent.
                if (sendSurveyInfo.Survey.FieldChange || !GetOnlineTemplateUpdateStatus(mobjConfig))
                {
                    if (!CheckInternetAndUpdateGAETemplate())
                    {
                        Utils.ShowMessageWarning(Utils.GetMessage("MT_0160"));
                        return;
                    }
                }

                Excel.Worksheet wsConfig = GetConfigSheet(workbook);
                sendSurveyInfo.Survey.GoogleAppURL = GetSurveyGoogleAppURL(wsConfig);
                sendSurveyInfo.Survey.SurveyID = sendSurveyInfo.SurveyMeta.SurveyID;
            }

            // Every survey type that gets this far is passed to SendEmail.
            SendEmail(sendSurveyInfo);
        }

        /// <summary>
        /// 保存問卷 委托
        /// </summary>
        /// <param name="survey"></param>
        private void DelegateSurveySave(Servey survey)
        {
            // Save writes the survey into the sheets and, for New-type surveys, uploads the
            // template when needed. Unlike send, a failed or skipped upload does not stop the
            // save; it only ends in a warning.
            frmWait objFrmWait = null;
            try
            {
                objFrmWait = new frmWait();
                objFrmWait.Show();

                Excel.Workbook workbook = mobjExcelApplication.ActiveWorkbook;

                SendReplySurveyInfo sendSurveyInfo = new SendReplySurveyInfo();

                sendSurveyInfo.Survey = survey;
                sendSurveyInfo.Workbook = workbook;
                sendSurveyInfo.SurveyMeta = new SurveyMetaInfor(workbook);
                UpdateSheet(GetRosterDataSet(), DataMemberTable.mdtMember, sendSurveyInfo);

                bool blnUploadDoneResult = true;

                if (sendSurveyInfo.Survey.SurveyType == SurveyType.New)
                {
                    Excel.Worksheet wsConfig = GetConfigSheet(workbook);
                    // Here the update status is read from this workbook's config sheet, while
                    // DelegateSurveySend reads it from the cached mobjConfig.
                    if (sendSurveyInfo.Survey.FieldChange || !GetOnlineTemplateUpdateStatus(wsConfig))
                    {
                        if (Utils.IsInternetConnected())
                        {
                            blnUploadDoneResult = UploadTemplate(false);
                        }
                        else
                        {
                            // Having no internet connection counts as an upload failure, so the
                            // user still sees the warning.
                            blnUploadDoneResult = false;
                        }
                    }

                    sendSurveyInfo.Survey.GoogleAppURL = GetSurveyGoogleAppURL(wsConfig);
                    sendSurveyInfo.Survey.SurveyID = sendSurveyInfo.SurveyMeta.SurveyID;
                }

                // The wait form is closed before the warning so that it does not stay over the
                // message box.
                if (objFrmWait != null)
                {
                    objFrmWait.Close();
                    objFrmWait = null;
                }

                if (!blnUploadDoneResult)
                {
                    Utils.ShowMessageWarning(Utils.GetMessage("MT_0159"));
                }
            }
            finally
            {
                if (objFrmWait != null)
                {
                    objFrmWait.Close();
                    objFrmWait = null;
                }
            }
        }
        #endregion

        #region 發送 Send

        /// <summary>
        /// 發送
        /// </summary>
        private void Send()
        {
            // Same flow as EditSurvey, but it also collects the selected email list and opens the
            // form in send mode.
            if (mobjExcelApplication.ActiveWorkbook == null)
                return;

            Excel.Workbook workbook = mobjExcelApplication.ActiveWorkbook;

            if (IsExcelInEdit())
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_Connect_Send_Excel_In_Edit"));
                return;
            }

            InitSheet();
            if (!CheckEmailValid())
            {
                return;
            }

            frmWait objFrmWait = null;
            try
            {
                objFrmWait = new frmWait();
                objFrmWait.Show();

                mobjServey = CreateServeyFromTemplete(workbook);
                Excel.Worksheet wsConfig = GetConfigSheet(workbook);
                SurveyMetaInfor objMeta = new SurveyMetaInfor(workbook);

                mobjServey.GoogleAppURL = GetSurveyGoogleAppURL(wsConfig);
                mobjServey.SurveyID = objMeta.SurveyID;

                DataSet ds = GetRosterDataSet();
                ds.BeginInit();
                for (int i = ds.Tables[0].Rows.Count - 1; i >= 0; i--)
                {
                    if (ds.Tables[0].Rows[i]["Email"].ToString() == string.Empty)
                    {
                        ds.Tables[0].Rows[i].Delete();
                    }
                }
                ds.AcceptChanges();
                ds.EndInit();

                // The selected addresses are collected while the wait form is still open and are
                // passed to the form next to the full roster.
                System.Collections.ArrayList arrEmailAdress = GetSelectedEmailList();

                objFrmWait.Close();
                objFrmWait = null;

                Utils.delegateApplyQuestion delegateSave = new Utils.delegateApplyQuestion(DelegateSurveySave);
                Utils.delegateApplyQuestion delegateSend = new Utils.delegateApplyQuestion(DelegateSurveySend);
                frmQuestionnaire frmSurvey = new frmQuestionnaire();
                frmSurvey.ShowSendSurvey(mobjServey, ds, delegateSave, delegateSend, arrEmailAdress);
            }
            finally
            {
                if (objFrmWait != null)
                {
                    objFrmWait.Close();
                    objFrmWait = null;
                }
            }

            try
            {
                workbook.Save();
            }
            catch { }
        }

        #endregion

        #region

        private void UpdateSheet(DataSet ds, DataTable dtMember, SendReplySurveyInfo sendSurveyInfo)
        {
            // Sheets are unprotected and the template is cleared before it is filled, so no
            // content from the previous survey remains. Protection is restored and the workbook
            // saved at the end.
            mobjExcelApplication.ScreenUpdating = false;
            UnprotectERLSheet();
            ClearTemplete();
            FillTemplete(sendSurveyInfo.Survey);

            // The roster sheet is rewritten only when the form reports a roster change.
            if (sendSurveyInfo.Survey.RosterChange)
            {
                UpdateAddress(ds, dtMember);
            }

            if (sendSurveyInfo.Survey.SurveyType == SurveyType.New)
            {
                // Data fields and their order are rewritten only for New-type surveys whose fields
                // changed.
                if (sendSurveyInfo.Survey.FieldChange)
                {
                    UpdateDataField(sendSurveyInfo.Survey);
                    AdjustOrder(sendSurveyInfo.Survey);
                }
            }
            // Field constants are saved on every update, whatever the type or change flags.
            SaveFieldToRange(sendSurveyInfo.Survey);

            Excel.Worksheet wsConfig = GetConfigSheet(sendSurveyInfo.Workbook);
            Excel.Range range = wsConfig.get_Range("C35", Type.Missing);
            // The style goes back to C35 as text, the cell CreateServeyFromTemplete reads it from.
            range.Value2 = sendSurveyInfo.Survey.Style.ToString();

            HideExcelContentofAnnouncement(sendSurveyInfo.Survey, sendSurveyInfo.Workbook);

            SaveAnonymousofSurvey(sendSurveyInfo.Survey, wsConfig);
            ProtectERLSheet();
            try
            {
                // A failed save is ignored, and screen updating is still switched back on.
                sendSurveyInfo.Workbook.Save();
            }
            catch { }
            mobjExcelApplication.ScreenUpdating = true;
        }

        /// <summary>
        /// 將Excel內的匿名設定存起来
        /// </summary>
        /// <param name="survey"></param>
        /// <param name="configSheet"></param>
        private void SaveAnonymousofSurvey(Servey survey, Excel.Worksheet configSheet)
        {
            // Only New-type surveys store the flag: its text goes in C44 and the label
            // "//Anonymous" in D44 next to it.
            if (survey.SurveyType == SurveyType.New)
            {
                Excel.Range range = configSheet.get_Range("C44", Type.Missing);
                if(range != null)
                    range.Value2 = survey.Anonymous.ToString();

                range = configSheet.get_Range("D44", Type.Missing);
                if (range != null)
                    range.Value2 = "//Anonymous";
            }
        }
        #endregion

    }
}
