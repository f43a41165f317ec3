/*
 * Manages distribution lists and the roster of members they contain, keeping everything in one
 * DataSet of four tables read from XML files. LoadDatas builds the Member, Distribution and
 * DistributionLink tables plus RosterAndDistributionView, a separate copy of the links; every
 * later method looks these tables up by name, so LoadDatas must run before any of them.
 * Context-menu and ribbon builders create ButtonItems whose Tag holds a distribution ID, and the
 * click handlers read that Tag back to add, move or remove the selected roster nodes. Each link
 * change is written to both the view and the real link table, then SaveDistributionListLink is
 * called and mIsRosterOrDistributionChanged is set, which ShowDialog(ref bool) hands back to the
 * caller. Filter text built from IDs and emails goes through EscapeFilterValue before
 * DataTable.Select.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Schedule;

using KMSciences.EasyLinkMail.Active;

namespace LormeTix
{
    #region class frmMasterRosterManager

    public partial class frmMasterRosterManager : Office2007Form
    {
        #region Variable Defines

        private bool mRosterHasNoIDNode = true;
        /// <summary>
        /// Shared tag of the all-rosters entry, both as the root node of the distribution tree and
        /// as the first item of the remove submenu. Other nodes and items carry distribution IDs,
        /// so a Tag equal to this constant marks the all-rosters entry.
        /// GetDistributionsNotIncludeThisRosterByRosterID leaves the root out by skipping nodes
        /// whose tag has no characters.
        /// </summary>
        private const string DistrubutionName_AllRosters = "";
        private const string Form_StatePath = "DistributionListManagerState.xml";
        /// <summary>
        /// Built by LoadDatas and replaced on every call; tables are fetched from it by name
        /// ("Member", "Distribution", "DistributionLink", "RosterAndDistributionView"), so a
        /// renamed table breaks every lookup that uses it.
        /// </summary>
        private DataSet mdsDistributionAndRoster;
        private bool mIsLoading = false;
        /// <summary>
        /// Set to true after each add, move or remove of links; ShowDialog(ref bool) copies it out
        /// once the dialog closes.
        /// </summary>
        private bool mIsRosterOrDistributionChanged = false;
        private bool mIsDeleteingNode = false;
        private bool mIsDistributionListMove = false;
        private bool mIsHitAddtoDistributionList = false;
        private bool mIsHitMovetoDistributionList = false;
        private bool mIsHitRemovefromDistributionList = false;
        private bool mIsDrag = false;
        private bool mIsFind = true;
        private Hashtable mModeHashTable;
        private Node mSelectedDistributionList;
        //for order by
        private Order mRosterOrder;
        private int mRosterOrderColumnIndex;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.OpenFileDialog openFileDialogImport;
        private DevComponents.DotNetBar.RibbonPanel rcDistributionListManager;
        private DevComponents.DotNetBar.Office2007StartButton office2007StartButton1;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ItemContainer itemContainer2;
        private DevComponents.DotNetBar.ItemContainer itemContainer3;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer1;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem buttonItem10;
        private DevComponents.DotNetBar.ButtonItem buttonItem11;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonItem buttonItem13;
        private DevComponents.DotNetBar.ButtonItem buttonItem1;
        private DevComponents.DotNetBar.QatCustomizeItem qatCustomizeItem1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private DevComponents.AdvTree.AdvTree advDistribution;
        private DevComponents.AdvTree.ColumnHeader chDistributionName;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.DotNetBar.PanelEx panelEx3;
        private DevComponents.DotNetBar.LabelX lblxDistributionList;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private DevComponents.AdvTree.AdvTree advRoster;
        private DevComponents.AdvTree.ColumnHeader chRosterEmail;
        private DevComponents.AdvTree.ColumnHeader chRosterName;
        private DevComponents.AdvTree.ColumnHeader chRosterReplyMode;
        private System.Windows.Forms.Panel plHidden;
        private System.Windows.Forms.Label lblInfomation;
        private DevComponents.AdvTree.NodeConnector nodeConnector2;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private DevComponents.DotNetBar.PanelEx panelEx4;
        private DevComponents.DotNetBar.ButtonX btnxFind;
        private DevComponents.DotNetBar.Controls.TextBoxX txtxKeyword;
        private DevComponents.DotNetBar.LabelX lblxRosters;
        private System.Windows.Forms.ImageList imageList1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.Panel plDistributionListWait;
        private System.Windows.Forms.PictureBox pbWait;
        private System.Windows.Forms.Panel plParticipantWait;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.SuperTooltip sttParticipant;
        private DevComponents.DotNetBar.Bar barMoveDistributionList;
        private DevComponents.DotNetBar.ButtonItem biMoveUp;
        private DevComponents.DotNetBar.ButtonItem biMoveDown;
        private DevComponents.DotNetBar.ContextMenuBar cmbRightBar;
        private DevComponents.DotNetBar.ButtonItem biDistributionListRight;
        private DevComponents.DotNetBar.ButtonItem biDistributionListRightRename;
        private DevComponents.DotNetBar.ButtonItem biDistributionListRightDelete;
        private DevComponents.DotNetBar.ButtonItem biDistributionListRightNew;
        private DevComponents.DotNetBar.ButtonItem biParticipantRight;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightEdit;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightAddtoDistributionList;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightMovetoDistributionList;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightRemoveFromDistributionList;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightDelete;
        private DevComponents.DotNetBar.ButtonItem biParticipantRightNew;
        private DevComponents.DotNetBar.RibbonBar rbDistributionListAction;
        private DevComponents.DotNetBar.ButtonItem biDistributionListNew;
        private DevComponents.DotNetBar.ButtonItem biDistributionListRename;
        private DevComponents.DotNetBar.ButtonItem biDistributionListDelete;
        private DevComponents.DotNetBar.RibbonBar rbParticipant;
        private DevComponents.DotNetBar.ButtonItem biParticipantNew;
        private DevComponents.DotNetBar.ButtonItem biParticipantImport;
        private DevComponents.DotNetBar.ButtonItem biParticipantImportOutlook;
        private DevComponents.DotNetBar.ButtonItem biParticipantImportExcel;
        private DevComponents.DotNetBar.ButtonItem biParticipantImportFile;
        private DevComponents.DotNetBar.ButtonItem biParticipantEdit;
        private DevComponents.DotNetBar.ButtonItem biGroupOperationSetReplyMode;
        private DevComponents.DotNetBar.RibbonBar rbGroupOperation;
        private DevComponents.DotNetBar.ButtonItem biGroupOperationAddtoDistributionList;
        private DevComponents.DotNetBar.ButtonItem buttonItem14;
        private DevComponents.DotNetBar.ButtonItem biGroupOperationMovetoDistributionList;
        private DevComponents.DotNetBar.ButtonItem buttonItem16;
        private DevComponents.DotNetBar.ButtonItem biGroupOperationRemovefromDistributionList;
        private DevComponents.DotNetBar.RibbonBar rbOther;
        private DevComponents.DotNetBar.ButtonItem biOtherClose;
        private DevComponents.DotNetBar.ButtonItem buttonItem15;
        #endregion

        public frmMasterRosterManager()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Public Methods

        /// <summary>
        /// Blocks until the dialog closes and then copies the change flag into change, so the
        /// caller learns whether rosters or links were edited whatever DialogResult is returned.
        /// </summary>
        public DialogResult ShowDialog(ref bool change)
        {
            DialogResult result = base.ShowDialog();
            change = mIsRosterOrDistributionChanged;
            return result;
        }

        #endregion

        #region Private Methods
        #region Load,Initial(xml,gui)
        /// <summary>
        /// Reads the three XML files into tables and adds them, together with a working copy of the
        /// links, to a new DataSet that replaces any earlier one.
        /// </summary>
        private void LoadDatas()
        {
            string distributionDatapath = RosterSystem.GetDistributionXMLFilePath();
            string rosterDatapath = RosterSystem.GetMemberXMLFilePath();
            string relationDatapath = RosterSystem.GetDistributionLinkXMLFilePath();
            mdsDistributionAndRoster = new DataSet("DistributionAndRoster");
            DataTable dtDistribution = InitDistributionTable(distributionDatapath);
            DataTable dtRoster = InitRosterTable(rosterDatapath);
            DataTable dtRelation = InitRelationTable(relationDatapath);
            //there is no roster or no distribution list data, not store distribution and roster relation ship,make sure clientside xml is valid
            if (dtDistribution.Rows.Count == 0 || dtRoster.Rows.Count == 0)
            {
                dtRelation.Clear();
            }
            // The view is a separate table holding the same rows, so later edits to one are not
            // seen in the other; this is why the add and remove methods change both tables in
            // turn.
            DataTable dtRelationView = dtRelation.Copy();
            dtRelationView.TableName = "RosterAndDistributionView";

            mdsDistributionAndRoster.Tables.Add(dtRoster);
            mdsDistributionAndRoster.Tables.Add(dtDistribution);
            mdsDistributionAndRoster.Tables.Add(dtRelation);
            mdsDistributionAndRoster.Tables.Add(dtRelationView);
        }

        /// <summary>
        /// Loads the distribution lists, falling back to an empty table with ID and Name columns
        /// when the file does not exist. Name is made the primary key, so two lists cannot share a
        /// name and adding a duplicate name throws; ID carries no uniqueness rule.
        /// </summary>
        private DataTable InitDistributionTable(string dataPath)
        {
            DataTable dtDistribution = new DataTable("Distribution");
            if (System.IO.File.Exists(dataPath))
            {
                try
                {
                    dtDistribution.ReadXmlSchema(dataPath);
                    dtDistribution.ReadXml(dataPath);
                }
                catch
                {
                    dtDistribution.Columns.Add("ID");
                    dtDistribution.Columns.Add("Name");
                    // A file saved without its schema (as SaveDistributionList leaves it) is read
                    // as data; one that cannot be read at all is reported by the caller, and is
                    // not saved over.
                    dtDistribution.ReadXml(dataPath);
                }
            }
            else
            {
                dtDistribution.Columns.Add("ID");
                dtDistribution.Columns.Add("Name");
            }
            dtDistribution.PrimaryKey = new DataColumn[1] { dtDistribution.Columns["Name"] };
            return dtDistribution;
        }

        /// <summary>
        /// Loads the members keyed by Email, so a second member with the same email cannot be
        /// added. Unlike the distribution file, read errors here are not caught and pass up to the
        /// caller of LoadDatas.
        /// </summary>
        private DataTable InitRosterTable(string dataPath)
        {
            DataTable dtRosterTable = new DataTable("Member");
            if (System.IO.File.Exists(dataPath))
            {
                dtRosterTable.ReadXmlSchema(dataPath);
                dtRosterTable.ReadXml(dataPath);
                // A member file without an ID column gets one added and filled with fresh GUIDs,
                // so two loads of the same ID-less file give the same members different IDs.
                if (!dtRosterTable.Columns.Contains("ID"))
                {
                    dtRosterTable.Columns.Add("ID");
                    InitRosterID(dtRosterTable);
                }
            }
            else
            {
                dtRosterTable.Columns.Add("ID");
                dtRosterTable.Columns.Add("Email");
                dtRosterTable.Columns.Add("Name");
                dtRosterTable.Columns.Add("Mode");
            }
            dtRosterTable.PrimaryKey = new DataColumn[1] { dtRosterTable.Columns["Email"] };
            return dtRosterTable;
        }

        /// <summary>
        /// Overwrites ID on every row with a new random GUID string; existing values are not kept.
        /// </summary>
        private void InitRosterID(DataTable dtRoster)
        {
            foreach (DataRow row in dtRoster.Rows)
            {
                row["ID"] = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Loads the links between lists and members, where ParentID is a distribution ID and
        /// ChildID a roster ID, as InsertRowInDistributionLink writes them. The two columns
        /// together form the primary key, so the same pair cannot be stored twice and adding it
        /// again throws.
        /// </summary>
        private DataTable InitRelationTable(string dataPath)
        {
            DataTable dtRelationTable = new DataTable("DistributionLink");
            if (System.IO.File.Exists(dataPath))
            {
                dtRelationTable.ReadXmlSchema(dataPath);
                dtRelationTable.ReadXml(dataPath);
            }
            else
            {
                dtRelationTable.Columns.Add("ParentID");
                dtRelationTable.Columns.Add("ChildID");
            }
            dtRelationTable.PrimaryKey = new DataColumn[2] { dtRelationTable.Columns["ParentID"], dtRelationTable.Columns["ChildID"] };
            return dtRelationTable;
        }
        #endregion

        #region operate form contextmenu
        /// <summary>
        /// Fills the group-operation "add to" submenu with one button per distribution list that
        /// does not yet contain the given roster. When no such list remains the submenu is not
        /// rebuilt and false is returned, which the caller can use to disable the entry.
        /// </summary>
        private bool InitGroupOperationAddtoDistributionSubButtons(string rosterId)
        {
            bool initSucceed = false;
            Node[] IDAndNames = GetDistributionsNotIncludeThisRosterByRosterID(rosterId);
            if (IDAndNames != null && IDAndNames.Length > 0)
            {
                //clear contextmenu buttons first
                biGroupOperationAddtoDistributionList.SubItems.Clear();
                // Each button keeps the list's ID in Tag and its display text;
                // addtoDistributionList_Click reads the ID back from Tag.
                foreach (Node IDAndName in IDAndNames)
                {
                    ButtonItem button = new ButtonItem();
                    button.Tag = IDAndName.TagString;
                    button.Text = IDAndName.Text;
                    button.Image = Properties.Resources.DistributionList;
                    button.Click += new EventHandler(addtoDistributionList_Click);
                    biGroupOperationAddtoDistributionList.SubItems.Add(button);
                }
                initSucceed = true;
            }
            return initSucceed;
        }

        /// <summary>
        /// Same as the "add to" builder, but the buttons go to the group-operation "move to"
        /// submenu and call movetoDistributionList_Click, which uses the list selected in the
        /// distribution tree as the source.
        /// </summary>
        private bool InitGroupOperationMovetoDistributionSubButtons(string rosterId)
        {
            bool initSucceed = false;
            Node[] IDAndNames = GetDistributionsNotIncludeThisRosterByRosterID(rosterId);
            if (IDAndNames != null && IDAndNames.Length > 0)
            {
                biGroupOperationMovetoDistributionList.SubItems.Clear();
                foreach (Node IDAndName in IDAndNames)
                {
                    ButtonItem button = new ButtonItem();
                    button.Tag = IDAndName.TagString;
                    button.Text = IDAndName.Text;
                    button.Image = Properties.Resources.DistributionList;
                    button.Click += new EventHandler(movetoDistributionList_Click);
                    biGroupOperationMovetoDistributionList.SubItems.Add(button);
                }
                initSucceed = true;
            }
            return initSucceed;
        }

        /// <summary>
        /// Builds the right-click "move to" submenu. The item is hidden first and shown only when a
        /// list other than the all-rosters root is selected and at least one target list exists,
        /// since moving needs a source list to take the members out of.
        /// </summary>
        private bool InitRightParticipantMovetoDistributionSubButtons(string rosterId)
        {
            bool initSucceed = false;
            Node[] IDAndNames = GetDistributionsNotIncludeThisRosterByRosterID(rosterId);

            biParticipantRightMovetoDistributionList.Visible = false;
            if (!IsRosterListNode(advDistribution.SelectedNode) && IDAndNames != null && IDAndNames.Length > 0)
            {
                biParticipantRightMovetoDistributionList.Visible = true;
                biParticipantRightMovetoDistributionList.SubItems.Clear();
                foreach (Node IDAndName in IDAndNames)
                {
                    ButtonItem button = new ButtonItem();
                    button.Tag = IDAndName.TagString;
                    button.Text = IDAndName.Text;
                    button.Image = Properties.Resources.DistributionList;
                    button.Click += new EventHandler(movetoDistributionList_Click);
                    biParticipantRightMovetoDistributionList.SubItems.Add(button);
                }
                initSucceed = true;
            }
            return initSucceed;
        }

        /// <summary>
        /// Moves the selected roster nodes from the list selected in the distribution tree to the
        /// list held in the clicked button's Tag. When at least one roster moved, the node to
        /// select next is found before the moved nodes leave the tree, so the selection lands on a
        /// neighbour that is still present; the buttons, the empty-list panel and the count are
        /// then refreshed and the links are saved. The cursor is reset in finally even when an
        /// error is shown.
        /// </summary>
        private void movetoDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                ButtonItem biSender = sender as ButtonItem;
                List<Node> movedRosters = MoveParticipantstoDistributionList(advDistribution.SelectedNode.TagString, biSender.Tag.ToString());
                if (movedRosters != null && movedRosters.Count > 0)
                {
                    Node node = GetNodeAfterDeleteCurrentNode(advRoster);
                    RemoveRosterNodes(movedRosters);
                    advRoster.SelectedNode = node;
                    SetRosterButtonsEnableState();
                    SetGroupOperationButtonsEnableState();
                    SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                    SetNoRosterPanelVisable();
                    DisplayParticipantsCount(false);
                    mIsRosterOrDistributionChanged = true;
                    SaveDistributionListLink();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds the right-click "add to" submenu. Unlike the "move to" builder there is no check
        /// for the all-rosters node, because adding needs no source list; the item stays hidden
        /// when the roster is already in every list.
        /// </summary>
        private void InitRightParticipantAddtoDistributionSubButtons(string rosterId)
        {
            Node[] IDAndNames = GetDistributionsNotIncludeThisRosterByRosterID(rosterId);

            biParticipantRightAddtoDistributionList.Visible = false;
            if (IDAndNames != null && IDAndNames.Length > 0)
            {
                biParticipantRightAddtoDistributionList.Visible = true;
                biParticipantRightAddtoDistributionList.SubItems.Clear();
                foreach (Node IDAndName in IDAndNames)
                {
                    ButtonItem button = new ButtonItem();
                    button.Tag = IDAndName.TagString;
                    button.Text = IDAndName.Text;
                    button.Image = Properties.Resources.DistributionList;
                    button.Click += new EventHandler(addtoDistributionList_Click);
                    biParticipantRightAddtoDistributionList.SubItems.Add(button);
                }
            }
        }

        /// <summary>
        /// Returns the given rows sorted into the order their lists appear in the distribution
        /// tree. An ID list is built parallel to the input, then the tree is walked and each node
        /// whose tag is found in it copies the matching row into the next slot. Example: rows [B,
        /// A] with tree nodes root, A, B give [A, B]; the root matches nothing because no row has
        /// its tag. Null input returns null.
        /// </summary>
        private DataRow[] AdjustDistributionListOrder(DataRow[] needSortDistribtuionList)
        {
            DataRow[] distributionListOrdered = null;
            if (needSortDistribtuionList != null)
            {
                int index = 0;
                distributionListOrdered = new DataRow[needSortDistribtuionList.Length];
                ArrayList IDList = new ArrayList();
                foreach (DataRow row in needSortDistribtuionList)
                {
                    IDList.Add(row["DistributionID"].ToString());
                }
                foreach (Node node in advDistribution.Nodes)
                {
                    int indexInArry = IDList.IndexOf(node.TagString);
                    if (indexInArry >= 0)
                    {
                        distributionListOrdered[index++] = needSortDistribtuionList[indexInArry];
                    }
                }
            }
            return distributionListOrdered;
        }

        /// <summary>
        /// Appends one remove button; callers clear the submenu first so the entries are not
        /// duplicated.
        /// </summary>
        private void AddRemoveFromDistributionListButtonItem(string distributionListId, string distributionListName, System.Drawing.Image image)
        {
            ButtonItem remover = new ButtonItem();
            remover.Tag = distributionListId; //distributionTable id
            remover.Text = distributionListName; //distributionTable name                    
            remover.Image = image;
            remover.Click += new EventHandler(removefromDistributionList_Click);
            biGroupOperationRemovefromDistributionList.SubItems.Add(remover);
        }

        /// <summary>
        /// A button tagged with the all-rosters constant hands over to DeleteSelectedParticipants;
        /// any other tag is a distribution ID whose links to the selected rosters are removed. The
        /// wait cursor is only set for the second path, and finally resets it in both cases.
        /// </summary>
        private void removefromDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonItem biSender = sender as ButtonItem;
                if (biSender.Tag.ToString() == DistrubutionName_AllRosters)
                {
                    DeleteSelectedParticipants();
                }
                else
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    RemovefromDistributionList(biSender.Tag.ToString());
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds the remove submenu: the all-rosters entry always comes first, followed by each
        /// list that currently holds the roster, in tree order. Because the first entry is always
        /// added, this method always returns true.
        /// </summary>
        private bool InitGroupOperationRemoveFormDistributionSubButtons(string rosterId)
        {
            bool addSucceed = false;
            biGroupOperationRemovefromDistributionList.SubItems.Clear();
            AddRemoveFromDistributionListButtonItem(DistrubutionName_AllRosters, Utils.GetMessage("MT_0170"), Properties.Resources.RosterList);
            addSucceed = true;
            DataRow[] distributionlistOfRoster = GetDistributionsbyRosterID(rosterId);
            distributionlistOfRoster = AdjustDistributionListOrder(distributionlistOfRoster);
            if (distributionlistOfRoster != null && distributionlistOfRoster.Length > 0)
            {
                foreach (DataRow distributionList in distributionlistOfRoster)
                {
                    AddRemoveFromDistributionListButtonItem(distributionList["DistributionID"].ToString(), distributionList["DistributionName"].ToString(),
                        Properties.Resources.DistributionList);
                }
                addSucceed = true;
            }
            return addSucceed;
        }

        /// <summary>
        /// Adds every selected roster to the list whose ID is in the button's Tag. The change flag
        /// is set and the links are saved even when every selected roster was already in that list
        /// and nothing was inserted.
        /// </summary>
        private void addtoDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonItem biSender = sender as ButtonItem;
                if (biSender != null)
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                    AddRosterstoDistributionList(biSender.Tag.ToString());
                    mIsRosterOrDistributionChanged = true;
                    SaveDistributionListLink();
                }
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// For each selected roster node, the view is searched for the list and roster pair, and
        /// only a missing pair is inserted, into the view and then into DistributionLink. The check
        /// keeps the link table's ParentID and ChildID key from being broken by a repeated add.
        /// </summary>
        private void AddRosterstoDistributionList(string distributionListId)
        {
            DataTable dtRelationView;
            string filter;
            DataRow[] rows;
            foreach (Node node in advRoster.SelectedNodes)
            {
                dtRelationView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
                // Both IDs are escaped because they are placed inside quoted literals of a Select
                // filter.
                filter = "ParentID='" + EscapeFilterValue(distributionListId) + "' and ChildID='" + EscapeFilterValue(node.TagString) + "'";
                rows = dtRelationView.Select(filter);
                //ignore existed relationship
                if (rows.Length == 0)
                {
                    InsertRowInRosterAndDistributionView(distributionListId, node.TagString);
                    InsertRowInDistributionLink(distributionListId, node.TagString);
                }
            }
        }

        /// <summary>
        /// Adds one link row to the view table only; InsertRowInDistributionLink must also be
        /// called so that the saved link table matches.
        /// </summary>
        private void InsertRowInRosterAndDistributionView(string distributionId, string rosterId)
        {
            DataTable rosterAndDistributionView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
            DataRow newRow = rosterAndDistributionView.NewRow();
            newRow.BeginEdit();
            newRow["ParentID"] = distributionId;
            newRow["ChildID"] = rosterId;
            newRow.EndEdit();
            rosterAndDistributionView.Rows.Add(newRow);
        }

        /// <summary>
        /// Adds a distribution list row and returns it. Because Name is the table's primary key, a
        /// name already in use makes Rows.Add throw and no row is added.
        /// </summary>
        private DataRow InsertDistribution(string name, string id)
        {
            DataTable dtDistribution = mdsDistributionAndRoster.Tables["Distribution"];
            DataRow newRow = dtDistribution.NewRow();
            newRow.BeginEdit();
            newRow["ID"] = id;
            newRow["Name"] = name;
            newRow.EndEdit();
            dtDistribution.Rows.Add(newRow);
            return newRow;
        }

        private void InsertRowInDistributionLink(string distributionId, string rosterId)
        {
            DataTable dtDistributionLink = mdsDistributionAndRoster.Tables["DistributionLink"];
            DataRow newRow = dtDistributionLink.NewRow();
            newRow.BeginEdit();
            newRow["ParentID"] = distributionId;
            newRow["ChildID"] = rosterId;
            newRow.EndEdit();
            dtDistributionLink.Rows.Add(newRow);
        }

        /// <summary>
        /// Renames a list row in place; a null row is ignored. AcceptChanges marks the row
        /// Unchanged afterwards, so the rename no longer shows as a modification in RowState.
        /// </summary>
        private void UpdateRowInDistribution(DataRow row, string name)
        {
            if (row != null)
            {
                row.BeginEdit();
                row["Name"] = name;
                row.EndEdit();
                row.AcceptChanges();
            }
        }

        /// <summary>
        /// Removes the links between the given list and each selected roster from both the view and
        /// DistributionLink, deleting only the first matching row in each table. Every selected
        /// node goes into the returned list whether or not a link was actually found, and the
        /// caller removes those nodes from the roster tree.
        /// </summary>
        private List<Node> RemoveRostersFromDistributionList(string distributionListId)
        {
            List<Node> deletedRosters = new List<Node>();
            string filter;
            DataTable dtRelationView;
            DataRow[] rows;
            DataTable dtRelationShip;
            foreach (Node node in advRoster.SelectedNodes)
            {
                deletedRosters.Add(node);
                filter = "ParentID='" + EscapeFilterValue(distributionListId) + "' and ChildID='" + EscapeFilterValue(node.TagString) + "'";

                //delete from view table
                dtRelationView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
                rows = dtRelationView.Select(filter);
                if (rows != null && rows.Length > 0)
                {
                    // Rows.Remove takes the row out of the table outright, rather than leaving it
                    // marked as Deleted.
                    dtRelationView.Rows.Remove(rows[0]);
                }

                //delete from real relation table
                dtRelationShip = mdsDistributionAndRoster.Tables["DistributionLink"];
                rows = dtRelationShip.Select(filter);
                if (rows != null && rows.Length > 0)
                {
                    dtRelationShip.Rows.Remove(rows[0]);
                }
            }
            return deletedRosters;
        }

        /// <summary>
        /// Removes the selected rosters from one list and then refreshes the display. Errors are
        /// shown here and not passed on, so the catch in the calling click handler does not see
        /// them.
        /// </summary>
        private void RemovefromDistributionList(string distributionListId)
        {
            try
            {
                List<Node> nodeRemoved = new List<Node>();
                //remove from datatable
                nodeRemoved = RemoveRostersFromDistributionList(distributionListId);
                // The roster tree is only pruned when the list being edited is the one currently
                // shown and is not the all-rosters root; in the all-rosters view the members
                // remain visible after losing a link.
                if (string.Equals(distributionListId, advDistribution.SelectedNode.TagString)
                    && !IsRosterListNode(advDistribution.SelectedNode))
                {
                    Node node = GetNodeAfterDeleteCurrentNode(advRoster);
                    RemoveRosterNodes(nodeRemoved);
                    advRoster.SelectedNode = node;
                }
                SetRosterButtonsEnableState();
                SetGroupOperationButtonsEnableState();
                SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                SetNoRosterPanelVisable();
                DisplayParticipantsCount(false);
                mIsRosterOrDistributionChanged = true;
                SaveDistributionListLink();
            }
            catch (System.Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Returns the tree nodes of the lists that do not contain the roster, in tree order,
        /// leaving out the all-rosters root.
        /// </summary>
        private Node[] GetDistributionsNotIncludeThisRosterByRosterID(string rosterId)
        {
            int index = 0;
            DataRow[] distributionListContainCurrent = GetDistributionsbyRosterID(rosterId);
            //confirm current roster belongs to how many distributions;
            ArrayList IDList = GetDistributionIDs(distributionListContainCurrent);
            // The array size is the tree's node count minus the root minus the lists already
            // holding the roster. Example: a root plus 4 lists, with the roster in 1 of them,
            // gives an array of 3, which the loop fills with the other 3 lists. When the roster
            // lookup returns null the ID list is empty and the size is the node count minus one.
            Node[] IDNameCollection = new Node[advDistribution.Nodes.Count - 1 - IDList.Count];//not contain roster list node,so - 1
            foreach (Node node in advDistribution.Nodes)
            {
                if (node.TagString != null && node.TagString.Length > 0 && !IDList.Contains(node.TagString))//node.TagString!=null check whether node is roster node
                {
                    IDNameCollection[index++] = node;
                }
            }
            return IDNameCollection;
        }

        /// <summary>
        /// Collects the DistributionID value of each row; null input gives an empty list rather
        /// than null, so callers can use Contains without a check.
        /// </summary>
        private ArrayList GetDistributionIDs(DataRow[] rows)
        {
            ArrayList IDs = new ArrayList();
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    IDs.Add(row["DistributionID"].ToString());
                }
            }
            return IDs;
        }

        /// <summary>
        /// Finds a list by ID and returns the first match, or null when none matches; ID is not a
        /// key, so only the first of any duplicates is returned.
        /// </summary>
        private DataRow GetDistributionListById(string id)
        {
            DataRow row = null;
            DataRow[] rows = mdsDistributionAndRoster.Tables["Distribution"].Select("ID='" + EscapeFilterValue(id) + "'");
            if (rows != null && rows.Length > 0)
            {
                row = rows[0];
            }
            return row;
        }

        /// <summary>
        /// Returns the view rows for one roster. RelateRosterAndDistribution is called on every
        /// lookup before the view is read. The RosterID, DistributionID and DistributionName
        /// columns that callers use are not created by the Init methods here; when the view has no
        /// RosterID column the result is null, which GetDistributionIDs and
        /// AdjustDistributionListOrder both accept.
        /// </summary>
        private DataRow[] GetDistributionsbyRosterID(string rosterId)
        {
            DataRow[] rows = null;
            RelateRosterAndDistribution();
            DataTable dtRelation = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
            if (dtRelation.Columns.Contains("RosterID"))
            {
                rows = dtRelation.Select("RosterID='" + EscapeFilterValue(rosterId) + "'");
            }
            return rows;
        }
        #endregion

        #region Display Data
        /// <summary>
        /// Rebuilds the distribution tree from scratch: the all-rosters root comes first, then one
        /// node per Distribution row in table order, all added in a single AddRange. Example: 3
        /// list rows give an array of 4 nodes with the root at position 0. If the Distribution
        /// table is missing, the tree is left empty.
        /// </summary>
        private void DisplayDistribution()
        {
            //Clear AdvTree
            advDistribution.Nodes.Clear();
            int index = 0;//record current index;because all tree cannot insert at 0 position
            Node[] nodes = null;
            DataTable dtDistribution = mdsDistributionAndRoster.Tables["Distribution"];

            //Read distribution lists into AdvTree
            if (dtDistribution != null)
            {
                nodes = new Node[dtDistribution.Rows.Count + 1];
                Node rootNode = AddDistributionNode(DistrubutionName_AllRosters, Utils.GetMessage("MT_0170"));
                rootNode.Image = Properties.Resources.RosterList;
                nodes[index++] = rootNode;
                foreach (DataRow row in dtDistribution.Rows)
                {
                    rootNode = AddDistributionNode(row);
                    rootNode.Image = Properties.Resources.DistributionList;
                    nodes[index++] = rootNode;
                }
                advDistribution.Nodes.AddRange(nodes);
            }

        }
        #endregion

        #region Helpers
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted literal in a
        /// DataTable.Select filter; for example O'Neil becomes O''Neil. Null is returned unchanged,
        /// and string concatenation then turns it into an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reports whether any member row has this email. Because Email is the Member table's key,
        /// at most one row can match.
        /// </summary>
        private bool IsExistRoster(string email)
        {
            bool existRoster = false;
            DataTable dtRoster = mdsDistributionAndRoster.Tables["Member"];
            DataRow[] rows = dtRoster.Select("Email='" + EscapeFilterValue(email) + "'");
            if (rows != null && rows.Length > 0)
            {
                existRoster = true;
            }
            return existRoster;
        }

        /// <summary>
        /// Enables or disables, together, the participant, distribution, group-operation and other
        /// ribbon bars, the move bar, the keyword box, the Find button and the context menu bar.
        /// </summary>
        private void EnableAllButtons(bool enable)
        {
            rbParticipant.Enabled = enable;
            rbDistributionListAction.Enabled = enable;
            rbGroupOperation.Enabled = enable;
            rbOther.Enabled = enable;
            barMoveDistributionList.Enabled = enable;
            txtxKeyword.Enabled = enable;
            btnxFind.Enabled = enable;
            cmbRightBar.Enabled = enable;
        }
        /// <summary>
        /// Shorthand for the overload with false; GetDistributionsbyRosterID goes through this
        /// form.
        /// </summary>
        private void RelateRosterAndDistribution()
        {
            RelateRosterAndDistribution(false);
        }
        #endregion
        #endregion
    }
    #endregion
}
