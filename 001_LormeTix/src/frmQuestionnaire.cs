/*
 * Edits one survey or announcement in a modal dialog with three tabs: the general text, body and
 * attachments; the pages and fields in a two-level tree; and the member roster in a grid bound to
 * dtMember, whose key is Email. A caller opens it through ShowNewSurvey, ShowEditSurvey or
 * ShowSendSurvey. Each stores the survey, the roster data set and the save and send delegates, and
 * Load then copies everything into the controls. Edits set mblnNeedSave, which drives the Save
 * button, plus mblnSurveyChange or mblnRosterChange, and SetSurveyInfo reads the button and these
 * flags to decide which parts of the survey to rewrite. Saving or sending then publishes a copy of
 * the roster to DataMemberTable and hands the survey to the matching delegate.
 */
#pragma warning restore 1591

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

using DevComponents.DotNetBar;


namespace LormeTix

{
	public partial class frmQuestionnaire : Office2007Form
	{

		/// <summary>
		/// Collects each Field as it is loaded or added through winAddfield. The field list that
		/// SetSurveyInfo writes back is rebuilt from the tree node tags, not from this list.
		/// </summary>
		private ArrayList maryFieldList = new ArrayList();
		private ArrayList marySendMailList= new ArrayList();
		/// <summary>
		/// Roster data supplied by the caller. FillRosterGridView fills blank Status and Mode cells
		/// in its first table in place, then merges that table into dtMember, the table the grid is
		/// bound to.
		/// </summary>
		private DataSet mobjDataSet= new DataSet();
		private DataTable mobjDataTable = new DataTable();
		/// <summary>
		/// Emails to check in send mode; they are applied the first time the roster tab is shown.
		/// </summary>
		private ArrayList maltSelectedEmailList = new ArrayList();
		/// <summary>
		/// The survey being edited. Load reads it into the controls, SetSurveyInfo writes edits
		/// back into it, and this same object is passed to the save or send delegate.
		/// </summary>
		private Servey mobjServey;
		/// <summary>
		/// Path of the last imported HTML body; FixPath resolves relative image paths against its
		/// folder.
		/// </summary>
		private string mstrEmailBodyFile = "";
		/// <summary>
		/// Dirty flag that SetApplyButtonStatus mirrors into btnSave.Enabled. SetSurveyInfo and
		/// FormClosing test the button rather than this flag, so the button state decides whether
		/// edits are written and whether the close prompt appears.
		/// </summary>
		private bool mblnNeedSave;
		/// <summary>
		/// True while Load runs, so the TextChanged, CheckedChanged and combo handlers fired by
		/// filling the controls do not mark the form dirty.
		/// </summary>
		private bool mblnLoad;
		/// <summary>
		/// Set by edits to the subject, instruction, anonymous option and the page and field tree.
		/// SetSurveyInfo rewrites those parts of the survey only when it is true, and also copies
		/// it to FieldChange.
		/// </summary>
		private bool mblnSurveyChange;
		/// <summary>
		/// Set by any roster add, edit, delete or mode change. It gates the rebuild of RosterList
		/// in SetSurveyInfo and is copied to RosterChange.
		/// </summary>
		private bool mblnRosterChange;
		/// <summary>
		/// Called with the survey after a plain save; mdelegateSend is called instead when sending.
		/// </summary>
		private Utils.delegateApplyQuestion mdelegateSave;
		private Utils.delegateApplyQuestion mdelegateSend;

		/// <summary>
		/// True while DeleteRoster removes rows, so SetButtonEnabled ignores the grid updates in
		/// between. The finally block resets it and refreshes the buttons once.
		/// </summary>
		private bool mIsDeleting = false;
		/// <summary>
		/// Set by the constructor to the most recently created instance and not cleared anywhere in
		/// this class.
		/// </summary>
		public static frmQuestionnaire pCurrentWin = null;


		/// <summary>
		/// Records how the dialog was opened, which picks the starting tab and whether the type
		/// combo can be changed. NewSurvey turns into EditSurvey after the first successful save or
		/// send, so later saves treat the survey as existing.
		/// </summary>
		private enum OperateType{ 
			NewSurvey,
			EditSurvey,
			SendSurvey
		}
		private OperateType mOperateType;
		/// <summary>
		/// Subscribes to the editor's Changed event after InitializeComponent, because the editor
		/// instance is only created there.
		/// </summary>
		public frmQuestionnaire()
		{
			pCurrentWin =this;
			InitializeComponent();

			webBrowserEmailBody.Changed += new EventHandler(webBrowserEmailBody_Changed);
		}

		/// <summary>
		/// Marks the form dirty on any edit of the HTML body. Unlike the text box handlers it does
		/// not consult mblnLoad, and it swallows any exception.
		/// </summary>
		private void webBrowserEmailBody_Changed(object sender, EventArgs e)
		{
			try
			{
				mblnNeedSave = true;
				SetApplyButtonStatus();
			}
			catch { }
		}
		/// <summary>
		/// Stores the survey, roster data and both delegates, then shows the dialog modally and
		/// returns only after the form closes. Load dereferences mobjServey, so the form must be
		/// opened through this method or one of its two siblings rather than by ShowDialog alone.
		/// </summary>
		public void ShowNewSurvey(Servey aobjServey, DataSet aobjDataSet ,Utils.delegateApplyQuestion delegateApply, Utils.delegateApplyQuestion delegateSend)
		{
			this.mobjServey = aobjServey;
			this.mobjDataSet = aobjDataSet;
			this.mdelegateSave = delegateApply;
			this.mdelegateSend = delegateSend;

			this.mOperateType = OperateType.NewSurvey;
			
			this.ShowDialog();	
		}

		/// <summary>
		/// Same as ShowNewSurvey, except that Load shows the fixed type label instead of the combo
		/// and the general tab opens on an existing survey.
		/// </summary>
		public void ShowEditSurvey(Servey aobjServey, DataSet aobjDataSet, Utils.delegateApplyQuestion delegateApply, Utils.delegateApplyQuestion delegateSend)
		{
			this.mobjServey = aobjServey;
			this.mobjDataSet = aobjDataSet;
			this.mdelegateSave = delegateApply;
			this.mdelegateSend = delegateSend;
			this.mOperateType = OperateType.EditSurvey;
			
			this.ShowDialog();	
		}
	
