using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace LormeTix
{
    partial class frmMasterRosterManager
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMasterRosterManager));
            this.openFileDialogImport = new System.Windows.Forms.OpenFileDialog();
            this.rcDistributionListManager = new DevComponents.DotNetBar.RibbonPanel();
            this.rbOther = new DevComponents.DotNetBar.RibbonBar();
            this.biOtherClose = new DevComponents.DotNetBar.ButtonItem();
            this.rbGroupOperation = new DevComponents.DotNetBar.RibbonBar();
            this.biGroupOperationAddtoDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem14 = new DevComponents.DotNetBar.ButtonItem();
            this.biGroupOperationMovetoDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem16 = new DevComponents.DotNetBar.ButtonItem();
            this.biGroupOperationRemovefromDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem15 = new DevComponents.DotNetBar.ButtonItem();
            this.cmbRightBar = new DevComponents.DotNetBar.ContextMenuBar();
            this.biDistributionListRight = new DevComponents.DotNetBar.ButtonItem();
            this.biDistributionListRightRename = new DevComponents.DotNetBar.ButtonItem();
            this.biDistributionListRightDelete = new DevComponents.DotNetBar.ButtonItem();
            this.biDistributionListRightNew = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRight = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightEdit = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightAddtoDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightMovetoDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightRemoveFromDistributionList = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightDelete = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantRightNew = new DevComponents.DotNetBar.ButtonItem();
            this.rbDistributionListAction = new DevComponents.DotNetBar.RibbonBar();
            this.biDistributionListNew = new DevComponents.DotNetBar.ButtonItem();
            this.biDistributionListRename = new DevComponents.DotNetBar.ButtonItem();
            this.biDistributionListDelete = new DevComponents.DotNetBar.ButtonItem();
            this.rbParticipant = new DevComponents.DotNetBar.RibbonBar();
            this.biParticipantNew = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantImport = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantImportOutlook = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantImportExcel = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantImportFile = new DevComponents.DotNetBar.ButtonItem();
            this.biParticipantEdit = new DevComponents.DotNetBar.ButtonItem();
            this.biGroupOperationSetReplyMode = new DevComponents.DotNetBar.ButtonItem();
            this.office2007StartButton1 = new DevComponents.DotNetBar.Office2007StartButton();
            this.itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer2 = new DevComponents.DotNetBar.ItemContainer();
            this.itemContainer3 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.galleryContainer1 = new DevComponents.DotNetBar.GalleryContainer();
            this.labelItem8 = new DevComponents.DotNetBar.LabelItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem9 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem11 = new DevComponents.DotNetBar.ButtonItem();
            this.itemContainer4 = new DevComponents.DotNetBar.ItemContainer();
            this.buttonItem12 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem13 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.qatCustomizeItem1 = new DevComponents.DotNetBar.QatCustomizeItem();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.advDistribution = new DevComponents.AdvTree.AdvTree();
            this.chDistributionName = new DevComponents.AdvTree.ColumnHeader();
            this.plDistributionListWait = new System.Windows.Forms.Panel();
            this.pbWait = new System.Windows.Forms.PictureBox();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.barMoveDistributionList = new DevComponents.DotNetBar.Bar();
            this.biMoveUp = new DevComponents.DotNetBar.ButtonItem();
            this.biMoveDown = new DevComponents.DotNetBar.ButtonItem();
            this.lblxDistributionList = new DevComponents.DotNetBar.LabelX();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.advRoster = new DevComponents.AdvTree.AdvTree();
            this.chRosterEmail = new DevComponents.AdvTree.ColumnHeader();
            this.chRosterName = new DevComponents.AdvTree.ColumnHeader();
            this.chRosterReplyMode = new DevComponents.AdvTree.ColumnHeader();
            this.plParticipantWait = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.plHidden = new System.Windows.Forms.Panel();
            this.lblInfomation = new System.Windows.Forms.Label();
            this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.panelEx4 = new DevComponents.DotNetBar.PanelEx();
            this.btnxFind = new DevComponents.DotNetBar.ButtonX();
            this.txtxKeyword = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblxRosters = new DevComponents.DotNetBar.LabelX();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.sttParticipant = new DevComponents.DotNetBar.SuperTooltip();
            this.rcDistributionListManager.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbRightBar)).BeginInit()
;
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advDistribution)).BeginInit()
;
            this.advDistribution.SuspendLayout();
            this.plDistributionListWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).BeginInit();
            this.panelEx3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barMoveDistributionList)).BeginInit()
;
            this.panelEx2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.advRoster)).BeginInit()
;
            this.advRoster.SuspendLayout();
            this.plParticipantWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit()
