// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument as this program uses it:
// Load(.rpt path), Database.Tables["name"].SetDataSource(DataTable/DataSet), SetParameterValue (also
// of a subreport), PrintOptions.PaperSize, ExportToDisk / ExportToHttpResponse, Clone, Close, Dispose.
// No report layout is read or rendered: the document is its data (see Output.cs).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        internal string FileName;
        internal readonly List<KeyValuePair<string, object>> Parameters = new List<KeyValuePair<string, object>>();

        public Database Database { get; private set; } = new Database();
        public PrintOptions PrintOptions { get; } = new PrintOptions();

        // The .rpt layout is not read (none ships here): the name only titles the output.
        public void Load(string filename)
        {
            FileName = filename;
            Database = new Database();
            Parameters.Clear();
        }

        public void SetParameterValue(string name, object val)
        {
            Parameters.RemoveAll(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
            Parameters.Add(new KeyValuePair<string, object>(name, val));
        }

        public void SetParameterValue(string name, object val, string subreport)
        {
            SetParameterValue(subreport + "." + name, val);
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            if (Path.DirectorySeparatorChar == '/') fileName = fileName.Replace('\\', '/');
            File.WriteAllBytes(fileName, Output.Export(this, null, formatType));
        }

        public void ExportToHttpResponse(ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            response.Clear();
            response.ContentType = Output.ContentType(formatType);
            response.AddHeader("Content-Disposition", (asAttachment ? "attachment" : "inline") + "; filename=\"" + attachmentName + Output.Extension(formatType) + "\"");
            response.BinaryWrite(Output.Export(this, null, formatType));
            // Sent now, and nothing after it: under Mono a Response.End that follows does not always stop the page from rendering on.
            response.Flush();
            response.SuppressContent = true;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public void Close()
        {
            Database = new Database();
            Parameters.Clear();
        }

        public void Dispose()
        {
            Close();
        }
    }

    public class PrintOptions
    {
        public PaperSize PaperSize { get; set; }
    }

    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    // A report table is made on first mention, kept in that order.
    public class Tables
    {
        internal readonly List<Table> List = new List<Table>();

        public Table this[string name]
        {
            get
            {
                Table t = List.Find(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase));
                if (t == null) List.Add(t = new Table { Name = name });
                return t;
            }
        }
    }

    public class Table
    {
        public string Name { get; internal set; }
        internal readonly List<DataTable> Data = new List<DataTable>();

        public void SetDataSource(object val)
        {
            Data.Clear();
            if (val is DataTable) Data.Add((DataTable)val);
            else if (val is DataSet) foreach (DataTable t in ((DataSet)val).Tables) Data.Add(t);
            else if (val is DataView) Data.Add(((DataView)val).ToTable());
            else if (val != null) throw new ArgumentException("Report table '" + Name + "' takes a DataTable, DataSet or DataView, not " + val.GetType().Name + ".");
        }
    }
}
