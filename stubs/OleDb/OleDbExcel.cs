// Stand-in for the Jet/ACE OLE DB provider reading Excel files (System.Data.OleDb), which Mono lacks.
// Compiled into LormeTix, where these types take the place of System.Data's. It reads the workbooks of the
// Excel stand-in, XML Spreadsheet 2003 files, as Jet reads a workbook: each sheet is a table "Name$",
// "SELECT * FROM [Name$]" gives the sheet's used area with the first row as column names (HDR=Yes, the
// default; HDR=No names the columns F1, F2, ...).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace System.Data.OleDb
{
    public sealed class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public OleDbConnectionStringBuilder()
        {
        }

        public OleDbConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string Provider
        {
            get { object v; return TryGetValue("Provider", out v) ? Convert.ToString(v) : ""; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { object v; return TryGetValue("Data Source", out v) ? Convert.ToString(v) : ""; }
            set { this["Data Source"] = value; }
        }
    }

    public sealed class OleDbConnection : IDisposable
    {
        private XElement workbook;

        public OleDbConnection()
        {
            ConnectionString = "";
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return workbook == null ? ConnectionState.Closed : ConnectionState.Open; } }

        /// <summary>Opens the workbook named by Data Source.</summary>
        public void Open()
        {
            if (workbook != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(ConnectionString);
            string file = builder.DataSource;
            if (file.Length == 0)
            {
                throw new InvalidOperationException("The connection string names no Data Source.");
            }
            if (!File.Exists(file))
            {
                throw new FileNotFoundException("Could not find file '" + file + "'.", file);
            }
            XElement root;
            try
            {
                root = XElement.Load(file);
            }
            catch (XmlException)
            {
                root = null;
            }
            if (root == null || root.Name != Ss + "Workbook")
            {
                throw new InvalidOperationException("External table is not in the expected format: '" + file
                    + "' is not an XML Spreadsheet 2003 workbook (binary .xls and .xlsx files cannot be read).");
            }
            object extended;
            string properties = builder.TryGetValue("Extended Properties", out extended) ? Convert.ToString(extended) : "";
            HasHeaderRow = !Regex.IsMatch(properties, @"(^|;)\s*HDR\s*=\s*No\s*(;|$)", RegexOptions.IgnoreCase);
            workbook = root;
        }

        public void Close()
        {
            workbook = null;
        }

        public void Dispose()
        {
            Close();
        }

        internal static readonly XNamespace Ss = "urn:schemas-microsoft-com:office:spreadsheet";

        internal bool HasHeaderRow { get; private set; }

        private XElement Workbook
        {
            get
            {
                if (workbook == null) throw new InvalidOperationException("The connection is not open.");
                return workbook;
            }
        }

        private static string TableName(string sheet)
        {
            string name = sheet + "$";
            return Regex.IsMatch(sheet, @"^[A-Za-z_][A-Za-z0-9_]*$") ? name : "'" + name.Replace("'", "''") + "'";
        }

        /// <summary>The tables of the workbook (one per sheet, in name order), as Jet lists them.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only the Tables schema is served here, and only with four columns. The real provider
            // answers many other schemas, and its Tables rowset also carries TABLE_GUID,
            // DESCRIPTION, DATE_CREATED and DATE_MODIFIED.
            if (schema != OleDbSchemaGuid.Tables)
            {
                throw new ArgumentException("Only the Tables schema is supported.");
            }
            DataTable table = new DataTable("Tables");
            string[] columns = { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" };
            foreach (string c in columns)
            {
                table.Columns.Add(c, typeof(string));
            }
            IEnumerable<string> names = Workbook.Elements(Ss + "Worksheet")
                .Select(w => TableName((string)w.Attribute(Ss + "Name") ?? ""))
                .OrderBy(n => n, StringComparer.OrdinalIgnoreCase);
            foreach (string name in names)
            {
                object[] row = { DBNull.Value, DBNull.Value, name, "TABLE" };
                bool keep = true;
                for (int i = 0; restrictions != null && i < restrictions.Length && i < row.Length; i++)
                {
                    if (restrictions[i] != null && !string.Equals(Convert.ToString(restrictions[i]), Convert.ToString(row[i]), StringComparison.OrdinalIgnoreCase))
                    {
                        keep = false;
                    }
                }
                if (keep) table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>Runs "SELECT * FROM [Sheet$]" (also ['Sheet$'] and Sheet$) into a new table.</summary>
        internal DataTable Select(string commandText)
        {
            // Column lists, WHERE clauses, joins and cell ranges such as [Sheet1$A1:C10] are all
            // rejected here, though Jet runs them.
            Match m = Regex.Match(commandText ?? "", @"^\s*select\s+\*\s+from\s+(\[(?<t>[^\]]+)\]|(?<t>\S+))\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new InvalidOperationException("Only SELECT * FROM [Sheet$] is supported: " + commandText);
            }
            string table = m.Groups["t"].Value;
            if (table.Length > 1 && table.StartsWith("'") && table.EndsWith("'"))
            {
                table = table.Substring(1, table.Length - 2).Replace("''", "'");
            }
            if (!table.EndsWith("$"))
            {
                throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + table + "'.");
            }
            string sheetName = table.Substring(0, table.Length - 1);
            XElement sheet = Workbook.Elements(Ss + "Worksheet")
                .FirstOrDefault(w => string.Equals((string)w.Attribute(Ss + "Name"), sheetName, StringComparison.OrdinalIgnoreCase));
            if (sheet == null)
            {
                throw new InvalidOperationException("The Microsoft Jet database engine could not find the object '" + table + "'.");
            }
            return ReadSheet(sheet);
        }

        /// <summary>The cells of a sheet that hold data, by (row, column), both 1-based.</summary>
        private static Dictionary<Tuple<int, int>, object> ReadCells(XElement sheet)
        {
            Dictionary<Tuple<int, int>, object> cells = new Dictionary<Tuple<int, int>, object>();
            XElement tableElement = sheet.Element(Ss + "Table");
            if (tableElement == null) return cells;
            int r = 0;
            foreach (XElement row in tableElement.Elements(Ss + "Row"))
            {
                r = (int?)row.Attribute(Ss + "Index") ?? r + 1;
                int c = 0;
                foreach (XElement cell in row.Elements(Ss + "Cell"))
                {
                    c = (int?)cell.Attribute(Ss + "Index") ?? c + 1;
                    XElement data = cell.Element(Ss + "Data");
                    if (data != null)
                    {
                        object value = ReadValue(data);
                        if (value != null) cells[Tuple.Create(r, c)] = value;
                    }
                    c += (int?)cell.Attribute(Ss + "MergeAcross") ?? 0;
                }
            }
            return cells;
        }

        private static object ReadValue(XElement data)
        {
            string text = data.Value;
            switch ((string)data.Attribute(Ss + "Type"))
            {
                case "Number":
                    double d;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (object)d : text;
                case "DateTime":
                    DateTime t;
                    return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? (object)t : text;
                case "Boolean":
                    return text.Trim() == "1" || string.Equals(text.Trim(), "true", StringComparison.OrdinalIgnoreCase);
                case "Error":
                    return null;
                default:
                    return text.Length == 0 ? null : text;
            }
        }

        /// <summary>The used area of the sheet as a table. A column whose data cells all have one type
        /// keeps it (Double, DateTime, Boolean); any other column is text.</summary>
        private DataTable ReadSheet(XElement sheet)
        {
            Dictionary<Tuple<int, int>, object> cells = ReadCells(sheet);
            DataTable table = new DataTable();
            if (cells.Count == 0)
            {
                table.Columns.Add("F1", typeof(string));
                return table;
            }
            int top = cells.Keys.Min(k => k.Item1), bottom = cells.Keys.Max(k => k.Item1);
            int left = cells.Keys.Min(k => k.Item2), right = cells.Keys.Max(k => k.Item2);
            int firstData = HasHeaderRow ? top + 1 : top;
            for (int c = left; c <= right; c++)
            {
                string name = "";
                object header;
                if (HasHeaderRow && cells.TryGetValue(Tuple.Create(top, c), out header))
                {
                    name = ToText(header).Replace('.', '#');
                }
                if (name.Trim().Length == 0)
                {
                    name = "F" + (c - left + 1);
                }
                string unique = name;
                for (int n = 1; table.Columns.Contains(unique); n++)
                {
                    unique = name + n;
                }
                List<Type> types = new List<Type>();
                for (int r = firstData; r <= bottom; r++)
                {
                    object v;
                    if (cells.TryGetValue(Tuple.Create(r, c), out v)) types.Add(v.GetType());
                }
                // A column with mixed types becomes text and keeps every value, so 3 and "n/a"
                // give "3" and "n/a". Jet instead picks the majority type of the rows it samples
                // and returns null for cells of other types unless IMEX=1 is set.
                Type type = types.Count > 0 && types.All(t => t == types[0]) ? types[0] : typeof(string);
                table.Columns.Add(unique, type);
            }
            for (int r = firstData; r <= bottom; r++)
            {
                DataRow row = table.NewRow();
                for (int c = left; c <= right; c++)
                {
                    object v;
                    if (cells.TryGetValue(Tuple.Create(r, c), out v))
                    {
                        row[c - left] = table.Columns[c - left].DataType == typeof(string) ? ToText(v) : v;
                    }
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static string ToText(object value)
        {
            if (value is double) return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if (value is DateTime) return ((DateTime)value).ToString(CultureInfo.CurrentCulture);
            if (value is bool) return (bool)value ? "TRUE" : "FALSE";
            return Convert.ToString(value);
        }
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbCommand SelectCommand { get; set; }

        /// <summary>Fills the table "Table" of the data set; returns the number of rows.</summary>
        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet, "Table");
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            return Fill(table);
        }

        /// <summary>Adds the rows of the query to the table, adding the columns it lacks.</summary>
        public int Fill(DataTable dataTable)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection.State == ConnectionState.Closed;
            if (opened) connection.Open();
            try
            {
                DataTable result = connection.Select(SelectCommand.CommandText);
                foreach (DataColumn c in result.Columns)
                {
                    if (!dataTable.Columns.Contains(c.ColumnName)) dataTable.Columns.Add(c.ColumnName, c.DataType);
                }
                foreach (DataRow r in result.Rows)
                {
                    DataRow row = dataTable.NewRow();
                    foreach (DataColumn c in result.Columns)
                    {
                        row[c.ColumnName] = r[c];
                    }
                    dataTable.Rows.Add(row);
                    row.AcceptChanges();
                }
                return result.Rows.Count;
            }
            finally
            {
                if (opened) connection.Close();
            }
        }

        public void Dispose()
        {
        }
    }
}
