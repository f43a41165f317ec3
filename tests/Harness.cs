using System;
using System.IO;
using System.Reflection;
using LormeTix;
using Excel = Microsoft.Office.Interop.Excel;

namespace LormeTix.Tests
{
    /// <summary>Reaches the add-in's own private members, as Excel's callbacks and events do.</summary>
    public static class Harness
    {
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
                        throw e.InnerException;
                    }
                }
            }
            throw new MissingMethodException(target.GetType().Name, name);
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>A copy of the shipped survey template, opened in a new Excel stand-in.</summary>
        public static Excel.Workbook OpenTemplateCopy(Excel.Application app, string folder)
        {
            string file = Path.Combine(folder, "Survey.xls");
            File.Copy(Utils.GetInstallDIR() + "CooWire Template.xls", file, true);
            return app.Workbooks.Open(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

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
            return value == null ? "" : value.ToString();
        }
    }
}
