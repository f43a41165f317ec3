/*
 * Edits or creates one questionnaire field: its question text, its type chosen from a tree combo,
 * and either a type-specific default value or an ordered list of options. Display stores the
 * incoming field (or a fresh one) and the caller's list of lowercased field names, then shows the
 * form modally; the Load handler builds the type list, localises the date picker's buttons and
 * copies the field into the controls. OK validates, writes the controls back into the field
 * through SaveField and passes it to frmQuestionnaire.pCurrentWin; in add mode the form then stays
 * open on a new empty field of the same type. Closing without a saved edit compares the controls
 * with the field and offers to save. Options are kept in Formula1, each followed by a
 * two-character separator: a backslash and a zero.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using Microsoft.Office.Interop.Outlook;
namespace LormeTix
{
    public partial class frmQuestionnaireField : Office2007Form
    {
        private ArrayList maryFieldList = new ArrayList(); 
        /// <summary>
        /// Replaced in Display by the caller's list, so names added in SaveField go into that same
        /// list. Holds lowercased names for the case-insensitive duplicate check in
        /// CheckFieldValid.
        /// </summary>
        private ArrayList maryFieldNameList = new ArrayList(); 
        /// <summary>
        /// In edit mode this is the caller's own Field object, so SaveField writes the new values
        /// straight into it before the parent is notified.
        /// </summary>
        private Field mField;
        /// <summary>
        /// Chooses between winEditField and winAddfield, and whether OK closes the form or resets
        /// it for the next field.
        /// </summary>
        private bool mblnEdit;
        private string mTitle;
        /// <summary>
        /// Set only after a successful OK in edit mode; FormClosing then returns at once so the
        /// user is not asked to save again.
        /// </summary>
        private bool mblnSaved;
        /// <summary>
        /// Index of the last type node that was selected; -1 until the first selection. Used to
        /// restore the selection when the combo reports a null node.
        /// </summary>
        private int mintTypeIndex = -1;

        /// <summary>
        /// Create the form frmQuestionnaireField object.
        /// </summary>
        public frmQuestionnaireField()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Display frmQuestionnaireField window.
        /// </summary>
        public void Display(string title , Field aField, bool blnEdit, ArrayList aryFieldNameList)
        {
            // These values are read by the Load handler, so they must be set before ShowDialog.
            mTitle = title;
            mblnEdit = blnEdit;
            if (mblnEdit)
            {
                mField = aField; 
            }
            else
            {
                // In add mode the passed field is ignored and a new one with a fresh Id is used.
                mField = NewEmptyField();
            }
            maryFieldNameList = aryFieldNameList;
            // Blocks until the form closes; by then an edited field has already been written back
            // and handed to the parent.
            this.ShowDialog();
        }

        /// <summary>
        /// Cancel the current operation and close frmQuestionnaireField window.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Checking whether the field is changed.
        /// </summary>
        private bool CheckIsChanged()
        {
            // Compares against the trimmed title, the same form SaveField stores.
            if (mField.Name != txtTitle.Text.Trim())
            {
                return true;
            }
            Node tempNode = cmbFormat.SelectedNode;

            // A different selected type counts as a change; with no selected node this check is
            // skipped.
            if ((tempNode != null) && (mField.NumberFormatName != tempNode.Tag.ToString()))
            {
                return true;
            }

            // Past the type check, the selected type equals the stored one. The joined string is
            // rebuilt exactly as SaveField builds it; for options Red and Blue it is Red,
            // separator, Blue, separator.
            if (mField.NumberFormatName == "Single Selection" || mField.NumberFormatName == "Multiple Selection" || mField.NumberFormatName == "List Box Selection")
            {
                string strOption = "";
                for (int i = 0; i < listOption.Items.Count; i++)
                {
                    strOption = strOption + listOption.Items[i].Text + "\\0";
                }
                if (mField.Formula1 != strOption)
                {
                    return true;
                }
            }
            else
            {
                // GetDefaultValue is trimmed and, for dates, formatted as MM/dd/yyyy, so this
                // matches what SaveField would store.
                if (mField.DefaultValue != GetDefaultValue())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checking whether the field is valid.
        /// </summary>
        private bool CheckFieldValid()
        {
            // Expects a type to be selected in cmbFormat; the Tag holds the type key used in every
            // comparison below.
            string fieldType = cmbFormat.SelectedNode.Tag.ToString();
            
            string strTitle = txtTitle.Text.Trim();
            // The message differs because Descriptive Text uses the title as a label rather than a
            // question.
            if (strTitle.Length == 0)
            {
                if (fieldType == "Descriptive Text")
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0116"));
                }
                else
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_0078"));
                }

                txtTitle.Focus();
                return false;
            }
            else if (strTitle.Contains("<") || strTitle.Contains(">"))
            {
                if (fieldType == "Descriptive Text")
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_frmQuestionnaireField_Label_Invalid"));
                }
                else
                {
                    Utils.ShowMessageInformation(Utils.GetMessage("MT_frmQuestionnaireField_Question_Invalid"));
                }
                txtTitle.Focus();
                return false;
            }
            else if (strTitle.ToLower() != mField.Name.ToLower() && maryFieldNameList.Contains(strTitle.ToLower()))
            {
                Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0112", strTitle));
                txtTitle.Focus();
                return false;
            }
            // Each type is checked on its own default; Date needs no check because GetDefaultValue
            // formats the picker's value itself, and Descriptive Text has no default.
            string strDefaultValue = GetDefaultValue();
            switch (fieldType)
            {
                case "Number":
                    // An empty Number default is allowed; only a non-empty non-numeric one is
                    // rejected.
                    if ((strDefaultValue.Length != 0) && (!Utils.IsNumeric(strDefaultValue)))
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0094"));
                        txtNumberDefault.Focus();
                        return false;
                    }
                    break;
                case "Text":
                    if (strDefaultValue.Contains("<") || strDefaultValue.Contains(">"))
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_frmQuestionnaireField_Default_Invalid"));
                        txtTextDefault.Focus();
                        return false;
                    }
                    break;
                case "Multi-line Text":
                    if (strDefaultValue.Contains("<") || strDefaultValue.Contains(">"))
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_frmQuestionnaireField_Default_Invalid"));
                        txtMulTextDefault.Focus();
                        return false;
                    }
                    break;
                case "Single Selection":
                case "Multiple Selection":
                case "List Box Selection":
                    // Selection types need at least one option; the options' content is checked
                    // when they are added or edited.
                    if (listOption.Items.Count == 0)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessage("MT_0111"));
                        txtOption.Focus();
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Save field.
        /// </summary>
        private bool SaveField()
        {
            #region Check the validity of the data.
            // Validation runs first, so a failed check leaves mField untouched.
            if (!CheckFieldValid())
            {
                return false;
            }
            #endregion

            #region get the latest data.
            mField.Name = txtTitle.Text.Trim();
            Node tempNode = cmbFormat.SelectedNode;
            mField.NumberFormatName = tempNode.Tag.ToString();
            // A selection type stores its options and clears DefaultValue; every other type clears
            // Formula1. Changing type therefore discards the data of the old one.
            if (mField.NumberFormatName == "Single Selection" || mField.NumberFormatName == "Multiple Selection" || mField.NumberFormatName == "List Box Selection")
            {
                string strOption = "";
                for (int i = 0; i < listOption.Items.Count; i++)
                {
                    strOption = strOption + listOption.Items[i].Text + "\\0";
                }
                mField.Formula1 = strOption;
                mField.DefaultValue = "";
            }
            else
            {
                mField.Formula1 = "";
                mField.DefaultValue = GetDefaultValue();
            }
            #endregion
            // Puts the saved name into the shared list, so the next field added in the same
            // session is checked against it.
            maryFieldNameList.Add(mField.Name.ToLower());
            return true;
        }

        /// <summary>
        /// Get the instance of empty field.
        /// </summary>
        private Field NewEmptyField()
        {
            // A new field gets a fresh GUID Id and the Text type, so the form opens with the text
            // default panel shown.
            Field field = new Field();
            field.Id = System.Guid.NewGuid().ToString();
            field.NumberFormatName = "Text";
            return field;
        }

        /// <summary>
        ///Save the current field and close the form if success.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                #region Save field
                if (!SaveField())
                {
                    return;
                }
                // Edit mode finishes the dialog; add mode hands the field over and keeps the form
                // open for another one.
                if (mblnEdit)
                {
                    frmQuestionnaire.pCurrentWin.winEditField(mField);
                    mblnSaved = true;
                    this.Close();
                }
                else
                {
                    frmQuestionnaire.pCurrentWin.winAddfield(mField);

                    // The new empty field keeps the last type so several fields of one type can be
                    // entered in a row; InitData then reloads every control from it.
                    string strType = mField.NumberFormatName;
                    mField = NewEmptyField();
                    mField.NumberFormatName = strType;
                    InitData();
                    txtTitle.Focus();
                    mblnEdit = false;
                }
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Create the field type list.
        /// </summary>
        private void InitListFormat()
        {
            #region Create the field type list.
            AdvTree advTreeTypeList = cmbFormat.AdvTree;
            // Sets the tree's expand area to zero width, since the nodes form a flat list.
            advTreeTypeList.ExpandWidth = 0;

            // The order of these calls fixes the node indices: Date 0, Number 1, Single Selection
            // 2, Multiple Selection 3, List Box Selection 4, Text 5, Multi-line Text 6,
            // Descriptive Text 7.
            Field tempField;
            tempField = new Field();
            tempField.NumberFormatName = "Date";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Number";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Single Selection";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Multiple Selection";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "List Box Selection";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Text";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Multi-line Text";
            AddFormatNode(advTreeTypeList, tempField);
            tempField = new Field();
            tempField.NumberFormatName = "Descriptive Text";
            AddFormatNode(advTreeTypeList, tempField);
            #endregion
        }

        /// <summary>
        /// Create the field type list.
        /// </summary>
        private void AddFormatNode(AdvTree advTreeTypeList, Field objField)
        {
            Node node = new Node();
            // Text is the display name from Field; Tag holds the type key that every type
            // comparison in this form uses.
            node.Text = objField.GetTypeName();
            node.Tag = objField.NumberFormatName;
            node.Image = objField.GetTypeImage();
            // Each node gets its own tooltip showing an example of its type.
            SetToolipExample(node, objField.NumberFormatName);
            advTreeTypeList.Nodes.Add(node);
        }

        /// <summary>
        /// Initialize field data.
        /// </summary>
        private void InitData()
        {
            txtTitle.Text = mField.Name;
            string strType = mField.NumberFormatName;
            // Finds the node whose Tag equals the stored type; the selected node decides which
            // panel cmbFormat_SelectionChanged shows.
            foreach (Node node in cmbFormat.Nodes)
            {
                if (node.Tag.ToString() == strType)
                {
                    cmbFormat.SelectedNode = node;
                    break;
                }
            }
            if (strType == "Text")
            {
                txtTextDefault.Text = mField.DefaultValue;
            }
            else if (strType == "Number")
            {
                txtNumberDefault.Text = mField.DefaultValue;
            }
            else if (strType == "Date")
            {
                // An empty stored date clears the picker and skips parsing.
                if (mField.DefaultValue.Length == 0)
                {
                    txtDateDefault.Text = null;
                    return;
                }
                try
                {
                    // Parsing with the invariant culture matches the MM/dd/yyyy invariant format
                    // GetDefaultValue writes, so stored dates round-trip under any user locale. A
                    // value that fails to parse leaves the picker as it was.
                    txtDateDefault.Value = System.Convert.ToDateTime(mField.DefaultValue, System.Globalization.DateTimeFormatInfo.InvariantInfo);
                }
                catch
                {
                }
            }
            else if (strType == "Multi-line Text")
            {
                txtMulTextDefault.Text = mField.DefaultValue;
            }
            else if (strType == "Single Selection" || strType == "Multiple Selection" || strType == "List Box Selection")
            {
                InitOption();
            }
            else if (strType == "Descriptive Text")
            {
                // Index 7 is Descriptive Text in the order built by InitListFormat.
                cmbFormat.SelectedIndex = 7;
            }
        }

        /// <summary>
        ///Initialize options.
        /// </summary>
        private void InitOption()
        {
            // Clears both the entry box and the list before refilling, because the same form is
            // reused for successive fields in add mode.
            txtOption.Text = "";
            listOption.Items.Clear();
            if (mField.Formula1 != string.Empty)
            {
                // Splits on the backslash-zero pair; RemoveEmptyEntries drops the empty piece
                // after the trailing separator, so Red, separator, Blue, separator gives two
                // options.
                string[] aryFormula1 = mField.Formula1.Split(new string[] { "\\0" },StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < aryFormula1.Length; i++)
                {
                    string strNewOption = aryFormula1[i];
                    listOption.Items.Add(strNewOption);
                }
            }
        }

        /// <summary>
        /// Response to the form Loading event. 
        /// </summary>
        private void frmQuestionnaireField_Load(object sender, EventArgs e)
        {
            try
            {
                #region Response to the form Loading event.
                // The type list must be built before InitData, which selects a node from it.
                this.Text = mTitle;
                //Init field type list.
                InitListFormat();
                //Internationalization date control.
                InternationalizationDateControl();
                //Initialize field data.
                InitData();
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Internationalization of data control
        /// </summary>
        private void InternationalizationDateControl()
        {
            #region Internationalization date control.
            // Finds the calendar's built-in Today and Clear buttons by their item names and
            // replaces their captions with localised messages.
            BaseItemCollection subItems = txtDateDefault.MonthCalendar.BottomContainer.SubItems;
            foreach (BaseItem item in subItems)
            {
                if (string.Equals(item.Name, "sysTodayButton"))
                {
                    item.Text = Utils.GetMessage("MT_0196");
                }
                else if (string.Equals(item.Name, "sysClearSelectionButton"))
                {
                    item.Text = Utils.GetMessage("MT_0195");
                }
            }
            #endregion
        }

        /// <summary>
        /// Init the status of the opthin buttons.
        /// </summary>
        private void InitButtonStatus()
        {
            #region Init the status of the opthin buttons.
            btnUp.Enabled = false;
            btnDown.Enabled = false;
            btnDel.Enabled = false;
            #endregion
        }

        /// <summary>
        /// Add the item to options.
        /// </summary>
        private void AddOptItem()
        {
            #region Add item
            // Input is trimmed; empty input adds nothing and only returns focus to the box.
            string strOption = txtOption.Text.Trim();
            if (strOption.Length > 0)
            {
                for (int i = 0; i < listOption.Items.Count; i++)
                {
                    // The comparison is exact and case-sensitive, so red and Red can both be
                    // added. On a duplicate the text stays selected for correction.
                    if (listOption.Items[i].Text == strOption)
                    {
                        Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0128",strOption));
                        txtOption.Text = strOption;
                        txtOption.SelectAll();
                        txtOption.Focus();
                        return;
                    }
                }

                // New options go to the end; their order is kept in Formula1.
                listOption.Items.Add(strOption);
                txtOption.Text = "";
            }
            txtOption.Focus();
            #endregion
        }

        /// <summary>
        /// Response to the form button Add event.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                #region Add item
                AddOptItem();
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Delete the item from options.
        /// </summary>
        private void DelOptItem()
        {
            #region Delete the item from options
            if (listOption.SelectedItems.Count == 0)
            {
                return;
            }
            // The index is taken before removal. The next item then moves into that index and is
            // selected; if the last one was deleted, the new last is selected. With three items
            // and index 2 deleted, index 1 is selected.
            int intSelectedItemIndex = listOption.SelectedItems[0].Index;
            listOption.Items.Remove(listOption.SelectedItems[0]);
            if (intSelectedItemIndex < listOption.Items.Count)
            {
                listOption.Items[intSelectedItemIndex].Selected = true;
            }
            else
            {
                if (listOption.Items.Count > 0)
                {
                    listOption.Items[listOption.Items.Count - 1].Selected = true;
                }
            }
            #endregion
        }

        /// <summary>
        /// Response to the form button Remove event. 
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                #region  Delete the item from options
                DelOptItem();
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Response to the form button Up event. 
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            try
            {
                #region Up
                // Moving options up and down is done by Utils on the list view, and the list order
                // is what SaveField stores.
                Utils.ListViewUpMove(listOption);
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Response to the form button Down event. 
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            try
            {
                #region Down
                Utils.ListViewDownMove(listOption);
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Create object of SuperTooltip class.
        /// </summary>
        private void SetToolipExample(IComponent objControl, string astrType)
        {
            #region Create object of SuperTooltip class.
            // The tooltip shows a localised header, the type name, an example image and the type
            // icon.
            string strTooltipComment = Utils.GetMessage("MT_0127");
 
            Field field = new Field();
            field.NumberFormatName = astrType;

            superTooltipExample.SetSuperTooltip(objControl, new DevComponents.DotNetBar.SuperTooltipInfo(strTooltipComment, field.GetTypeName(), "", field.GetTypeExampleImage(), field.GetTypeImage(), eTooltipColor.Orange));
            #endregion
        }

        /// <summary>
        /// Response to the form FormClosing event. 
        /// </summary>
        private void frmQuestionnaireField_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A field saved by OK in edit mode has already been handed to the parent.
            if (mblnSaved)
            {
                return;
            }
            // The question appears only when the controls differ from mField. In add mode, after
            // OK, they are compared with the new empty field.
            if (CheckIsChanged())
            {
                if (Utils.ShowMessageQuestionYesNo(Utils.GetMessage("MT_0126")) == DialogResult.Yes)
                {
                    #region Save field.
                    // On Yes the field is saved and passed to the parent as OK would; if
                    // validation fails, closing is cancelled so the user can correct the input. On
                    // No the form closes and the changes are discarded.
                    if (SaveField())
                    {
                        if (mblnEdit)
                        {
                            frmQuestionnaire.pCurrentWin.winEditField(mField);
                        }
                        else
                        {
                            frmQuestionnaire.pCurrentWin.winAddfield(mField);
                        }

                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Get the defualt value of the selected field/
        /// </summary>
        private string GetDefaultValue()
        {
            #region Get the defualt value of the selected field
            string strDefaultValue = "";
            // Reads the default box for the selected type; selection types, Descriptive Text and
            // no selection all give an empty string.
            Node selectedNode = cmbFormat.SelectedNode;
            if (selectedNode != null)
            {
                string nodeValue = selectedNode.Tag.ToString();
                if (nodeValue == "Text")
                {
                    strDefaultValue = txtTextDefault.Text;
                }
                else if (nodeValue == "Number")
                {
                    strDefaultValue = txtNumberDefault.Text;
                }
                else if (nodeValue == "Date")
                {
                    // An empty picker text means no date was chosen, so Value is not read.
                    if (txtDateDefault.Text.Length > 0)
                    {
                        // A fixed invariant format keeps the stored value the same under any
                        // locale, and InitData parses it back the same way.
                        strDefaultValue = txtDateDefault.Value.ToString("MM/dd/yyyy", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    }
                }
                else if (nodeValue == "Multi-line Text")
                {
                    strDefaultValue = txtMulTextDefault.Text;
                }
            }
            // Trimmed so the validation and change checks compare the same text SaveField stores.
            return strDefaultValue.Trim();
            #endregion
        }

        /// <summary>
        /// Response to the listOption form ListOption Double Click event. 
        /// </summary>
        private void listOption_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                #region Response to the listOption form ListOption Double Click event.
                // Starts in-place editing of the selected option, which LabelEdit allows on this
                // list.
                listOption.SelectedItems[0].BeginEdit();
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Response to the listOption form ListOption After Label Edit event. 
        /// </summary>
        private void listOption_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            #region Check whether the option value is redundant.
            // When the label is left unchanged, e.Label is null and matches no item text, so the
            // edit is accepted. As in AddOptItem, the comparison is case-sensitive.
            string strValue = e.Label;
            for (int i = 0; i < listOption.Items.Count; i++)
            {
                if (i != e.Item && listOption.Items[i].Text == strValue)
                {
                    Utils.ShowMessageInformation(Utils.GetMessageFomatted("MT_0128", strValue));
                    // Rejects the duplicate label and reopens editing on the same item so the user
                    // can enter another value.
                    e.CancelEdit = true;
                    listOption.Items[e.Item].BeginEdit();
                    return;
                }
            }
            #endregion
        }

        /// <summary>
        /// Response to the listOption form Resize event. 
        /// </summary>
        private void listOption_Resize(object sender, EventArgs e)
        {
            // The list shows one column with no header; its width is kept at the list width less
            // 10 pixels as the list resizes.
            columnHeaderOption.Width = listOption.Width - 10;
        }

        /// <summary>
        /// Response to the cmbFormat form selectionchanged event. 
        /// </summary>
        private void cmbFormat_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            try
            {
                #region Show the panels for the selected field type.
                // A null node means the selection was cleared. The last valid index is restored so
                // a type stays selected once one has been; before the first selection nothing is
                // restored.
                if (e.Node == null)
                {
                    if (mintTypeIndex >=0)
                    {
                        cmbFormat.SelectedIndex = mintTypeIndex;
                    }
                    return;
                }
                string strType = e.Node.Tag.ToString();
                // At most one of these default panels, or the option panel, is shown. Descriptive
                // Text shows its label and note in place of the question label and has no default.
                groupPanelText.Visible = (strType == "Text");
                groupPanelNumber.Visible = (strType == "Number");
                groupPanelDate.Visible = (strType == "Date");
                groupPanelMulText.Visible = (strType == "Multi-line Text");
                groupPanelOption.Visible = (strType == "Single Selection" || strType == "Multiple Selection" || strType == "List Box Selection");
                lblDescriptiveText.Visible = (strType == "Descriptive Text");
                lblQuestionText.Visible = (strType != "Descriptive Text");
                lblDescriptiveNote.Visible = (strType == "Descriptive Text");
                //Set the tool-tip example for the control's type list.
                SetToolipExample(cmbFormat, strType);
                // Remembered so the selection can be restored after a null selection event.
                mintTypeIndex = e.Node.Index;
               #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Txt on the Enter event occurs when a control option value. 
        /// </summary>
        private void txtOption_Enter(object sender, EventArgs e)
        {
            try
            {
                #region When the cursor is directed to the value of the control option.
                // While the option box has focus, Enter triggers Add instead of OK, so typing an
                // option and pressing Enter adds it.
                this.AcceptButton = btnAdd;
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        /// <summary>
        /// Txt on the leave event occurs when a control option value. 
        /// </summary>
        private void txtOption_Leave(object sender, EventArgs e)
        {
            try
            {
                #region When the cursor is directed to the value of the control option.
                // Restores OK as the Enter-key button once focus leaves the option box.
                this.AcceptButton = btnOK;
                #endregion
            }
            catch (System.Exception exp)
            {
                Utils.ShowError(exp);
            }
        }

        
    }
}
