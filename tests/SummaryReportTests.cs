/*
 * Checks the summary report against hand-counted answers. A six-member lunch survey is created,
 * and five replies plus one unanswered row are written straight into the data sheet. SummaryReport
 * is then run twice with different chart types. The expected cells are read back from the Summary
 * sheet, and the chart check proves that only the second run's charts are left.
 */
using System;
using System.Collections.Generic;
using LormeTix;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    public class SummaryReportTests
    {
        [Fact]
        public void SummarySheetCountsTheAnswersAndChartsEachQuestion()
        {
            Connect connect = StartupTests.Start("12.0");
            // Each member is an address, a name and a delivery mode; six members give the six data
            // rows that the replies fill.
            string[][] members =
            {
                new string[] { "a1@example.org", "A1", "Email" },
                new string[] { "a2@example.org", "A2", "Email" },
                new string[] { "a3@example.org", "A3", "Email" },
                new string[] { "a4@example.org", "A4", "Email" },
                new string[] { "a5@example.org", "A5", "Email" },
                new string[] { "a6@example.org", "A6", "Email" },
            };
            Excel.Workbook workbook = Harness.NewSurvey(connect, Harness.NewFolder(), SurveyServiceTests.LunchSurvey(), members);
            Excel.Worksheet data = Harness.ByCode(workbook, "ERL_DATA");
            // Five replies as Receive writes them (status, colour, fruit ticks under Apple/Pear/Plum, guests); one recipient still waits.
            string[][] replies =
            {
                new string[] { "Received", "Red", "√", "", "√", "2" },
                new string[] { "Received", "Red", "", "√", "", "3" },
                new string[] { "Received", "Blue", "√", "", "", "1" },
                new string[] { "Received", "Red", "√", "√", "", "" },
                new string[] { "Received", "Green", "", "", "√", "4" },
                new string[] { "Sent", "", "", "", "", "" },
            };
            for (int i = 0; i < replies.Length; i++)
            {
                string[] columns = { "A", "H", "I", "J", "K", "L" };
                for (int c = 0; c < columns.Length; c++)
                {
                    data.get_Range(columns[c] + (i + 3), Type.Missing).Value2 = replies[i][c];
                }
            }

            Harness.Call(connect, "SummaryReport", Excel.XlChartType.xl3DPie);
            // Running again with a column type must replace the first run's pie charts, not add to
            // them.
            Harness.Call(connect, "SummaryReport", Excel.XlChartType.xlColumnClustered);

            Excel.Worksheet summary = (Excel.Worksheet)workbook.Worksheets["Summary"];
            // Worked from the replies: 5 of 6 responded, giving 5/6 in D5. Red has 3 of 5 colour
            // answers, so 0.6. The fruit ticks total 7, so Apple's 3 gives 3/7, while C27 expects
            // 5, the number of replies. Four replies give a guest count, so 4/5 = 0.8, and one
            // leaves it blank.
            string[,] expected =
            {
                { "B5", "Responded" }, { "C5", "5" }, { "D5", "0.833333333333333" }, { "C6", "1" },
                { "A13", "1. Colour" }, { "B15", "Red" }, { "C15", "3" }, { "D15", "0.6" }, { "B16", "Green" }, { "C16", "1" }, { "D17", "0.2" }, { "C18", "5" },
                { "A22", "2. Fruit" }, { "B24", "Apple" }, { "C24", "3" }, { "D24", "0.428571428571429" }, { "C25", "2" }, { "C26", "2" }, { "C27", "5" },
                { "A30", "3. Guests" }, { "C32", "4" }, { "D32", "0.8" }, { "C33", "1" }, { "D33", "0.2" },
            };
            for (int i = 0; i < expected.GetLength(0); i++)
            {
                Assert.Equal(expected[i, 1], Harness.Text(summary, expected[i, 0]));
            }
            Assert.Equal("", Harness.Text(summary, "W1"));

            // The second run replaced the first one's charts: the summary and one per choice question, all columns.
            List<string> charts = new List<string>();
            foreach (Excel.ChartObject chart in (Excel.ChartObjects)summary.ChartObjects(Type.Missing))
            {
                Assert.Equal(Excel.XlChartType.xlColumnClustered, chart.Chart.ChartType);
                Excel.Series series = (Excel.Series)chart.Chart.SeriesCollection(1);
                string names = "";
                foreach (object name in (Array)series.XValues)
                {
                    names += (names.Length > 0 ? "," : "") + name;
                }
                charts.Add(names);
            }
            // Guests is a Number question and gets no chart; each chart's categories follow the
            // order of the option list.
            Assert.Equal(new[] { "Responded,Not responded,Send errors,Receive errors", "Red,Green,Blue", "Apple,Pear,Plum" }, charts.ToArray());
        }
    }
}