		/// <summary>
		/// Send mode opens on the roster tab. altSeletedEmailList names the members to check once
		/// that tab first appears.
		/// </summary>
		public void ShowSendSurvey(Servey aobjServey, DataSet objDataSet, Utils.delegateApplyQuestion delegateApply, Utils.delegateApplyQuestion delegateSend, ArrayList altSeletedEmailList)
		{
			this.mobjServey = aobjServey;
			this.mobjDataSet = objDataSet;
			this.mdelegateSave = delegateApply;
			this.mdelegateSend = delegateSend;
			this.maltSelectedEmailList = altSeletedEmailList;

			this.mOperateType = OperateType.SendSurvey;
			
			this.ShowDialog();	
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
		    try
			{
				// SaveSurveyToExcel must run while btnSave is still enabled, because SetSurveyInfo
				// copies the edits only in that state; the button is disabled only after the save.
				SaveSurveyToExcel();

				//no new survey any next save is edit
				if(mOperateType == OperateType.NewSurvey)
				{
					mOperateType = OperateType.EditSurvey;
				}

				// Clearing the flags after a successful save means the next save writes only what
				// changes from here on, and FormClosing no longer prompts. If the save throws,
				// every flag stays set and the error is shown.
				mblnSurveyChange = false;
				mblnRosterChange = false;
				mblnNeedSave = false;

				btnSave.Enabled = false;
			}
			catch (Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

        /// <summary>
        /// Writes the current edits into the survey, then publishes the roster and calls the save
        /// delegate. The type combo is hidden first, so after the first save the survey type can no
        /// longer be changed and the label shows the chosen type.
        /// </summary>
        private void SaveSurveyToExcel()
        {
            SetSurveyInfo();

            SetCooWireTypeEnabled(false);
            // The old shared table is emptied before the reference is swapped for an independent
            // copy of dtMember, and AcceptChanges marks every copied row unchanged.
            DataMemberTable.mdtMember.Clear();
            DataMemberTable.mdtMember = dtMember.Copy();
            DataMemberTable.mdtMember.AcceptChanges();

            mdelegateSave(mobjServey);
            DisplaySurveyURL();
        }

        /// <summary>
        /// Shows the link and the copy icon only when the survey carries a non-empty app URL. The
        /// link is the URL with "JoinSurvey?ExcelID=" and the survey id appended directly, so a
        /// base of U and id 7 give UJoinSurvey?ExcelID=7; the base must already end with its own
        /// separator.
        /// </summary>
        private void DisplaySurveyURL()
        {
            bool blnHavingURL = (mobjServey.GoogleAppURL.Length != 0);
            linkLabelSurveyURL.Visible = blnHavingURL;
            rImageSurveyURL.Visible = blnHavingURL;
            if (blnHavingURL)
            {
                linkLabelSurveyURL.Text = mobjServey.GoogleAppURL + "JoinSurvey?ExcelID=" + mobjServey.SurveyID;
            }
        }

		/// <summary>
		/// Same steps as SaveSurveyToExcel plus SaveSendEmail, which records the checked emails
		/// before the send delegate runs.
		/// </summary>
		private void SaveSurveyToExcelAndSend()
		{
			SetSurveyInfo();

            SetCooWireTypeEnabled(false);
			DataMemberTable.mdtMember.Clear();
			DataMemberTable.mdtMember = dtMember.Copy();
			DataMemberTable.mdtMember.AcceptChanges();

			SaveSendEmail();
			mdelegateSend(mobjServey);
            DisplaySurveyURL();
		}


		private void btnDelAttach_Click(object sender, System.EventArgs e)
		{
			try
			{
				DeleteAttach();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Deletes the selected node. A top-level node is a page: a confirmation form offers to
		/// move its fields to a neighbouring page before the page goes, and cancelling there stops
		/// the delete. A field only needs a yes/no answer.
		/// </summary>
		private void DeleteField()
		{
			if(advTreeField.SelectedNodes.Count == 0)
			{
				return;
			}

			DevComponents.AdvTree.Node objNodeBeDeleted = advTreeField.SelectedNode;

            bool blnIsDeletePage = (objNodeBeDeleted.Parent == null);
			if(blnIsDeletePage)
			{
                bool blnIsFirstPage = ( objNodeBeDeleted.PrevNode == null);
                bool blnIsLastPage = (objNodeBeDeleted.NextNode == null);

                frmDeletePageConfirmation frmDeletePage = new frmDeletePageConfirmation();
                // The first and last flags are passed so the confirmation form knows which
                // neighbouring pages exist.
                RosterSystem.DeletePageOption mDeletePageOption = frmDeletePage.ShowDeletePage(blnIsFirstPage, blnIsLastPage);
                
                if(frmDeletePage.DialogResult == DialogResult.Cancel)
                {
                    return;
                }

                if (mDeletePageOption == RosterSystem.DeletePageOption.MoveFieldPrevPage)
                {
                    // The receiving page is expanded so the moved fields are visible. Taking
                    // Nodes[0] each time with PrevPage, which appends to the end of the previous
                    // page, keeps the order: fields a, b become the last two fields of that page,
                    // a before b.
                    objNodeBeDeleted.PrevNode.Expand();
                    while (objNodeBeDeleted.Nodes.Count != 0)
                    {
                        DevComponents.AdvTree.Node objNodeField = objNodeBeDeleted.Nodes[0];
                        MoveTreeNode(objNodeField, MoveOptions.PrevPage);
                    }
                }
                else if (mDeletePageOption == RosterSystem.DeletePageOption.MoveFieldNextPage)
                {
                    // Here the loop takes the last field, and NextPage inserts at index 0 of the
                    // next page, so the order is kept too: b is inserted first, then a in front of
                    // it.
                    objNodeBeDeleted.NextNode.Expand();
                    while (objNodeBeDeleted.Nodes.Count != 0)                    
                    {
                        DevComponents.AdvTree.Node objNodeField = objNodeBeDeleted.LastNode;
                        MoveTreeNode(objNodeField, MoveOptions.NextPage);
                    }
                }
			}
			else if(Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0125"))==DialogResult.No )
			{
				return;
			}

            // Any fields not moved away are removed together with their page. Pages are named by
            // position, so the remaining pages are renamed afterwards.
            objNodeBeDeleted.Remove();
			if(blnIsDeletePage)
			{
				AdjustPageListName();	
			}

			mblnNeedSave = true;
			mblnSurveyChange = true;
			this.SetApplyButtonStatus();
		}

		private void DeleteAttach()
		{
			//get the max selected index
			int maxSelectedIndex = 0;
			// Walks from the end and removes only the last selected item; the list allows a single
			// selection. The item that slid into the same index is then selected, or the new last
			// item if the removed one was last. Example: of three items, removing index 0 selects
			// the new index 0, and removing index 2 selects index 1.
			for (int i=lstAttachment.Items.Count-1;i>=0;i--)
			{
				if (lstAttachment.Items[i].Selected)
				{
					lstAttachment.Items.RemoveAt(i);
					maxSelectedIndex = i;
					break;
				}
			}
			if (lstAttachment.Items.Count>0)
			{
				if (lstAttachment.Items.Count-1>maxSelectedIndex)
					lstAttachment.Items[maxSelectedIndex].Selected =true;
				else lstAttachment.Items[lstAttachment.Items.Count-1].Selected=true;
			}

			SetAttachButtonEnabled();

			mblnNeedSave = true;
			this.SetApplyButtonStatus();
		}

		/// <summary>
		/// Opens a multi-select dialog and appends each chosen file's full path to the list.
		/// SetSurveyInfo later builds the attachment string from these item texts.
		/// </summary>
		private void AddAtachment()
		{
			// Set filter for file extension and default file extension 
			OpenFileDialog dlgAttach = new OpenFileDialog();
			dlgAttach.Filter = "All Files(*.*)|*.*";
			dlgAttach.Multiselect= true;

			if(dlgAttach.ShowDialog() == DialogResult.OK)
			{
				for(int i=0 ;i<=dlgAttach.FileNames.Length-1; i++)
				{
					lstAttachment.Items.Add(dlgAttach.FileNames[i].ToString());
				}
				mblnNeedSave = true;
				this.SetApplyButtonStatus();
			}
		}

		private void btnAddAttach_Click(object sender, System.EventArgs e)
		{
			try
			{
				AddAtachment();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void lstAttachment_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Delete)
				{
					DeleteAttach();				
				}
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}			
		}
		
		/// <summary>
		/// Opens the field editor with the lower-cased names of every existing field, gathered by
		/// GetFiledsName across all pages.
		/// </summary>
		private void AddField()
		{
			frmQuestionnaireField frmField = new frmQuestionnaireField();
            ArrayList aryFiledsName = GetFiledsName();
            frmField.Display(Utils.GetMessage("MT_0192") , null , false , aryFiledsName);
		}

		/// <summary>
		/// Adds field under a page chosen from the current selection: the selected page, the page
		/// of the selected field, or a new page appended at the end when nothing is selected. The
		/// new node becomes the selection and the form is marked as having survey changes.
		/// </summary>
		public void winAddfield(Field field)
		{
			DevComponents.AdvTree.Node selectNode = advTreeField.SelectedNode;
			if (selectNode == null)
			{
				selectNode = AddTreePageNode(advTreeField);
			}
			if (selectNode == null)
			{
				return;
			}
			// When a field is selected, its parent page is the target. The new field is appended
			// at the end of that page, not next to the selected field.
			if(selectNode.Tag is Field)
			{
				selectNode = selectNode.Parent;
			}
			
			DevComponents.AdvTree.Node node = this.AddTreeFieldNode(selectNode, field);
			node.Tag = field;
			advTreeField.SelectedNode = node;

			maryFieldList.Add(field);

			mblnNeedSave = true;
			this.mblnSurveyChange = true;
			this.SetApplyButtonStatus();
		}

        /// <summary>
        /// Reads only the two tree levels, pages and their fields, and lower-cases each field
        /// title. Example: fields "Name" and "AGE" give name and age.
        /// </summary>
        private ArrayList GetFiledsName()
        {
            ArrayList aryName = new ArrayList();

            for (int i = 0; i < advTreeField.Nodes.Count; i++)
            {
                DevComponents.AdvTree.Node node = advTreeField.Nodes[i];

                foreach(DevComponents.AdvTree.Node childNode in node.Nodes)
                {
                    aryName.Add(childNode.Text.ToLower());
                }
            }
            return aryName;
        }

		private void btnAddField_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.AddField();				
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		private void btnDelField_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.DeleteField();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		private void advTreeField_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if (e.KeyCode == Keys.Delete)
				{
					DeleteField();				
				}
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Close raises FormClosing, which asks whether to save while Save is still enabled.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

        /// <summary>
        /// Replaces the shared send list with the emails of every checked row, including rows
        /// hidden by the grid filter.
        /// </summary>
        private void SaveSendEmail()
        {
            DataMemberTable.marySendMailList.Clear();
            DataRow[] drSelected = dtMember.Select("Checked=1");
            foreach(DataRow dr in drSelected)
            {
                DataMemberTable.marySendMailList.Add(dr["Email"].ToString());
            }
        }

		private void InitRosterCategoryColumn()
		{
            advTreeSelectRoster.Columns[0].Text = Utils.GetMessage("MT_0191");
		}

		private void InitFieldColumn()
		{
			advTreeField.Columns[0].Text = Utils.GetMessage("MT_0113");
			advTreeField.Columns[1].Text = Utils.GetMessage("MT_0114");
			advTreeField.Columns[2].Text = Utils.GetMessage("MT_0092");		
		}

		/// <summary>
		/// Rebuilds the filter tree. Each node's Tag is the key that
		/// advTreeSelectRoster_AfterNodeSelect switches on, and its text is the localized message
		/// for that key. The two error subtypes are children of the error node.
		/// </summary>
		private void FillRosterSelectTree()
		{
			advTreeSelectRoster.BeginUpdate();
			advTreeSelectRoster.Nodes.Clear();

			AddTreeNode(advTreeSelectRoster.Nodes, "Roster_Select_All", Utils.GetMessage("Roster_Select_All"));
			AddTreeNode(advTreeSelectRoster.Nodes, "Roster_Select_Unsent", Utils.GetMessage("Roster_Select_Unsent"));
            DevComponents.AdvTree.Node objUnReceiveNode = AddTreeNode(advTreeSelectRoster.Nodes, "Roster_Select_Unreceived", Utils.GetMessage("Roster_Select_Unreceived"));

			DevComponents.AdvTree.Node objErrorNode = AddTreeNode(advTreeSelectRoster.Nodes, "Roster_Select_Error", Utils.GetMessage("Roster_Select_Error"));
			DevComponents.AdvTree.Node objReceiveErrorNode = AddTreeNode(objErrorNode.Nodes, "Roster_Select_Error_Receive" ,Utils.GetMessage("Roster_Select_Error_Receive"));
			DevComponents.AdvTree.Node objSendErrorNode = AddTreeNode(objErrorNode.Nodes, "Roster_Select_Error_Send" ,Utils.GetMessage("Roster_Select_Error_Send"));

            // Announcements hide the unreceived node and both error subtype nodes, leaving only
            // all, unsent and the error parent visible.
            if (mobjServey.SurveyType == SurveyType.Announcement)
            {
                objUnReceiveNode.Visible = false;
                objReceiveErrorNode.Visible = false;
                objSendErrorNode.Visible = false;
            }

			advTreeSelectRoster.ExpandAll();
			advTreeSelectRoster.EndUpdate();
		}

		private DevComponents.AdvTree.Node AddTreeNode(DevComponents.AdvTree.NodeCollection nodes, string strTag, string strText)
		{
			DevComponents.AdvTree.Node objNode = new DevComponents.AdvTree.Node();
			objNode.Tag = strTag;
			objNode.Text = strText;
			nodes.Add(objNode);
            
			return objNode;
		}

		/// <summary>
		/// Fills blanks in the caller's first roster table before merging it into dtMember. An
		/// empty Status becomes the unsent text, and an empty Mode becomes the default mode, except
		/// for rows whose email contains Anonymous. Without a data set it returns and leaves
		/// dtMember untouched.
		/// </summary>
		private void FillRosterGridView()
		{
            if (mobjDataSet == null)
            {
                return;
            }
			string strStatusUnSent = Utils.GetMessage("Roster_Status_UnSent");
            DataRow[] drs = mobjDataSet.Tables[0].Select("Status is null or Status=''");
			foreach(DataRow dr in drs)
			{
				dr["Status"] = strStatusUnSent;
			}
			
			string strDefaultMode = RosterSystem.GetDefaultModeText();
            drs = mobjDataSet.Tables[0].Select("(Mode is null or Mode='') and Email NOT LIKE '%Anonymous%'");
			foreach (DataRow dr in drs)
			{
				dr["Mode"] = strDefaultMode;
			}

            try
            {
                // preserveChanges is true and unknown columns are ignored. A merge failure is
                // shown, and the grid opens with the part of the data that merged rather than
                // failing to load.
                dtMember.Merge(mobjDataSet.Tables[0], true, MissingSchemaAction.Ignore);
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
            // Runs even after a failed merge, so every row in dtMember starts out unchanged.
            dtMember.AcceptChanges();

		}

		/// <summary>
		/// Loads the controls from the survey in a fixed order. mblnLoad stays true throughout, so
		/// the change handlers fired while the controls are filled do not enable Save.
		/// </summary>
		private void frmQuestionnaire_Load(object sender, System.EventArgs e)
		{
			try
			{
				mblnLoad = true;

				this.LoadInfomation();

				SetFieldButtonTooltip();

				this.InitRosterCategoryColumn();
				this.InitFieldColumn();
				
				this.LoadFieldList();
                // Selecting the first page raises SelectedIndexChanged, which sets the field and
                // move buttons for that page.
                if (advTreeField.Nodes.Count > 0)
                {
                    advTreeField.SelectedIndex = 0;
                }

				// Headers are set before the data arrives. The filter tree is filled after the
				// merge, so a node selection filters rows that are already loaded.
				this.InitRosterColumn();
				this.FillRosterGridView();
				this.FillRosterSelectTree();

				dgvRoster.Refresh();

				// Choosing the roster tab raises SelectedTabChanged. That handler applies the
				// first filter node and, in send mode, checks the preselected emails, all before
				// Load finishes.
				if (mOperateType == OperateType.NewSurvey || mOperateType == OperateType.EditSurvey)
				{
					tabControl1.SelectedTab = tabItemGeneral;
				}
				else if(mOperateType == OperateType.SendSurvey)
				{
					tabControl1.SelectedTab = tabItemRoster;
				}

				// When an existing announcement is opened, the auto-fill checkbox is hidden and
				// the tab control is stretched into the space it used.
				if((mOperateType!=OperateType.NewSurvey)&&(mobjServey.SurveyType != SurveyType.New))
				{
					SetAnonymousSurveyVisable(false);
					SetTabControlHeight();
				}
                // Only a new survey can still pick its type; in every other mode the fixed label
                // is shown instead of the combo.
                SetCooWireTypeEnabled(mOperateType == OperateType.NewSurvey);
                DisplaySurveyURL();
				dgvRoster.Sort(EmailColumn, System.ComponentModel.ListSortDirection.Ascending);

				mblnLoad = false;
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		/// <summary>
		/// Sets the tab control height so that its bottom edge sits 40 pixels above the Help
		/// button; with Help at top 500 the height becomes 460.
		/// </summary>
		private void SetTabControlHeight()
		{
			tabControl1.Height = this.btnHelp.Top - 40;
		}

        /// <summary>
        /// Shows either the type combo or the fixed type label. For a new survey the label text
        /// follows the current SurveyType, which SetSurveyInfo has already set from the combo when
        /// this is called during a save.
        /// </summary>
        private void SetCooWireTypeEnabled(bool ablnEnabled)
        {
            comboBoxCooWireType.Visible = ablnEnabled;
            labelCooWireTypeText.Visible = !ablnEnabled;

            if (mOperateType == OperateType.NewSurvey)
            {
                if (mobjServey.SurveyType == SurveyType.New)
                {
                    labelCooWireTypeText.Text = Utils.GetMessage("CooWire_Type_Survey");
                }
                else
                {
                    labelCooWireTypeText.Text = Utils.GetMessage("CooWire_Type_Announcement");
                }
            }
        }

		/// <summary>
		/// MT_0132 holds the grid headers separated by semicolons, applied to the columns in order:
		/// Checked, Email, Name, Status, Mode. For example, a text A;B;C sets only the first three
		/// headers.
		/// </summary>
		private void InitRosterColumn()
		{
			string strHeader = Utils.GetMessage("MT_0132");
            string[] aryHeader = strHeader.Split(';');
			for (int i = 0; i < aryHeader.Length; i++)
			{
				dgvRoster.Columns[i].HeaderText = aryHeader[i];
			}
		}

		private void SetApplyButtonStatus()
		{
			this.btnSave.Enabled = mblnNeedSave;
		}

		/// <summary>
		/// The edit, delete and mode buttons need at least one row visible through the current
		/// filter. While a delete is in progress the call does nothing.
		/// </summary>
		private void SetButtonEnabled()
		{
			if (mIsDeleting)
				return;

			bool DataExist = (dgvRoster.Rows.Count > 0);

			btnEdit.Enabled = DataExist;
			btnDelRoster.Enabled =DataExist;
			btnSetupMode.Enabled = DataExist;
		}

		/// <summary>
		/// Fills the general tab from the survey. For a new survey the combo items get their
		/// localized text and the HTML body gets the default announcement text, which the
		/// announcement branch then replaces with the stored description.
		/// </summary>
		private void LoadInfomation()
		{
			this.txtSubject.Text = mobjServey.Subject;

			if(mOperateType == OperateType.NewSurvey)
			{
				comboItemSurvey.Text = Utils.GetMessage("CooWire_Type_Survey");
				comboItemAnnouncement.Text = Utils.GetMessage("CooWire_Type_Announcement");
				this.webBrowserEmailBody.DocumentText = GetDefaultAnnouncementBody();
			}
			
			if(mobjServey.SurveyType == SurveyType.New)
			{
				this.txtDescription.Text= mobjServey.Description;
				this.txtInstruction.Text = mobjServey.Instruction;
				this.labelCooWireTypeText.Text = Utils.GetMessage("CooWire_Type_Survey");
				this.comboBoxCooWireType.SelectedItem = comboItemSurvey;

				// The checkbox shows the inverse of the survey's Anonymous flag, and SetSurveyInfo
				// inverts it back.
				this.chkxAutoFillParticipant.Checked = !mobjServey.Anonymous;
			}
			else
			{
				this.webBrowserEmailBody.DocumentText = mobjServey.Description;
				this.labelCooWireTypeText.Text = Utils.GetMessage("CooWire_Type_Announcement");
				this.comboBoxCooWireType.SelectedItem = comboItemAnnouncement;
			}

			// Attachments are stored as paths each followed by ';', as SetSurveyInfo writes them.
			// Empty entries are dropped, so "a;b;" loads as two items.
			string[] strAttachments = mobjServey.Attachments.Split(new char[] {';'},StringSplitOptions.RemoveEmptyEntries);
			lstAttachment.Items.Clear();
			for (int i=0;i<strAttachments.Length;i++)
			{
				lstAttachment.Items.Add (strAttachments[i].ToString());
			}

		}

		/// <summary>
		/// Creates PageCount page nodes first, keyed by page numbers 1 to PageCount, then places
		/// each field under the page its PageNo names. A field whose PageNo has no page node is not
		/// shown: with PageCount 2, a field on page 3 is skipped. Drawing is suspended between
		/// BeginUpdate and EndUpdate.
		/// </summary>
		private void LoadFieldList()
		{
			Hashtable hashTable = new Hashtable();
			DevComponents.AdvTree.Node pageNode = null;
            advTreeField.BeginUpdate();//do not DRAW 

            advTreeField.Nodes.Clear();
			int intPageNo;
			for (intPageNo = 1; intPageNo <= mobjServey.PageCount; intPageNo++)
			{
				pageNode = AddTreePageNode(advTreeField);
				hashTable.Add(intPageNo, pageNode);
			}
			
			int pageNo;
			DevComponents.AdvTree.Node fieldNode;
			foreach(Field field in mobjServey.FieldList)
			{
				pageNo = field.PageNo;
				if (hashTable.ContainsKey(pageNo))
				{
					pageNode = (DevComponents.AdvTree.Node)hashTable[pageNo];
					fieldNode = AddTreeFieldNode(pageNode, field);
					fieldNode.Tag = field;
					maryFieldList.Add(field);
				}
			}
            this.ExpandAllField();
            advTreeField.EndUpdate();
		}

		/// <summary>
		/// Appends a page at the end; the index passed is the current page count.
		/// </summary>
		private DevComponents.AdvTree.Node AddTreePageNode(DevComponents.AdvTree.AdvTree parent)
		{
			return this.AddTreePageNode(parent , parent.Nodes.Count);
		}

		/// <summary>
		/// Inserts a page node at index and selects it. The name comes from index+1, so a page
		/// inserted in the middle shares its name with the page after it until AdjustPageListName
		/// renumbers them. The style is looked up by the name StylePage registered in the designer.
		/// </summary>
		private DevComponents.AdvTree.Node AddTreePageNode(DevComponents.AdvTree.AdvTree parent, int index)
		{
			DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
			node.Text = this.GetPageName(index+1);
			node.Style = advTreeField.Styles["StylePage"];
            node.Image = Properties.Resources.Page;
			
			parent.Nodes.Insert(index,node);
            parent.SelectedNode = node;

			return node;
		}

		/// <summary>
		/// Appends a field node whose extra cells follow the column order title, format, default
		/// value. The caller sets Tag to the Field, which SetSurveyInfo and EditField read back.
		/// </summary>
		private DevComponents.AdvTree.Node AddTreeFieldNode(DevComponents.AdvTree.Node parent, Field field)
		{
			DevComponents.AdvTree.Node node = new DevComponents.AdvTree.Node();
			node.Text = field.Name;
			node.Cells.Add(new DevComponents.AdvTree.Cell(field.GetTypeName()));
			node.Cells.Add(new DevComponents.AdvTree.Cell(field.GetDefaultValueFormated()));

			node.Style = advTreeField.Styles["StyleField"];
			node.Image = field.GetTypeImage();

			parent.Nodes.Add(node);
			return node;
		}
        
		/// <summary>
		/// Opens the field editor on the Field stored in the selected node's Tag. The cast expects
		/// a field node: btnEditField is enabled only for fields, and the double-click handler
		/// checks that button first.
		/// </summary>
		private void EditField()
		{
			if (advTreeField.SelectedNodes.Count == 0)
			{
				return;
			}
            
			frmQuestionnaireField frmField = new frmQuestionnaireField();
            ArrayList aryFiledsName = GetFiledsName();
			Field field = (Field)advTreeField.SelectedNode.Tag;
            frmField.Display(Utils.GetMessage("MT_0193") , field , true , aryFiledsName);
		}

		/// <summary>
		/// Refreshes the title, format and default cells and the icon of the first selected node
		/// from field, then marks the survey changed. The node's Tag is left as it is.
		/// </summary>
		public void winEditField(Field field)
		{
			DevComponents.AdvTree.Node objNodeTreeField = advTreeField.SelectedNodes[0];
			if (objNodeTreeField == null)
			{
				return;
			}

			objNodeTreeField.Text = field.Name;
			objNodeTreeField.Cells[1].Text = field.GetTypeName();
			objNodeTreeField.Cells[2].Text = field.GetDefaultValueFormated();

			objNodeTreeField.Image = field.GetTypeImage();

			this.mblnNeedSave = true;
			this.mblnSurveyChange = true;
			this.SetApplyButtonStatus();
		}

		private void btnEditField_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.EditField();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		/// <summary>
		/// Copies the form into mobjServey. The two change flags are always copied; everything else
		/// is written only while Save is enabled, that is, when there are unsaved edits.
		/// </summary>
		private void SetSurveyInfo()
		{
			mobjServey.RosterChange =this.mblnRosterChange;
			mobjServey.FieldChange =this.mblnSurveyChange;


			if (!btnSave.Enabled)
				return;

			// The combo decides the type. A survey takes its description from the plain text box,
			// and an announcement takes the HTML editor's document.
			if (comboBoxCooWireType.SelectedItem == comboItemSurvey)
			{
				mobjServey.SurveyType = SurveyType.New;
				mobjServey.Description=this.txtDescription.Text.Trim();
			}
			else
			{
				mobjServey.SurveyType = SurveyType.Announcement;
				mobjServey.Description=this.webBrowserEmailBody.DocumentText;
			}

			// Each path is followed by ';', so two attachments a and b give "a;b;", the form that
			// LoadInfomation splits again.
			string strAttachment = "";
			for (int i=0;i<lstAttachment.Items.Count;i++)
			{
				strAttachment+=lstAttachment.Items[i].Text.ToString()+";";
			}
			mobjServey.Attachments = strAttachment;
			// Subject, instruction, the anonymous flag and the field list are rewritten only when
			// survey content changed. An edit to the description alone writes just the description
			// and the attachments above.
			if(mblnSurveyChange)
			{
				mobjServey.Subject=this.txtSubject.Text.Trim();
				mobjServey.Instruction =this.txtInstruction.Text.Trim();

				mobjServey.Anonymous = !chkxAutoFillParticipant.Checked;

				// Rebuilds the field list in tree order and renumbers PageNo from each page's
				// position, so fields under the second page get PageNo 2. An announcement keeps no
				// pages or fields.
				if (mobjServey.SurveyType == SurveyType.New)
				{
					int pageCount = advTreeField.Nodes.Count;
					mobjServey.PageCount = pageCount;
					mobjServey.FieldList.Clear();
					for (int i=0;i<pageCount;i++)
					{
						DevComponents.AdvTree.Node mainNode= advTreeField.Nodes[i];
						foreach(DevComponents.AdvTree.Node node in mainNode.Nodes)
						{
							Field field = (Field)node.Tag;
							field.PageNo = i+1;
							mobjServey.FieldList.Add(field);
						}
					}
				}
				else
				{
					mobjServey.PageCount = 0;
					mobjServey.FieldList.Clear();
				}
			}		

			mobjServey.RosterChange = this.mblnRosterChange;
			// Rebuilds the roster list from every row in dtMember, including rows hidden by the
			// grid filter. An empty Status becomes the unsent text and an empty Mode the default
			// mode; any other Mode is converted from its displayed text to the stored value.
			if (mblnRosterChange)
			{
                string strStatusUnSent = Utils.GetMessage("Roster_Status_UnSent");
				string strDefaultMode = RosterSystem.GetDefaultMode();
                mobjServey.RosterList.Clear();
				foreach(DataRow dr in dtMember.Rows)
				{
					Roster roster = new Roster();
					roster.Email = dr["Email"].ToString();
					roster.Name = dr["Name"].ToString();
                    string strStatus = dr["Status"].ToString();
                    if (strStatus.Length == 0)
                    {
                        roster.Status = strStatusUnSent;
                    }
                    else
                    {
                        roster.Status = strStatus;
                    }
					
                    string strMode = dr["Mode"].ToString();
					if (strMode.Length == 0)
					{
						roster.Mode = strDefaultMode ;						
					}
					else
					{
						roster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(strMode) ;
					}

					mobjServey.RosterList.Add(roster);
				}
			}
		}

		/// <summary>
		/// Adds one member from the new-member dialog unless dtMember already has that email. The
		/// lookup uses the trimmed, lower-cased address with single quotes doubled for the filter
		/// literal, so O'Neil is looked up as 'o''neil'.
		/// </summary>
		private void NewMember()
		{
			frmNewRoster frm = new frmNewRoster();
			Roster objRoster = frm.ShowNewRoster();
			
			if (frm.DialogResult == DialogResult.Cancel)
			{
				return;
			}

			string strEmail = objRoster.Email.Trim().ToLower();
            DataRow[] drFound = dtMember.Select("Email='" + strEmail.Replace("'", "''") + "'");
			if(drFound.Length > 0)
			{
                string strMessage = Utils.GetMessageFomatted("MT_0005", strEmail);
				Utils.ShowMessageInformation(strMessage);
			}
			else
			{
				ArrayList aryRoster = new ArrayList();
				aryRoster.Add(objRoster);
				this.AddRosterToListView(aryRoster);

				this.mblnRosterChange = true;
				this.mblnNeedSave = true;
				this.SetApplyButtonStatus();
			}

			// Selecting the first filter node applies its filter and clears every check mark. The
			// buttons are then refreshed for the new row count.
			advTreeSelectRoster.SelectedIndex = 0;
			SetButtonEnabled();						
		}

		private void btnNewRoster_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.NewMember();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}
		
		/// <summary>
		/// Deletes every checked row after a yes/no confirmation. When nothing is checked it only
		/// shows a message.
		/// </summary>
		private void DeleteRoster()
		{
            DataRow[] drSelected = dtMember.Select("Checked=1");
            int intSelected = drSelected.Length;
			if (intSelected == 0)
			{
				Utils.ShowMessageInformation(Utils.GetMessage("MT_0120"));
				return;
			}

			if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0118"))==DialogResult.No)
			{
				return;
			}

            try
            {
                mIsDeleting = true;

                // BeginLoadData and EndLoadData suspend notifications and constraints while the
                // rows are marked deleted. AcceptChanges then removes them from the table.
                dtMember.BeginLoadData();
				foreach (DataRow dr in drSelected)
				{
					dr.Delete();
				}
                dtMember.EndLoadData();
                dtMember.AcceptChanges();

				mblnNeedSave = true;
				this.mblnRosterChange = true;
				this.SetApplyButtonStatus();		
            }
            finally
            {
                // Runs even if the delete throws. It resets the flag and refreshes the buttons and
                // the count once, and it swallows its own errors so they cannot replace an
                // exception already in flight.
                try
                {
                    mIsDeleting = false;
                    SetButtonEnabled();
                    RefreshRosterLabelCount();
                }
                catch
                {
                }
            }
		}

		private void btnDelRoster_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.DeleteRoster();		
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		/// <summary>
		/// Runs a chain of checks and returns at the first one that fails: internet connection,
		/// trial limits when not activated, an Outlook account, a subject, existing attachment
		/// files and at least one checked member. Only then does it pick the mail path, save and
		/// send, and close the form.
		/// </summary>
		private void btnSendEmail_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!Utils.IsInternetConnected())
                {
                    Utils.ShowMessageWarning(Utils.GetMessage("MT_0160"));
                    return;
                }

                // When the product is not activated, the send count of the other surveys decides.
                // At 5 or more it shows the purchase form and stops. From 2 to 4 the trial survey
                // must already have been filled; if not, the user is offered the trial page and
                // the method returns whatever the answer, so sending needs another click. Below 2
                // there is no check.
                if (!Utils.CheckIsActived())
                {
                    int intCount = RosterSystem.GetSurveySendCountExceptID(mobjServey.SurveyID);
                    if (intCount >= 5)
                    {
                        frmTrialOvertoBuy frmOvertoBuy = new frmTrialOvertoBuy();
                        frmOvertoBuy.ShowDialog();
                        return;
                    }
                    else if (intCount >= 2)
                    {
                        bool blnHasFillTrialSurvey = RosterSystem.GetFillTrialSurveyStatus();
                        if (blnHasFillTrialSurvey == false)
                        {
                            if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("Trial_Over_Prompt")) == DialogResult.Yes)
                            {
                                frmBrowser frm = new frmBrowser();
                                bool blnOpenPage = frm.ShowTrialSurveyURL();
                                if (blnOpenPage)
                                {
                                    RosterSystem.SetFillTrialSurveyStatus(true);
                                }
                                else
                                {
                                    Utils.ShowMessageInformation(Utils.GetMessage("Trial_Cancel"));
                                }
                            }
                            return;
                        }
                    }
                }

                if (!Utils.HasAccountInOutlook())
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0198"));
                    return;
                }

                if (this.txtSubject.Text == string.Empty)
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0087"));
                    tabControl1.SelectedTabIndex = 0;
                    txtSubject.Focus();
                    return;
                }

                string nonExistentFile = this.CheckAttachment();
                if (nonExistentFile.Length > 0)
                {
                    // Drops the trailing ';' so the message lists the missing paths as "a;b"
                    // rather than "a;b;".
                    nonExistentFile = nonExistentFile.Substring(0, nonExistentFile.Length - 1);
                    string strMessage = Utils.GetMessageFomatted("MT_0119", nonExistentFile);
                    Utils.ShowMessageInformation(strMessage);
                    tabControl1.SelectedTabIndex = 0;
                    return;
                }

                bool blnIsMemberSelected = this.CheckMemberSelect();

                if (blnIsMemberSelected)
                {
                    EasyRosterLinkConfig config = new EasyRosterLinkConfig();
                    string strConfigMailMode = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.MailMode);
                    // A mail mode of "0", or an announcement chosen in the combo, uses the Outlook
                    // path. Announcements show the account form while DoNotShowThisAgain is "0",
                    // and Outlook must be running. Mode "2" asks about SMTP settings: Cancel
                    // stops, Yes opens the settings before sending, and No sends directly. Any
                    // other value goes straight to sending.
                    if ((strConfigMailMode == "0")
                        || (comboBoxCooWireType.SelectedItem == comboItemAnnouncement))
                    {
                        if (mobjServey.SurveyType == SurveyType.Announcement || comboBoxCooWireType.SelectedItem == comboItemAnnouncement)
                        {
                            string strDoNotShowThisAgain = config.GetConfigValue(EasyRosterLinkConfig.ConfigItem.DoNotShowThisAgain);
                            if (strDoNotShowThisAgain == "0")
                            {
                                frmOutlookAccounts frm = new frmOutlookAccounts();
                                if (frm.ShowDialog() == DialogResult.Cancel)
                                {
                                    return;
                                }
                            }
                        }
                        if (!Utils.IsProcessOpen("Outlook"))
                        {
                            Utils.ShowMessageInformation(Utils.GetMessage("MT_0157"));
                            return;
                        }
					} 
                    else if (strConfigMailMode == "2")
                    {
                        frmDialogBox frmDialog = new frmDialogBox();
                        DialogResult msgBoxResult = frmDialog.ShowQuestionConfigSMTP();

                        if (msgBoxResult == DialogResult.Cancel)
                        {
                            return;
                        }
                        else if (msgBoxResult == DialogResult.Yes)
                        {
                            frmConfig frm = new frmConfig();
                            frm.ShowDialog();
                        }
                    }

                    // After a successful send the flags are cleared and Save is disabled, so the
                    // Close below does not prompt.
                    SaveSurveyToExcelAndSend();

                    if (mOperateType == OperateType.NewSurvey)
                    {
                        mOperateType = OperateType.EditSurvey;
                    }

                    mblnSurveyChange = false;
                    mblnRosterChange = false;
                    mblnNeedSave = false;

                    btnSave.Enabled = false;

                    this.Close();
                }
                else
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0083"));
                    tabControl1.SelectedTab = tabItemRoster;
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

