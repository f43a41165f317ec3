/*
 * Drives the questionnaire designer the way its dialogs would, without clicking. A new survey is
 * built, saved, reopened from disk, loaded back for editing and changed twice. Designer fills the
 * form's private fields by reflection, including a delegate bound to Connect's own save method, so
 * SaveSurveyToExcel takes the add-in's path. The assertions read the config sheet's field XML and
 * the data sheet's headers to show how a renamed or retyped question reshapes its columns.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class SurveyDesignTests
    {
        /// <summary>The designer as New survey (roster null) or Edit (the workbook's roster) opens it, with Connect's own save delegate.</summary>
        private static frmQuestionnaire Designer(Connect connect, Servey survey, DataSet roster)
        {
            frmQuestionnaire form = new frmQuestionnaire();
            Harness.Set(form, "mobjServey", survey);
            Harness.Set(form, "mobjDataSet", roster);
            // The save delegate is made from the private method and bound to this connect
            // instance, so the form writes into the workbook that connect holds.
            MethodInfo save = typeof(Connect).GetMethod("DelegateSurveySave", BindingFlags.Instance | BindingFlags.NonPublic);
            Harness.Set(form, "mdelegateSave", Delegate.CreateDelegate(typeof(Utils.delegateApplyQuestion), connect, save));
            FieldInfo operate = typeof(frmQuestionnaire).GetField("mOperateType", BindingFlags.Instance | BindingFlags.NonPublic);
            // The operation type is set by parsing a member name against the field's own type, so
            // the test needs no reference to that enum.
            operate.SetValue(form, Enum.Parse(operate.FieldType, roster == null ? "NewSurvey" : "EditSurvey"));
            form.Show();
            return form;
        }

        private static Field Question(string name, string type, string options, string defaultValue)
        {
            // Each question gets a fresh GUID as its id; name, type, option list and default are
            // copied as given.
            Field field = new Field();
            field.Id = Guid.NewGuid().ToString();
            field.Name = name;
            field.NumberFormatName = type;
            field.Formula1 = options;
            field.DefaultValue = defaultValue;
            return field;
        }

        private static Excel.Workbook Reopen(Excel.Application app, Excel.Workbook workbook, string file)
        {
            // Closing with false drops any unsaved changes, so the reopened workbook shows only
            // what the save put on disk.
            workbook.Close(false, Type.Missing, Type.Missing);
            return app.Workbooks.Open(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        [Fact]
        public void NewSurveySavedFromTheDesignerReopensForEditAndAChangedQuestionReshapesItsColumns()
        {
            Harness.SurveyServiceURL();
            Connect connect = StartupTests.Start("12.0");
            Excel.Application app = (Excel.Application)Harness.Get(connect, "mobjExcelApplication");
            string folder = Harness.NewFolder();
            // The template copy is opened under this name, and both reopenings read it from here.
            string file = Path.Combine(folder, "Survey.xls");

            // New survey: the template copied and opened under the chosen name, a new identity, then the designer.
            Excel.Workbook workbook = Harness.OpenTemplateCopy(app, folder);
            Servey survey = new Servey();
            SurveyMetaInfor meta = new SurveyMetaInfor(workbook);
            // newSurvey gives the workbook a fresh survey ID, which is checked again after the
            // save.
            meta.newSurvey();
            Harness.Set(connect, "mWorkbookMetaInfor", meta);
            Harness.Set(connect, "mobjServey", survey);

            frmQuestionnaire form = Designer(connect, survey, null);
            ((TextBox)Harness.Get(form, "txtSubject")).Text = "Lunch plans";
            // As frmQuestionnaireField hands each question over on OK.
            form.winAddfield(Question("Your name", "Text", "", ""));
            // Options are joined by the two characters backslash and zero, with one after the last
            // item too.
            form.winAddfield(Question("Colour", "Single Selection", "Red\\0Green\\0Blue\\0", ""));
            form.winAddfield(Question("Guests", "Number", "", "2"));
            // As New... does with each participant frmNewRoster returns.
            Roster ann = new Roster { Name = "Ann Lee", Email = "ann@example.org", Mode = "Email" };
            Roster bob = new Roster { Name = "Bob Roe", Email = "bob@example.org", Mode = "Form" };
            Harness.Call(form, "AddRosterToListView", new ArrayList { ann, bob });
            Harness.Set(form, "mblnRosterChange", true);
            Assert.Equal(2, ((DataGridView)Harness.Get(form, "dgvRoster")).Rows.Count);
            Harness.Call(form, "SaveSurveyToExcel");
            form.Dispose();

            // Edit on the reopened file reads back what the save wrote.
            workbook = Reopen(app, workbook, file);
            // The survey ID survives the save and reopen, and C36 of the config sheet holds each
            // question's XML with its name and type.
            Assert.Equal(meta.SurveyID, new SurveyMetaInfor(workbook).SurveyID);
            Assert.Contains("name=\"Colour\" type=\"Single Selection\"", Harness.Text(Harness.ByCode(workbook, "ERL_CFG_SHEET"), "C36"));
            Harness.Call(connect, "InitSheet");
            survey = (Servey)Harness.Call(connect, "CreateServeyFromTemplete", workbook);
            Assert.Equal("Lunch plans", survey.Subject);
            // The question order and the Guests default of "2" must come back unchanged.
            Assert.Equal(new[] { "Text", "Single Selection", "Number" }, survey.FieldList.ConvertAll(f => f.NumberFormatName).ToArray());
            Assert.Equal("2", survey.FieldList[2].DefaultValue);
            DataSet roster = (DataSet)Harness.Call(connect, "GetRosterDataSet");
            // Edit hands the designer the rows that have an address.
            foreach (DataRow row in roster.Tables[0].Select("Email IS NULL OR Email = ''"))
            {
                row.Delete();
            }
            // AcceptChanges removes the deleted rows, so the table handed to the designer holds
            // only Ann and Bob.
            roster.AcceptChanges();
            Assert.Equal(new[] { "ann@example.org", "bob@example.org" }, Array.ConvertAll(roster.Tables[0].Select(), r => r["Email"].ToString()));

            form = Designer(connect, survey, roster);
            DevComponents.AdvTree.AdvTree tree = (DevComponents.AdvTree.AdvTree)Harness.Get(form, "advTreeField");
            // The first tree node holds one child per question, three here, each carrying its
            // Field in Tag.
            Assert.Equal(3, tree.Nodes[0].Nodes.Count);
            Assert.Equal(2, ((DataGridView)Harness.Get(form, "dgvRoster")).Rows.Count);
            // As frmQuestionnaireField changes the selected question in place and hands it back.
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            // The Field is changed in place through the node's Tag, and winEditField then takes
            // that same object back.
            Field colour = (Field)tree.SelectedNode.Tag;
            colour.Name = "Colours";
            colour.NumberFormatName = "Multiple Selection";
            // Yellow is added after the trailing separator, so it becomes a fourth item.
            colour.Formula1 += "Yellow\\0";
            form.winEditField(colour);
            Harness.Call(form, "SaveSurveyToExcel");
            form.Dispose();

            workbook = Reopen(app, workbook, file);
            Excel.Worksheet data = Harness.ByCode(workbook, "ERL_DATA");
            // After the edit, the members' address and name columns remain. Colour no longer heads
            // a column, while Colours has a column under the option Yellow. Answer returns an
            // empty string for an empty cell and null when no column matches.
            Assert.Equal("ann@example.org", SurveyServiceTests.Answer(data, "ann@example.org", "E-mail", null));
            Assert.Equal("Bob Roe", SurveyServiceTests.Answer(data, "bob@example.org", "Name", null));
            Assert.Equal("", SurveyServiceTests.Answer(data, "ann@example.org", "Colours", "Yellow"));
            Assert.Null(SurveyServiceTests.Answer(data, "ann@example.org", "Colour", null));
            // Guests stays empty in Ann's existing row; its default of 2 is not written there.
            Assert.Equal("", SurveyServiceTests.Answer(data, "ann@example.org", "Guests", null));
            Assert.Contains("name=\"Colours\" type=\"Multiple Selection\"", Harness.Text(Harness.ByCode(workbook, "ERL_CFG_SHEET"), "C36"));

            // A Multiple Selection question renamed and given another item in one edit keeps its columns.
            Harness.Call(connect, "InitSheet");
            survey = (Servey)Harness.Call(connect, "CreateServeyFromTemplete", workbook);
            form = Designer(connect, survey, roster);
            tree = (DevComponents.AdvTree.AdvTree)Harness.Get(form, "advTreeField");
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            colour = (Field)tree.SelectedNode.Tag;
            colour.Name = "Colors";
            colour.Formula1 += "Pink\\0";
            form.winEditField(colour);
            Harness.Call(form, "SaveSurveyToExcel");
            form.Dispose();
            // Read from the workbook that is still open, because this save is not followed by a
            // reopen.
            data = Harness.ByCode(workbook, "ERL_DATA");
            // Both the earlier Yellow column and the new Pink one sit under the new name, and the
            // old name no longer heads any column.
            Assert.Equal("", SurveyServiceTests.Answer(data, "ann@example.org", "Colors", "Yellow"));
            Assert.Equal("", SurveyServiceTests.Answer(data, "ann@example.org", "Colors", "Pink"));
            Assert.Null(SurveyServiceTests.Answer(data, "ann@example.org", "Colours", null));
            workbook.Close(false, Type.Missing, Type.Missing);
            Directory.Delete(folder, true);
        }
    }
}
