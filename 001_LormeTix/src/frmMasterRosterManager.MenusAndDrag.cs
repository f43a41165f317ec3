/*
 * Runs the roster form's context menus, toolbar popups and keyword box, and the drag of
 * participants from the roster tree onto a list in the distribution tree. A left press in
 * advRoster starts the drag. advDistribution_DragOver then picks Copy, Move or None and selects
 * the list under the pointer. advDistribution_DragDrop reads that selection as the target, moves
 * or copies the participants, saves, and reselects mSelectedDistributionList. The flags mIsDrag,
 * mIsDistributionListMove and mIsHitMovetoDistributionList are set only while a handler runs and
 * are cleared in finally blocks. The first node of advDistribution is kept in place by the move
 * buttons and is left out when the list order is written to the distribution XML file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using System.Drawing;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace LormeTix
{
    public partial class frmMasterRosterManager : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Enables the up and down buttons from the selected node's index and keeps the first node
        /// fixed. Index 0 turns both off, index 1 cannot move up past the first node, and the last
        /// node cannot move down. With 4 nodes, index 1 gives up off and down on, index 2 gives
        /// both on, and index 3 gives up on and down off. With 2 nodes, index 1 turns both off.
        /// With no selection the buttons keep their previous state.
        /// </summary>
        private void SetDistributionMoveButtonState()
        {
            DevComponents.AdvTree.Node lDistributionList = advDistribution.SelectedNode;
            if (lDistributionList != null)
            {
                int lIndex = lDistributionList.Index;
                if (lIndex < 1)
                {
                    biMoveUp.Enabled = false;
                    biMoveDown.Enabled = false;
                }
                else if ((lIndex == 1) && (lIndex == advDistribution.Nodes.Count - 1))
                {
                    biMoveUp.Enabled = false;
                    biMoveDown.Enabled = false;
                }
                else if ((lIndex == 1) && (lIndex < advDistribution.Nodes.Count - 1))
                {
                    biMoveUp.Enabled = false;
                    biMoveDown.Enabled = true;
                }
                else if ((lIndex > 1) && (lIndex < advDistribution.Nodes.Count - 1))
                {
                    biMoveUp.Enabled = true;
                    biMoveDown.Enabled = true;
                }
                else if ((lIndex > 1) && (lIndex == advDistribution.Nodes.Count - 1))
                {
                    biMoveUp.Enabled = true;
                    biMoveDown.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 取得删除选中节点后应选中的节点
        /// </summary>
        DevComponents.AdvTree.Node GetNodeAfterDeleteCurrentNode(DevComponents.AdvTree.AdvTree tree)
        {
            // Picks the node to select once the selected nodes are gone: the node after the
            // highest selected index, else the node before the lowest, else null. Neither
            // neighbour can itself be selected, because both lie outside the lowest-to-highest
            // range. With nodes 0 to 6 and 2, 3 and 5 selected, the result is node 6. With 2 and 6
            // selected it is node 1, and with every node selected it is null. It must run before
            // the removal, since it reads the indexes of nodes still in the tree.
            DevComponents.AdvTree.Node lReturnValue = null;
            if (tree.SelectedNodes != null)
            {
                // The range starts at the first selected node and the loop widens it, so the order
                // of the selection does not matter.
                int lMinIndex = tree.SelectedNodes[0].Index;
                int lMaxIndex = tree.SelectedNodes[0].Index;
                foreach (DevComponents.AdvTree.Node lNode in tree.SelectedNodes)
                {
                    if(lNode.Index < lMinIndex)
                    {
                        lMinIndex = lNode.Index;
                    }
                    if (lNode.Index > lMaxIndex)
                    {
                        lMaxIndex = lNode.Index;
                    }
                }

                // The min and max indexes are looked up in tree.Nodes, so the selection is treated
                // as top-level nodes of this tree.
                DevComponents.AdvTree.Node lMinSelectedNode = tree.Nodes[lMinIndex];
                DevComponents.AdvTree.Node lMaxSelectedNode = tree.Nodes[lMaxIndex];

                if (lMaxSelectedNode.NextNode != null)
                {
                    lReturnValue = lMaxSelectedNode.NextNode;
                }
                else if (lMinSelectedNode.PrevNode != null)
                {
                    lReturnValue = lMinSelectedNode.PrevNode;
                }
            }
            return lReturnValue;
        }


        /// <summary>
        /// Forwards to the toolbar edit handler, so the context menu and the toolbar share one edit
        /// path.
        /// </summary>
        private void biParticipantRightEdit_Click(object sender, EventArgs e)
        {
            this.biParticipantEdit_Click(sender, e);
        }

        private void biParticipantRightDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // An error from the delete is shown as a message instead of escaping the click
                // handler.
                DeleteSelectedParticipants();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void biParticipantRightNew_Click(object sender, EventArgs e)
        {
            // Reuses the toolbar handler for creating a participant.
            this.biParticipantNew_Click(sender, e);
        }

        private void biGroupOperationAddtoDistributionList_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            try
            {
                // When mIsHitAddtoDistributionList is set, the check is skipped. Otherwise the sub
                // buttons are rebuilt for the selected roster node's TagString, and a false result
                // cancels the popup and shows message MT_0185.
                if ((!mIsHitAddtoDistributionList) && (advRoster.SelectedNode != null) && (!this.InitGroupOperationAddtoDistributionSubButtons(advRoster.SelectedNode.TagString)))
                {
                    e.Cancel = true;
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0185"));
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void biGroupOperationRemovefromDistributionList_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            try
            {
                // Same gate as the add popup, using mIsHitRemovefromDistributionList and message
                // MT_0187.
                if ((!mIsHitRemovefromDistributionList) && (advRoster.SelectedNode != null) && (!this.InitGroupOperationRemoveFormDistributionSubButtons(advRoster.SelectedNode.TagString)))
                {
                    e.Cancel = true;
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0187"));
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void advRoster_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            // Edit is off whenever more than one roster node is selected, and on otherwise,
            // including when SelectedNodes is null.
            if (advRoster.SelectedNodes != null && advRoster.SelectedNodes.Count > 1)
            {
                biParticipantEdit.Enabled = false;
            }
            else
            {
                biParticipantEdit.Enabled = true;
            }
        }

        /// <summary>
        /// Drag event coordinates are in screen space, so they are converted to advDistribution
        /// client coordinates before the hit test. A null result means there is no node under the
        /// point.
        /// </summary>
        private DevComponents.AdvTree.Node GetDistributionList(int x, int y)
        {
            Point lScreenPoint = new Point(x, y);
            lScreenPoint = this.advDistribution.PointToClient(lScreenPoint);
            return advDistribution.GetNodeAt(lScreenPoint.X, lScreenPoint.Y);
        }

        private void advDistribution_DragOver(object sender, DragEventArgs e)
        {
            try
            {

                // mIsDrag is true only while this handler runs, including the selection change
                // below, and the finally block clears it even after an error.
                mIsDrag = true;
                DevComponents.AdvTree.Node lDistributionList = this.GetDistributionList(e.X, e.Y);
                if (lDistributionList != null)
                {

                    // A drop on a roster list node, or back on the list being dragged from, is
                    // refused. A drag that starts from a roster list node copies, and a drag
                    // between two other lists moves.
                    if (this.IsRosterListNode(lDistributionList) || string.Equals(lDistributionList.TagString, mSelectedDistributionList.TagString))
                    {
                        e.Effect = DragDropEffects.None;
                    }
                    else if (this.IsRosterListNode(mSelectedDistributionList))
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Move;
                    } 

                    // Selecting the target here is what lets advDistribution_DragDrop read the
                    // drop target from advDistribution.SelectedNode. The source list is reselected
                    // after the drop.
                    advDistribution.SelectedNode = lDistributionList;
                    this.advDistribution.Select();
                 
                }
                else
                {
                    // Empty space under the pointer is no target, so nothing can be dropped there.
                    e.Effect = DragDropEffects.None;
                }
                               
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally 
            {
                mIsDrag = false;
            }
        }


        private List<DevComponents.AdvTree.Node> MoveParticipantstoDistributionList(string oldDistribuitionListId,string newDistribuitionListId)
        {
            // Starts as an empty list rather than null, so callers can check Count alone when
            // nothing is removed.
            List<DevComponents.AdvTree.Node> lRemovedParticipants = new List<Node>();
            
            // An empty source id skips the removal, so the participants are only added to the new
            // list. Otherwise they are first taken out of the old list, and the removed nodes are
            // returned for the caller to drop from the roster tree.
            if (oldDistribuitionListId.Length > 0)
            {
                lRemovedParticipants = RemoveRostersFromDistributionList(oldDistribuitionListId);
            }

            AddRosterstoDistributionList(newDistribuitionListId);

            return lRemovedParticipants;
        }

        private void advDistribution_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                // Bracketed with mIsDrag in the same way as DragOver, and cleared in finally.
                mIsDrag = true;
                // The source is mSelectedDistributionList and the target is the node that DragOver
                // left selected. WinForms raises DragDrop only when the last DragOver effect was
                // not None, so refused targets do not reach this line.
                List<DevComponents.AdvTree.Node> lRemovedParticipants = MoveParticipantstoDistributionList(mSelectedDistributionList.TagString, advDistribution.SelectedNode.TagString);
                if (lRemovedParticipants != null && lRemovedParticipants.Count > 0)
                {
                    // The follow-up selection is computed before RemoveRosterNodes, because it
                    // depends on the indexes of the nodes about to be removed.
                    DevComponents.AdvTree.Node lNode = GetNodeAfterDeleteCurrentNode(advRoster);
                    RemoveRosterNodes(lRemovedParticipants);
                    advRoster.SelectedNode = lNode;
                    // Once the moved participants leave the roster view, the handler refreshes the
                    // button states, the empty-roster message, panel visibility and participant
                    // count. mIsRosterOrDistributionChanged records the change.
                    SetRosterButtonsEnableState();
                    SetGroupOperationButtonsEnableState();
                    SetNoRosterInfo(Utils.GetMessage("MT_0184"));
                    SetNoRosterPanelVisable();
                    DisplayParticipantsCount(false);
                    mIsRosterOrDistributionChanged = true;                       
                }
                // Save runs on every drop, including a copy where nothing was removed. The
                // selection then returns to the list the user was viewing.
                this.Save();
                this.advDistribution.SelectedNode = mSelectedDistributionList;
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsDrag = false;
            }
        }

        private void biParticipantImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Places the import menu just right of and below the New button inside
                // rbParticipant, then converts the point to screen coordinates for PopupMenu. With
                // rbParticipant at (10, 20) and a 50 by 30 New button, the form point is (66, 52).
                int lLeft = this.rbParticipant.Left + this.biParticipantNew.Size.Width + 6; 
                int lTop = this.rbParticipant.Top + this.biParticipantNew.Size.Height + 2;
                Point lPoint = new Point(lLeft, lTop);
                lPoint = this.PointToScreen(lPoint);

                this.biParticipantImport.PopupMenu(lPoint);
            }
            catch(Exception ex)
            {}
        }

        private void txtxKeyword_Enter(object sender, EventArgs e)
        {
            try
            {
                // On entry, the box is cleared and put in its find state only while
                // IsInitFindContext is true, so text the user typed survives a refocus.
                if (IsInitFindContext())
                {
                    this.ClearFindContent();
                    this.SetFindContextState(true);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void txtxKeyword_Leave(object sender, EventArgs e)
        {
            try
            {
                // Whitespace-only text counts as empty: the initial content is restored and the
                // find states are reset. Any other text keeps the find context state on.
                if (this.txtxKeyword.Text.Trim().Length == 0)
                {                    
                    this.InitFindContent();
                    this.SetFindContextState(false);
                    this.SetFindState(true);
                }
                else
                {
                    this.SetFindContextState(true);                    
                }       
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }
        private void advDistribution_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            // mIsFind is set true before AfterNodeSelect runs, so a click reruns the selection
            // handler for e.Node with eTreeAction.Code only when mIsFind was false.
            if (!mIsFind)
            {
                mIsFind = true;
                this.advDistribution_AfterNodeSelect(sender, new AdvTreeNodeEventArgs(eTreeAction.Code, e.Node));
            }
        }


        private void SaveDistributionListByOrder()
        {
            // Clone copies the Distribution table's columns without its rows, so the new table is
            // filled only from the tree's current order.
            DataTable lTable = this.mdsDistributionAndRoster.Tables["Distribution"].Clone();
            if (lTable != null)
            {
                lTable.Clear();
                // lIndex counts nodes from 1, so the first tree node is skipped. Nodes [first, A,
                // B] give rows A then B, each with ID from TagString and Name from the node text.
                int lIndex = 0;
                foreach (DevComponents.AdvTree.Node lDistributionList in advDistribution.Nodes)
                {
                    lIndex++;
                    if (lIndex > 1)
                    {
                        DataRow lRow = lTable.NewRow(); 
                        lRow["ID"] = lDistributionList.TagString;
                        lRow["Name"] = lDistributionList.Text;
                        lTable.Rows.Add(lRow);
                    }
                }

                lTable.WriteXmlSchema(RosterSystem.GetDistributionXMLFilePath());
                lTable.WriteXml(RosterSystem.GetDistributionXMLFilePath());
            }
        }

        private void biMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                // mIsDistributionListMove stays set while the node is swapped out and is cleared
                // in finally, even after an error.
                mIsDistributionListMove = true;
                DevComponents.AdvTree.Node lActiveDistributionList = advDistribution.SelectedNode;
                // A fresh node with the same TagString and text takes the old node's place instead
                // of the old node being moved, and it gets the distribution list image.
                DevComponents.AdvTree.Node lDistributionList = this.AddDistributionNode(lActiveDistributionList.TagString,lActiveDistributionList.Text);
                lDistributionList.Image = global::LormeTix.Properties.Resources.DistributionList;
                // The index is read before Remove, and Remove shifts later nodes up by one, so
                // inserting at index - 1 lands one place higher. With [X, A, B, C] and B at 2,
                // removal gives [X, A, C] and insertion at 1 gives [X, B, A, C].
                int lIndex = lActiveDistributionList.Index;
                advDistribution.Nodes.Remove(lActiveDistributionList);
                advDistribution.Nodes.Insert(lIndex - 1, lDistributionList);
                // The new node is reselected and the buttons refreshed, so the move state matches
                // its new index before the order is saved.
                advDistribution.SelectedNode = lDistributionList;
                this.SetDistributionMoveButtonState();

                //保存分发列表排序
                SaveDistributionListByOrder();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsDistributionListMove = false;
            }
        }

        private void biMoveDown_Click(object sender, EventArgs e)
        {
            try
            {
                mIsDistributionListMove = true;
                DevComponents.AdvTree.Node lActiveDistributionList = advDistribution.SelectedNode;
                DevComponents.AdvTree.Node lDistributionList = this.AddDistributionNode(lActiveDistributionList.TagString, lActiveDistributionList.Text);
                lDistributionList.Image = global::LormeTix.Properties.Resources.DistributionList;
                // Inserting at index + 1 after Remove moves the node one place lower. With [X, A,
                // B, C] and A at 1, removal gives [X, B, C] and insertion at 2 gives [X, B, A, C].
                // SetDistributionMoveButtonState keeps the down button off for the last node.
                int lIndex = lActiveDistributionList.Index;
                advDistribution.Nodes.Remove(lActiveDistributionList);
                advDistribution.Nodes.Insert(lIndex + 1, lDistributionList);
                advDistribution.SelectedNode = lDistributionList;
                this.SetDistributionMoveButtonState();

                //保存分发列表排序
                SaveDistributionListByOrder();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            finally
            {
                mIsDistributionListMove = false;
            }
        }

        private void panelEx3_Resize(object sender, EventArgs e)
        {
            try
            {
                // Right-aligns the move bar 3 pixels inside panelEx3's right edge. With Right at
                // 400 and a bar 60 wide, Left becomes 337.
                this.barMoveDistributionList.Left = this.panelEx3.Right - this.barMoveDistributionList.Width - 3;
            }
            catch
            { }
        }

        private void biGroupOperationMovetoDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                // While mIsHitMovetoDistributionList is true,
                // biGroupOperationMovetoDistributionList_PopupOpen skips its own rebuild and
                // cancel check. The finally block clears the flag.
                mIsHitMovetoDistributionList = true;
                if (advRoster.SelectedNode != null)
                {
                    if (this.InitGroupOperationMovetoDistributionSubButtons(advRoster.SelectedNode.TagString))
                    {
                        // The menu is placed right of the add button's width and below the move
                        // button's height, offset from rbGroupOperation and converted to screen
                        // coordinates. A false build result shows MT_0185 and opens no menu.
                        int lLeft = this.rbGroupOperation.Left + this.biGroupOperationAddtoDistributionList.Size.Width + 6; 
                        int lTop = this.rbGroupOperation.Top + this.biGroupOperationMovetoDistributionList.Size.Height + 2;
                        Point lPoint = new Point(lLeft, lTop);
                        lPoint = this.PointToScreen(lPoint);

                        this.biGroupOperationMovetoDistributionList.PopupMenu(lPoint);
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
                mIsHitMovetoDistributionList = false;
            }
        }

        private void biGroupOperationMovetoDistributionList_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            try
            {
                // Handles popups opened other than by the click handler: the sub buttons are
                // rebuilt for the selected roster node, and a false result cancels the popup with
                // message MT_0185.
                if ((!mIsHitMovetoDistributionList) && (advRoster.SelectedNode != null) && (!this.InitGroupOperationMovetoDistributionSubButtons(advRoster.SelectedNode.TagString)))
                {
                    e.Cancel = true;
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0185"));
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void advRoster_KeyDown(object sender, KeyEventArgs e) 
        {
            try
            {
                // Ctrl+A copies every top-level roster node into an array, adds the array to
                // SelectedNodes in one call, and then gives the tree focus. With no nodes, only
                // the focus changes.
                if (e.Control && e.KeyCode == Keys.A)
                {
                    if(advRoster.Nodes.Count > 0)
                    {
                        DevComponents.AdvTree.Node[] lNodes = new DevComponents.AdvTree.Node[advRoster.Nodes.Count];
                        int lIndex = 0;
                        foreach (DevComponents.AdvTree.Node lNode in advRoster.Nodes)
                        {
                            lNodes[lIndex++] = lNode;
                        }
                        advRoster.SelectedNodes.AddRange(lNodes);
                    }
                    advRoster.Select();
                }
            }
            catch
            { }
        }

        private void advRoster_NodeMouseHover(object sender, TreeNodeMouseEventArgs e)
        {
            try
            {
                // The previous tooltip is hidden first, so hovering over empty space, or over a
                // participant in no list, leaves no tooltip shown.
                sttParticipant.HideTooltip();
                DevComponents.AdvTree.Node lNode = advRoster.GetNodeAt(e.X, e.Y);
                if (lNode != null)
                {
                    String lText = "";
                    NodeSuperTooltipProvider lNodeSuperTooltipProvider = new NodeSuperTooltipProvider(lNode);
                    // The lists that hold this participant are looked up by its TagString and
                    // reordered by AdjustDistributionListOrder. Their DistributionName values are
                    // joined one per line, and the tooltip is set and shown only when at least one
                    // row remains.
                    DataRow[] lRows = this.GetDistributionsbyRosterID(lNode.TagString);
                    
                    lRows = this.AdjustDistributionListOrder(lRows);
                    if (lRows != null && lRows.Length > 0)
                    {
                        foreach (DataRow lRow in lRows)
                        {
                            lText = lText + lRow["DistributionName"].ToString() + "\r\n";
                        }
                        sttParticipant.SetSuperTooltip(lNodeSuperTooltipProvider, new SuperTooltipInfo(Utils.GetMessage("MT_0186"), "", lText, null, null, eTooltipColor.Blue));
                        lNodeSuperTooltipProvider.Show();
                    }
                }

            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void advRoster_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Leaving the roster tree hides any list tooltip left from hovering.
                sttParticipant.HideTooltip();
            }
            catch
            { }
        }

        private void biOtherClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch
            { }
        }

        private void biParticipantRightRemoveFromDistributionList_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the TagString of the list selected in advDistribution to
                // RemovefromDistributionList.
                this.RemovefromDistributionList(advDistribution.SelectedNode.TagString);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void advRoster_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A single right click on a participant shows the full context menu. A single
                // right click on empty space shows the menu with only New.
                if (e.Button == MouseButtons.Right && e.Clicks == 1)
                {
                    System.Drawing.Point lPoint = new System.Drawing.Point(e.X, e.Y);
                    DevComponents.AdvTree.Node lNode = advRoster.GetNodeAt(lPoint);
                    if (lNode != null)
                    {
                        // Edit is hidden while more than one node is selected, the same rule
                        // advRoster_AfterNodeSelect applies to the toolbar.
                        if (advRoster.SelectedNodes != null && advRoster.SelectedNodes.Count > 1)
                        {
                            biParticipantRightEdit.Visible = false;
                        }
                        else
                        {
                            biParticipantRightEdit.Visible = true;
                        }
                        //发送到分发列表子菜单初始化
                        this.InitRightParticipantAddtoDistributionSubButtons(lNode.TagString);
                        //移动到分发列表子菜单初始化
                        this.InitRightParticipantMovetoDistributionSubButtons(lNode.TagString);

                        // Remove-from-list is hidden while a roster list node is selected in
                        // advDistribution.
                        if (this.IsRosterListNode(advDistribution.SelectedNode))
                        {
                            biParticipantRightRemoveFromDistributionList.Visible = false;
                        }
                        else
                        {
                            biParticipantRightRemoveFromDistributionList.Visible = true;
                        }
                        biParticipantRightDelete.Visible = true;
                        // The point is in advRoster client coordinates, so it is converted to
                        // screen coordinates before PopupMenu.
                        biParticipantRight.PopupMenu(advRoster.PointToScreen(lPoint));
                    }
                    else
                    {
                        this.PopupParticipantNewMenu(lPoint);
                    }
                }
                else if (e.Button == MouseButtons.Left && e.Clicks == 1)//将人员拖拽到分发列表进行操作
                {
                    // The allowed effect is Copy when the selected distribution node is a roster
                    // list node, and Move otherwise. DoDragDrop returns only when the drag ends,
                    // and the drop handler reads its target from the advDistribution selection,
                    // not from this data.
                    if (this.IsRosterListNode(advDistribution.SelectedNode))
                    {
                        this.advRoster.DoDragDrop(sender, DragDropEffects.Copy);
                    }
                    else
                    {
                        this.advRoster.DoDragDrop(sender, DragDropEffects.Move);
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void advDistribution_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.Clicks == 1)
                {
                    System.Drawing.Point lPoint = new System.Drawing.Point(e.X, e.Y);

                    DevComponents.AdvTree.Node lNode = advDistribution.GetNodeAt(lPoint);
                    if (lNode != null)
                    {
                        // SetDistributionListRightMeunState receives the node under the pointer,
                        // or null over empty space, before the menu opens at the converted screen
                        // point.
                        this.SetDistributionListRightMeunState(lNode);
                        biDistributionListRight.PopupMenu(advDistribution.PointToScreen(lPoint));                       
                    }
                    else
                    {
                        this.SetDistributionListRightMeunState(null);
                        biDistributionListRight.PopupMenu(advDistribution.PointToScreen(lPoint));
                    }
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void biParticipantRightMovetoDistributionList_Click(object sender, EventArgs e)
        {

        }

        private void advDistribution_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-click renames only ordinary lists. A roster list node is left unchanged.
                if (!this.IsRosterListNode(advDistribution.SelectedNode))
                {
                    this.biDistributionListRename_Click(sender, e);
                }
            
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        //在右侧列表中添加新建按钮选项
        private void PopupParticipantNewMenu(Point p)
        {
            // Hides every participant item except New, then shows the menu at p, which is read as
            // an advRoster client point.
            biParticipantRightEdit.Visible = false;
            biParticipantRightAddtoDistributionList.Visible = false;
            biParticipantRightMovetoDistributionList.Visible = false;
            biParticipantRightRemoveFromDistributionList.Visible = false;
            biParticipantRightDelete.Visible = false;
            biParticipantRightNew.Visible = true;

            biParticipantRight.PopupMenu(advRoster.PointToScreen(p));
        }

        private void plHidden_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.Clicks == 1)
                {
                    // A single right click on this panel opens the same New-only menu as empty
                    // roster space.
                    PopupParticipantNewMenu(new System.Drawing.Point(e.X, e.Y));
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void lblInfomation_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.Clicks == 1)
                {
                    // Same New-only menu as plHidden_MouseDown, opened from the information label.
                    PopupParticipantNewMenu(new System.Drawing.Point(e.X, e.Y));
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components. It is disposed only on an explicit
            // dispose, before the base form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