		/// <summary>
		/// Commits pending row values, then reports whether any row in dtMember is checked,
		/// including rows hidden by the filter.
		/// </summary>
		private bool CheckMemberSelect()
		{
			bool blnSelected = false;
            dtMember.AcceptChanges();
			foreach (DataRow dr in dtMember.Rows)
			{
				if((bool)dr["Checked"])
				{
					blnSelected =true;
					break;
				}
			}
			return blnSelected;
		}        

		/// <summary>
		/// Returns the paths that no longer exist, each followed by ';', or an empty string when
		/// every attachment exists.
		/// </summary>
		private string CheckAttachment()
		{
			string nonExist="";
			for (int i=0;i<lstAttachment.Items.Count;i++)
			{
				string strFilename = lstAttachment.Items[i].Text.ToString();
				if(! File.Exists(strFilename))
				{
					nonExist += strFilename + ";";
				}
			}
			return nonExist;
		}

		/// <summary>
		/// Subject edits count as survey changes, because SetSurveyInfo copies the subject only
		/// when mblnSurveyChange is set.
		/// </summary>
		private void txtSubject_TextChanged(object sender, EventArgs e)
		{
			if(!mblnLoad)
			{
				mblnNeedSave = true;
				this.mblnSurveyChange= true;
				this.SetApplyButtonStatus();
			}
		}