;
            this.plHidden.SuspendLayout();
            this.panelEx4.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialogImport
            // 
            this.openFileDialogImport.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialogImport, "openFileDialogImport");
            // 
            // rcDistributionListManager
            // 
            this.rcDistributionListManager.AccessibleDescription = null;
            this.rcDistributionListManager.AccessibleName = null;
            resources.ApplyResources(this.rcDistributionListManager, "rcDistributionListManager");
            this.rcDistributionListManager.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rcDistributionListManager.Controls.Add(this.rbOther);
            this.rcDistributionListManager.Controls.Add(this.rbGroupOperation);
            this.rcDistributionListManager.Controls.Add(this.cmbRightBar);
            this.rcDistributionListManager.Controls.Add(this.rbDistributionListAction);
            this.rcDistributionListManager.Controls.Add(this.rbParticipant);
            this.rcDistributionListManager.Font = null;
            this.rcDistributionListManager.Name = "rcDistributionListManager";
            this.sttParticipant.SetSuperTooltip(this.rcDistributionListManager, null);
            // 
            // rbOther
            // 
            this.rbOther.AccessibleDescription = null;
            this.rbOther.AccessibleName = null;
            resources.ApplyResources(this.rbOther, "rbOther");
            this.rbOther.AutoOverflowEnabled = true;
            this.rbOther.BackgroundImage = null;
            this.rbOther.Font = null;
            this.rbOther.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biOtherClose});
            this.rbOther.Name = "rbOther";
            this.rbOther.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.rbOther, null);
            // 
            // biOtherClose
            // 
            resources.ApplyResources(this.biOtherClose, "biOtherClose");
            this.biOtherClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biOtherClose.CommandParameter = null;
            this.biOtherClose.Image = ((System.Drawing.Image)(resources.GetObject("biOtherClose.Image")));
            this.biOtherClose.ImagePaddingHorizontal = 8;
            this.biOtherClose.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biOtherClose.Name = "biOtherClose";
            this.biOtherClose.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biOtherClose, null);
            this.biOtherClose.Click += new System.EventHandler(this.biOtherClose_Click);
            // 
            // rbGroupOperation
            // 
            this.rbGroupOperation.AccessibleDescription = null;
            this.rbGroupOperation.AccessibleName = null;
            resources.ApplyResources(this.rbGroupOperation, "rbGroupOperation");
            this.rbGroupOperation.AutoOverflowEnabled = true;
            this.rbGroupOperation.BackgroundImage = null;
            this.rbGroupOperation.Font = null;
            this.rbGroupOperation.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biGroupOperationAddtoDistributionList,
            this.biGroupOperationMovetoDistributionList,
            this.biGroupOperationRemovefromDistributionList});
            this.rbGroupOperation.Name = "rbGroupOperation";
            this.rbGroupOperation.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.rbGroupOperation, null);
            // 
            // biGroupOperationAddtoDistributionList
            // 
            resources.ApplyResources(this.biGroupOperationAddtoDistributionList, "biGroupOperationAddtoDistributionList");
            this.biGroupOperationAddtoDistributionList.BeginGroup = true;
            this.biGroupOperationAddtoDistributionList.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biGroupOperationAddtoDistributionList.CommandParameter = null;
            this.biGroupOperationAddtoDistributionList.FixedSize = new System.Drawing.Size(60, 0);
            this.biGroupOperationAddtoDistributionList.Image = ((System.Drawing.Image)(resources.GetObject("biGroupOperationAddtoDistributionList.Image")));
            this.biGroupOperationAddtoDistributionList.ImagePaddingHorizontal = 8;
            this.biGroupOperationAddtoDistributionList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biGroupOperationAddtoDistributionList.Name = "biGroupOperationAddtoDistributionList";
            this.biGroupOperationAddtoDistributionList.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem14});
            this.biGroupOperationAddtoDistributionList.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biGroupOperationAddtoDistributionList, null);
            this.biGroupOperationAddtoDistributionList.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biGroupOperationAddtoDistributionList_PopupOpen);
            this.biGroupOperationAddtoDistributionList.Click += new System.EventHandler(this.biGroupOperationAddtoDistributionList_Click);
            // 
            // buttonItem14
            // 
            resources.ApplyResources(this.buttonItem14, "buttonItem14");
            this.buttonItem14.CommandParameter = null;
            this.buttonItem14.ImagePaddingHorizontal = 8;
            this.buttonItem14.Name = "buttonItem14";
            this.sttParticipant.SetSuperTooltip(this.buttonItem14, null);
            // 
            // biGroupOperationMovetoDistributionList
            // 
            resources.ApplyResources(this.biGroupOperationMovetoDistributionList, "biGroupOperationMovetoDistributionList");
            this.biGroupOperationMovetoDistributionList.CommandParameter = null;
            this.biGroupOperationMovetoDistributionList.Image = ((System.Drawing.Image)(resources.GetObject("biGroupOperationMovetoDistributionList.Image")));
            this.biGroupOperationMovetoDistributionList.ImagePaddingHorizontal = 8;
            this.biGroupOperationMovetoDistributionList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biGroupOperationMovetoDistributionList.Name = "biGroupOperationMovetoDistributionList";
            this.biGroupOperationMovetoDistributionList.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem16});
            this.biGroupOperationMovetoDistributionList.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biGroupOperationMovetoDistributionList, null);
            this.biGroupOperationMovetoDistributionList.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biGroupOperationMovetoDistributionList_PopupOpen);
            this.biGroupOperationMovetoDistributionList.Click += new System.EventHandler(this.biGroupOperationMovetoDistributionList_Click);
            // 
            // buttonItem16
            // 
            resources.ApplyResources(this.buttonItem16, "buttonItem16");
            this.buttonItem16.CommandParameter = null;
            this.buttonItem16.ImagePaddingHorizontal = 8;
            this.buttonItem16.Name = "buttonItem16";
            this.sttParticipant.SetSuperTooltip(this.buttonItem16, null);
            // 
            // biGroupOperationRemovefromDistributionList
            // 
            resources.ApplyResources(this.biGroupOperationRemovefromDistributionList, "biGroupOperationRemovefromDistributionList");
            this.biGroupOperationRemovefromDistributionList.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biGroupOperationRemovefromDistributionList.CommandParameter = null;
            this.biGroupOperationRemovefromDistributionList.Image = ((System.Drawing.Image)(resources.GetObject("biGroupOperationRemovefromDistributionList.Image")));
            this.biGroupOperationRemovefromDistributionList.ImagePaddingHorizontal = 8;
            this.biGroupOperationRemovefromDistributionList.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biGroupOperationRemovefromDistributionList.Name = "biGroupOperationRemovefromDistributionList";
            this.biGroupOperationRemovefromDistributionList.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem15});
            this.biGroupOperationRemovefromDistributionList.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biGroupOperationRemovefromDistributionList, null);
            this.biGroupOperationRemovefromDistributionList.PopupOpen += new DevComponents.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biGroupOperationRemovefromDistributionList_PopupOpen);
            this.biGroupOperationRemovefromDistributionList.Click += new System.EventHandler(this.biGroupOperationRemovefromDistributionList_Click);
            // 
            // buttonItem15
            // 
            resources.ApplyResources(this.buttonItem15, "buttonItem15");
            this.buttonItem15.CommandParameter = null;
            this.buttonItem15.ImagePaddingHorizontal = 8;
            this.buttonItem15.Name = "buttonItem15";
            this.sttParticipant.SetSuperTooltip(this.buttonItem15, null);
            // 
            // cmbRightBar
            // 
            resources.ApplyResources(this.cmbRightBar, "cmbRightBar");
            this.cmbRightBar.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this.cmbRightBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDistributionListRight,
            this.biParticipantRight});
            this.cmbRightBar.Name = "cmbRightBar";
            this.cmbRightBar.Stretch = true;
            this.cmbRightBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.cmbRightBar, null);
            this.cmbRightBar.TabStop = false;
            // 
            // biDistributionListRight
            // 
            resources.ApplyResources(this.biDistributionListRight, "biDistributionListRight");
            this.biDistributionListRight.AutoExpandOnClick = true;
            this.biDistributionListRight.CommandParameter = null;
            this.biDistributionListRight.ImagePaddingHorizontal = 8;
            this.biDistributionListRight.Name = "biDistributionListRight";
            this.biDistributionListRight.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDistributionListRightRename,
            this.biDistributionListRightDelete,
            this.biDistributionListRightNew});
            this.sttParticipant.SetSuperTooltip(this.biDistributionListRight, null);
            // 
            // biDistributionListRightRename
            // 
            resources.ApplyResources(this.biDistributionListRightRename, "biDistributionListRightRename");
            this.biDistributionListRightRename.CommandParameter = null;
            this.biDistributionListRightRename.ImagePaddingHorizontal = 8;
            this.biDistributionListRightRename.Name = "biDistributionListRightRename";
            this.sttParticipant.SetSuperTooltip(this.biDistributionListRightRename, null);
            this.biDistributionListRightRename.Click += new System.EventHandler(this.biDistributionListRightRename_Click);
            // 
            // biDistributionListRightDelete
            // 
            resources.ApplyResources(this.biDistributionListRightDelete, "biDistributionListRightDelete");
            this.biDistributionListRightDelete.CommandParameter = null;
            this.biDistributionListRightDelete.ImagePaddingHorizontal = 8;
            this.biDistributionListRightDelete.Name = "biDistributionListRightDelete";
            this.sttParticipant.SetSuperTooltip(this.biDistributionListRightDelete, null);
            this.biDistributionListRightDelete.Click += new System.EventHandler(this.biDistributionListRightDelete_Click);
            // 
            // biDistributionListRightNew
            // 
            resources.ApplyResources(this.biDistributionListRightNew, "biDistributionListRightNew");
            this.biDistributionListRightNew.BeginGroup = true;
            this.biDistributionListRightNew.CommandParameter = null;
            this.biDistributionListRightNew.ImagePaddingHorizontal = 8;
            this.biDistributionListRightNew.Name = "biDistributionListRightNew";
            this.sttParticipant.SetSuperTooltip(this.biDistributionListRightNew, null);
            this.biDistributionListRightNew.Click += new System.EventHandler(this.biDistributionListRightNew_Click);
            // 
            // biParticipantRight
            // 
            resources.ApplyResources(this.biParticipantRight, "biParticipantRight");
            this.biParticipantRight.AutoExpandOnClick = true;
            this.biParticipantRight.CommandParameter = null;
            this.biParticipantRight.ImagePaddingHorizontal = 8;
            this.biParticipantRight.Name = "biParticipantRight";
            this.biParticipantRight.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biParticipantRightEdit,
            this.biParticipantRightAddtoDistributionList,
            this.biParticipantRightMovetoDistributionList,
            this.biParticipantRightRemoveFromDistributionList,
            this.biParticipantRightDelete,
            this.biParticipantRightNew});
            this.sttParticipant.SetSuperTooltip(this.biParticipantRight, null);
            // 
            // biParticipantRightEdit
            // 
            resources.ApplyResources(this.biParticipantRightEdit, "biParticipantRightEdit");
            this.biParticipantRightEdit.CommandParameter = null;
            this.biParticipantRightEdit.ImagePaddingHorizontal = 8;
            this.biParticipantRightEdit.Name = "biParticipantRightEdit";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightEdit, null);
            this.biParticipantRightEdit.Click += new System.EventHandler(this.biParticipantRightEdit_Click);
            // 
            // biParticipantRightAddtoDistributionList
            // 
            resources.ApplyResources(this.biParticipantRightAddtoDistributionList, "biParticipantRightAddtoDistributionList");
            this.biParticipantRightAddtoDistributionList.BeginGroup = true;
            this.biParticipantRightAddtoDistributionList.CommandParameter = null;
            this.biParticipantRightAddtoDistributionList.ImagePaddingHorizontal = 8;
            this.biParticipantRightAddtoDistributionList.Name = "biParticipantRightAddtoDistributionList";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightAddtoDistributionList, null);
            // 
            // biParticipantRightMovetoDistributionList
            // 
            resources.ApplyResources(this.biParticipantRightMovetoDistributionList, "biParticipantRightMovetoDistributionList");
            this.biParticipantRightMovetoDistributionList.CommandParameter = null;
            this.biParticipantRightMovetoDistributionList.ImagePaddingHorizontal = 8;
            this.biParticipantRightMovetoDistributionList.Name = "biParticipantRightMovetoDistributionList";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightMovetoDistributionList, null);
            this.biParticipantRightMovetoDistributionList.Click += new System.EventHandler(this.biParticipantRightMovetoDistributionList_Click);
            // 
            // biParticipantRightRemoveFromDistributionList
            // 
            resources.ApplyResources(this.biParticipantRightRemoveFromDistributionList, "biParticipantRightRemoveFromDistributionList");
            this.biParticipantRightRemoveFromDistributionList.CommandParameter = null;
            this.biParticipantRightRemoveFromDistributionList.ImagePaddingHorizontal = 8;
            this.biParticipantRightRemoveFromDistributionList.Name = "biParticipantRightRemoveFromDistributionList";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightRemoveFromDistributionList, null);
            this.biParticipantRightRemoveFromDistributionList.Click += new System.EventHandler(this.biParticipantRightRemoveFromDistributionList_Click);
            // 
            // biParticipantRightDelete
            // 
            resources.ApplyResources(this.biParticipantRightDelete, "biParticipantRightDelete");
            this.biParticipantRightDelete.BeginGroup = true;
            this.biParticipantRightDelete.CommandParameter = null;
            this.biParticipantRightDelete.ImagePaddingHorizontal = 8;
            this.biParticipantRightDelete.Name = "biParticipantRightDelete";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightDelete, null);
            this.biParticipantRightDelete.Click += new System.EventHandler(this.biParticipantRightDelete_Click);
            // 
            // biParticipantRightNew
            // 
            resources.ApplyResources(this.biParticipantRightNew, "biParticipantRightNew");
            this.biParticipantRightNew.BeginGroup = true;
            this.biParticipantRightNew.CommandParameter = null;
            this.biParticipantRightNew.ImagePaddingHorizontal = 8;
            this.biParticipantRightNew.Name = "biParticipantRightNew";
            this.sttParticipant.SetSuperTooltip(this.biParticipantRightNew, null);
            this.biParticipantRightNew.Click += new System.EventHandler(this.biParticipantRightNew_Click);
            // 
            // rbDistributionListAction
            // 
            this.rbDistributionListAction.AccessibleDescription = null;
            this.rbDistributionListAction.AccessibleName = null;
            resources.ApplyResources(this.rbDistributionListAction, "rbDistributionListAction");
            this.rbDistributionListAction.AutoOverflowEnabled = true;
            this.rbDistributionListAction.BackgroundImage = null;
            this.rbDistributionListAction.Font = null;
            this.rbDistributionListAction.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biDistributionListNew,
            this.biDistributionListRename,
            this.biDistributionListDelete});
            this.rbDistributionListAction.Name = "rbDistributionListAction";
            this.rbDistributionListAction.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.rbDistributionListAction, null);
            // 
            // biDistributionListNew
            // 
            resources.ApplyResources(this.biDistributionListNew, "biDistributionListNew");
            this.biDistributionListNew.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDistributionListNew.CommandParameter = null;
            this.biDistributionListNew.Image = ((System.Drawing.Image)(resources.GetObject("biDistributionListNew.Image")));
            this.biDistributionListNew.ImagePaddingHorizontal = 8;
            this.biDistributionListNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biDistributionListNew.Name = "biDistributionListNew";
            this.biDistributionListNew.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biDistributionListNew, null);
            this.biDistributionListNew.Click += new System.EventHandler(this.biDistributionListNew_Click);
            // 
            // biDistributionListRename
            // 
            resources.ApplyResources(this.biDistributionListRename, "biDistributionListRename");
            this.biDistributionListRename.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDistributionListRename.CommandParameter = null;
            this.biDistributionListRename.Image = ((System.Drawing.Image)(resources.GetObject("biDistributionListRename.Image")));
            this.biDistributionListRename.ImagePaddingHorizontal = 8;
            this.biDistributionListRename.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biDistributionListRename.Name = "biDistributionListRename";
            this.biDistributionListRename.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biDistributionListRename, null);
            this.biDistributionListRename.Click += new System.EventHandler(this.biDistributionListRename_Click);
            // 
            // biDistributionListDelete
            // 
            resources.ApplyResources(this.biDistributionListDelete, "biDistributionListDelete");
            this.biDistributionListDelete.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biDistributionListDelete.CommandParameter = null;
            this.biDistributionListDelete.Image = ((System.Drawing.Image)(resources.GetObject("biDistributionListDelete.Image")));
            this.biDistributionListDelete.ImagePaddingHorizontal = 8;
            this.biDistributionListDelete.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biDistributionListDelete.Name = "biDistributionListDelete";
            this.biDistributionListDelete.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biDistributionListDelete, null);
            this.biDistributionListDelete.Click += new System.EventHandler(this.biDistributionListDelete_Click);
            // 
            // rbParticipant
            // 
            this.rbParticipant.AccessibleDescription = null;
            this.rbParticipant.AccessibleName = null;
            resources.ApplyResources(this.rbParticipant, "rbParticipant");
            this.rbParticipant.AutoOverflowEnabled = true;
            this.rbParticipant.BackgroundImage = null;
            this.rbParticipant.Font = null;
            this.rbParticipant.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biParticipantNew,
            this.biParticipantImport,
            this.biParticipantEdit,
            this.biGroupOperationSetReplyMode});
            this.rbParticipant.Name = "rbParticipant";
            this.rbParticipant.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.rbParticipant, null);
            // 
            // biParticipantNew
            // 
            resources.ApplyResources(this.biParticipantNew, "biParticipantNew");
            this.biParticipantNew.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biParticipantNew.CommandParameter = null;
            this.biParticipantNew.Image = ((System.Drawing.Image)(resources.GetObject("biParticipantNew.Image")));
            this.biParticipantNew.ImagePaddingHorizontal = 8;
            this.biParticipantNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biParticipantNew.Name = "biParticipantNew";
            this.biParticipantNew.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biParticipantNew, null);
            this.biParticipantNew.Click += new System.EventHandler(this.biParticipantNew_Click);
            // 
            // biParticipantImport
            // 
            resources.ApplyResources(this.biParticipantImport, "biParticipantImport");
            this.biParticipantImport.CommandParameter = null;
            this.biParticipantImport.Image = ((System.Drawing.Image)(resources.GetObject("biParticipantImport.Image")));
            this.biParticipantImport.ImagePaddingHorizontal = 8;
            this.biParticipantImport.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biParticipantImport.Name = "biParticipantImport";
            this.biParticipantImport.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biParticipantImportOutlook,
            this.biParticipantImportExcel,
            this.biParticipantImportFile});
            this.biParticipantImport.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biParticipantImport, null);
            this.biParticipantImport.Click += new System.EventHandler(this.biParticipantImport_Click);
            // 
            // biParticipantImportOutlook
            // 
            resources.ApplyResources(this.biParticipantImportOutlook, "biParticipantImportOutlook");
            this.biParticipantImportOutlook.CommandParameter = null;
            this.biParticipantImportOutlook.ImagePaddingHorizontal = 8;
            this.biParticipantImportOutlook.Name = "biParticipantImportOutlook";
            this.sttParticipant.SetSuperTooltip(this.biParticipantImportOutlook, null);
            this.biParticipantImportOutlook.Click += new System.EventHandler(this.biParticipantImportOutlook_Click);
            // 
            // biParticipantImportExcel
            // 
            resources.ApplyResources(this.biParticipantImportExcel, "biParticipantImportExcel");
            this.biParticipantImportExcel.CommandParameter = null;
            this.biParticipantImportExcel.ImagePaddingHorizontal = 8;
            this.biParticipantImportExcel.Name = "biParticipantImportExcel";
            this.sttParticipant.SetSuperTooltip(this.biParticipantImportExcel, null);
            this.biParticipantImportExcel.Click += new System.EventHandler(this.biParticipantImportExcel_Click);
            // 
            // biParticipantImportFile
            // 
            resources.ApplyResources(this.biParticipantImportFile, "biParticipantImportFile");
            this.biParticipantImportFile.CommandParameter = null;
            this.biParticipantImportFile.ImagePaddingHorizontal = 8;
            this.biParticipantImportFile.Name = "biParticipantImportFile";
            this.sttParticipant.SetSuperTooltip(this.biParticipantImportFile, null);
            this.biParticipantImportFile.Click += new System.EventHandler(this.biParticipantImportFile_Click);
            // 
            // biParticipantEdit
            // 
            resources.ApplyResources(this.biParticipantEdit, "biParticipantEdit");
            this.biParticipantEdit.BeginGroup = true;
            this.biParticipantEdit.CommandParameter = null;
            this.biParticipantEdit.Image = ((System.Drawing.Image)(resources.GetObject("biParticipantEdit.Image")));
            this.biParticipantEdit.ImagePaddingHorizontal = 8;
            this.biParticipantEdit.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biParticipantEdit.Name = "biParticipantEdit";
            this.biParticipantEdit.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biParticipantEdit, null);
            this.biParticipantEdit.Click += new System.EventHandler(this.biParticipantEdit_Click);
            // 
            // biGroupOperationSetReplyMode
            // 
            resources.ApplyResources(this.biGroupOperationSetReplyMode, "biGroupOperationSetReplyMode");
            this.biGroupOperationSetReplyMode.CommandParameter = null;
            this.biGroupOperationSetReplyMode.Image = ((System.Drawing.Image)(resources.GetObject("biGroupOperationSetReplyMode.Image")));
            this.biGroupOperationSetReplyMode.ImagePaddingHorizontal = 8;
            this.biGroupOperationSetReplyMode.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.biGroupOperationSetReplyMode.Name = "biGroupOperationSetReplyMode";
            this.biGroupOperationSetReplyMode.SubItemsExpandWidth = 14;
            this.sttParticipant.SetSuperTooltip(this.biGroupOperationSetReplyMode, null);
            this.biGroupOperationSetReplyMode.Click += new System.EventHandler(this.biGroupOperationSetReplyMode_Click);
            // 
            // office2007StartButton1
            // 
            resources.ApplyResources(this.office2007StartButton1, "office2007StartButton1");
            this.office2007StartButton1.AutoExpandOnClick = true;
            this.office2007StartButton1.CanCustomize = false;
            this.office2007StartButton1.CommandParameter = null;
            this.office2007StartButton1.HotTrackingStyle = DevComponents.DotNetBar.eHotTrackingStyle.Image;
            this.office2007StartButton1.Image = ((System.Drawing.Image)(resources.GetObject("office2007StartButton1.Image")));
            this.office2007StartButton1.ImagePaddingHorizontal = 2;
            this.office2007StartButton1.ImagePaddingVertical = 2;
            this.office2007StartButton1.Name = "office2007StartButton1";
            this.office2007StartButton1.ShowSubItems = false;
            this.office2007StartButton1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer1});
            this.sttParticipant.SetSuperTooltip(this.office2007StartButton1, null);
            // 
            // itemContainer1
            // 
            this.itemContainer1.BackgroundStyle.Class = "RibbonFileMenuContainer";
            resources.ApplyResources(this.itemContainer1, "itemContainer1");
            this.itemContainer1.CommandParameter = null;
            this.itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer2,
            this.itemContainer4});
            this.sttParticipant.SetSuperTooltip(this.itemContainer1, null);
            // 
            // itemContainer2
            // 
            this.itemContainer2.BackgroundStyle.Class = "RibbonFileMenuTwoColumnContainer";
            resources.ApplyResources(this.itemContainer2, "itemContainer2");
            this.itemContainer2.CommandParameter = null;
            this.itemContainer2.ItemSpacing = 0;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.galleryContainer1});
            this.sttParticipant.SetSuperTooltip(this.itemContainer2, null);
            // 
            // itemContainer3
            // 
            this.itemContainer3.BackgroundStyle.Class = "RibbonFileMenuColumnOneContainer";
            resources.ApplyResources(this.itemContainer3, "itemContainer3");
            this.itemContainer3.CommandParameter = null;
            this.itemContainer3.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.itemContainer3.MinimumSize = new System.Drawing.Size(120, 0);
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem2,
            this.buttonItem3,
            this.buttonItem4,
            this.buttonItem5,
            this.buttonItem6,
            this.buttonItem7});
            this.sttParticipant.SetSuperTooltip(this.itemContainer3, null);
            // 
            // buttonItem2
            // 
            resources.ApplyResources(this.buttonItem2, "buttonItem2");
            this.buttonItem2.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem2.CommandParameter = null;
            this.buttonItem2.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem2.Image")));
            this.buttonItem2.ImagePaddingHorizontal = 8;
            this.buttonItem2.Name = "buttonItem2";
            this.buttonItem2.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem2, null);
            // 
            // buttonItem3
            // 
            resources.ApplyResources(this.buttonItem3, "buttonItem3");
            this.buttonItem3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem3.CommandParameter = null;
            this.buttonItem3.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem3.Image")));
            this.buttonItem3.ImagePaddingHorizontal = 8;
            this.buttonItem3.Name = "buttonItem3";
            this.buttonItem3.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem3, null);
            // 
            // buttonItem4
            // 
            resources.ApplyResources(this.buttonItem4, "buttonItem4");
            this.buttonItem4.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem4.CommandParameter = null;
            this.buttonItem4.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem4.Image")));
            this.buttonItem4.ImagePaddingHorizontal = 8;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem4, null);
            // 
            // buttonItem5
            // 
            resources.ApplyResources(this.buttonItem5, "buttonItem5");
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.CommandParameter = null;
            this.buttonItem5.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem5.Image")));
            this.buttonItem5.ImagePaddingHorizontal = 8;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem5, null);
            // 
            // buttonItem6
            // 
            resources.ApplyResources(this.buttonItem6, "buttonItem6");
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.CommandParameter = null;
            this.buttonItem6.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem6.Image")));
            this.buttonItem6.ImagePaddingHorizontal = 8;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem6, null);
            // 
            // buttonItem7
            // 
            resources.ApplyResources(this.buttonItem7, "buttonItem7");
            this.buttonItem7.BeginGroup = true;
            this.buttonItem7.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem7.CommandParameter = null;
            this.buttonItem7.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem7.Image")));
            this.buttonItem7.ImagePaddingHorizontal = 8;
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem7, null);
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.BackgroundStyle.Class = "RibbonFileMenuColumnTwoContainer";
            resources.ApplyResources(this.galleryContainer1, "galleryContainer1");
            this.galleryContainer1.CommandParameter = null;
            this.galleryContainer1.EnableGalleryPopup = false;
            this.galleryContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(180, 240);
            this.galleryContainer1.MultiLine = false;
            this.galleryContainer1.Name = "galleryContainer1";
            this.galleryContainer1.PopupUsesStandardScrollbars = false;
            this.galleryContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.labelItem8,
            this.buttonItem8,
            this.buttonItem9,
            this.buttonItem10,
            this.buttonItem11});
            this.sttParticipant.SetSuperTooltip(this.galleryContainer1, null);
            // 
            // labelItem8
            // 
            this.labelItem8.BorderSide = DevComponents.DotNetBar.eBorderSide.Bottom;
            this.labelItem8.BorderType = DevComponents.DotNetBar.eBorderType.Etched;
            this.labelItem8.CanCustomize = false;
            resources.ApplyResources(this.labelItem8, "labelItem8");
            this.labelItem8.CommandParameter = null;
            this.labelItem8.Name = "labelItem8";
            this.labelItem8.PaddingBottom = 2;
            this.labelItem8.PaddingTop = 2;
            this.labelItem8.Stretch = true;
            this.sttParticipant.SetSuperTooltip(this.labelItem8, null);
            // 
            // buttonItem8
            // 
            resources.ApplyResources(this.buttonItem8, "buttonItem8");
            this.buttonItem8.CommandParameter = null;
            this.buttonItem8.ImagePaddingHorizontal = 8;
            this.buttonItem8.Name = "buttonItem8";
            this.sttParticipant.SetSuperTooltip(this.buttonItem8, null);
            // 
            // buttonItem9
            // 
            resources.ApplyResources(this.buttonItem9, "buttonItem9");
            this.buttonItem9.CommandParameter = null;
            this.buttonItem9.ImagePaddingHorizontal = 8;
            this.buttonItem9.Name = "buttonItem9";
            this.sttParticipant.SetSuperTooltip(this.buttonItem9, null);
            // 
            // buttonItem10
            // 
            resources.ApplyResources(this.buttonItem10, "buttonItem10");
            this.buttonItem10.CommandParameter = null;
            this.buttonItem10.ImagePaddingHorizontal = 8;
            this.buttonItem10.Name = "buttonItem10";
            this.sttParticipant.SetSuperTooltip(this.buttonItem10, null);
            // 
            // buttonItem11
            // 
            resources.ApplyResources(this.buttonItem11, "buttonItem11");
            this.buttonItem11.CommandParameter = null;
            this.buttonItem11.ImagePaddingHorizontal = 8;
            this.buttonItem11.Name = "buttonItem11";
            this.sttParticipant.SetSuperTooltip(this.buttonItem11, null);
            // 
            // itemContainer4
            // 
            this.itemContainer4.BackgroundStyle.Class = "RibbonFileMenuBottomContainer";
            resources.ApplyResources(this.itemContainer4, "itemContainer4");
            this.itemContainer4.CommandParameter = null;
            this.itemContainer4.HorizontalItemAlignment = DevComponents.DotNetBar.eHorizontalItemsAlignment.Right;
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem12,
            this.buttonItem13});
            this.sttParticipant.SetSuperTooltip(this.itemContainer4, null);
            // 
            // buttonItem12
            // 
            resources.ApplyResources(this.buttonItem12, "buttonItem12");
            this.buttonItem12.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem12.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem12.CommandParameter = null;
            this.buttonItem12.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem12.Image")));
            this.buttonItem12.ImagePaddingHorizontal = 8;
            this.buttonItem12.Name = "buttonItem12";
            this.buttonItem12.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem12, null);
            // 
            // buttonItem13
            // 
            resources.ApplyResources(this.buttonItem13, "buttonItem13");
            this.buttonItem13.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem13.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem13.CommandParameter = null;
            this.buttonItem13.Image = ((System.Drawing.Image)(resources.GetObject("buttonItem13.Image")));
            this.buttonItem13.ImagePaddingHorizontal = 8;
            this.buttonItem13.Name = "buttonItem13";
            this.buttonItem13.SubItemsExpandWidth = 24;
            this.sttParticipant.SetSuperTooltip(this.buttonItem13, null);
            // 
            // buttonItem1
            // 
            resources.ApplyResources(this.buttonItem1, "buttonItem1");
            this.buttonItem1.CommandParameter = null;
            this.buttonItem1.ImagePaddingHorizontal = 8;
            this.buttonItem1.Name = "buttonItem1";
            this.sttParticipant.SetSuperTooltip(this.buttonItem1, null);
            // 
            // qatCustomizeItem1
            // 
            resources.ApplyResources(this.qatCustomizeItem1, "qatCustomizeItem1");
            this.qatCustomizeItem1.CommandParameter = null;
            this.qatCustomizeItem1.Name = "qatCustomizeItem1";
            this.sttParticipant.SetSuperTooltip(this.qatCustomizeItem1, null);
            // 
            // panelEx1
            // 
            this.panelEx1.AccessibleDescription = null;
            this.panelEx1.AccessibleName = null;
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Controls.Add(this.advDistribution);
            this.panelEx1.Controls.Add(this.panelEx3);
            this.panelEx1.Font = null;
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.sttParticipant.SetSuperTooltip(this.panelEx1, null);
            this.panelEx1.Resize += new System.EventHandler(this.panelEx1_Resize);
            // 
            // advDistribution
            // 
            this.advDistribution.AccessibleDescription = null;
            this.advDistribution.AccessibleName = null;
            this.advDistribution.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advDistribution.AllowDrop = true;
            resources.ApplyResources(this.advDistribution, "advDistribution");
            this.advDistribution.BackColor = System.Drawing.SystemColors.Window;
            this.advDistribution.BackgroundImage = null;
            this.advDistribution.BackgroundStyle.Class = "TreeBorderKey";
            this.advDistribution.Columns.Add(this.chDistributionName);
            this.advDistribution.ColumnsVisible = false;
            this.advDistribution.Controls.Add(this.plDistributionListWait);
            this.advDistribution.DragDropEnabled = false;
            this.advDistribution.ExpandWidth = 2;
            this.advDistribution.Font = null;
            this.advDistribution.GridColumnLines = false;
            this.advDistribution.Name = "advDistribution";
            this.advDistribution.NodesConnector = this.nodeConnector1;
            this.advDistribution.NodeStyle = this.elementStyle1;
            this.advDistribution.NodeSpacing = 4;
            this.advDistribution.PathSeparator = ";";
            this.advDistribution.Styles.Add(this.elementStyle1);
            this.sttParticipant.SetSuperTooltip(this.advDistribution, null);
            this.advDistribution.AfterCellEditComplete += new DevComponents.AdvTree.CellEditEventHandler(this.advDistribution_AfterCellEditComplete);
            this.advDistribution.DoubleClick += new System.EventHandler(this.advDistribution_DoubleClick);
            this.advDistribution.DragOver += new System.Windows.Forms.DragEventHandler(this.advDistribution_DragOver);
            this.advDistribution.MouseDown += new System.Windows.Forms.MouseEventHandler(this.advDistribution_MouseDown);
            this.advDistribution.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advDistribution_AfterNodeSelect);
            this.advDistribution.NodeClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advDistribution_NodeClick);
            this.advDistribution.DragDrop += new System.Windows.Forms.DragEventHandler(this.advDistribution_DragDrop);
            this.advDistribution.NodeMouseDown += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advDistribution_NodeMouseDown);
            // 
            // chDistributionName
            // 
            this.chDistributionName.Name = "chDistributionName";
            this.chDistributionName.Width.Absolute = 180;
            // 
            // plDistributionListWait
            // 
            this.plDistributionListWait.AccessibleDescription = null;
            this.plDistributionListWait.AccessibleName = null;
            resources.ApplyResources(this.plDistributionListWait, "plDistributionListWait");
            this.plDistributionListWait.BackgroundImage = null;
            this.plDistributionListWait.Controls.Add(this.pbWait);
            this.plDistributionListWait.Font = null;
            this.plDistributionListWait.Name = "plDistributionListWait";
            this.sttParticipant.SetSuperTooltip(this.plDistributionListWait, null);
            // 
            // pbWait
            // 
            this.pbWait.AccessibleDescription = null;
            this.pbWait.AccessibleName = null;
            resources.ApplyResources(this.pbWait, "pbWait");
            this.pbWait.BackgroundImage = null;
            this.pbWait.Font = null;
            this.pbWait.ImageLocation = null;
            this.pbWait.Name = "pbWait";
            this.sttParticipant.SetSuperTooltip(this.pbWait, null);
            this.pbWait.TabStop = false;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // panelEx3
            // 
            this.panelEx3.AccessibleDescription = null;
            this.panelEx3.AccessibleName = null;
            resources.ApplyResources(this.panelEx3, "panelEx3");
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx3.Controls.Add(this.barMoveDistributionList);
            this.panelEx3.Controls.Add(this.lblxDistributionList);
            this.panelEx3.Font = null;
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx3.Style.GradientAngle = 90;
            this.sttParticipant.SetSuperTooltip(this.panelEx3, null);
            this.panelEx3.Resize += new System.EventHandler(this.panelEx3_Resize);
            // 
            // barMoveDistributionList
            // 
            this.barMoveDistributionList.AccessibleDescription = null;
            this.barMoveDistributionList.AccessibleName = null;
            resources.ApplyResources(this.barMoveDistributionList, "barMoveDistributionList");
            this.barMoveDistributionList.AutoHideTabTextAlwaysVisible = true;
            this.barMoveDistributionList.BackgroundImage = null;
            this.barMoveDistributionList.BarType = DevComponents.DotNetBar.eBarType.MenuBar;
            this.barMoveDistributionList.DockSide = DevComponents.DotNetBar.eDockSide.Document;
            this.barMoveDistributionList.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.biMoveUp,
            this.biMoveDown});
            this.barMoveDistributionList.Name = "barMoveDistributionList";
            this.barMoveDistributionList.PaddingBottom = 3;
            this.barMoveDistributionList.PaddingLeft = 0;
            this.barMoveDistributionList.PaddingRight = 0;
            this.barMoveDistributionList.PaddingTop = 0;
            this.barMoveDistributionList.Stretch = true;
            this.barMoveDistributionList.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.sttParticipant.SetSuperTooltip(this.barMoveDistributionList, null);
            this.barMoveDistributionList.TabStop = false;
            // 
            // biMoveUp
            // 
            resources.ApplyResources(this.biMoveUp, "biMoveUp");
            this.biMoveUp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.biMoveUp.CommandParameter = null;
            this.biMoveUp.Image = ((System.Drawing.Image)(resources.GetObject("biMoveUp.Image")));
            this.biMoveUp.ImagePaddingHorizontal = 8;
            this.biMoveUp.Name = "biMoveUp";
            this.sttParticipant.SetSuperTooltip(this.biMoveUp, null);
            this.biMoveUp.Click += new System.EventHandler(this.biMoveUp_Click);
            // 
            // biMoveDown
            // 
            resources.ApplyResources(this.biMoveDown, "biMoveDown");
            this.biMoveDown.CommandParameter = null;
            this.biMoveDown.Image = ((System.Drawing.Image)(resources.GetObject("biMoveDown.Image")));
            this.biMoveDown.ImagePaddingHorizontal = 8;
            this.biMoveDown.Name = "biMoveDown";
            this.sttParticipant.SetSuperTooltip(this.biMoveDown, null);
            this.biMoveDown.Click += new System.EventHandler(this.biMoveDown_Click);
            // 
            // lblxDistributionList
            // 
            this.lblxDistributionList.AccessibleDescription = null;
            this.lblxDistributionList.AccessibleName = null;
            resources.ApplyResources(this.lblxDistributionList, "lblxDistributionList");
            this.lblxDistributionList.BackgroundImage = null;
            this.lblxDistributionList.CommandParameter = null;
            this.lblxDistributionList.Font = null;
            this.lblxDistributionList.Image = ((System.Drawing.Image)(resources.GetObject("lblxDistributionList.Image")));
            this.lblxDistributionList.Name = "lblxDistributionList";
            this.lblxDistributionList.PaddingLeft = 4;
            this.sttParticipant.SetSuperTooltip(this.lblxDistributionList, null);
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.AccessibleDescription = null;
            this.expandableSplitter1.AccessibleName = null;
            resources.ApplyResources(this.expandableSplitter1, "expandableSplitter1");
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.BackgroundImage = null;
            this.expandableSplitter1.Expandable = false;
            this.expandableSplitter1.Expanded = false;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.Font = null;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.None;
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2003;
            this.sttParticipant.SetSuperTooltip(this.expandableSplitter1, null);
            this.expandableSplitter1.TabStop = false;
            // 
            // panelEx2
            // 
            this.panelEx2.AccessibleDescription = null;
            this.panelEx2.AccessibleName = null;
            resources.ApplyResources(this.panelEx2, "panelEx2");
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx2.Controls.Add(this.advRoster);
            this.panelEx2.Controls.Add(this.panelEx4);
            this.panelEx2.Font = null;
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.sttParticipant.SetSuperTooltip(this.panelEx2, null);
            this.panelEx2.Resize += new System.EventHandler(this.panelEx2_Resize);
            // 
            // advRoster
            // 
            this.advRoster.AccessibleDescription = null;
            this.advRoster.AccessibleName = null;
            this.advRoster.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.advRoster.AllowDrop = true;
            resources.ApplyResources(this.advRoster, "advRoster");
            this.advRoster.BackColor = System.Drawing.SystemColors.Window;
            this.advRoster.BackgroundImage = null;
            this.advRoster.BackgroundStyle.Class = "TreeBorderKey";
            this.advRoster.Columns.Add(this.chRosterEmail);
            this.advRoster.Columns.Add(this.chRosterName);
            this.advRoster.Columns.Add(this.chRosterReplyMode);
            this.advRoster.Controls.Add(this.plParticipantWait);
            this.advRoster.Controls.Add(this.plHidden);
            this.advRoster.DragDropEnabled = false;
            this.advRoster.ExpandWidth = 2;
            this.advRoster.Font = null;
            this.advRoster.MultiSelect = true;
            this.advRoster.Name = "advRoster";
            this.advRoster.NodesConnector = this.nodeConnector2;
            this.advRoster.NodeStyle = this.elementStyle2;
            this.advRoster.PathSeparator = ";";
            this.advRoster.Styles.Add(this.elementStyle2);
            this.sttParticipant.SetSuperTooltip(this.advRoster, null);
            this.advRoster.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advRoster_NodeDoubleClick);
            this.advRoster.NodeMouseHover += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advRoster_NodeMouseHover);
            this.advRoster.MouseLeave += new System.EventHandler(this.advRoster_MouseLeave);
            this.advRoster.MouseDown += new System.Windows.Forms.MouseEventHandler(this.advRoster_MouseDown);
            this.advRoster.KeyDown += new System.Windows.Forms.KeyEventHandler(this.advRoster_KeyDown);
            this.advRoster.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.advRoster_AfterNodeSelect);
            this.advRoster.NodeMouseDown += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.advRoster_NodeMouseDown);
            // 
            // chRosterEmail
            // 
            this.chRosterEmail.Name = "chRosterEmail";
            this.chRosterEmail.Text = "Email";
            this.chRosterEmail.Width.Absolute = 150;
            // 
            // chRosterName
            // 
            this.chRosterName.Name = "chRosterName";
            this.chRosterName.Text = "Name";
            this.chRosterName.Width.Absolute = 150;
            // 
            // chRosterReplyMode
            // 
            this.chRosterReplyMode.Name = "chRosterReplyMode";
            this.chRosterReplyMode.Text = "Mode";
            this.chRosterReplyMode.Width.Absolute = 150;
            // 
            // plParticipantWait
            // 
            this.plParticipantWait.AccessibleDescription = null;
            this.plParticipantWait.AccessibleName = null;
            resources.ApplyResources(this.plParticipantWait, "plParticipantWait");
            this.plParticipantWait.BackgroundImage = null;
            this.plParticipantWait.Controls.Add(this.pictureBox1);
            this.plParticipantWait.Font = null;
            this.plParticipantWait.Name = "plParticipantWait";
            this.sttParticipant.SetSuperTooltip(this.plParticipantWait, null);
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.Name = "pictureBox1";
            this.sttParticipant.SetSuperTooltip(this.pictureBox1, null);
            this.pictureBox1.TabStop = false;
            // 
            // plHidden
            // 
            this.plHidden.AccessibleDescription = null;
            this.plHidden.AccessibleName = null;
            resources.ApplyResources(this.plHidden, "plHidden");
            this.plHidden.BackgroundImage = null;
            this.plHidden.Controls.Add(this.lblInfomation);
            this.plHidden.Font = null;
            this.plHidden.Name = "plHidden";
            this.sttParticipant.SetSuperTooltip(this.plHidden, null);
            this.plHidden.MouseDown += new System.Windows.Forms.MouseEventHandler(this.plHidden_MouseDown);
            // 
            // lblInfomation
            // 
            this.lblInfomation.AccessibleDescription = null;
            this.lblInfomation.AccessibleName = null;
            resources.ApplyResources(this.lblInfomation, "lblInfomation");
            this.lblInfomation.Font = null;
            this.lblInfomation.Name = "lblInfomation";
            this.sttParticipant.SetSuperTooltip(this.lblInfomation, null);
            this.lblInfomation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblInfomation_MouseDown);
            // 
            // nodeConnector2
            // 
            this.nodeConnector2.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle2
            // 
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // panelEx4
            // 
            this.panelEx4.AccessibleDescription = null;
            this.panelEx4.AccessibleName = null;
            resources.ApplyResources(this.panelEx4, "panelEx4");
            this.panelEx4.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx4.Controls.Add(this.btnxFind);
            this.panelEx4.Controls.Add(this.txtxKeyword);
            this.panelEx4.Controls.Add(this.lblxRosters);
            this.panelEx4.Font = null;
            this.panelEx4.Name = "panelEx4";
            this.panelEx4.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx4.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx4.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx4.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx4.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx4.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx4.Style.GradientAngle = 90;
            this.sttParticipant.SetSuperTooltip(this.panelEx4, null);
            // 
            // btnxFind
            // 
            this.btnxFind.AccessibleDescription = null;
            this.btnxFind.AccessibleName = null;
            this.btnxFind.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            resources.ApplyResources(this.btnxFind, "btnxFind");
            this.btnxFind.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnxFind.CommandParameter = null;
            this.btnxFind.Font = null;
            this.btnxFind.Image = global::LormeTix.Properties.Resources.Find;
            this.btnxFind.Name = "btnxFind";
            this.sttParticipant.SetSuperTooltip(this.btnxFind, null);
            this.btnxFind.Click += new System.EventHandler(this.btnxFind_Click);
            // 
            // txtxKeyword
            // 
            this.txtxKeyword.AccessibleDescription = null;
            this.txtxKeyword.AccessibleName = null;
            resources.ApplyResources(this.txtxKeyword, "txtxKeyword");
            this.txtxKeyword.BackgroundImage = null;
            this.txtxKeyword.Border.Class = "TextBoxBorder";
            this.txtxKeyword.ButtonCustom.DisplayPosition = ((int)(resources.GetObject("txtxKeyword.ButtonCustom.DisplayPosition")));
            this.txtxKeyword.ButtonCustom.Image = null;
            this.txtxKeyword.ButtonCustom.Text = resources.GetString("txtxKeyword.ButtonCustom.Text");
            this.txtxKeyword.ButtonCustom2.DisplayPosition = ((int)(resources.GetObject("txtxKeyword.ButtonCustom2.DisplayPosition")));
            this.txtxKeyword.ButtonCustom2.Image = null;
            this.txtxKeyword.ButtonCustom2.Text = resources.GetString("txtxKeyword.ButtonCustom2.Text");
            this.txtxKeyword.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtxKeyword.Name = "txtxKeyword";
            this.sttParticipant.SetSuperTooltip(this.txtxKeyword, null);
            this.txtxKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtxKeyword_KeyDown);
            this.txtxKeyword.Leave += new System.EventHandler(this.txtxKeyword_Leave);
            this.txtxKeyword.Enter += new System.EventHandler(this.txtxKeyword_Enter);
            this.txtxKeyword.TextChanged += new System.EventHandler(this.txtxKeyword_TextChanged);
            // 
            // lblxRosters
            // 
            this.lblxRosters.AccessibleDescription = null;
            this.lblxRosters.AccessibleName = null;
            resources.ApplyResources(this.lblxRosters, "lblxRosters");
            this.lblxRosters.BackgroundImage = null;
            this.lblxRosters.CommandParameter = null;
            this.lblxRosters.Font = null;
            this.lblxRosters.Image = global::LormeTix.Properties.Resources.contact;
            this.lblxRosters.Name = "lblxRosters";
            this.lblxRosters.PaddingLeft = 4;
            this.sttParticipant.SetSuperTooltip(this.lblxRosters, null);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "bullet_arrow_up.png");
            this.imageList1.Images.SetKeyName(1, "bullet_arrow_down.png");
            // 
            // sttParticipant
            // 
            this.sttParticipant.DefaultFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            // 
            // frmMasterRosterManager
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.rcDistributionListManager);
            this.Icon = null;
            this.KeyPreview = true;
            this.Name = "frmMasterRosterManager";
            this.ShowIcon = false;
            this.sttParticipant.SetSuperTooltip(this, null);
            this.Shown += new System.EventHandler(this.frmMasterRosterManager_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMasterRosterManager_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMasterRosterManager_KeyDown);
            this.rcDistributionListManager.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbRightBar)).EndInit();
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advDistribution)).EndInit();
            this.advDistribution.ResumeLayout(false);
            this.plDistributionListWait.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbWait)).EndInit();
            this.panelEx3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barMoveDistributionList)).EndInit();
            this.panelEx2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.advRoster)).EndInit();
            this.advRoster.ResumeLayout(false);
            this.plParticipantWait.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.plHidden.ResumeLayout(false);
            this.panelEx4.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
