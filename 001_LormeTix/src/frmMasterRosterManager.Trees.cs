/*
 * Keeps two tree views in step with one DataSet, mdsDistributionAndRoster: advDistribution shows
 * the distribution lists, and advRoster shows the members of the selected list or the results of a
 * search. RelateRosterAndDistribution joins the RosterAndDistributionView table to the Member and
 * Distribution tables through two relations and a set of expression columns, so the roster rows
 * for one distribution can be picked out by DistributionID. The Shown handler works in a fixed
 * order: it reads the saved form state, builds the columns, loads and relates the data, selects
 * nodes, shows the roster and then saves. Node selection and the find button rebuild advRoster the
 * same way and then reset button state, the empty-roster panel and the count label. The delete and
 * update helpers edit the tables, and Save writes Member, the distribution lists and the links
 * back to XML files. The fields mIsLoading, mIsFind, mRosterOrder and mRosterOrderColumnIndex are
 * shared across these handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LormeTix
{
    public partial class frmMasterRosterManager : DevComponents.DotNetBar.Office2007Form
    {
        #region  private fuction
        /// <summary>
        /// Builds the joined view once. On the first call there are no relations yet, so it adds
        /// two relations and six expression columns. A later call with reRelata true keeps that
        /// structure but refills the view rows from DistributionLink. If relations already exist
        /// and reRelata is false, the method does nothing.
        /// </summary>
        private void RelateRosterAndDistribution(bool reRelata)
        {
            if (mdsDistributionAndRoster.Relations.Count == 0 || reRelata)
            {
                DataTable tableRosterAndDistributionView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
                if (reRelata)
                {
                    tableRosterAndDistributionView.Rows.Clear();
                    // The view rows are cleared first so the merge does not stack a second copy of
                    // every link. MissingSchemaAction.Ignore copies only columns the view already
                    // has, and the Roster and Distribution expression columns recompute themselves
                    // from the relations.
                    tableRosterAndDistributionView.Merge(mdsDistributionAndRoster.Tables["DistributionLink"], true, MissingSchemaAction.Ignore);
                }
                else
                {
                    DataTable tableMember = mdsDistributionAndRoster.Tables["Member"];
                    DataTable tableDistribution = mdsDistributionAndRoster.Tables["Distribution"];

                    // Adding a relation this way also creates constraints. Member.ID and
                    // Distribution.ID must therefore be unique, and existing view rows must point
                    // at parent rows that exist, or Add throws.
                    mdsDistributionAndRoster.Relations.Add("RosterAndDistributionLink", tableMember.Columns["ID"], tableRosterAndDistributionView.Columns["ChildID"]);
                    mdsDistributionAndRoster.Relations.Add("DistributionAndDistributionLink", tableDistribution.Columns["ID"], tableRosterAndDistributionView.Columns["ParentID"]);

                    // Each expression column reads a field from the parent row through the named
                    // relation, so the view always shows the current Member and Distribution
                    // values. A view row without a matching parent gets DBNull in these columns.
                    tableRosterAndDistributionView.Columns.Add("RosterID", typeof(string), "Parent(RosterAndDistributionLink).ID");
                    tableRosterAndDistributionView.Columns.Add("RosterEmail", typeof(string), "Parent(RosterAndDistributionLink).Email");
                    tableRosterAndDistributionView.Columns.Add("RosterName", typeof(string), "Parent(RosterAndDistributionLink).Name");
                    tableRosterAndDistributionView.Columns.Add("RosterMode", typeof(string), "Parent(RosterAndDistributionLink).Mode");
                    tableRosterAndDistributionView.Columns.Add("DistributionID", typeof(string), "Parent(DistributionAndDistributionLink).ID");
                    tableRosterAndDistributionView.Columns.Add("DistributionName", typeof(string), "Parent(DistributionAndDistributionLink).Name");
                }
            }

        }

        /// <summary>
        /// Returns null when the view has no DistributionID column, which happens before the
        /// relations are built. Otherwise it returns the view rows for one list; for example, "5"
        /// gives the filter DistributionID='5'. The caller must check for null.
        /// </summary>
        private DataRow[] GetRostersbyDistributionID(string distributionId)
        {
            DataRow[] rows = null;
            RelateRosterAndDistribution();
            DataTable viewTable = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
            if (viewTable.Columns.Contains("DistributionID"))
            {
                rows = viewTable.Select("DistributionID='" + distributionId + "'");
            }
            return rows;
        }

        /// <summary>
        /// All nodes are built into an array and added with a single AddRange rather than one at a
        /// time. Application.DoEvents after each row keeps the window painting while large tables
        /// load.
        /// </summary>
        private void DisplayAllRoster()
        {
            advRoster.Nodes.Clear();
            DataTable tableMember = mdsDistributionAndRoster.Tables["Member"];
            if (tableMember != null)
            {
                int i = 0;
                DevComponents.AdvTree.Node[] nodeArray = new DevComponents.AdvTree.Node[tableMember.Rows.Count];
                foreach (DataRow row in tableMember.Rows)
                {
                    nodeArray[i++] = AddRosterNodeFromMebmerTable(row);
                    Application.DoEvents();
                }
                advRoster.Nodes.AddRange(nodeArray);
                // Sorts by the saved column. It passes true when mRosterOrder is Ascending, which
                // is the same value header_Click passes when it switches to Ascending, so a
                // rebuilt tree keeps the order the user chose.
                advRoster.Columns[mRosterOrderColumnIndex].Sort(mRosterOrder != Order.Descending);
            }
        }

        /// <summary>
        /// find chooses between two message templates, the normal one or the search-result one. The
        /// {0} in the template is replaced with the number of nodes currently in advRoster.
        /// </summary>
        private void DisplayParticipantsCount(bool find)
        {
            if (!find)
            {
            	lblxRosters.Text = Utils.GetMessage("MT_0179").Replace("{0}", advRoster.Nodes.Count.ToString());
            }
            else
            {
            	lblxRosters.Text = Utils.GetMessage("MT_0190").Replace("{0}", advRoster.Nodes.Count.ToString());
            }
        }
        /// <summary>
        /// Fills advRoster with the members of one distribution. It reads view rows, so each node
        /// is built from the Roster expression columns by AddRosterNode. When
        /// GetRostersbyDistributionID returns null, the tree is left empty.
        /// </summary>
        private void DisplayRosterFromViewTable(string distributionId)
        {
            int i = 0;
            advRoster.Nodes.Clear();
            DataRow[] rows = GetRostersbyDistributionID(distributionId);
            if (rows != null)
            {
                DevComponents.AdvTree.Node[] nodeArray = new DevComponents.AdvTree.Node[rows.Length];
                foreach (DataRow row in rows)
                {
                    nodeArray[i++] = AddRosterNode(row);
                    Application.DoEvents();
                }
                advRoster.Nodes.AddRange(nodeArray);
                advRoster.Columns[mRosterOrderColumnIndex].Sort(mRosterOrder != Order.Descending);
            }
        }

        /// <summary>
        /// Fills advRoster from Member rows, such as the matches from FindParticipant, rather than
        /// from view rows. The nodes are sorted with the same saved column and order as the other
        /// display paths.
        /// </summary>
        private void DisplayRosterFromMemberTable(DataRow[] rows)
        {
            int i = 0;
            advRoster.Nodes.Clear();
            DevComponents.AdvTree.Node[] nodeArray = new DevComponents.AdvTree.Node[rows.Length];
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    nodeArray[i++] = AddRosterNodeFromMebmerTable(row);
                    Application.DoEvents();
                }
            }
            advRoster.Nodes.AddRange(nodeArray);
            advRoster.Columns[mRosterOrderColumnIndex].Sort(mRosterOrder != Order.Descending);
        }

        /// <summary>
        /// TagString carries the distribution ID. GetDistributionListNodeById and the other lookups
        /// compare against it, so it must match Distribution.ID exactly.
        /// </summary>
        private DevComponents.AdvTree.Node AddDistributionNode(DataRow row)
        {
            DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
            node.TagString = row["ID"].ToString();
            node.Text = row["Name"].ToString();
            return node;
        }

        private DevComponents.AdvTree.Node AddDistributionNode(string id, string name)
        {
            DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
            node.TagString = id;
            node.Text = name;
            return node;
        }

        /// <summary>
        /// Node Text shows the Email, and two extra cells show Name and Mode. UpdateRosterNode
        /// writes the email into Cells[0], which is the cell Text displays. Mode is translated to
        /// its display form through mModeHashTable, so that table must be set up before any node is
        /// built.
        /// </summary>
        private DevComponents.AdvTree.Node AddRosterNodeFromMebmerTable(DataRow row)
        {
            DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
            node.TagString = row["ID"].ToString();
            node.Text = row["Email"].ToString();
            node.Cells.Add(new DevComponents.AdvTree.Cell(row["Name"].ToString()));
            node.Cells.Add(new DevComponents.AdvTree.Cell(RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(row["Mode"].ToString(), mModeHashTable)));
            return node;
        }

        /// <summary>
        /// Builds the same node layout as AddRosterNodeFromMebmerTable, but reads the view's
        /// expression columns. TagString is therefore the Member ID in both cases, and selection by
        /// ID works on either kind of list.
        /// </summary>
        private DevComponents.AdvTree.Node AddRosterNode(DataRow row)
        {
            DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
            node.TagString = row["RosterID"].ToString();
            node.Text = row["RosterEmail"].ToString();
            node.Cells.Add(new DevComponents.AdvTree.Cell(row["RosterName"].ToString()));
            node.Cells.Add(new DevComponents.AdvTree.Cell(RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(row["RosterMode"].ToString(), mModeHashTable)));
            return node;
        }
        #endregion

        #region Enable/Disable Button
        /// <summary>
        /// The add and remove group actions need at least one roster node. Move is also disabled
        /// while the all-roster list node is selected.
        /// </summary>
        private void SetGroupOperationButtonsEnableState()
        {
            if (advRoster.Nodes.Count == 0)
            {
                biGroupOperationAddtoDistributionList.Enabled = false;
                biGroupOperationRemovefromDistributionList.Enabled = false;
                biGroupOperationMovetoDistributionList.Enabled = false;
            }
            else
            {
                biGroupOperationAddtoDistributionList.Enabled = true;
                biGroupOperationRemovefromDistributionList.Enabled = true;

                if (IsRosterListNode(advDistribution.SelectedNode))
                {
                    biGroupOperationMovetoDistributionList.Enabled = false;
                }
                else
                {
                    biGroupOperationMovetoDistributionList.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Edit and set-reply-mode act on the selected roster node, so both need a non-empty tree
        /// and a selection.
        /// </summary>
        private void SetRosterButtonsEnableState()
        {
            if (advRoster.Nodes.Count == 0 || advRoster.SelectedNode == null)
            {
                biParticipantEdit.Enabled = false;

                biGroupOperationSetReplyMode.Enabled = false;
            }
            else
            {
                biParticipantEdit.Enabled = true;

                biGroupOperationSetReplyMode.Enabled = true;
            }
        }

        /// <summary>
        /// Rename and delete apply only to a real distribution list. They are off when nothing is
        /// selected and when the all-roster node is selected.
        /// </summary>
        private void SetDistributionButtonsEnableState()
        {
            bool selected = false;
            if (advDistribution.SelectedNode != null && !IsRosterListNode(advDistribution.SelectedNode))
            {
                selected = true;
            }
            biDistributionListRename.Enabled = selected;
            biDistributionListDelete.Enabled = selected;
        }

        /// <summary>
        /// For no node or the all-roster node, only New is shown. BeginGroup on New is set only
        /// when Rename and Delete are visible above it, so the group break appears only between
        /// real entries.
        /// </summary>
        private void SetDistributionListRightMeunState(DevComponents.AdvTree.Node node)
        {
            if (node == null || IsRosterListNode(node))
            {
                biDistributionListRightRename.Visible = false;
                biDistributionListRightDelete.Visible = false;
                biDistributionListRightNew.Visible = true;
                biDistributionListRightNew.BeginGroup = false;
            }
            else
            {
                biDistributionListRightRename.Visible = true;
                biDistributionListRightDelete.Visible = true;
                biDistributionListRightNew.Visible = true;
                biDistributionListRightNew.BeginGroup = true;
            }
        }
        #endregion

        #region Initail treeview
        private void InitDistributionTree()
        {

        }

        /// <summary>
        /// Clearing the columns first means a repeated call does not add them a second time. Each
        /// header's Tag holds its index, 0 to 2; header_Click copies that index into
        /// mRosterOrderColumnIndex, and the display methods use it to re-sort.
        /// </summary>
        private void InitRostertree()
        {
            advRoster.Columns.Clear();

            DevComponents.AdvTree.ColumnHeader header = new DevComponents.AdvTree.ColumnHeader();
            header.Text = Utils.GetMessage("MT_0176");
            header.Width.Absolute = 150;
            header.Tag = 0;
            header.Click += new System.EventHandler(header_Click);
            advRoster.Columns.Add(header);

            header = new DevComponents.AdvTree.ColumnHeader();
            header.Text = Utils.GetMessage("MT_0177");
            header.Width.Absolute = 150;
            header.Tag = 1;
            header.Click += new System.EventHandler(header_Click);
            advRoster.Columns.Add(header);

            header = new DevComponents.AdvTree.ColumnHeader();
            header.Text = Utils.GetMessage("MT_0178");
            header.Width.Absolute = 150;
            header.Tag = 2;
            header.Click += new System.EventHandler(header_Click);
            advRoster.Columns.Add(header);
        }

        /// <summary>
        /// Flips the sort direction on each click and moves the sort icon to the clicked header.
        /// For example, with mRosterOrder Descending, clicking column 1 calls Sort(true), shows
        /// image 1 and stores Ascending. Selecting "" afterwards picks the first node in the new
        /// order.
        /// </summary>
        private void header_Click(object sender, EventArgs e)
        {
            try
            {
                ClearSortIconInRosterTreeHeader();

                DevComponents.AdvTree.ColumnHeader header = sender as DevComponents.AdvTree.ColumnHeader;
                // Tag is boxed as an int by InitRostertree, and Convert.ToInt16 turns it back into
                // the column index.
                mRosterOrderColumnIndex = Convert.ToInt16(header.Tag);

                if (mRosterOrder == Order.Descending)
                {
                    header.Sort(true);
                    header.Image = imageList1.Images[1];
                    mRosterOrder = Order.Ascending;
                }
                else
                {
                    header.Sort(false);
                    header.Image = imageList1.Images[0];
                    mRosterOrder = Order.Descending;
                }

                SelectRosterNode("");
            }
            catch
            { }
        }

        private void ClearSortIconInRosterTreeHeader()
        {
            foreach (DevComponents.AdvTree.ColumnHeader header in advRoster.Columns)
            {
                header.Image = null;
            }
        }
        #endregion

        #region resize treeview
        /// <summary>
        /// Splits the tree width 40/35/20 percent, with 10 px taken off the last column. For
        /// example, a width of 500 gives 200, 175 and 90 px, which leaves 35 px for the border and
        /// scroll bar. The integer division rounds each width down.
        /// </summary>
        private void ResizeRoserTreeColumn()
        {
            advRoster.Columns[0].Width.Absolute = (advRoster.Width * 40) / 100;
            advRoster.Columns[1].Width.Absolute = (advRoster.Width * 35) / 100;
            advRoster.Columns[2].Width.Absolute = ((advRoster.Width * 20) / 100) - 10;
        }

        /// <summary>
        /// The single column fills the tree minus 10 px; for example, a width of 300 gives 290.
        /// </summary>
        private void ResizeDistributionColumn()
        {
            advDistribution.Columns[0].Width.Absolute = advDistribution.Width - 10;
        }
        #endregion

        #region wait function
        private void SetDistributionListWait(bool visable)
        {
            plDistributionListWait.Visible = visable;
        }

        /// <summary>
        /// Brings the participant wait panel to the front when it is shown, so it covers advRoster
        /// while the tree is rebuilt.
        /// </summary>
        private void SetParticipantWait(bool visable)
        {
            plParticipantWait.Visible = visable;
            if (plParticipantWait.Visible)
            {
                plParticipantWait.BringToFront();
            }
        }
        #endregion

        #region noroster
        private void SetNoRosterInfo(string info)
        {
            lblInfomation.Text = info;
        }

        /// <summary>
        /// plHidden sits over the roster tree and shows the no-roster message. It is raised when
        /// the tree is empty and sent back when the tree has nodes.
        /// </summary>
        private void SetNoRosterPanelVisable()
        {
            if (advRoster.Nodes.Count > 0)
            {
                plHidden.Visible = false;
                plHidden.SendToBack();
            }
            else
            {
                plHidden.Visible = true;
                plHidden.BringToFront();
            }
        }
        #endregion

        #region select treenode function
        /// <summary>
        /// Looks only at the top-level nodes of advDistribution and returns the first one whose
        /// TagString equals id, or null if none does.
        /// </summary>
        private DevComponents.AdvTree.Node GetLastSelectedDistributionListNode(string id)
        {
            DevComponents.AdvTree.Node newNode = null;
            foreach (DevComponents.AdvTree.Node node in advDistribution.Nodes)
            {
                if (string.Equals(node.TagString, id))
                {
                    newNode = node;
                    break;
                }
            }
            return newNode;
        }

        /// <summary>
        /// A null or empty id returns null without a search, which makes callers fall back to a
        /// default node.
        /// </summary>
        private DevComponents.AdvTree.Node GetDistributionListNodeById(string id)
        {
            DevComponents.AdvTree.Node newNode = null;
            if (id != null && id.Length > 0)
            {
                foreach (DevComponents.AdvTree.Node node in advDistribution.Nodes)
                {
                    if (string.Equals(node.TagString, id))
                    {
                        newNode = node;
                        break;
                    }
                }
                return newNode;
            }
            return newNode;
        }

        /// <summary>
        /// Searches only the top-level nodes of advRoster, comparing TagString, which holds the
        /// Member ID.
        /// </summary>
        private DevComponents.AdvTree.Node GetParticipantNodeById(string id)
        {
            DevComponents.AdvTree.Node newNode = null;
            if (id != null && id.Length > 0)
            {
                foreach (DevComponents.AdvTree.Node node in advRoster.Nodes)
                {
                    if (string.Equals(node.TagString, id))
                    {
                        newNode = node;
                        break;
                    }
                }
                return newNode;
            }
            return newNode;
        }

        /// <summary>
        /// An unknown or empty id selects the first list, so the tree has a selection whenever it
        /// has nodes. Select and Focus run even when the tree is empty.
        /// </summary>
        private void SelectDistributionNode(string distributionListId)
        {
            if (advDistribution.Nodes.Count > 0)
            {
                DevComponents.AdvTree.Node selectedNode = GetDistributionListNodeById(distributionListId);

                if (selectedNode == null)
                {
                    selectedNode = advDistribution.Nodes[0];
                }
                advDistribution.SelectedNode = selectedNode;
            }
            advDistribution.Select();
            advDistribution.Focus();

        }

        /// <summary>
        /// Keeps the previously recorded node when nothing is selected, so
        /// mSelectedDistributionList is not cleared.
        /// </summary>
        private void RecordSelectedDistributionList()
        {
            if (advDistribution.SelectedNode != null)
            {
                mSelectedDistributionList = advDistribution.SelectedNode;
            }
        }

        /// <summary>
        /// Passing "" selects the first node. The display and sort handlers rely on this to select
        /// the top row after a rebuild.
        /// </summary>
        private void SelectRosterNode(string participantId)
        {
            if (advRoster.Nodes.Count > 0)
            {
                DevComponents.AdvTree.Node selectedNode = GetParticipantNodeById(participantId);

                if (selectedNode == null)
                {
                    selectedNode = advRoster.Nodes[0];
                }
                advRoster.SelectedNode = selectedNode;
            }
            advRoster.Select();
            advRoster.Focus();
        }
        #endregion

        #region Delete from table function
        /// <summary>
        /// row.Delete only marks the rows as Deleted. AcceptChanges then removes them from the
        /// table, so later Select calls and the row count no longer see them.
        /// </summary>
        private void DeleteRosterAndDistributionViewByRosterID(string rosterId)
        {
            DataTable table = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
            if (table.Columns.Contains("RosterID"))
            {
                DataRow[] rows = table.Select("RosterID='" + rosterId + "'");
                if (rows != null && rows.Length > 0)
                {
                    foreach (DataRow row in rows)
                    {
                        row.Delete();
                    }
                }
                table.AcceptChanges();
            }
        }

        /// <summary>
        /// Select returns an array even when nothing matches, so the rebuild runs whenever the
        /// DistributionID column exists. The whole view is refilled from DistributionLink, so the
        /// links for the distribution must be removed there first for its rows to disappear.
        /// BeginLoadData and EndLoadData hold back notifications and index updates during the
        /// refill.
        /// </summary>
        private void DeleteRosterAndDistributionViewByDistributionID(string distributionId)
        {
            DataTable table = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
            if (table.Columns.Contains("DistributionID"))
            {
                DataRow[] rows = table.Select("DistributionID='" + distributionId + "'");
                if (rows != null)
                {
                    table.BeginLoadData();
                    table.Clear();
                    table.Merge(mdsDistributionAndRoster.Tables["DistributionLink"], true, MissingSchemaAction.Ignore);
                    table.EndLoadData();
                }
            }
        }

        /// <summary>
        /// Rows.Remove takes each row out at once instead of marking it Deleted, so no
        /// AcceptChanges is needed. The file write in Save then contains only the remaining links.
        /// </summary>
        private void DeleteRosterAndDistributionLinkByRosterID(string rosterId)
        {
            DataTable linkTable = mdsDistributionAndRoster.Tables["DistributionLink"];
            DataRow[] rows = linkTable.Select("ChildID='" + rosterId + "'");
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    linkTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Removes every link row whose parent is the given distribution. The view table is not
        /// touched here; it catches up when DeleteRosterAndDistributionViewByDistributionID refills
        /// it.
        /// </summary>
        private void DeleteRosterAndDistributionLinkByDistributionID(string distributionId)
        {
            DataTable linkTable = mdsDistributionAndRoster.Tables["DistributionLink"];
            DataRow[] rows = linkTable.Select("ParentID='" + distributionId + "'");
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    linkTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Removes the Member rows for this ID immediately. Any links and view rows for the member
        /// are handled by the other delete helpers.
        /// </summary>
        private void DeleteRoster(string rosterId)
        {
            DataTable rosterTable = mdsDistributionAndRoster.Tables["Member"];
            DataRow[] rows = rosterTable.Select("ID='" + rosterId + "'");
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    rosterTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// distributionIDs is a ';'-separated list. The result is true when the selected list is
        /// one of them, or when the all-roster node is selected. For example, "3;7" with list 7
        /// selected gives true, and null gives false. advDistribution.SelectedNode must not be null
        /// when ids are given, because it is read on each pass.
        /// </summary>
        private bool NeedAddRosterNode(string distributionIDs)
        {
            bool need = false;

            if (distributionIDs != null)
            {
                string[] ids = distributionIDs.Split(';');

                foreach (string id in ids)
                {
                    if (advDistribution.SelectedNode.TagString == id || IsRosterListNode(advDistribution.SelectedNode))
                    {
                        need = true;
                        break;
                    }
                }
            }
            return need;
        }
        #endregion

        #region update table
        /// <summary>
        /// Adds the row to Member only. The tree node and any links are added separately.
        /// </summary>
        private DataRow InsertRoster(string id, string email, string name, string mode)
        {
            DataTable rosterTable = mdsDistributionAndRoster.Tables["Member"];
            DataRow row = rosterTable.NewRow();
            row["ID"] = id;
            row["Email"] = email;
            row["Name"] = name;
            row["Mode"] = mode;
            rosterTable.Rows.Add(row);
            return row;
        }

        /// <summary>
        /// Updates the first Member row with this ID and returns null if there is none.
        /// row.AcceptChanges leaves the edited row in the Unchanged state.
        /// </summary>
        private DataRow UpdateRoster(string id, string email, string name, string mode)
        {
            DataTable rosterTable = mdsDistributionAndRoster.Tables["Member"];
            DataRow[] rows = rosterTable.Select("ID='" + id + "'");
            DataRow row = null;
            if (rows.Length > 0)
            {
                row = rows[0];
                row["Email"] = email;
                row["Name"] = name;
                row["Mode"] = mode;
                row.AcceptChanges();
            }
            return row;
        }
        #endregion

        #region update treeview
        /// <summary>
        /// Writes to advRoster.SelectedNode, so a node must be selected. mode is written as given,
        /// without the display conversion the node builders apply.
        /// </summary>
        private void UpdateRosterNode(string email, string name, string mode)
        {
            DevComponents.AdvTree.Node node = advRoster.SelectedNode;
            node.Cells[0].Text = email;
            node.Cells[1].Text = name;
            node.Cells[2].Text = mode;
        }
        #endregion

        #region enent
        /// <summary>
        /// The order of steps matters here. mIsLoading is set first so
        /// advDistribution_AfterNodeSelect ignores the selection changes made below. The mode table
        /// and the columns must exist before nodes are built and sorted, and LoadDatas must run
        /// before the relations are built, because DisplayRosterFromViewTable needs the
        /// DistributionID column. All buttons stay disabled and both wait panels show until the
        /// trees are filled.
        /// </summary>
        private void frmMasterRosterManager_Shown(object sender, EventArgs e)
        {
            try
            {
                mIsLoading = true;

                EnableAllButtons(false);
                SetDistributionListWait(true);
                SetParticipantWait(true);
                Application.DoEvents();

                #region Read element in form state
                string rosterId = "";
                string distributionId = "";
                // Fills the saved list and member IDs and the saved sort order and column through
                // ref parameters. These are used later to restore the selection and the sort.
                GetFormState(ref distributionId, ref rosterId, ref mRosterOrder, ref mRosterOrderColumnIndex);
                #endregion

                //init hashtable
                mModeHashTable = RosterSystem.InitailReplyModeHashTable();

                //init tree
                InitDistributionTree();
                InitRostertree();
                ResizeDistributionColumn();
                ResizeRoserTreeColumn();

                //load data
                Application.DoEvents();
                LoadDatas();

                //relate and display
                RelateRosterAndDistribution();
                Application.DoEvents();

                DisplayDistribution();

                //select listview node
                Application.DoEvents();
                // Falls back to the first list when the saved ID is empty or no longer exists.
                SelectDistributionNode(distributionId);
                RecordSelectedDistributionList();
                SetDistributionButtonsEnableState();
                SetDistributionMoveButtonState();

                //display roster
                Application.DoEvents();
                if (advDistribution.SelectedNode != null)
                {
                    if (IsRosterListNode(advDistribution.SelectedNode))
                    {
                        DisplayAllRoster();
                    }
                    else
                    {
                        DisplayRosterFromViewTable(distributionId);
                    }
                }

                //select treenode
                Application.DoEvents();
                EnableAllButtons(true);
                SelectRosterNode(rosterId);
                SetRosterButtonsEnableState();
                SetGroupOperationButtonsEnableState();

                //SetWait
                SetDistributionListWait(false);
                SetParticipantWait(false);

                //add no roster info

                SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                SetNoRosterPanelVisable();
                DisplayParticipantsCount(false);
                InitFindContent();
                SetFindContextState(false);

                // Writes the loaded data straight back to the XML files once the form has been
                // filled.
                Save();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
                // The Close bar is the busy flag that FormClosing reads, so a failed load can
                // still be closed.
                rbOther.Enabled = true;
            }
            finally
            {
                // Clears the loading flag on both success and failure, so node selection works
                // again afterwards.
                mIsLoading = false;
            }
        }

        /// <summary>
        /// The all-roster entry is recognised only by its TagString being equal to
        /// Utils.RosterListNodeTag. A null node counts as a real list node for no one: it returns
        /// false.
        /// </summary>
        private bool IsRosterListNode(DevComponents.AdvTree.Node node)
        {
            bool isRosterList = false;

            if (node != null && string.Equals(Utils.RosterListNodeTag, node.TagString))
            {
                isRosterList = true;
            }

            return isRosterList;
        }

        /// <summary>
        /// Does nothing while loading, while a list is being moved or while a drag is in progress,
        /// so selection changes made by code do not rebuild the roster. Each real selection resets
        /// the search box to its placeholder and the button to Find mode before the roster is
        /// rebuilt.
        /// </summary>
        private void advDistribution_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            try
            {
                if (!mIsLoading && !mIsDistributionListMove && !mIsDrag)
                {
                    if (e != null && e.Node != null)
                    {
                        SetParticipantWait(true);
                        Application.DoEvents();

                        InitFindContent();
                        SetFindContextState(false);

                        SetFindState(true);
                        mIsFind = true;

                        RecordSelectedDistributionList();
                        SetDistributionButtonsEnableState();
                        SetDistributionMoveButtonState();

                        Application.DoEvents();
                        if (IsRosterListNode(advDistribution.SelectedNode))
                        {
                            DisplayAllRoster();
                        }
                        else
                        {
                            DisplayRosterFromViewTable(e.Node.TagString);
                        }

                        Application.DoEvents();
                        SelectRosterNode("");
                        SetRosterButtonsEnableState();
                        SetGroupOperationButtonsEnableState();
                        SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                        SetNoRosterPanelVisable();
                        DisplayParticipantsCount(false);
                        advDistribution.Select();
                        advDistribution.Focus();

                        SetParticipantWait(false);
                    }
                    else
                    {
                        // Without a node, the roster tree is emptied and the buttons and the
                        // no-roster panel are updated to match.
                        SetDistributionButtonsEnableState();
                        advRoster.Nodes.Clear();
                        SetRosterButtonsEnableState();
                        SetGroupOperationButtonsEnableState();
                        SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                        SetNoRosterPanelVisable();
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Removes the nodes from the last to the first. Each node is removed by reference, so the
        /// order of the list does not change which nodes go.
        /// </summary>
        private void RemoveRosterNodes(List<DevComponents.AdvTree.Node> list)
        {
            if (list != null)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    advRoster.Nodes.Remove(list[i]);
                }
            }
        }

        private void biRosterNew_Click(object sender, EventArgs e)
        {

        }

        private void tsRosterbarRemoveFromDitribution_Click(object sender, EventArgs e)
        {

        }

        private void panelEx1_Resize(object sender, EventArgs e)
        {
            try
            {
                ResizeDistributionColumn();
            }
            catch
            {
            }
        }

        private void panelEx2_Resize(object sender, EventArgs e)
        {
            try
            {
                // While minimized the panel width can drop to 0, which would make the last column
                // (0*20)/100-10 = -10 px. Resizing is therefore skipped in that state.
                if (WindowState != System.Windows.Forms.FormWindowState.Minimized)
                {
                    ResizeRoserTreeColumn();
                }
            }
            catch
            {
            }
        }

        private void btnxFind_Click(object sender, EventArgs e)
        {
            try
            {
                // mIsFind is true while the button is in Find mode. It changes only when a search
                // or a clear ran.
                if (mIsFind)
                {
                    // A search runs only for a non-blank keyword and when IsInitFindContext
                    // returns false. Otherwise the button stays in Find mode.
                    if (!string.IsNullOrEmpty(txtxKeyword.Text.Trim()) && !IsInitFindContext())
                    {
                        FindParticipant();
                        mIsFind = false;
                    }
                }
                else
                {
                    ClearSearchResult();
                    mIsFind = true;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Resets the button and the placeholder, then calls the selection handler with the current
        /// list node, which rebuilds the roster for that list. If no list is selected, that
        /// handler's null branch clears the roster instead.
        /// </summary>
        private void ClearSearchResult()
        {
            SetFindState(true);
            InitFindContent();
            SetFindContextState(false);
            advDistribution_AfterNodeSelect(advDistribution, new DevComponents.AdvTree.AdvTreeNodeEventArgs(DevComponents.AdvTree.eTreeAction.Expand, advDistribution.SelectedNode));
        }

        /// <summary>
        /// Searches the whole Member table, not just the selected list. A row matches when its
        /// Email or Name contains the keyword. For example, the keyword a%b becomes the filter
        /// Email Like'%a[%]b%' or Name Like'%a[%]b%'.
        /// </summary>
        private void FindParticipant()
        {
            SetFindState(false);
            SetParticipantWait(true);
            Application.DoEvents();

            DataTable memberTable = mdsDistributionAndRoster.Tables["Member"];
            string keyword = EscapeLikeValue(txtxKeyword.Text.Trim());
            DataRow[] rows = memberTable.Select("Email Like'%" + keyword + "%' or Name Like'%" + keyword + "%'");

            Application.DoEvents();
            DisplayRosterFromMemberTable(rows);
            SelectRosterNode("");
            DisplayParticipantsCount(true);
            SetParticipantWait(false);
            SetNoRosterInfo(Utils.GetMessage("MT_0183").Replace("{0}", txtxKeyword.Text.Trim()));
            SetNoRosterPanelVisable();
            SetRosterButtonsEnableState();
            SetGroupOperationButtonsEnableState();
        }

        /// <summary>
        /// Makes user text safe to place inside a quoted LIKE pattern of a DataColumn expression.
        /// The wildcards * and % and the bracket characters are wrapped in brackets so they match
        /// literally, and a single quote is doubled; for example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    builder.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    builder.Append("''");
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        private void InitFindContent()
        {
            txtxKeyword.Text = Utils.GetMessage("MT_0182");
        }

        private void ClearFindContent()
        {
            txtxKeyword.Text = "";
        }

        /// <summary>
        /// false gives the gray italic placeholder look, and true gives the normal look for typed
        /// text. Each call builds a new Font from the current one.
        /// </summary>
        private void SetFindContextState(bool regular)
        {
            if (!regular)
            {
                txtxKeyword.Font = new Font(txtxKeyword.Font, FontStyle.Italic);
                txtxKeyword.ForeColor = Color.Gray;
            }
            else
            {
                txtxKeyword.Font = new Font(txtxKeyword.Font, FontStyle.Regular);
                txtxKeyword.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// true shows the Find image and tooltip. false shows the Clear image and tooltip, which
        /// btnxFind_Click then treats as a clear request.
        /// </summary>
        private void SetFindState(bool isFind)
        {
            if (isFind)
            {
                btnxFind.Image = Properties.Resources.Find;
                btnxFind.Tooltip = Utils.GetMessage("MT_0180");
            }
            else
            {
                btnxFind.Image = Properties.Resources.Clear;
                btnxFind.Tooltip = Utils.GetMessage("MT_0181");
            }
        }

        private void advDistribution_AfterCellEditComplete(object sender, DevComponents.AdvTree.CellEditEventArgs e)
        { }
        #endregion

        #region Save data
        private void SaveDistributionList()
        {
            DataTable distributionTable = mdsDistributionAndRoster.Tables["Distribution"];
            if (distributionTable != null)
            {
                distributionTable.WriteXmlSchema(RosterSystem.GetDistributionXMLFilePath());
                distributionTable.WriteXml(RosterSystem.GetDistributionXMLFilePath());
            }
        }

        /// <summary>
        /// Writes the data with an inline schema so it can be read back with its column types. An
        /// empty table deletes the file instead; File.Delete does not throw if the file is already
        /// gone.
        /// </summary>
        private void SaveRoster()
        {
            DataTable memberTable = mdsDistributionAndRoster.Tables["Member"];
            if (memberTable != null)
            {
                if (memberTable.Rows.Count > 0)
                {
                    memberTable.WriteXml(RosterSystem.GetMemberXMLFilePath(), XmlWriteMode.WriteSchema);
                }
                else
                {
                    File.Delete(RosterSystem.GetMemberXMLFilePath());
                }
            }
        }

        /// <summary>
        /// With no links left, the file is deleted rather than written.
        /// </summary>
        private void SaveDistributionListLink()
        {
            DataTable linkTable = mdsDistributionAndRoster.Tables["DistributionLink"];
            if (linkTable != null)
            {
                if (linkTable.Rows.Count > 0)
                {
                    linkTable.WriteXmlSchema(RosterSystem.GetDistributionLinkXMLFilePath());
                    linkTable.WriteXml(RosterSystem.GetDistributionLinkXMLFilePath());
                }
                else
                {
                    File.Delete(RosterSystem.GetDistributionLinkXMLFilePath());
                }
            }
        }

        /// <summary>
        /// Writes the three stores: members, then distribution lists in their order, then the
        /// links.
        /// </summary>
        private void Save()
        {
            SaveRoster();
            SaveDistributionListByOrder();
            SaveDistributionListLink();
        }
        #endregion

        #region Set window state
        /// <summary>
        /// While rbOther is disabled, closing is cancelled. Otherwise SetFormState runs before the
        /// form closes. An exception is shown to the user and does not set Cancel.
        /// </summary>
        private void frmMasterRosterManager_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                if (rbOther.Enabled)
                {
                    SetFormState();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        #endregion
    }
}
