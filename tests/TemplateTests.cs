/*
 * Checks that a template copy holds what the add-in reads. It has no survey identity until
 * newSurvey writes one, and InitSheet finds its sheets by role, with the config sheet very hidden.
 * The data-sheet headers sit where the config cells say. The workbook is then saved and reopened
 * from disk, and it must keep its ID and a seven-column data sheet.
 */
using System;
using System.IO;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class TemplateTests
    {
        [Fact]
        public void ShippedTemplateHoldsTheSheetsAndCellsTheAddInReads()
        {
            Connect connect = StartupTests.Start("12.0");
            Excel.Application app = (Excel.Application)Harness.Get(connect, "mobjExcelApplication");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            Excel.Workbook workbook = Harness.OpenTemplateCopy(app, folder);

            SurveyMetaInfor meta = new SurveyMetaInfor(workbook);
            // A fresh copy is not yet a survey workbook; newSurvey makes it one, and a new reader
            // sees the same ID.
            Assert.False(meta.IsSurveyExcel());
            meta.newSurvey();
            Assert.True(new SurveyMetaInfor(workbook).IsSurveyExcel());
            Assert.Equal(meta.SurveyID, new SurveyMetaInfor(workbook).SurveyID);

            Harness.Call(connect, "InitSheet");
            Excel.Worksheet config = (Excel.Worksheet)Harness.Get(connect, "mobjConfig");
            Excel.Worksheet data = (Excel.Worksheet)Harness.Get(connect, "mobjDataSheet");
            Assert.Equal("Config", config.Name);
            Assert.Equal(Excel.XlSheetVisibility.xlSheetVeryHidden, config.Visible);
            Assert.Equal("Data", data.Name);
            Assert.Equal("Template", ((Excel.Worksheet)Harness.Get(connect, "mobjTemplateSheet")).Name);
            Assert.NotNull(Harness.Get(connect, "mobjField"));
            Assert.NotNull(Harness.Get(connect, "mobjTptstyle"));
            // GetDataSheet returns the same sheet object that InitSheet stored.
            Assert.Same(data, Harness.Call(connect, "GetDataSheet", workbook));

            // Each "column:row" config cell names the data sheet's header that the messages give.
            foreach (string pair in Utils.GetMessage("Excel_DataSheet_Column").Split(';'))
            {
                string[] cellAndHeader = pair.Split(',');
                // Each message pair is "cell,header", and the cell's text is "column:row". So
                // place[0] is the column and place[1] the row, swapped into the row-first order
                // that Cells takes.
                string[] place = Harness.Text(config, cellAndHeader[0]).Split(':');
                object header = ((Excel.Range)data.Cells[Convert.ToInt16(place[1]), Convert.ToInt16(place[0])]).Value2;
                Assert.Equal(cellAndHeader[1], header);
            }

            workbook.Save();
            workbook.Close(false, Type.Missing, Type.Missing);
            // The workbook is closed without saving after the explicit Save, so the reopened file
            // shows what Save wrote.
            workbook = app.Workbooks.Open(Path.Combine(folder, "Survey.xls"), Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            Assert.Equal(meta.SurveyID, new SurveyMetaInfor(workbook).SurveyID);
            Assert.Equal(7, Harness.ByCode(workbook, "ERL_DATA").UsedRange.Columns.Count);
            Directory.Delete(folder, true);
        }
    }
}
