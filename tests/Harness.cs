/*
 * Gives the tests reflection access to private members of add-in objects, plus helpers that copy
 * and open the installed survey template, start the local survey service, make temporary folders
 * and read worksheet cells. NewSurvey ties these together. It publishes the service address in an
 * environment variable and opens a template copy in the Excel application that Connect holds. It
 * then gives the copy a new identity, fills the shared member table and runs the designer's save
 * path. The service sits behind a Lazy, so it starts at most once per process and every test
 * shares its port and URL.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LormeTix;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    /// <summary>Reaches the add-in's own private members, as Excel's callbacks and events do.</summary>
    public static class Harness
    {
        /// <summary>
        /// Takes the first instance method, public or not, whose name and parameter count match;
        /// argument types are not compared, so overloads are told apart only by their count.
        /// </summary>
        public static object Call(object target, string name, params object[] args)
        {
            foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try
                    {
                        return m.Invoke(target, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Rethrows the method's own exception, so a caller sees that exception's
                        // type rather than TargetInvocationException.
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        /// <summary>
        /// With these flags GetField finds only non-public instance fields declared on the runtime
        /// type itself; a name it cannot find gives null and then a NullReferenceException.
        /// </summary>
        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            // Used to load survey state into Connect's fields before its handlers are called.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A copy of the shipped survey template, opened in a new Excel stand-in.</summary>
        public static Excel.Workbook OpenTemplateCopy(Excel.Application app, string folder)
        {
            // Every copy has the same name and File.Copy overwrites, so each survey needs a folder
            // of its own.
            string file = Path.Combine(folder, "Survey.xls");
            // Plain concatenation, so the path is right only if GetInstallDIR ends in a separator.
            File.Copy(Utils.GetInstallDIR() + "CooWire Template.xls", file, true);
            // Interop takes all fifteen Open arguments; Type.Missing leaves each optional one at
            // Excel's default.
            return app.Workbooks.Open(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>The survey service stand-in, started once on a free port and named by the add-in's setting.</summary>
        private static readonly Lazy<string> surveyService = new Lazy<string>(() =>
        {
            // Port 0 lets the system pick a free port, which is read back and released for the
            // service to bind.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SurveyService.Service service = new SurveyService.Service(port);
            service.Start();
            // Run goes on a background thread, which does not keep the test process alive.
            new Thread(service.Run) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port + "/";
        });

        public static string SurveyServiceURL()
        {
            // Set on every call, not just the first, so the add-in finds the address even after
            // the variable was changed.
            Environment.SetEnvironmentVariable("LORMETIX_SURVEY_URL", surveyService.Value);
            return surveyService.Value;
        }

        /// <summary>
        /// A new survey workbook as New survey leaves it once the designer has saved: the template
        /// copied and opened, a new survey identity, then the designer's save delegate with the
        /// survey and its recipients (rows of e-mail, name, mode).
        /// </summary>
        public static Excel.Workbook NewSurvey(Connect connect, string folder, Servey survey, params string[][] members)
        {
            // Runs first, so the service address is in place before any add-in code below runs.
            SurveyServiceURL();
            // Takes the Excel application from Connect's private field, so connect must already be
            // started.
            Excel.Workbook workbook = OpenTemplateCopy((Excel.Application)Get(connect, "mobjExcelApplication"), folder);
            SurveyMetaInfor meta = new SurveyMetaInfor(workbook);
            meta.newSurvey();
            Set(connect, "mWorkbookMetaInfor", meta);
            Set(connect, "mobjServey", survey);
            // InitSheet takes no arguments, so the fields above are set before it runs.
            Call(connect, "InitSheet");

            DataTable table = new DataTable();
            foreach (string column in new string[] { "Status", "Email", "Name", "Mode" })
            {
                table.Columns.Add(column);
            }
            foreach (string[] member in members)
            {
                // Each row starts with the localized not-sent status, then e-mail, name and mode,
                // so every member array needs at least three entries.
                table.Rows.Add(Utils.GetMessage("Roster_Status_UnSent"), member[0], member[1], member[2]);
            }
            // Marks the rows unchanged, so they read as loaded rows rather than new ones.
            table.AcceptChanges();
            // mdtMember is a static field, so the table is shared by everything in the process
            // until replaced.
            typeof(Connect).Assembly.GetType("LormeTix.DataMemberTable").GetField("mdtMember").SetValue(null, table);
            Call(connect, "DelegateSurveySave", survey);
            return workbook;
        }

        public static string NewFolder()
        {
            // The "N" GUID form is 32 hex digits without dashes, so each call makes a distinct
            // folder under the temp path.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lormetix-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>
        /// The code name stays fixed when a tab is renamed; null comes back when no sheet matches.
        /// </summary>
        public static Excel.Worksheet ByCode(Excel.Workbook workbook, string codeName)
        {
            foreach (Excel.Worksheet sheet in workbook.Worksheets)
            {
                if (sheet.CodeName == codeName)
                {
                    return sheet;
                }
            }
            return null;
        }

        public static string Text(Excel.Worksheet sheet, string address)
        {
            object value = sheet.get_Range(address, Type.Missing).Value2;
            // An empty cell gives null, returned as "" so callers always compare strings.
            return value == null ? "" : value.ToString();
        }
    }
}
