/*
 * Command handlers and helpers of the roster manager form keep distribution lists and participants
 * in the shared DataSet mdsDistributionAndRoster and mirror them in two trees: advDistribution for
 * lists and advRoster for participants. The DataSet's tables include Distribution, Member,
 * DistributionLink, RosterAndDistributionView, User and UserData. Menu, mouse and key handlers
 * open a dialog, write its result into those tables, adjust tree nodes and button states, then set
 * mIsRosterOrDistributionChanged and call Save or a narrower save. Batch imports must run
 * AddBatchRosterRows before AddBatchRosterAndDistributionLink, because the links read the User.ID
 * column that the first step derives from Member. The selected list, selected participant, sort
 * column and sort order round-trip through DistributionListManagerState.xml in the user data
 * folder via SetFormState and GetFormState.
 */
using LormeTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Runtime.InteropServices;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace LormeTix
{
    public partial class frmMasterRosterManager : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Each ref value is overwritten only when its element is present, so callers pass their
        /// defaults in and get them back untouched if the file or an element is missing. The "//"
        /// XPath steps match the element anywhere in the document, not just under the root.
        /// </summary>
        private void GetFormState(ref string distributionListId, ref string participantId, ref Order contactsOrder, ref int orderColumnIndex)
        {
            string stateFilePath = RosterSystem.GetUserDataFolder() + "\\DistributionListManagerState.xml";
            if (File.Exists(stateFilePath))
            {
                XmlDocument xd = new XmlDocument();
                xd.Load(stateFilePath);
                XmlNode xn = xd.DocumentElement.SelectSingleNode("//DistributionList/ID");
                if (xn != null)
                {
                    distributionListId = xn.InnerXml;
                }
                xn = xd.DocumentElement.SelectSingleNode("//Participant/ID");
                if (xn != null)
                {
                    participantId = xn.InnerXml;
                }
                // Any text other than "false" gives Ascending, which matches SetFormState writing
                // "true" for Ascending; for example "true" or an empty element both give
                // Ascending.
                xn = xd.DocumentElement.SelectSingleNode("//Participants/Order");
                if (xn != null)
                {
                    contactsOrder = ((xn.InnerText == "false") ? (Order.Descending) : (Order.Ascending));
                }
                xn = xd.DocumentElement.SelectSingleNode("//Participants/ColumnIndex");
                if (xn != null)
                {
                    // Convert.ToInt16 throws on text that is not a number or lies outside
                    // -32768..32767; nothing here catches it, so the exception reaches the caller.
                    orderColumnIndex = Convert.ToInt16(xn.InnerText);
                }
            }
        }

        /// <summary>
        /// Writes the current selection and roster sort settings in the element layout that
        /// GetFormState reads back.
        /// </summary>
        private void SetFormState()
        {
            string distributionListId = "";
            string participantId = "";
            // With no selected node the ID stays empty, and GetFormState then reads an empty
            // string back for it.
            if (advDistribution.SelectedNode != null)
            {
                distributionListId = advDistribution.SelectedNode.TagString;
            }
            if (advRoster.SelectedNode != null)
            {
                participantId = advRoster.SelectedNode.TagString;
            }
            // The IDs and column index are placed into the XML text as they are, so the file
            // mirrors the node tags exactly.
            string stateContent =
@"<State>
 <DistributionList>
  <ID>" + distributionListId + @"</ID>
 </DistributionList>
 <Participant>
  <ID>" + participantId + @"</ID>
 </Participant>
 <Participants>
  <ColumnIndex>" + mRosterOrderColumnIndex + @"</ColumnIndex>
  <Order>" + ((mRosterOrder == Order.Ascending) ? "true" : "false") + @"</Order>
 </Participants>
</State>";
            string stateFilePath = RosterSystem.GetUserDataFolder() + "\\DistributionListManagerState.xml";
            if (File.Exists(stateFilePath))
            {
                File.Delete(stateFilePath);
            }
            File.WriteAllText(stateFilePath, stateContent);
        }

        //add row to Member andMember view tables
        private void AddBatchRosterRows(ArrayList list)
        {
            // The User and UserData tables are created on first use with Email, Name and Mode
            // columns; UserData is then a schema copy of User, so both share the same columns.
            DataTable dtUser = mdsDistributionAndRoster.Tables["User"];
            DataTable dtUserData = mdsDistributionAndRoster.Tables["UserData"];
            if (dtUser == null)
            {
                dtUser = new DataTable();
                dtUser.Columns.Add("Email");
                dtUser.Columns.Add("Name");
                dtUser.Columns.Add("Mode");

                dtUser.TableName = "User";

                mdsDistributionAndRoster.Tables.Add(dtUser);
            }
            if (dtUserData == null)
            {
                dtUserData = dtUser.Clone();
                dtUserData.TableName = "UserData";
                mdsDistributionAndRoster.Tables.Add(dtUserData);
            }

            // UserData is emptied first so that it holds only the rows of this batch;
            // BeginLoadData suspends notifications, index upkeep and constraints until
            // EndLoadData.
            dtUserData.BeginLoadData();
            dtUserData.Clear();
            // Each list item is cast to Roster, so the list must contain only Roster objects or
            // the cast throws.
            foreach (Roster roster in list)
            {
                DataRow dr = dtUserData.NewRow();
                dr["Email"] = roster.Email;
                dr["Name"] = roster.Name;
                dr["Mode"] = roster.Mode;
                dtUserData.Rows.Add(dr);
            }
            dtUserData.EndLoadData();
            // AcceptChanges marks the batch rows as Unchanged before they are merged into Member
            // and User.
            dtUserData.AcceptChanges();

            DataTable dtMember = mdsDistributionAndRoster.Tables["Member"];
            // Member.ID is unique, and new rows have no ID until the loop below, so the
            // constraints are checked once the IDs are given.
            mdsDistributionAndRoster.EnforceConstraints = false;
            // preserveChanges is true and extra columns are ignored. If Member has a
            // primary key, matching rows are updated in place; otherwise the batch rows
            // are appended. A failed merge goes to the caller, which saves nothing.
            dtMember.Merge(dtUserData, true, MissingSchemaAction.Ignore);
            // Rows that came in through the merge without an ID get a fresh GUID string; a row
            // whose ID is "" is caught as well as one whose ID is null.
            foreach (DataRow dr in dtMember.Select(@"ID=''or ID is null"))
            {
                dr["ID"] = System.Guid.NewGuid().ToString();
            }
            // Turning constraints back on checks the whole DataSet and throws a
            // ConstraintException if any row still breaks a constraint.
            mdsDistributionAndRoster.EnforceConstraints = true;
            // User is rebuilt from this batch only, so later steps see just the newly imported
            // participants.
            dtUser.Clear();
            dtUser.Merge(dtUserData, true, MissingSchemaAction.Ignore);
            // The relation is made once, with Member.Email as parent and User.Email as child; this
            // overload also creates a unique constraint on Member.Email, so two Member rows with
            // the same email make the Add throw.
            if (!mdsDistributionAndRoster.Relations.Contains(@"User_Roster_Link"))
            {
                mdsDistributionAndRoster.Relations.Add(@"User_Roster_Link", dtMember.Columns["Email"], dtUser.Columns["Email"]);
            }
            if (!dtUser.Columns.Contains("ID"))
            {
                dtUser.Columns.Add("ID", typeof(string), @"Parent(User_Roster_Link).ID");
            }
        }

        //add row to DistributionLink table
        private void AddBatchRosterAndDistributionLink(string distributionId)
        {
            // Adds one DistributionLink row per User row for each list in the ';'-separated
            // distributionId. It reads User.ID, so AddBatchRosterRows must have run first for the
            // same batch.
            DataTable dtLink = new DataTable();
            dtLink.Columns.Add("ParentID");
            dtLink.Columns.Add("ChildID");
            dtLink.TableName = "Link";
            dtLink.BeginLoadData();
            dtLink.Clear();
            // The result is one row per user per list: two users and "L1;L2;" give four rows,
            // (L1,u1), (L2,u1), (L1,u2) and (L2,u2), and the empty piece after the last ';' is
            // dropped.
            foreach (DataRow drRoster in mdsDistributionAndRoster.Tables["User"].Rows)
            {
                foreach (string id in distributionId.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    dtLink.Rows.Add(new object[] { id, drRoster["ID"] });
                }
            }
            dtLink.EndLoadData();
            DataTable dtRosterAndDistributionLink = mdsDistributionAndRoster.Tables["DistributionLink"];
            // Columns are matched by name, ParentID and ChildID. If DistributionLink has a primary
            // key, pairs it already holds are matched instead of added again; without one, every
            // row is appended.
            dtRosterAndDistributionLink.Merge(dtLink, true, MissingSchemaAction.Ignore);
        }

        /// <summary>
        /// The id argument is used directly inside an IN filter, so it must already be a quoted,
        /// comma-separated list such as 'a','b', as biGroupOperationSetReplyMode_Click builds it.
        /// </summary>
        private void UpdateRosterMode(string id, string mode)
        {
            DataTable dt = mdsDistributionAndRoster.Tables["Member"];
            DataRow[] rows = dt.Select(@"ID in (" + id + ")");
            dt.BeginLoadData();
            foreach (DataRow dr in rows)
            {
                dr["Mode"] = mode;
            }
            dt.EndLoadData();
            // The changes are accepted before the write, so the file holds the rows in their
            // current state.
            dt.AcceptChanges();
            // Only the Member table is written, together with its schema, to the member XML file;
            // the other tables are not saved here.
            dt.WriteXml(RosterSystem.GetMemberXMLFilePath(), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Enter starts a search only for non-blank text that is not the MT_0182 text; in every
        /// case focus goes back to the keyword box.
        /// </summary>
        private void txtxKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    if (txtxKeyword.Text.Trim().Length > 0 && !IsInitFindContext())
                    {
                        // mIsFind is cleared before FindParticipant runs, while
                        // txtxKeyword_TextChanged sets it to true on each edit of a real keyword.
                        mIsFind = false;
                        FindParticipant();
                    }
                    txtxKeyword.Focus();
                }
            }
            catch (Exception e1)
            {
                Utils.ShowError(e1);
            }
        }

        private void advRoster_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            // Double-clicking a participant runs the Edit command; the Edit handler does not read
            // its EventArgs, so passing null is fine.
            biParticipantEdit_Click(sender, null);
        }

        /// <summary>
        /// Delete acts on whichever tree has focus. Lists are deleted only while the Delete button
        /// is enabled, so the key follows the same rules as the button. Participants are deleted
        /// only when the tree has nodes and a selection. The cursor is reset in finally, even if an
        /// error occurs.
        /// </summary>
        private void frmMasterRosterManager_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Delete)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    if (advDistribution.Focused)
                    {
                        if (biDistributionListDelete.Enabled)
                        {
                            biDistributionListDelete_Click(sender, e);
                        }
                    }
                    else if (advRoster.Focused)
                    {
                        if (advRoster.Nodes.Count > 0 && advRoster.SelectedNode != null)
                        {
                            DeleteSelectedParticipants();
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                Utils.ShowError(e1);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// There are three cases. A non-blank keyword that is not the MT_0182 text enables Find and
        /// sets mIsFind. Any other text enables Find only while mIsFind is false.
        /// </summary>
        private void txtxKeyword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                string keyword = txtxKeyword.Text.Trim();
                if (keyword.Length > 0 && !IsInitFindContext())
                {
                    btnxFind.Enabled = true;
                    mIsFind = true;
                    SetFindState(true);
                    // CheckDistributionName may rewrite keyword through ref. When it returns
                    // false, the warning is shown and the box is set to the rewritten text.
                    // Setting Text to a different value raises TextChanged again, so this handler
                    // runs once more with that text.
                    if (!RosterSystem.CheckDistributionName(ref keyword))
                    {
                        Utils.ShowMessageWarning(Utils.GetMessage("MT_0174"));
                        txtxKeyword.Text = keyword;
                    }
                }
                else if (!mIsFind)
                {
                    btnxFind.Enabled = true;
                }
                else
                {
                    btnxFind.Enabled = false;
                }
            }
            catch (Exception e1)
            {
                Utils.ShowError(e1);
            }
        }

        /// <summary>
        /// True when the trimmed keyword text is equal to the message MT_0182; the keyword handlers
        /// treat that text as if no keyword were entered.
        /// </summary>
        private bool IsInitFindContext()
        {
            bool isInitContext = false;
            if (string.Equals(txtxKeyword.Text.Trim(), Utils.GetMessage("MT_0182")))
            {
                isInitContext = true;
            }
            return isInitContext;
        }

        /// <summary>
        /// Lists that a dialog created come back as Distribution objects. Each gets a node with the
        /// list image, added at the end of the list tree. A null or empty list adds nothing.
        /// </summary>
        private void AddNewDistributionLists(ArrayList list)
        {
            if (list != null && list.Count > 0)
            {
                foreach (Distribution dl in list)
                {
                    Node node = AddDistributionNode(dl.ID, dl.Name);
                    node.Image = global::LormeTix.Properties.Resources.DistributionList;
                    advDistribution.Nodes.Add(node);
                }
            }
        }

        private void biParticipantNew_Click(object sender, EventArgs e)
        {
            try
            {
                frmNewMember f = new frmNewMember();
                // The dialog starts from the selected list's ID and may hand back, through ref, a
                // ';'-separated set of list IDs for the new participant.
                string distributionIds = advDistribution.SelectedNode.TagString;
                ArrayList newDistributions = null;
                Roster newRoster = f.ShowNewRoster(ref distributionIds, mdsDistributionAndRoster, ref newDistributions);
                // New lists made inside the dialog are added and saved before DialogResult is
                // checked, so they remain even when the participant dialog is cancelled.
                AddNewDistributionLists(newDistributions);
                SaveDistributionListByOrder();
                if (f.DialogResult == DialogResult.OK)
                {
                    // An email that already exists gives an information message and inserts
                    // nothing, but the change flag is still set and Save still runs below.
                    if (IsExistRoster(newRoster.Email))
                    {
                        Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0090", new String[] { newRoster.Email }));
                    }
                    else
                    {
                        string rosterId = Guid.NewGuid().ToString();
                        DataRow dr = InsertRoster(rosterId, newRoster.Email, newRoster.Name, newRoster.Mode);
                        // Split keeps empty pieces here, and the Trim check below skips them, so
                        // "A;;B" links to A and B only.
                        string[] arrDPID = distributionIds.Split(';');
                        if (arrDPID != null)
                        {
                            foreach (string dpid in arrDPID)
                            {
                                if (dpid.Trim().Length > 0)
                                {
                                    InsertRowInDistributionLink(dpid, rosterId);
                                    InsertRowInRosterAndDistributionView(dpid, rosterId);
                                }
                            }
                            // A tree node is added only when NeedAddRosterNode accepts the chosen
                            // IDs; otherwise the participant is saved without appearing in the
                            // current view.
                            if (NeedAddRosterNode(distributionIds))
                            {
                                Node node = AddRosterNodeFromMebmerTable(dr);
                                advRoster.Nodes.Add(node);
                                SelectRosterNode("");
                                SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                                SetNoRosterPanelVisable();
                                SetRosterButtonsEnableState();
                                SetGroupOperationButtonsEnableState();
                                DisplayParticipantsCount(false);
                            }
                        }
                    }
                    mIsRosterOrDistributionChanged = true;
                    Save();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// A null or empty name from the dialog means nothing is created. A new list gets a GUID as
        /// its ID and its node goes at the end of the tree. Only the list order is saved here; Save
        /// is not called.
        /// </summary>
        private void biDistributionListNew_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistribution f = new frmDistribution();
                string distributionName = f.ShowNewDistribution();
                if (distributionName != null && distributionName.Length > 0)
                {
                    DataRow dr = InsertDistribution(distributionName,Guid.NewGuid().ToString());
                    Node node = AddDistributionNode(dr);
                    node.Image = LormeTix.Properties.Resources.DistributionList;
                    advDistribution.Nodes.Add(node);
                    mIsRosterOrDistributionChanged = true;
                    SetDistributionMoveButtonState();
                    SaveDistributionListByOrder();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void biDistributionListRename_Click(object sender, EventArgs e)
        {
            try
            {
                frmDistribution f = new frmDistribution();
                string distributionName = f.ShowEditDistribution(advDistribution.SelectedNode.Text);
                // A rename that differs only in letter case is ignored, as are blank names. Only
                // the list's row and node text change here; the save below persists it.
                if (distributionName != null && distributionName.Trim().Length > 0 && !string.Equals(distributionName, advDistribution.SelectedNode.Text, StringComparison.CurrentCultureIgnoreCase))
                {
                    // The Distribution row is found through the node's tag, which holds the list
                    // ID, while the node text holds the name.
                    UpdateRowInDistribution(GetDistributionListById(advDistribution.SelectedNode.TagString), distributionName);
                    advDistribution.SelectedNode.Text = distributionName;
                    SaveDistributionListByOrder();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// After confirmation, deletion runs in three steps. First the list's DistributionLink rows
        /// are marked Deleted, then its view rows are removed, then its Distribution row is removed
        /// outright. The tree selection then moves to a neighbour node, and the whole DataSet is
        /// saved.
        /// </summary>
        private void biDistributionListDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0173")) == DialogResult.Yes)
                {
                    // DoEvents processes pending window messages, so the form repaints after the
                    // question box closes and before the longer work starts.
                    Application.DoEvents();
                    Cursor.Current = Cursors.WaitCursor;
                    DataTable dtDistribution = mdsDistributionAndRoster.Tables["Distribution"];
                    DataTable dtDistributionLink = mdsDistributionAndRoster.Tables["DistributionLink"];
                    DataTable dtRosterAndDistributionView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
                    // Only the links to this list are deleted; its members keep their other lists.
                    DataRow[] drs = dtDistributionLink.Select("ParentID='" + advDistribution.SelectedNode.TagString + "'");
                    foreach (DataRow dr in drs)
                    {
                        dr.Delete();
                    }

                    DeleteRosterAndDistributionViewByDistributionID(advDistribution.SelectedNode.TagString);
                    drs = dtDistribution.Select("ID='" + advDistribution.SelectedNode.TagString + "'");
                    if (drs.Length > 0)
                    {
                        dtDistribution.Rows.Remove(drs[0]);
                    }
                    // mIsDeleteingNode stays set while the node is removed and the selection
                    // moves; finally clears it again even if an error occurs.
                    mIsDeleteingNode = true;
                    Node oldNode = advDistribution.SelectedNode;
                    // The node to select next is taken before removal, while the deleted node is
                    // still in the tree and its position is known.
                    Node newNode = GetNodeAfterDeleteCurrentNode(advDistribution);
                    advDistribution.Nodes.Remove(oldNode);
                    advDistribution.SelectedNode = newNode;
                    // The selection handler is called directly with eTreeAction.Code, so the same
                    // work as a user selection runs for the new node.
                    advDistribution_AfterNodeSelect(advDistribution, new AdvTreeNodeEventArgs(eTreeAction.Code, newNode));
                    mIsRosterOrDistributionChanged = true;
                    SetDistributionMoveButtonState();
                    Save();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsDeleteingNode = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Imports follow one pattern. The dialog returns participants and may change the target
        /// list IDs and add lists. Rows are merged in through AddBatchRosterRows, links are added
        /// if any lists were chosen, and the participant tree is redrawn when NeedAddRosterNode
        /// says the current view shows them. Then everything is saved.
        /// </summary>
        private void biParticipantImportOutlook_Click(object sender, EventArgs e)
        {
            try
            {
                //add selected contacts into roster table
                string distributionIds = advDistribution.SelectedNode.TagString;
                ArrayList dls = null;
                frmListOutlookContact f = new frmListOutlookContact();
                ArrayList rosters = f.ShowImportListWithDistribution(ref distributionIds, mdsDistributionAndRoster, ref dls);
                AddNewDistributionLists(dls);
                SaveDistributionListByOrder();
                if (rosters != null && rosters.Count > 0)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    AddBatchRosterRows(rosters);
                    // With no list chosen, the participants join the roster only and get no
                    // DistributionLink rows.
                    if (distributionIds.Length > 0)
                    {
                        AddBatchRosterAndDistributionLink(distributionIds);
                        RelateRosterAndDistribution(true);
                    }
                    if (NeedAddRosterNode(distributionIds))
                    {
                        // The roster-list node shows the whole roster, any other node its own list.
                        if (IsRosterListNode(advDistribution.SelectedNode))
                        {
                            DisplayAllRoster();
                        }
                        else
                        {
                            DisplayRosterFromViewTable(advDistribution.SelectedNode.TagString);
                        }
                        SelectRosterNode("");
                        SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                        SetNoRosterPanelVisable();
                        SetRosterButtonsEnableState();
                        SetGroupOperationButtonsEnableState();
                        DisplayParticipantsCount(false);
                    }
                    if (rosters.Count > 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0003"));
                    }
                    mIsRosterOrDistributionChanged = true;
                    Save();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void biParticipantImportExcel_Click(object sender, System.EventArgs e)
        {
            try
            {
                openFileDialogImport.FileName = "";
                // The filter matches .xls, .xlsx and any other extension that begins with xl.
                openFileDialogImport.Filter = "All Excel Files(*.xl*;*.xlsx;*.xls)|*.xls;*.xl*";
                openFileDialogImport.Multiselect = false;
                if (openFileDialogImport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = openFileDialogImport.FileName;
                    // An empty result only shows MT_0102; no dialog opens and nothing is saved.
                    ArrayList rosters = RosterSystem.GetUserListFromExcel(filePath);
                    if (rosters.Count == 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0102"));
                    }
                    else if (rosters.Count > 0)
                    {
                        frmListImportRoster f = new frmListImportRoster();
                        string distributionIds = advDistribution.SelectedNode.TagString;
                        ArrayList dls = null;
                        // The import dialog returns the rows to import, which may be fewer than
                        // were read from the workbook, and may change the target list IDs.
                        rosters = f.ShowImportListWithDistribution(rosters, ref distributionIds, mdsDistributionAndRoster, ref dls);
                        AddNewDistributionLists(dls);
                        SaveDistributionListByOrder();
                        if (f.DialogResult == DialogResult.OK)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            // The same batch pipeline as the Outlook import follows, in the same
                            // order: rows, then links, then the view and the tree.
                            AddBatchRosterRows(rosters);
                            if (distributionIds.Length > 0)
                            {
                                AddBatchRosterAndDistributionLink(distributionIds);
                                RelateRosterAndDistribution(true);
                            }
                            if (NeedAddRosterNode(distributionIds))
                            {
                                if (IsRosterListNode(advDistribution.SelectedNode))
                                {
                                    DisplayAllRoster();
                                }
                                else
                                {
                                    DisplayRosterFromViewTable(advDistribution.SelectedNode.TagString);
                                }
                                SelectRosterNode("");
                                SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                                SetNoRosterPanelVisable();
                                SetRosterButtonsEnableState();
                                SetGroupOperationButtonsEnableState();
                                DisplayParticipantsCount(false);
                            }
                            Utils.ShowMessageInformation(Utils.GetMessage("MT_0079"));
                            mIsRosterOrDistributionChanged = true;
                            Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void biParticipantImportFile_Click(object sender, System.EventArgs e)
        {
            try
            {
                openFileDialogImport.FileName = "";
                // Only .txt files are offered. RosterSystem.GetUserListFromFile reads them, and an
                // empty result shows MT_0101 instead of opening the import dialog.
                openFileDialogImport.Filter = "Text Documents(*.txt)|*.txt";
                openFileDialogImport.Multiselect = false;
                if (openFileDialogImport.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string filePath = openFileDialogImport.FileName;
                    ArrayList rosters = RosterSystem.GetUserListFromFile(filePath);
                    if (rosters.Count == 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0101"));
                    }
                    else if (rosters.Count > 0)
                    {
                        frmListImportRoster f = new frmListImportRoster();
                        string distributionIds = advDistribution.SelectedNode.TagString;
                        ArrayList dls = null;
                        rosters = f.ShowImportListWithDistribution(rosters, ref distributionIds, mdsDistributionAndRoster, ref dls);
                        AddNewDistributionLists(dls);
                        SaveDistributionListByOrder();
                        if (f.DialogResult == DialogResult.OK)
                        {
                            Cursor.Current = Cursors.WaitCursor;
                            // Each step from here on matches the Excel import except that the
                            // closing message is MT_0004.
                            AddBatchRosterRows(rosters);
                            if (distributionIds.Length > 0)
                            {
                                AddBatchRosterAndDistributionLink(distributionIds);
                                RelateRosterAndDistribution(true);
                            }
                            if (NeedAddRosterNode(distributionIds))
                            {
                                if (IsRosterListNode(advDistribution.SelectedNode))
                                {
                                    DisplayAllRoster();
                                }
                                else
                                {
                                    DisplayRosterFromViewTable(advDistribution.SelectedNode.TagString);
                                }
                                SelectRosterNode("");
                                SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                                SetNoRosterPanelVisable();
                                SetRosterButtonsEnableState();
                                SetGroupOperationButtonsEnableState();
                                DisplayParticipantsCount(false);
                            }
                            Utils.ShowMessageInformation(Utils.GetMessage("MT_0004"));
                            mIsRosterOrDistributionChanged = true;
                            Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The participant is rebuilt from the selected row's cells. Cell 0 holds the email, cell 1
        /// the name, and cell 2 the mode as display text, which is turned back into its stored
        /// value before the dialog opens.
        /// </summary>
        private void biParticipantEdit_Click(object sender, EventArgs e)
        {
            try
            {
                Roster roster = new Roster();
                roster.ID= advRoster.SelectedNode.TagString;
                roster.Email = advRoster.SelectedNode.Cells[0].Text;
                roster.Name = advRoster.SelectedNode.Cells[1].Text;
                roster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(advRoster.SelectedNode.Cells[2].Text);
                string distributionIds = advDistribution.SelectedNode.TagString;
                frmNewMember f = new frmNewMember();
                ArrayList dls = null;
                roster = f.ShowEditRoster(roster, ref distributionIds,mdsDistributionAndRoster, ref dls);
                AddNewDistributionLists(dls);
                SaveDistributionListByOrder();
                if (f.DialogResult == DialogResult.OK)
                {
                    // The Member row is updated by the node's tag, the participant ID, and the
                    // node cells are refreshed with the mode converted back to display text.
                    UpdateRoster(advRoster.SelectedNode.TagString, roster.Email, roster.Name, roster.Mode);
                    Hashtable modeHashTable = RosterSystem.InitailReplyModeHashTable();
                    UpdateRosterNode(roster.Email, roster.Name, RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(roster.Mode, modeHashTable));
                    // All of the participant's list memberships are replaced by the IDs the dialog
                    // returned.
                    UpdateRosterLink(distributionIds, advRoster.SelectedNode.TagString);
                    // If the shown list's ID does not appear anywhere in the returned ';'-joined
                    // IDs, the participant no longer belongs in this view, so its node is removed.
                    // The next node is picked before that removal.
                    if (distributionIds.IndexOf(advDistribution.SelectedNode.TagString) < 0)
                    {
                        Node oldNode = advRoster.SelectedNode;
                        Node newNode = GetNodeAfterDeleteCurrentNode(advRoster);
                        advRoster.Nodes.Remove(oldNode);
                        advRoster.SelectedNode = newNode;
                    }
                    SetRosterButtonsEnableState();
                    SetGroupOperationButtonsEnableState();
                    SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                    SetNoRosterPanelVisable();
                    DisplayParticipantsCount(false);
                    mIsRosterOrDistributionChanged = true;
                    Save();
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Replaces all memberships of one participant: every link and view row is deleted, then
        /// one row is made per ID. Empty pieces are skipped; pieces are not trimmed.
        /// </summary>
        private void UpdateRosterLink(string distributionListIds, string rosterId)
        {
            // Both tables are emptied for this participant before any row is inserted, so the
            // result holds only the new set of memberships.
            DeleteRosterAndDistributionViewByRosterID(rosterId);
            DeleteRosterAndDistributionLinkByRosterID(rosterId);
            string[] dpids = distributionListIds.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // An empty string leaves the participant with no memberships at all.
            if (distributionListIds.Length > 0)
            {
                foreach (string dpid in dpids)
                {
                    InsertRowInRosterAndDistributionView(dpid, rosterId);
                    InsertRowInDistributionLink(dpid, rosterId);
                }
            }
        }

        /// <summary>
        /// After confirmation, each selected participant loses its DistributionLink rows and its
        /// Member row. RosterAndDistributionView is first cleared and then refilled from
        /// DistributionLink, so it ends up mirroring the remaining links. There is no catch here;
        /// errors reach the caller.
        /// </summary>
        private void DeleteSelectedParticipants()
        {
            try
            {
                Application.DoEvents();
                if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0188")) == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    List<Node> nodes = new List<Node>();
                    DataTable dtRosterAndDistributionView = mdsDistributionAndRoster.Tables["RosterAndDistributionView"];
                    dtRosterAndDistributionView.Clear();
                    // The nodes are gathered into a separate list and removed only after the loop,
                    // so SelectedNodes does not change while it is being walked.
                    for (int i = 0; i < advRoster.SelectedNodes.Count; i++)
                    {
                        Node node = advRoster.SelectedNodes[i];
                        nodes.Add(node);
                        DeleteRosterAndDistributionLinkByRosterID(node.TagString);
                        DeleteRoster(node.TagString);
                    }
                    try
                    {
                        // If this merge throws, the exception is dropped, the view is left as
                        // Clear left it, and the deletion goes on.
                        dtRosterAndDistributionView.Merge(mdsDistributionAndRoster.Tables["DistributionLink"], true, MissingSchemaAction.Ignore);
                    }
                    catch
                    {
                    }
                    // The new selection is set before the nodes are removed, while they are still
                    // in the tree and their position can be used.
                    advRoster.SelectedNode = GetNodeAfterDeleteCurrentNode(advRoster);
                    RemoveRosterNodes(nodes);
                    SetRosterButtonsEnableState();
                    SetGroupOperationButtonsEnableState();
                    SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                    SetNoRosterPanelVisable();
                    DisplayParticipantsCount(false);
                    mIsRosterOrDistributionChanged = true;
                    Save();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// With no selection nothing happens. With exactly one selected node its current mode is
        /// preset in the dialog; with several the dialog starts empty. Cancel leaves all rows
        /// unchanged.
        /// </summary>
        private void biGroupOperationSetReplyMode_Click(object sender, EventArgs e)
        {
            try
            {
                int selectedCount = advRoster.SelectedNodes.Count;
                if (selectedCount == 0)
                {
                    return;
                }
                string mode = "";
                if (selectedCount == 1)
                {
                    mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(advRoster.SelectedNodes[0].Cells[2].Text);
                }
                frmSetupMode f = new frmSetupMode();
                string replyMode = f.ShowSetupMode(mode);

                if (f.DialogResult == DialogResult.Cancel)
                {
                    return;
                }

                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;

                List<String> rosterIds = new List<String>();
                foreach (Node node in advRoster.SelectedNodes)
                {
                    rosterIds.Add(node.TagString);
                }
                // The IDs are quoted and comma-joined for UpdateRosterMode's IN filter; IDs a and
                // b become 'a','b'.
                string idList = "'" + string.Join("','", rosterIds.ToArray()) + "'";
                UpdateRosterMode(idList, replyMode);
                foreach (Node node in advRoster.SelectedNodes)
                {
                    // Each node shows the display text that mModeHashTable gives for the stored
                    // mode, so the tree matches the rows just written.
                    node.Cells[2].Text = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(replyMode, mModeHashTable);
                }
                // UpdateRosterMode has already written the Member table to the member XML file;
                // SaveRoster runs after it.
                SaveRoster();
                mIsRosterOrDistributionChanged = true;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// mIsHitAddtoDistributionList stays set while the popup is open and is cleared in finally.
        /// The submenu is filled for the selected participant. If
        /// InitGroupOperationAddtoDistributionSubButtons returns false, MT_0185 is shown instead of
        /// the menu.
        /// </summary>
        private void biGroupOperationAddtoDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                mIsHitAddtoDistributionList = true;
                if (advRoster.SelectedNode != null)
                {
                    if (InitGroupOperationAddtoDistributionSubButtons(advRoster.SelectedNode.TagString))
                    {
                        // The point is 6 pixels right of the ribbon group's left edge and 2 pixels
                        // below its top plus the button height. It is in form client coordinates,
                        // so PointToScreen converts it before PopupMenu.
                        int x = rbGroupOperation.Left + 6;
                        int y = rbGroupOperation.Top + biGroupOperationAddtoDistributionList.Size.Height + 2;
                        Point location = new Point(x, y);
                        location = PointToScreen(location);
                        biGroupOperationAddtoDistributionList.PopupMenu(location);
                    }
                    else
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0185"));
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsHitAddtoDistributionList = false;
            }
        }

        /// <summary>
        /// This works like the Add command, with the flag cleared in finally. When there is no
        /// selection, or InitGroupOperationRemoveFormDistributionSubButtons returns false, no menu
        /// opens and no message is shown.
        /// </summary>
        private void biGroupOperationRemovefromDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                mIsHitRemovefromDistributionList = true;
                if (advRoster.SelectedNode != null && InitGroupOperationRemoveFormDistributionSubButtons(advRoster.SelectedNode.TagString))
                {
                    // x adds the widths of the Add and Move buttons to the group's left edge, plus
                    // 6 pixels, so the menu opens to the right of those two buttons.
                    int x = rbGroupOperation.Left + biGroupOperationAddtoDistributionList.Size.Width + biGroupOperationMovetoDistributionList.Size.Width + 6;
                    int y = rbGroupOperation.Top + biGroupOperationRemovefromDistributionList.Size.Height + 2;
                    Point location = new Point(x, y);
                    location = PointToScreen(location);
                    biGroupOperationRemovefromDistributionList.PopupMenu(location);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsHitRemovefromDistributionList = false;
            }
        }

        private void advDistribution_NodeMouseDown(object sender, TreeNodeMouseEventArgs e)
        {
        }

        private void advRoster_NodeMouseDown(object sender, TreeNodeMouseEventArgs e)
        {
        }

        /// <summary>
        /// The context-menu New, Rename and Delete items call the same handlers as the toolbar
        /// buttons, so both behave alike.
        /// </summary>
        private void biDistributionListRightNew_Click(object sender, EventArgs e)
        {
            biDistributionListNew_Click(sender, e);
        }

        private void biDistributionListRightRename_Click(object sender, EventArgs e)
        {
            biDistributionListRename_Click(sender, e);
        }

        private void biDistributionListRightDelete_Click(object sender, EventArgs e)
        {
            biDistributionListDelete_Click(sender, e);
        }

        /// <summary>
        /// The Distribution rows are rebuilt in the current tree order. Rows.Clear removes the rows
        /// outright instead of marking them Deleted, and node 0 is skipped and gets no row. For
        /// example, a tree of root, A and B leaves rows A and B, in that order, with each name and
        /// ID taken from the node's text and tag.
        /// </summary>
        private void ResetDistributionOrder()
        {
            DataTable dtDistribution = mdsDistributionAndRoster.Tables["Distribution"];
            if (dtDistribution != null)
            {
                dtDistribution.Rows.Clear();
                for (int i = 1; i < advDistribution.Nodes.Count; i++)
                {
                    Node childNode = advDistribution.Nodes[i];
                    InsertDistribution(childNode.Text, childNode.TagString);
                }
            }
        }
    }
}
