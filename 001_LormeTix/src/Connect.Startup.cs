/*
 * Brings the add-in up once Excel has loaded and builds its classic command bars. CreateAddinMenu
 * and CreateAddinToolBar make their controls through AddMenuButton or the AddToolBarButton
 * overloads. Each control is kept in a field of the class, and a menu item and its toolbar twin
 * get the same click handler. ReloadAddinMenuResource runs only after both builders. Excel's
 * workbook events are attached after that, and the workbook already open is then handled as if it
 * had just been activated.
 */
using System;
using System.Reflection;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix
{
    public partial class Connect
    {
        /// <summary>
        /// Excel's built-in classic menu bar, which CreateAddinMenu looks up by this name in
        /// CommandBars.
        /// </summary>
        private const string MENU_BAR_NAME = "Worksheet Menu Bar";

        /// <summary>
        /// Excel calls this once it has finished loading (OnConnection calls it itself when the
        /// add-in is connected later). It starts what the rest of the add-in relies on: the worker
        /// and result managers, the licence state, the classic menu and toolbar on Excel 2003 and
        /// older (the ribbon comes through GetCustomUI), the Excel events and the buttons' state.
        /// </summary>
        public void OnStartupComplete(ref System.Array custom)
        {
            try
            {
                // Without the application object nothing is set up at all: no managers, no command
                // bars and no event handlers.
                if (mobjExcelApplication == null)
                    return;

                mThreadingManager = new ThreadingManager();
                mSendReplyResultManager = new SendReplyResultManager();

                // Read once here from the registry and kept in mIsActived: true when either of the
                // two product keys holds a non-blank ActiveCode. EnableMenuByActived at the end
                // runs after this is set.
                mIsActived = Utils.CheckIsActived();

                // A menu or toolbar that cannot be built is reported, and the events and the
                // buttons' state are still set up.
                try
                {
                    // The first two characters of Version give the major version. "11.0" gives 11,
                    // so the command bars are built; "16.0" gives 16, so they are skipped.
                    if (System.Convert.ToInt32(mobjExcelApplication.Version.Substring(0, 2)) <= 11)
                    {
                        CreateAddinMenu();
                        CreateAddinToolBar();
                        // Runs after both builders, since it sets the captions of the controls
                        // they create.
                        ReloadAddinMenuResource();
                    }
                }
                catch (Exception e)
                {
                    Utils.ShowError(e);
                }

                // Five application-wide events: a workbook opened, activated or about to close, a
                // sheet recalculated, and a hyperlink followed. Each is handled by an instance
                // method of this class.
                mobjExcelApplication.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(olApplication_WorkbookOpenEventHandler);
                mobjExcelApplication.WorkbookActivate += new Excel.AppEvents_WorkbookActivateEventHandler(olApplication_WorkbookActivateEventHandler);
                mobjExcelApplication.WorkbookBeforeClose += new Excel.AppEvents_WorkbookBeforeCloseEventHandler(olApplication_WorkbookBeforeCloseEventHandler);
                mobjExcelApplication.SheetCalculate += new Excel.AppEvents_SheetCalculateEventHandler(olApplication_SheetCalculate);
                mobjExcelApplication.SheetFollowHyperlink += new Excel.AppEvents_SheetFollowHyperlinkEventHandler(Workbook_SheetFollowHyperlink);

                // A workbook that is already open when the add-in connects gets no activate
                // event, so it is handled here as if it had just been activated.
                Excel.Workbook activeWorkbook = mobjExcelApplication.ActiveWorkbook;
                // With a workbook open, the activate handler sets things up for it. With none,
                // InitButtonStatus is called instead, so the buttons get their state on either
                // path.
                if (activeWorkbook != null)
                {
                    olApplication_WorkbookActivateEventHandler(activeWorkbook);
                }
                else
                {
                    InitButtonStatus();
                }
                // Runs after both paths and after mIsActived was read, so it sees this session's
                // activation state.
                EnableMenuByActived();
            }
            catch (Exception e)
            {
                // A failure outside the command-bar block stops startup at that step. Any event
                // not yet attached and the button setup after it are skipped, and the error is
                // shown to the user.
                Utils.ShowError(e);
            }
        }

        /// <summary>
        /// The LormeTix popup on Excel's menu bar, before its Help menu. Captions are set by
        /// ReloadAddinMenuResource.
        /// </summary>
        private void CreateAddinMenu()
        {
            Office.CommandBar menuBar = mobjExcelApplication.CommandBars[MENU_BAR_NAME];
            // Missing.Value lets Add append the popup at the end. When controls exist, their count
            // is passed as the position to insert before: with 8 controls the popup takes place 8,
            // and the control that held it moves to 9.
            object before = Missing.Value;
            if (menuBar.Controls.Count > 0)
            {
                before = menuBar.Controls.Count;
            }
            // The last argument makes the control temporary, so Office drops it when Excel closes
            // instead of saving it with the user's command bar settings.
            menuVELRADOR = (Office.CommandBarPopup)menuBar.Controls.Add(Office.MsoControlType.msoControlPopup, Missing.Value, Missing.Value, before, true);

            // Items appear in the order they are added. A true second argument draws a separator
            // above Send, member management, Tell a friend and Help, which splits the menu into
            // five groups.
            menuNew = AddMenuButton(menuVELRADOR, false);
            menuNew.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuNew_Click);
            menuEdit = AddMenuButton(menuVELRADOR, false);
            menuEdit.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuEdit_Click);
            menuUpdateTemplate = AddMenuButton(menuVELRADOR, false);
            menuUpdateTemplate.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuUpdateTemplate_Click);
            menuSend = AddMenuButton(menuVELRADOR, true);
            menuSend.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSend_Click);
            menuReceiveReply = AddMenuButton(menuVELRADOR, false);
            menuReceiveReply.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuReceiveReply_Click);

            // The summary-report submenu follows Receive reply with no separator of its own, and
            // it holds the pie and column chart items.
            menuSummaryReport = (Office.CommandBarPopup)menuVELRADOR.Controls.Add(Office.MsoControlType.msoControlPopup, Missing.Value, Missing.Value, Missing.Value, true);
            menuSummaryReportPie = AddMenuButton(menuSummaryReport, false);
            menuSummaryReportPie.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSummaryReportPie_Click);
            menuSummaryReportColumn = AddMenuButton(menuSummaryReport, false);
            menuSummaryReportColumn.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSummaryReportColumn_Click);

            menuSystemMemberManage = AddMenuButton(menuVELRADOR, true);
            menuSystemMemberManage.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuAddMember_Click);
            menuConfig = AddMenuButton(menuVELRADOR, false);
            menuConfig.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuConfig_Click);

            menuTellAFriend = AddMenuButton(menuVELRADOR, true);
            menuTellAFriend.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuTellAFriend_Click);
            menuBuy = AddMenuButton(menuVELRADOR, false);
            menuBuy.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuBuy_Click);
            menuProductActivation = AddMenuButton(menuVELRADOR, false);
            menuProductActivation.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuProductActivation_Click);

            menuHelp = AddMenuButton(menuVELRADOR, true);
            menuHelp.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuHelp_Click);
            menuAbout = AddMenuButton(menuVELRADOR, false);
            menuAbout.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuAbout_Click);
        }

        /// <summary>
        /// The LormeTix toolbar, docked at the top. A toolbar of the same name left over from an
        /// earlier session is removed first, since CommandBars.Add refuses a name in use.
        /// </summary>
        private void CreateAddinToolBar()
        {
            // The name comes from the messages. GetMessage returns the key itself when the text is
            // missing, so the bar is then named "toolBar".
            string name = Utils.GetMessage("toolBar");
            try
            {
                // The indexer throws when no bar of that name exists, and the empty catch treats
                // that as nothing to remove.
                mobjExcelApplication.CommandBars[name].Delete();
            }
            catch
            {
            }
            // Added as temporary and docked at the top. The picture buttons below reuse the menu
            // items' click handlers, so each toolbar button does what its menu twin does.
            toolBar = mobjExcelApplication.CommandBars.Add(name, Office.MsoBarPosition.msoBarTop, Missing.Value, true);

            toolBarNew = AddToolBarButton(toolBar, Properties.Resources.NewSurvey, Properties.Resources.NewSurveyMask, false);
            toolBarNew.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuNew_Click);
            toolBarEdit = AddToolBarButton(toolBar, Properties.Resources.EditSurvey, Properties.Resources.EditSurveyMask, false);
            toolBarEdit.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuEdit_Click);
            toolBarUpdateTemplate = AddToolBarButton(toolBar, Properties.Resources.UpdateTemplate, Properties.Resources.UpdateTemplateMask, false);
            toolBarUpdateTemplate.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuUpdateTemplate_Click);
            toolBarSend = AddToolBarButton(toolBar, Properties.Resources.SendAll, Properties.Resources.SendAllMask, true);
            toolBarSend.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSend_Click);
            toolBarReply = AddToolBarButton(toolBar, Properties.Resources.ReceiveReply, Properties.Resources.ReceiveReplyMask, false);
            toolBarReply.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuReceiveReply_Click);

            // Unlike the menu's summary submenu, the toolbar's summary popup begins a new group,
            // set right after it is added.
            toolBarSummaryReport = (Office.CommandBarPopup)toolBar.Controls.Add(Office.MsoControlType.msoControlPopup, Missing.Value, Missing.Value, Missing.Value, true);
            toolBarSummaryReport.BeginGroup = true;
            toolBarSummaryReportPie = AddToolBarButton(toolBarSummaryReport, Properties.Resources.SummaryReportPie, Properties.Resources.SummaryReportPieMask, false);
            toolBarSummaryReportPie.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSummaryReportPie_Click);
            toolBarSummaryReportColumn = AddToolBarButton(toolBarSummaryReport, Properties.Resources.SummaryReportColumn, Properties.Resources.SummaryReportColumnMask, false);
            toolBarSummaryReportColumn.Click += new Office._CommandBarButtonEvents_ClickEventHandler(menuSummaryReportColumn_Click);

            // A bar made by CommandBars.Add starts hidden, so it is shown only once all its
            // controls are in place.
            toolBar.Visible = true;
        }

        /// <summary>
        /// A text-only menu item added as temporary; the caller attaches its click handler.
        /// </summary>
        private Office.CommandBarButton AddMenuButton(Office.CommandBarPopup popup, bool beginGroup)
        {
            Office.CommandBarButton button = (Office.CommandBarButton)popup.Controls.Add(Office.MsoControlType.msoControlButton, Missing.Value, Missing.Value, Missing.Value, true);
            button.Style = Office.MsoButtonStyle.msoButtonCaption;
            button.BeginGroup = beginGroup;
            return button;
        }

        /// <summary>
        /// The two overloads differ only in the container, a bar or a popup, since each exposes its
        /// own Controls collection. Both hand the new button to SetToolBarButton.
        /// </summary>
        private Office.CommandBarButton AddToolBarButton(Office.CommandBar bar, System.Drawing.Icon picture, System.Drawing.Icon mask, bool beginGroup)
        {
            Office.CommandBarButton button = (Office.CommandBarButton)bar.Controls.Add(Office.MsoControlType.msoControlButton, Missing.Value, Missing.Value, Missing.Value, true);
            SetToolBarButton(button, picture, mask, beginGroup);
            return button;
        }

        private Office.CommandBarButton AddToolBarButton(Office.CommandBarPopup popup, System.Drawing.Icon picture, System.Drawing.Icon mask, bool beginGroup)
        {
            Office.CommandBarButton button = (Office.CommandBarButton)popup.Controls.Add(Office.MsoControlType.msoControlButton, Missing.Value, Missing.Value, Missing.Value, true);
            SetToolBarButton(button, picture, mask, beginGroup);
            return button;
        }

        /// <summary>
        /// Icon and caption. A picture that cannot be turned into an OLE picture (where there is no
        /// OLE) leaves the button with its caption only.
        /// </summary>
        private void SetToolBarButton(Office.CommandBarButton button, System.Drawing.Icon picture, System.Drawing.Icon mask, bool beginGroup)
        {
            // Style is set before the pictures, so a failed conversion below still leaves the
            // button with its caption.
            button.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;
            button.BeginGroup = beginGroup;
            try
            {
                // Mask marks which pixels of Picture are drawn transparent. If Picture converts
                // but the mask fails, the button keeps the picture without a mask.
                button.Picture = ConvertImage.Convert(picture.ToBitmap());
                button.Mask = ConvertImage.Convert(mask.ToBitmap());
            }
            catch
            {
            }
        }
    }
}
