// Stand-in for System.Data.OleDb as this program uses it. The employee import opens an
// uploaded workbook through the Jet/ACE Excel provider ("Extended Properties='Excel 8.0; IMEX=1;
// HDR=NO'"), lists its sheets with GetOleDbSchemaTable(OleDbSchemaGuid.Tables) and fills a DataTable
// from "select * from [Sheet$]": here NPOI reads the .xls/.xlsx. The terminal set-up pages
// build SQLOLEDB and Jet .mdb connection strings with OleDbConnectionStringBuilder and check tables
// through OleDbCommand: those providers are not on this machine, so Open() says so, unless the source
// (the server name) is a workbook: then the SQL Server catalog checks they ask (sysobjects, syscolumns) see its sheets as tables.
// Compiled into the site so these names win over the framework's.
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("5a0b7c3e-93d1-4c42-8f0e-3d6a1f2b9c10");
    }

    public class OleDbConnection : IDisposable
    {
        IWorkbook book;
        bool header;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State { get { return book == null ? ConnectionState.Closed : ConnectionState.Open; } }

        public void Open()
        {
            var b = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string provider = Value(b, "Provider"), source = Value(b, "Data Source"), ext = Value(b, "Extended Properties");
            if (ext.IndexOf("Excel", StringComparison.OrdinalIgnoreCase) < 0 && !Regex.IsMatch(source, @"\.xlsx?$", RegexOptions.IgnoreCase))
                throw new NotSupportedException("The OLE DB provider \"" + provider + "\" is not available here: only Excel workbooks (.xls, .xlsx) can be opened.");
            header = !Regex.IsMatch(ext, @"HDR\s*=\s*NO", RegexOptions.IgnoreCase);
            if (Path.DirectorySeparatorChar == '/') source = source.Replace('\\', '/');
            using (var file = File.OpenRead(source)) book = WorkbookFactory.Create(file);
        }

        public void Close()
        {
            if (book != null) book.Close();
            book = null;
        }

        public void Dispose() { Close(); }

        // One row per sheet, named as Jet names it: Sheet1$, or 'My Sheet$' when the name has spaces.
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables) throw new NotSupportedException("Only the table list of a workbook is available.");
            var t = new DataTable("Tables");
            t.Columns.Add("TABLE_NAME");
            t.Columns.Add("TABLE_TYPE");
            foreach (string name in Sheets().Select(s => s.SheetName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase))
                t.Rows.Add(name.IndexOf(' ') >= 0 ? "'" + name + "$'" : name + "$", "TABLE");
            return t;
        }

        IEnumerable<ISheet> Sheets()
        {
            if (book == null) throw new InvalidOperationException("The connection is not open.");
            return Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetAt(i));
        }

        // "select * from [Sheet$]": the sheet's rows as text (as IMEX=1 asks), blank rows left out.
        // With HDR=YES (the default) the first row names the columns; otherwise they are F1, F2, ...
        internal DataTable Select(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+\[?'?([^\]']+?)\$?'?\]?\s*;?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new NotSupportedException("Only 'select * from [Sheet$]' is read from a workbook here: " + sql);
            ISheet sheet = Sheets().FirstOrDefault(s => string.Equals(s.SheetName, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
            if (sheet == null) throw new InvalidOperationException("The workbook has no sheet '" + m.Groups[1].Value + "'.");
            var format = new DataFormatter(CultureInfo.CurrentCulture);
            IFormulaEvaluator eval = book.GetCreationHelper().CreateFormulaEvaluator();
            var rows = new List<string[]>();
            int width = 0;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || row.LastCellNum <= 0) continue;
                var cells = new string[row.LastCellNum];
                for (int c = 0; c < cells.Length; c++)
                {
                    ICell cell = row.GetCell(c);
                    string text = cell == null ? "" : format.FormatCellValue(cell, eval);
                    cells[c] = text.Length == 0 ? null : text;
                }
                if (cells.All(v => v == null)) continue;
                rows.Add(cells);
                width = Math.Max(width, cells.Length);
            }
            var t = new DataTable(sheet.SheetName + "$");
            string[] names = header && rows.Count > 0 ? rows[0] : new string[0];
            for (int c = 0; c < width; c++)
            {
                string name = c < names.Length ? names[c] : null;
                t.Columns.Add(string.IsNullOrEmpty(name) || t.Columns.Contains(name) ? "F" + (c + 1) : name, typeof(string));
            }
            foreach (string[] cells in rows.Skip(header ? 1 : 0))
                t.Rows.Add(cells.Select(v => (object)v ?? DBNull.Value).ToArray());
            return t;
        }

        // "select id, name from sysobjects where ... name = ?": the sheet's position (from 1); "select name from syscolumns where id = N|? and name = ?":
        // the column of that sheet's first row; null when there is none. Other SQL: a sheet's rows.
        internal object Scalar(string sql, List<OleDbParameter> parameters)
        {
            var values = parameters.Select(p => Convert.ToString(p.Value)).ToList();
            if (Regex.IsMatch(sql, @"\bfrom\s+sysobjects\b", RegexOptions.IgnoreCase))
            {
                int index = Sheets().ToList().FindIndex(s => string.Equals(s.SheetName, values.LastOrDefault(), StringComparison.OrdinalIgnoreCase));
                return index < 0 ? null : (object)(index + 1);
            }
            Match m = Regex.Match(sql, @"\bfrom\s+syscolumns\s+where\s+id\s*=\s*(\d+|\?)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                int id = Convert.ToInt32(m.Groups[1].Value == "?" ? values[0] : m.Groups[1].Value);
                ISheet sheet = id < 1 || id > book.NumberOfSheets ? null : book.GetSheetAt(id - 1);
                DataTable t = sheet == null ? new DataTable() : Select("select * from [" + sheet.SheetName + "$]");
                return t.Columns.Cast<DataColumn>().Select(c => c.ColumnName).FirstOrDefault(c => string.Equals(c, values.LastOrDefault(), StringComparison.OrdinalIgnoreCase));
            }
            DataTable rows = Select(sql);
            return rows.Rows.Count == 0 || rows.Columns.Count == 0 ? null : rows.Rows[0][0];
        }

        static string Value(DbConnectionStringBuilder b, string key)
        {
            object v;
            return b.TryGetValue(key, out v) ? Convert.ToString(v) : "";
        }
    }

    public class OleDbParameter
    {
        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var p = new OleDbParameter { Value = value };
            Add(p);
            return p;
        }
    }

    public class OleDbCommand
    {
        readonly string text;
        readonly OleDbConnection connection;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            text = cmdText;
            this.connection = connection;
        }

        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public object ExecuteScalar()
        {
            return connection.Scalar(text, Parameters);
        }
    }

    public class OleDbDataAdapter
    {
        readonly string select, connectionString;

        public OleDbDataAdapter() { }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            select = selectCommandText;
            connectionString = selectConnectionString;
        }

        public int Fill(DataTable dataTable)
        {
            using (var c = new OleDbConnection(connectionString))
            {
                c.Open();
                DataTable t = c.Select(select);
                dataTable.Load(t.CreateDataReader());
                return t.Rows.Count;
            }
        }
    }

    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider { set { this["Provider"] = value; } }
        public string DataSource { set { this["Data Source"] = value; } }
    }
}