		private void txtInstruction_TextChanged(object sender, EventArgs e)
		{
			if(!mblnLoad)
			{
				mblnNeedSave = true;
				this.mblnSurveyChange= true;
				this.SetApplyButtonStatus();
			}
		}

		/// <summary>
		/// An edit to the description only enables Save; SetSurveyInfo writes the description
		/// whenever Save is enabled.
		/// </summary>
		private void txtDescription_TextChanged(object sender, EventArgs e)
		{
			if(!mblnLoad)
			{
				mblnNeedSave = true;
				this.SetApplyButtonStatus();
			}
		}

		private void advTreeField_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
                this.SetDataTabButttonStatus();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
            }

		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			try
			{
				Utils.OpenHelp();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void lstAttachment_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				SetAttachButtonEnabled();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}					
		}

		/// <summary>
		/// Imports members from a text file parsed by RosterSystem, and shows a message when
		/// nothing is found. The list form lets the user confirm or narrow the list, and only an OK
		/// result adds the rows and marks the roster changed.
		/// </summary>
		private void ImportMemberFromFile()
		{
			openFileDialogImport.FileName = "";
			openFileDialogImport.Filter = "Text Documents(*.txt)|*.txt";
			openFileDialogImport.Multiselect = false;
			if (openFileDialogImport.ShowDialog() == DialogResult.OK)
			{
				string filename = openFileDialogImport.FileName;
				ArrayList aryRoster = RosterSystem.GetUserListFromFile(filename);
				if (aryRoster.Count == 0)
				{
					Utils.ShowMessageInformation(Utils.GetMessage("MT_0101"));
					return;
				}

				if (aryRoster.Count > 0)
				{
					frmListImportRoster frm = new frmListImportRoster();
					aryRoster = frm.ShowImportList(aryRoster);
					if (frm.DialogResult == DialogResult.OK)
					{
						this.AddRosterToListView(aryRoster);
						Utils.ShowMessageInformation(Utils.GetMessage("MT_0004"));

                        mblnNeedSave = true;
                        mblnRosterChange = true;
                        this.SetApplyButtonStatus();

                        advTreeSelectRoster.SelectedIndex = 0;
                        SetButtonEnabled();
					}
				}
			}		
		}
		
		/// <summary>
		/// Converts the rosters to rows of dtUser, which is cleared each time, with the unsent
		/// status and each mode's display text, then merges them into dtMember. Both tables are
		/// keyed on Email, so an address already in the roster is matched to its existing row
		/// instead of adding a second one. New rows take the Checked default of false. An empty
		/// list changes nothing.
		/// </summary>
		private void AddRosterToListView(ArrayList aobjRosterList)
		{
			int intRosterCount = aobjRosterList.Count;
			if(intRosterCount == 0)
			{
				return;
			}
            string strStatusUnSent = Utils.GetMessage("Roster_Status_UnSent");

            dtUser.BeginLoadData();
            dtUser.Clear();

            // The reply-mode lookup table is built once per call and reused for every row.
            Hashtable hashTableReplyModeT2D = RosterSystem.InitailReplyModeHashTable();

			for (int i =0 ;i<intRosterCount ; i++)
			{
				Roster ur = (Roster)aobjRosterList[i];
				string strName = ur.Name;
				string strEmail = ur.Email;
				string strMode =  RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(ur.Mode , hashTableReplyModeT2D);
                dtUser.Rows.Add(new object[] { strEmail, strName, strStatusUnSent, strMode });
			}

            dtUser.EndLoadData();
            // Commits pending edits in dtMember before the merge, and again afterwards so every
            // row is unchanged.
            dtMember.AcceptChanges();

			dtMember.Merge(dtUser, true, MissingSchemaAction.Ignore);
            dtMember.AcceptChanges();

            RefreshRosterLabelCount();
		}

		/// <summary>
		/// Stops with a message if Outlook is not installed. If the contact list comes back empty,
		/// nothing is added and neither the message nor the dirty flags follow.
		/// </summary>
		private void ImportMemberFromOutlook()
		{
            bool blnOutlookInstalled = Utils.CheckOutlookInstalled();
            if (!blnOutlookInstalled)
            {
                Utils.ShowMessageInformation(Utils.GetMessage("MT_0129"));
                return;
            }

			frmListOutlookContact frm = new frmListOutlookContact();
			ArrayList aryList;
			aryList = frm.ShowImportList();
			this.AddRosterToListView(aryList);
			if (aryList.Count > 0)
			{
				Utils.ShowMessageInformation(Utils.GetMessage("MT_0003"));
				mblnNeedSave = true;
				this.mblnRosterChange = true;
				this.SetApplyButtonStatus();	

				advTreeSelectRoster.SelectedIndex = 0;
				SetButtonEnabled();
			}
		}
		
		/// <summary>
		/// Same flow as the text-file import, but the roster is read from a workbook.
		/// </summary>
		private void ImportMemberFromExcel()
		{
			openFileDialogImport.FileName = "";
			openFileDialogImport.Filter = "All Excel Files(*.xl*;*.xlsx;*.xls)|*.xls;*.xl*";
			openFileDialogImport.Multiselect = false;
			if (openFileDialogImport.ShowDialog() == DialogResult.OK)
			{
				string filename = openFileDialogImport.FileName;
				ArrayList aryRoster = RosterSystem.GetUserListFromExcel(filename);
				if (aryRoster.Count == 0)
				{
					Utils.ShowMessageInformation(Utils.GetMessage("MT_0102"));
					return;
				}
				if (aryRoster.Count > 0)
				{
					frmListImportRoster frm = new frmListImportRoster();
					aryRoster = frm.ShowImportList(aryRoster);
					if (frm.DialogResult == DialogResult.OK)
					{
						this.AddRosterToListView(aryRoster);
						Utils.ShowMessageInformation(Utils.GetMessage("MT_0079"));

                        mblnNeedSave = true;
                        mblnRosterChange = true;
                        this.SetApplyButtonStatus();

                        advTreeSelectRoster.SelectedIndex = 0;
                        SetButtonEnabled();
					}               
				}
			}
		}

        /// <summary>
        /// Adds the members picked from the master roster when the form returns OK. The success
        /// message and the dirty flags follow even if the picked list is empty.
        /// </summary>
        private void ImportMemberFromMaster()
        {
            frmMemberList frm = new frmMemberList();
            ArrayList aryRoster = frm.ShowAddMember();
            if (frm.DialogResult == DialogResult.OK)
            {
                this.AddRosterToListView(aryRoster);
                Utils.ShowMessageInformation(Utils.GetMessage("MT_0200"));

                mblnNeedSave = true;
                mblnRosterChange = true;
                this.SetApplyButtonStatus();

                advTreeSelectRoster.SelectedIndex = 0;
                SetButtonEnabled();
            }

        }

		private void btnOpenAttach_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.OpenAttachment();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the selected attachment with its associated program. Excel-type extensions,
		/// compared after lower-casing, are refused with a message instead, and a missing file
		/// shows a message naming its path.
		/// </summary>
		private void OpenAttachment()
		{
			if (lstAttachment.SelectedItems.Count>0)
			{
				string strFilename = lstAttachment.SelectedItems[0].Text;
				if (File.Exists(strFilename))
				{
					FileInfo objFileInfo = new FileInfo(strFilename);
					string strExt = objFileInfo.Extension.ToLower();

					if (strExt == ".xlsx" ||
						strExt == ".xlsm" ||
						strExt == ".xlsb" ||
						strExt == ".xlam" ||
						strExt == ".xltx" ||
						strExt == ".xltm" ||
						strExt == ".xls" ||
						strExt == ".xla" ||
						strExt == ".xlt" ||
						strExt == ".xlm" ||
						strExt == ".xlw") 
					{
						Utils.ShowMessageInformation(Utils.GetMessage("MT_0163"));
						return;
					}
					Utils.OpenFile(strFilename);
				}
				else
				{
                    string strMessage = Utils.GetMessageFomatted("MT_0011", strFilename);
					Utils.ShowMessageInformation(strMessage);
				}
			}
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.EditMember();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Edits the single checked member; any other count of checked rows shows a message
		/// instead.
		/// </summary>
		private void EditMember()
		{
            DataRow[] drSelected = dtMember.Select("Checked=1");
            int intSelected = drSelected.Length;
			if (intSelected != 1)
			{
				Utils.ShowMessageInformation(Utils.GetMessage("MT_0133"));
				return;
			}

            DataRow drRoster = drSelected[0];
			string strEmail = drRoster["Email"].ToString();
			string strName = drRoster["Name"].ToString();
			string strMode = drRoster["Mode"].ToString();

			Roster roster = new Roster();
			roster.Email = strEmail;
			roster.Name = strName;
			// The grid holds the display text of the mode; the roster takes the real value, as in
			// the double-click edit.
			roster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(strMode);

			frmNewRoster frm = new frmNewRoster();
			roster = frm.ShowEditRoster(roster);

			if (frm.DialogResult == DialogResult.Cancel)
			{
				return;
			}

			try
			{
                // Email is assigned first. If it matches another row, the unique key on Email
                // throws ConstraintException before Name and Mode change, and the message names
                // that address.
                drRoster["Email"] = roster.Email;
                drRoster["Name"] = roster.Name;
                drRoster["Mode"] = roster.ModeText;

                dtMember.AcceptChanges();

				mblnRosterChange = true;
				mblnNeedSave = true;
				this.SetApplyButtonStatus();
			}
			catch (ConstraintException)
			{
                string strMessage = Utils.GetMessageFomatted("MT_0005", roster.Email);
				Utils.ShowMessageInformation(strMessage);
			}
		}

		/// <summary>
		/// On the first visit to the roster tab, when no filter node is selected yet, it selects
		/// the first node. That node's AfterNodeSelect clears every check, which is why the
		/// send-mode checks are applied after it rather than before.
		/// </summary>
		private void tabControl1_SelectedTabChanged(object sender, DevComponents.DotNetBar.TabStripTabChangedEventArgs e)
		{
			if (tabControl1.SelectedTab == tabItemRoster)
			{
				if (advTreeSelectRoster.SelectedIndex<0)
				{
					advTreeSelectRoster.SelectedIndex = 0;
					this.SetButtonEnabled();

					if (mOperateType == OperateType.SendSurvey)
					{
                        foreach (DataRow dr in dtMember.Rows)
                        {
                            dr["Checked"] = maltSelectedEmailList.Contains(dr["Email"]);
                        }
					}
				}
			}
		}

		private void advTreeField_DoubleClick(object sender, EventArgs e)
		{
			try
			{
				if (btnEditField.Enabled)
				{
					EditField();				
				}

			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		/// <summary>
		/// Double-clicking a row opens the member editor with that row's values. Header clicks have
		/// RowIndex -1 and are ignored. The new values go through the grid cells into the bound
		/// row, and a clashing email is reported through ConstraintException.
		/// </summary>
		private void dgvRoster_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if(e.RowIndex < 0)
				{
					return;
				}
				DataGridViewRow row = dgvRoster.Rows[e.RowIndex];
				string strEmail = row.Cells["EmailColumn"].Value.ToString();
				string strName = row.Cells["NameColumn"].Value.ToString();
				string strMode = row.Cells["ModeColumn"].Value.ToString();
				
				Roster roster = new Roster();
				roster.Email = strEmail;
				roster.Name = strName;
				roster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(strMode);

				frmNewRoster frm = new frmNewRoster();
				roster = frm.ShowEditRoster(roster);
			
				if (frm.DialogResult == DialogResult.Cancel)
				{
					return;
				}

                try
                {
                    row.Cells["EmailColumn"].Value = roster.Email;
                    row.Cells["NameColumn"].Value = roster.Name;
                    row.Cells["ModeColumn"].Value = roster.ModeText;

                    dtMember.AcceptChanges();

                    mblnRosterChange = true;
                    mblnNeedSave = true;
                    this.SetApplyButtonStatus();
                }
                catch (ConstraintException)
                {
                    string strMessage = Utils.GetMessageFomatted("MT_0005", roster.Email);
                    Utils.ShowMessageInformation(strMessage);
                }
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Sets one reply mode on every checked row. The mode dialog is pre-filled only when
		/// exactly one row is checked, using that row's displayed mode text. It returns a stored
		/// value, which is converted back to display text for the rows.
		/// </summary>
		private void btnSetupMode_Click(object sender, System.EventArgs e)
		{
			try
			{								
                DataRow[] drSelected = dtMember.Select("Checked=1");
                int intSelected = drSelected.Length;
				if (intSelected == 0)
				{
					Utils.ShowMessageInformation(Utils.GetMessage("MT_0131"));
					return;
				}

				string strMode ="";
				if (intSelected == 1)
				{
					strMode = drSelected[0]["Mode"].ToString();
				}

				frmSetupMode frm = new frmSetupMode();
				string strNewMode = frm.ShowSetupMode(strMode);
				if (frm.DialogResult == DialogResult.Cancel)
				{
					return;
				}

                dtMember.BeginLoadData();
                Hashtable hashTableReplyModeT2D = RosterSystem.InitailReplyModeHashTable();

                foreach (DataRow dr in drSelected)
				{
                    dr["Mode"] = RosterSystem.ChangeReplyModeFromRealValueToDisplayValue(strNewMode, hashTableReplyModeT2D);
				}
                dtMember.EndLoadData();
                dtMember.AcceptChanges();

                mblnRosterChange = true;
                mblnNeedSave = true;
                this.SetApplyButtonStatus();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}	
		}

		/// <summary>
		/// Applies the filter for the chosen node to the grid. Every check is cleared first, and
		/// rows whose email contains Anonymous are always excluded. Example: the unsent node gives
		/// a Status equal to the localized unsent text, followed by and Email NOT LIKE
		/// '%Anonymous%'.
		/// </summary>
		private void advTreeSelectRoster_AfterNodeSelect(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
            DevComponents.AdvTree.Node node = e.Node;
            string strKey = node.Tag.ToString();
            this.ClearRosterSelected();

            string filter = "";
            switch (strKey)
            {
                case "Roster_Select_All":

                    break;

                case "Roster_Select_Unsent":
                    filter = "Status='" + Utils.GetMessage("Roster_Status_UnSent") + "'";
                    break;

                case "Roster_Select_Unreceived":
                    // Unreceived rows are those with a value in Date Sent and none in Date
                    // Received.
                    filter = "[Date Sent] not is null and [Date Received] is null";
                    break;

                case "Roster_Select_Error":
                    filter = "Status='" + Utils.GetMessage("Roster_Status_SendFailed") + "'" + " or " + "Status='" + Utils.GetMessage("Roster_Status_ReceiveFailed") + "'";
                    break;
                case "Roster_Select_Error_Receive":
                    filter = "Status='" + Utils.GetMessage("Roster_Status_ReceiveFailed") + "'";
                    break;
                case "Roster_Select_Error_Send":
                    filter = "Status='" + Utils.GetMessage("Roster_Status_SendFailed") + "'";
                    break;
            }

            if (filter.Length == 0)
            {
                filter = "Email NOT LIKE '%Anonymous%'";
            }
            else
            {
                filter += " and Email NOT LIKE '%Anonymous%'";
            }
            
            // RefreshRosterLabelCount runs after the filter is applied, so the label counts only
            // the rows now visible.
            bindingSourceRoster.Filter = filter;

            RefreshRosterLabelCount();
		}

		/// <summary>
		/// Unchecks every row in dtMember, visible or not, and commits the change.
		/// </summary>
		private void ClearRosterSelected()
		{
			foreach (DataRow dr in dtMember.Rows)
			{
				dr["Checked"] = false;
			}
            dtMember.AcceptChanges();
		}

		/// <summary>
		/// Page names are 1-based: the page at index 0 is named with MT_0122 and the number 1.
		/// </summary>
		private string GetPageName(int intPageNo)
		{
            return Utils.GetMessageFomatted("MT_0122", intPageNo.ToString());
		}

		/// <summary>
		/// Renames every page by its position, so after the second of three pages is deleted, the
		/// old third page takes the name of page 2.
		/// </summary>
		private void AdjustPageListName()
		{
			for( int i=0; i<advTreeField.Nodes.Count;i++)
			{
				DevComponents.AdvTree.Node node = advTreeField.Nodes[i];
				node.Text = GetPageName(i+1);
			}
		}

		private void btnItemFieldMoveFirst_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.First);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMovePrev_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.Prev);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMoveNext_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.Next);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMoveLast_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.Last);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMovePrevPage_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.PrevPage);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMoveNextPage_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.NextPage);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		private void btnItemFieldMoveNewPage_Click(object sender, EventArgs e)
		{
			try
			{
				this.MoveFieldOrPageNode(MoveOptions.NewPage);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// First to Last reorder a node among its siblings; PrevPage, NextPage and NewPage move
		/// fields between pages.
		/// </summary>
		private enum MoveOptions{First , Prev , Next , Last , PrevPage , NextPage , NewPage}
		/// <summary>
		/// Moves the selected node and renames the pages when a page moved or a new page was
		/// created. It then selects the node again, since removing and reinserting it can change
		/// the selection. A move that is not possible changes nothing.
		/// </summary>
		private void MoveFieldOrPageNode(MoveOptions aMoveOption)
		{
			DevComponents.AdvTree.Node objFieldNode = advTreeField.SelectedNode;

            bool blnSuccess = MoveTreeNode(objFieldNode, aMoveOption);

            if (!blnSuccess)
            {
                return;
            }

            if ((objFieldNode.Parent == null)    //move level 1 node
				|| (aMoveOption == MoveOptions.NewPage) //move field to new page
				)
			{
				AdjustPageListName();
			}

			advTreeField.SelectedNode = objFieldNode;

			mblnNeedSave = true;
			mblnSurveyChange = true;
			this.SetApplyButtonStatus();			
		}

        /// <summary>
        /// Returns false without changing anything when there is no node, when a page move is asked
        /// for a page, or when the neighbouring page is missing. Otherwise it picks the target
        /// collection and position and returns true.
        /// </summary>
        private bool MoveTreeNode(DevComponents.AdvTree.Node aMoveNode, MoveOptions aMoveOption)
        {
            bool blnSuccess = false;

            if(aMoveNode == null)
            {
                return blnSuccess;
            }
            
            DevComponents.AdvTree.NodeCollection objNodeCollection = null;
            if ((aMoveOption == MoveOptions.First) ||
                (aMoveOption == MoveOptions.Prev) ||
                (aMoveOption == MoveOptions.Next) ||
                (aMoveOption == MoveOptions.Last))
            {
                if (aMoveNode.Parent == null)   //move level 1 node
                {
                    objNodeCollection = aMoveNode.TreeControl.Nodes;
                }
                else
                {
                    objNodeCollection = aMoveNode.Parent.Nodes;
                }
            }
            else
            {
                if (aMoveNode.Parent == null)   
                {
                    return blnSuccess;
                }
                else if (aMoveOption == MoveOptions.PrevPage)
                {
                    DevComponents.AdvTree.Node prevPageNode = aMoveNode.Parent.PrevNode;
                    if (prevPageNode == null)
                    {
                        return blnSuccess;
                    }
                    objNodeCollection = prevPageNode.Nodes;
                }
                else if (aMoveOption == MoveOptions.NextPage)
                {
                    DevComponents.AdvTree.Node nextPageNode = aMoveNode.Parent.NextNode;
                    if (nextPageNode == null)
                    {
                        return blnSuccess;
                    }
                    objNodeCollection = nextPageNode.Nodes;
                }
                else if (aMoveOption == MoveOptions.NewPage)//the level 1 index
                {
                    DevComponents.AdvTree.Node objPageNode = aMoveNode.Parent;
                    DevComponents.AdvTree.Node newPageNode = AddTreePageNode(aMoveNode.TreeControl, objPageNode.Index + 1);
                    objNodeCollection = newPageNode.Nodes;
                }
            }

            if (objNodeCollection == null)
            {
                return blnSuccess;
            }

            // The position is used after the node has been removed. Example with siblings x, y, z:
            // Next for y gives 2, and after removal leaves x, z the insert puts y last. Prev for z
            // gives 1, placing z between x and y. Last is taken before removal as Count-1, which
            // is the end once the node is out.
            int posit = 0;
            switch (aMoveOption)
            {
                case MoveOptions.First:
                    posit = 0;
                    break;
                case MoveOptions.Prev:
                    posit = aMoveNode.Index - 1;
                    break;
                case MoveOptions.Next:
                    posit = aMoveNode.Index + 1;
                    break;
                case MoveOptions.Last:
                    posit = objNodeCollection.Count - 1;
                    break;
                case MoveOptions.PrevPage:
                    // Fields moved to the previous page go to its end and those moved to the next
                    // page go to its start, so a field keeps its place in the overall order.
                    posit = objNodeCollection.Count; //insert to the end of prev page
                    break;
                case MoveOptions.NextPage:
                    posit = 0;
                    break;
                case MoveOptions.NewPage:
                    posit = 0;
                    break;
            }

            // NewPage leaves the selected field where it is and moves every field after it, in
            // order, to the new page inserted right after the current one. Example: a page holding
            // a, b, c, d with b selected keeps a, b, and the new page gets c, d.
            if (aMoveOption == MoveOptions.NewPage)
            {
                while (aMoveNode.NextNode != null)
                {
                    DevComponents.AdvTree.Node field = aMoveNode.NextNode;
                    field.Remove();
                    objNodeCollection.Add(field);

                }
                objNodeCollection.ParentNode.Expand();
            }
            else
            {
                aMoveNode.Remove();
                objNodeCollection.Insert(posit, aMoveNode);
            }


            blnSuccess = true;

            return blnSuccess;

        }               

		/// <summary>
		/// A dropped page changes page positions, so all pages are renamed, and every drop marks
		/// the survey changed. NodeDragFeedback keeps pages at the top level and fields under a
		/// page.
		/// </summary>
		private void advTreeField_AfterNodeDrop(object sender, DevComponents.AdvTree.TreeDragDropEventArgs e)
		{
			try
			{
				if (e.Node.Parent == null)
				{
					AdjustPageListName();
				}
                this.SetDataTabButttonStatus();

				mblnNeedSave = true;
				mblnSurveyChange = true;
				this.SetApplyButtonStatus();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

        /// <summary>
        /// Enables the data tab buttons for the selected node, and assumes a node is selected
        /// whenever the tree has pages. First and Prev need a previous sibling, Next and Last a
        /// following one. Page moves apply only to fields: PrevPage needs a page before the field's
        /// page and NextPage one after, so a field on the first page has PrevPage disabled.
        /// </summary>
        private void SetDataTabButttonStatus()
        {
            if (advTreeField.Nodes.Count == 0)
            {
                btnEditField.Enabled = false;
                btnDelField.Enabled = false;
                btnItemFieldMoveFirst.Enabled = false;
                btnItemFieldMovePrev.Enabled = false;
                btnItemFieldMoveNext.Enabled = false;
                btnItemFieldMoveLast.Enabled = false;
                btnItemFieldMovePrevPage.Enabled = false;
                btnItemFieldMoveNextPage.Enabled = false;
                btnItemFieldMoveNewPage.Enabled = false;
            }
            else
            {
                DevComponents.AdvTree.Node objFieldNode = advTreeField.SelectedNode;
                bool blnIsField = (objFieldNode.Tag is Field);
                bool blnFirstPage = (objFieldNode.PrevNode == null);
                bool blnLastPage = (objFieldNode.NextNode == null);

                btnEditField.Enabled = blnIsField;
                btnDelField.Enabled = true;
                btnItemFieldMoveFirst.Enabled = !blnFirstPage;
                btnItemFieldMovePrev.Enabled = !blnFirstPage;
                btnItemFieldMoveNext.Enabled = !blnLastPage;
                btnItemFieldMoveLast.Enabled = !blnLastPage;
                if (blnIsField)
                {
                    btnItemFieldMovePrevPage.Enabled = (objFieldNode.Parent.PrevNode != null);
                    btnItemFieldMoveNextPage.Enabled = (objFieldNode.Parent.NextNode != null);
                    btnItemFieldMoveNewPage.Enabled = true;
                }
                else
                {
                    btnItemFieldMovePrevPage.Enabled = false;
                    btnItemFieldMoveNextPage.Enabled = false;
                    btnItemFieldMoveNewPage.Enabled = false;
                }
            }
        }

		/// <summary>
		/// A dragged page may only land at the top level, where the target parent is null. A
		/// dragged field needs a parent, so it always lands inside a page.
		/// </summary>
		private void advTreeField_NodeDragFeedback(object sender,DevComponents.AdvTree.TreeDragFeedbackEventArgs e)
		{
			if (e.DragNode.Parent == null)    //drag page , the target node is level 1 node
			{
				e.AllowDrop = (e.ParentNode == null) ;
			}
			else //drag field , the target can't be level 1 node
			{
				e.AllowDrop = (e.ParentNode != null) ;
			}
		}

		/// <summary>
		/// Appends and selects a new, empty page named after its position.
		/// </summary>
		private void btnAddPage_Click(object sender, EventArgs e)
		{
			try
			{
				AddTreePageNode(advTreeField);
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// The expand and collapse buttons share a spot and only one of them is visible, so focus
		/// moves to whichever is shown after the toggle.
		/// </summary>
		private void btnExpandAll_Click(object sender, EventArgs e)
		{
            try
            {
                this.ExpandAllField();
                btnCollapseAll.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

		private void btnCollapseAll_Click(object sender, EventArgs e)
		{
			try
			{
                this.CollapseAllFiled();
                btnExpandAll.Focus();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

        /// <summary>
        /// Expands every page and swaps the visible toggle button.
        /// </summary>
        private void ExpandAllField()
        {
            advTreeField.ExpandAll();
            this.btnExpandAll.Visible = false;
            this.btnCollapseAll.Visible = true;
        }

        /// <summary>
        /// Collapses every top-level page, hiding its fields, and swaps the visible toggle button.
        /// </summary>
        private void CollapseAllFiled()
        {
            foreach (DevComponents.AdvTree.Node node in advTreeField.Nodes)
            {
                node.Collapse();
            }
            this.btnExpandAll.Visible = true;
            this.btnCollapseAll.Visible = false;
        }

		private void buttonItemImportFile_Click(object sender, EventArgs e)
		{
			try
			{
                this.ImportMemberFromFile();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		private void buttonItemImportOutlook_Click(object sender, EventArgs e)
		{
			try
			{
				this.ImportMemberFromOutlook();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

		private void buttonItemImportExcel_Click(object sender, EventArgs e)
		{
			try
			{
				this.ImportMemberFromExcel();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}		
		}

        private void buttonItemImportMaster_Click(object sender, EventArgs e)
        {
            try
            {
                this.ImportMemberFromMaster();
            }
            catch(Exception ex)
            {
				Utils.ShowError(ex);
            }
        }
		

		/// <summary>
		/// Attaches a localized header and body tooltip to each move button, keyed by the button's
		/// name, and a header-only tooltip to the URL copy icon.
		/// </summary>
		private void SetFieldButtonTooltip()
		{
			string strTitle = "";
			string strBody = "";

			strTitle = Utils.GetMessage( "Tooltip_FieldMoveFirst_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMoveFirst_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMoveFirst, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage( "Tooltip_FieldMovePrev_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMovePrev_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMovePrev, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage( "Tooltip_FieldMoveNext_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMoveNext_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMoveNext, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage( "Tooltip_FieldMoveLast_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMoveLast_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMoveLast, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));


			strTitle = Utils.GetMessage( "Tooltip_FieldMovePrevPage_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMovePrevPage_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMovePrevPage, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage( "Tooltip_FieldMoveNextPage_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMoveNextPage_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMoveNextPage, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage( "Tooltip_FieldMoveNewPage_Header");
			strBody = Utils.GetMessage( "Tooltip_FieldMoveNewPage_Body");
			superTooltipExample.SetSuperTooltip(btnItemFieldMoveNewPage, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

			strTitle = Utils.GetMessage("frmQuestionnaire_rImageSurveyURL_Tooltip_Header");
			strBody = "";
			superTooltipExample.SetSuperTooltip(rImageSurveyURL, new DevComponents.DotNetBar.SuperTooltipInfo(strTitle, "", strBody, null, null, DevComponents.DotNetBar.eTooltipColor.Lemon));

		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				PreviewSurvey();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

        /// <summary>
        /// Copies the current edits into the survey first, so the preview shows unsaved work while
        /// Save is enabled. A survey opens in the preview form, and if its style changes there the
        /// form is marked dirty so the new style gets saved.
        /// </summary>
        private void PreviewSurvey()
        {
            SetSurveyInfo();

            if (mobjServey.SurveyType == SurveyType.New)
            {
                int intOldStyle = mobjServey.Style;
                frmSurveyPreview frm = new frmSurveyPreview();
                frm.ShowSurveyPreview(mobjServey);
                frm.Dispose();
                frm = null;
                if (intOldStyle != mobjServey.Style)
                {
                    mblnNeedSave = true;
                    mblnSurveyChange = true;
                    this.SetApplyButtonStatus();
                }
            }
            else
            {
                // An announcement is written to a temporary HTML file with a GUID name in the
                // user's Templates folder, shown in the browser form and deleted afterwards; a
                // failed delete is ignored. Actived is set from the activation check before the
                // body is generated.
                string strTemplateDir = Environment.GetFolderPath(Environment.SpecialFolder.Templates);

                string strTmpFilename = strTemplateDir + "\\" + Guid.NewGuid().ToString() + ".html";
                mobjServey.Actived = Utils.CheckIsActived();
                SaveFile(strTmpFilename, mobjServey.GetAnnouncementEmailBody());

                frmBrowser frm = new frmBrowser();
                frm.ShowPreview(strTmpFilename);

                try
                {
                    File.Delete(strTmpFilename);
                }
                catch { }
            }
        }

		/// <summary>
		/// Delete needs at least one item in the list, and Open needs a selected item.
		/// </summary>
		private void SetAttachButtonEnabled()
		{
			btnDelAttach.Enabled = lstAttachment.Items.Count > 0;

            if (lstAttachment.SelectedItems.Count > 0)
			{
				btnOpenAttach.Enabled = true;
			}
			else
			{
				btnOpenAttach.Enabled = false;
			}			
		}

        /// <summary>
        /// Keeps the move bar at the right edge. With the panel at left 0 and width 600 and a bar
        /// 200 wide, the bar's left becomes 400. Errors while resizing are ignored.
        /// </summary>
        private void tabControlPanel2_Resize(object sender, EventArgs e)
        {
            try
            {
			    barField.Left = tabControlPanel2.Left + tabControlPanel2.Width - barField.Width;
            }
            catch
            {
            }
        }

		private void lstAttachment_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			try
			{
				this.OpenAttachment();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}				
		}

		/// <summary>
		/// A click in any column except the checkbox column toggles that row's check. Clicks in
		/// column 0 are left to the checkbox cell, header clicks (RowIndex -1) are ignored, and the
		/// new value is committed at once.
		/// </summary>
		private void dgvRoster_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if(e.RowIndex < 0)
				{
					return;
				}
				if(e.ColumnIndex == 0)
				{
					return;
				}

				DataGridViewRow row = dgvRoster.Rows[e.RowIndex];
				row.Cells["CheckedColumn"].Value = ! ((bool)row.Cells["CheckedColumn"].Value);
                dtMember.AcceptChanges();
			}
			catch(Exception ex)
			{
				Utils.ShowError(ex);
			}
		}

		/// <summary>
		/// Switches the general tab between the two types. A survey shows the data tab, description
		/// and instruction and enables the auto-fill option; an announcement shows the HTML body
		/// editor with its import and remove buttons instead. Outside Load the change enables Save.
		/// </summary>
		private void comboBoxCooWireType_SelectedValueChanged(object sender, EventArgs e)
		{
            try
            {
                if (comboBoxCooWireType.SelectedItem == comboItemSurvey)
                {
                    tabItemData.Visible = true;

					this.txtDescription.Visible = true;
					this.lblInstruction.Visible = true;
					this.txtInstruction.Visible = true;

                    panelPreview.Visible = false;
                    btnImportEmailBody.Visible = false;
                    btnRemoveEmailBody.Visible = false;
                    chkxAutoFillParticipant.Enabled =true;
                }
                else
                {
                    tabItemData.Visible = false;

					this.txtDescription.Visible = false;
					this.lblInstruction.Visible = false;
					this.txtInstruction.Visible = false;

                    panelPreview.Visible = true;
                    btnImportEmailBody.Visible = true;
                    btnRemoveEmailBody.Visible = true;
                    chkxAutoFillParticipant.Enabled = false;
                }
			
                if (!mblnLoad)
                {
                    mblnNeedSave = true;
                    this.SetApplyButtonStatus();
                }
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
		}

        /// <summary>
        /// Imports a .txt, .htm or .html file as the announcement body after an option form; Cancel
        /// there leaves the body unchanged. Text files become paragraphs, and HTML files get their
        /// image paths fixed and iframes removed.
        /// </summary>
        private void btnImportEmailBody_Click(object sender, EventArgs e)
        {
            try
            {
                openFileDialogImport.FileName = "";
                openFileDialogImport.Filter = "All Documents (*.htm;*.html;*.txt)|*.htm;*.html;*.txt";
                openFileDialogImport.Multiselect = false;
                if (openFileDialogImport.ShowDialog() == DialogResult.OK)
                {
                    string strHTML = "";
                    string strFilename = openFileDialogImport.FileName;

                    frmImportAnnouncementBodyOption frmImportOption = new frmImportAnnouncementBodyOption();
                    frmImportAnnouncementBodyOption.ImportOption enumOption = frmImportOption.ShowImport(strFilename);
                    if (frmImportOption.DialogResult == DialogResult.Cancel)
                    {
                        return;
                    }
                    
                    FileInfo objFileInfo = new FileInfo(strFilename);
                    string strExtension = objFileInfo.Extension.ToLower();
                    if (strExtension == ".txt")
                    {
                        strHTML = LoadTextFile(strFilename);
                    }
                    else
                    {
                        strHTML = LoadHTMLFile(strFilename);
                    }

                    string strPattern = "";
                    // With the header option, the localized header goes right after the opening
                    // body tag, or in front of everything when there is none. String.Replace
                    // inserts it after every occurrence of that exact tag text.
                    if ((enumOption & frmImportAnnouncementBodyOption.ImportOption.Import_Header)!=0)
                    {
                        strPattern = "<body.*?>";
                        Regex regEx = new Regex(strPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);

                        Match match = regEx.Match(strHTML);
                        string strHeader = Utils.GetMessage("Email_Body_Header_Announcement");
                        if (match.Value.Length == 0)
                        {
                            strHTML = strHeader + strHTML;
                        }
                        else
                        {
                            strHTML = strHTML.Replace(match.Value, match.Value + strHeader);
                        }
                        
                    }

                    // The style text is always added, after the opening html tag or at the very
                    // front. For a plain text file, which has neither tag, the result is style,
                    // header, body text, then footer.
                    strPattern = "<html.*?>";
                    Regex regEx2 = new Regex(strPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    Match match2 = regEx2.Match(strHTML);
                    string strStyle = Utils.GetMessage("Email_Body_Style_Announcement");
                    if (match2.Value.Length == 0)
                    {
                        strHTML = strStyle + strHTML;
                    }
                    else
                    {
                        strHTML = strHTML.Replace(match2.Value, match2.Value + strStyle);
                    }

                    // The footer goes just before the closing body tag, or at the end when there
                    // is none.
                    strPattern = "</body.*?>";
                    Regex regEx3 = new Regex(strPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);

                    Match match3 = regEx3.Match(strHTML);
                    string strEnd = Utils.GetMessage("Email_Body_Footer_Announcement");
                    if (match3.Value.Length == 0)
                    {
                        strHTML += strEnd;
                    }
                    else
                    {
                        strHTML = strHTML.Replace(match3.Value, strEnd + match3.Value);
                    }

                    webBrowserEmailBody.DocumentText = strHTML;

                    mblnNeedSave = true;
                    this.SetApplyButtonStatus();
                }
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Replaces the body with the default announcement text and enables Save.
        /// </summary>
        private void btnRemoveEmailBody_Click(object sender, EventArgs e)
        {
			webBrowserEmailBody.DocumentText = GetDefaultAnnouncementBody();
			mblnNeedSave = true;
			this.SetApplyButtonStatus();
        }

		private string GetDefaultAnnouncementBody()
		{
            return Utils.GetMessage("Email_Body_Default_Announcement");

		}

        /// <summary>
        /// Reads the file with the system default encoding and remembers its path so FixPath can
        /// resolve relative image sources. Each img tag's src is rewritten through FixPath, and
        /// every iframe, paired or self-closing, is removed.
        /// </summary>
        private string LoadHTMLFile(string filename)
        {
            string strHTML = File.ReadAllText(filename , System.Text.Encoding.Default);
            mstrEmailBodyFile = filename;

            // Group 1 captures the src value without its quotes, and FixPath replaces that text
            // inside the matched tag.
            string strPattern = "<\\s*img[^>]+src\\s*=\\s*['\"]?([^'\"]*)['\"]?[^>]*>";
            Regex regEx = new Regex(strPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            strHTML = regEx.Replace(strHTML, new MatchEvaluator(FixPath));

            strPattern = @"(<iframe.*?>.*?</iframe>)|(<iframe.*?/>)";
            Regex regEx2 = new Regex(strPattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            strHTML = regEx2.Replace(strHTML, "");

            return strHTML;

        }

        private string LoadTextFile(string filename)
        {
            string strHTML = File.ReadAllText(filename, System.Text.Encoding.Default);
            // Each CRLF becomes a paragraph break. For example, "a\r\nb" turns into two
            // paragraphs, a and b, each ending with &nbsp.
            strHTML = "<DIV id=InstructionFld><P><FONT face=Arial size=2>" + strHTML.Replace("\r\n" , "&nbsp</FONT></P><P><FONT face=Arial size=2>") + "&nbsp</FONT></P></DIV>";
            return strHTML;
        }


        private string FixPath(Match m)
        {
            string strPath = m.Groups[1].Value;
            if (strPath.Length == 0)
            {
                return m.Value;
            }
            
            if (Regex.IsMatch(strPath, "^http(s)?://", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string strNewPath = strPath.Replace("%20" , " ");
                return m.Value.Replace(strPath , strNewPath);
            }
            if (Regex.IsMatch(strPath, "^file:///", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string[] arystrs = Regex.Split(strPath, "file:///", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                string strNewPath = arystrs[arystrs.Length - 1].Replace("/", @"\").Replace("|", ":").Replace("%20" , " ");
                return m.Value.Replace(strPath, strNewPath);
            }

            string strFolder = Utils.GetParentPath(mstrEmailBodyFile);
            string strFilename = strFolder + @"\" + strPath.Replace("/", @"\").Replace("%20" , " ");

            return m.Value.Replace(strPath, strFilename);
        }

        /// <summary>
        /// Only the auto-fill participant checkbox is affected.
        /// </summary>
        private void SetAnonymousSurveyVisable(bool visable)
        {
            chkxAutoFillParticipant.Visible = visable;                      //auto fill participant mail
        }

        /// <summary>
        /// File.CreateText creates or overwrites the file and writes UTF-8 text.
        /// </summary>
        private void SaveFile(string filename, string content)
        {
            using (StreamWriter sw = File.CreateText(filename))
            {
                sw.Write(content);
                sw.Close();
            }

        }

        /// <summary>
        /// Asks whether to save only while Save is enabled, and Yes saves before closing. With No
        /// on a new survey, nothing is saved, but the survey's type is set to announcement if that
        /// was chosen and DialogResult is set to No.
        /// </summary>
        private void frmQuestionnaire_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.btnSave.Enabled)
            {
                if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0104")) == DialogResult.Yes)
                {
                    SaveSurveyToExcel();
                }
                else
                {
					if(mOperateType==OperateType.NewSurvey)
					{
						if(comboBoxCooWireType.SelectedItem == comboItemAnnouncement)
						{
							mobjServey.SurveyType = SurveyType.Announcement;
						}
						this.DialogResult = DialogResult.No;
					}
                }
            }
        }

        /// <summary>
        /// EndEdit pushes a pending cell edit, such as a checkbox just clicked, into its row before
        /// the checked rows are read. Each checked member is passed on with its mode converted back
        /// to the stored value.
        /// </summary>
        private void btnAddToMaster_Click(object sender, EventArgs e)
        {
            try
            {
                dgvRoster.EndEdit();                
                dtMember.AcceptChanges();

                DataRow[] drSelected = dtMember.Select("Checked=1");
                int intSelected = drSelected.Length;
                if (intSelected == 0)
                {
                    string strWarning = Utils.GetMessage("MT_0154");
                    Utils.ShowMessageInformation(strWarning);
                    return;
                }
                
                ArrayList aryRoster = new ArrayList();
                foreach (DataRow drSend in drSelected)
                {
                    Roster roster = new Roster();
                    roster.Email = drSend["Email"].ToString();
                    roster.Name = drSend["Name"].ToString();
                    roster.Mode = RosterSystem.ChangeReplyModeFromDisplayValueToRealValue(drSend["Mode"].ToString());
                    aryRoster.Add(roster);
                }
                               
                frmSelectDistribution frm = new frmSelectDistribution();
                frm.ShowAddToMasterRoster(aryRoster);
                if (frm.DialogResult == DialogResult.OK)
                {
                    string strMessage = Utils.GetMessage("MT_0155");
                    Utils.ShowMessageInformation(strMessage);
                }
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void btnShowMaster_Click(object sender, EventArgs e)
        {
            try
            {
                frmMasterRosterManager frm = new frmMasterRosterManager();
                frm.ShowDialog();
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Ctrl+A selects all text, but only when the sender is a TextBox or derives from one.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
                {
                    if (sender is TextBox)
                    {
                        ((TextBox)sender).SelectAll();
                    }
                }
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// dgvRoster shows only the rows passing the filter, so the label counts the visible rows,
        /// not the whole table.
        /// </summary>
        private void RefreshRosterLabelCount()
        {
            int intResultCount = dgvRoster.Rows.Count;
            lblCount.Text = Utils.GetMessageFomatted("Label_Total", intResultCount.ToString());
        }

        /// <summary>
        /// Checks or unchecks only the rows in the binding source's filtered list; rows hidden by
        /// the filter keep their state. Focus then returns to the grid.
        /// </summary>
        private void checkBoxSelectRoster_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                bool blnChecked = checkBoxSelectRoster.Checked;
                dtMember.BeginLoadData();
                foreach (DataRowView drv in bindingSourceRoster.List)
                {
                    DataRow dr = drv.Row;
                    dr["Checked"] = blnChecked;
                }
                dtMember.EndLoadData();
                dtMember.AcceptChanges();
                dgvRoster.Focus();
            }
            catch (Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void linkLabelSurveyURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link's text is the full survey URL built by DisplaySurveyURL.
                Utils.OpenURL(linkLabelSurveyURL.Text);
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void rImageSurveyURL_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                // Swaps the icon on hover, and MouseLeave restores it.
                rImageSurveyURL.Image = Properties.Resources.link_copy;
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void rImageSurveyURL_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                rImageSurveyURL.Image = Properties.Resources.link;
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        private void rImageSurveyURL_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the survey URL shown in the link to the clipboard.
                Clipboard.SetDataObject(linkLabelSurveyURL.Text);
            }
            catch(Exception ex)
            {
                Utils.ShowError(ex);
            }
        }

        /// <summary>
        /// Wired to the auto-fill participant checkbox. It marks the survey changed because
        /// SetSurveyInfo writes the Anonymous flag only under mblnSurveyChange, and it ignores
        /// changes made during Load.
        /// </summary>
        private void chkxAnonymousSurvey_CheckedChanged(object sender, EventArgs e)
        {
			if(mblnLoad)
				return;

			this.mblnNeedSave = true;
			this.mblnSurveyChange= true;
			this.SetApplyButtonStatus();
        }        
	}
}
