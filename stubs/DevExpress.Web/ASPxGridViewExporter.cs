// Stand-in for the DevExpress.Web library, written from this program's callers: the grid
// exporter. It writes the rows of the grid named by GridViewID to the response as an HTML table
// (xls), comma-separated text (csv) or a plain text PDF, with the matching content type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum GridViewExportedRowType { All }

    public class GridViewExportStyles
    {
        readonly Style header = new Style(), cell = new Style();

        public Style Header { get { return header; } }
        public Style Cell { get { return cell; } }
    }

    [ParseChildren(true), PersistChildren(false)]
    public class ASPxGridViewExporter : Control
    {
        readonly GridViewExportStyles styles = new GridViewExportStyles();

        public string GridViewID { get; set; }
        public bool Landscape { get; set; }
        public int LeftMargin { get; set; }
        public int RightMargin { get; set; }
        public int MaxColumnWidth { get; set; }
        public GridViewExportedRowType ExportedRowType { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GridViewExportStyles Styles { get { return styles; } }

        public void WriteXlsToResponse() { WriteXlsToResponse(ID); }

        /// <summary>
        /// Writes an HTML table under an .xls name and the Excel content type, where the DevExpress
        /// exporter writes a real Excel workbook; in all three formats this stub ignores Styles,
        /// MaxColumnWidth, RightMargin and ExportedRowType, which the library applies.
        /// </summary>
        public void WriteXlsToResponse(string fileName)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table border=\"1\">");
            foreach (string[] line in Lines())
                html.Append("<tr>").Append(string.Concat(line.Select(v => "<td>" + HttpUtility.HtmlEncode(v) + "</td>"))).Append("</tr>");
            html.Append("</table></body></html>");
            Send(Encoding.UTF8.GetBytes(html.ToString()), "application/vnd.ms-excel", fileName + ".xls");
        }

        public void WriteCsvToResponse(string fileName)
        {
            StringBuilder csv = new StringBuilder();
            foreach (string[] line in Lines())
                csv.Append(string.Join(",", line.Select(v => "\"" + v.Replace("\"", "\"\"") + "\""))).Append("\r\n");
            Send(Encoding.UTF8.GetBytes(csv.ToString()), "text/csv", fileName + ".csv");
        }

        public void WritePdfToResponse() { Send(Pdf(Lines().Select(l => string.Join(" | ", l)).ToList()), "application/pdf", ID + ".pdf"); }

        List<string[]> Lines()
        {
            ASPxGridView grid = (NamingContainer ?? Page).FindControl(GridViewID) as ASPxGridView;
            if (grid == null) throw new HttpException("ASPxGridViewExporter: no grid with ID '" + GridViewID + "'.");
            List<object> rows = grid.ExportRows();
            List<GridViewDataColumn> columns = grid.OrderedColumns(true).OfType<GridViewDataColumn>().Where(c => c.FieldName.Length > 0).ToList();
            List<string[]> lines = new List<string[]> { columns.Select(c => c.Caption.Length > 0 ? c.Caption : c.FieldName).ToArray() };
            foreach (object row in rows)
                lines.Add(columns.Select(c => Convert.ToString(ASPxGridView.Eval(row, c.FieldName), CultureInfo.CurrentCulture)).ToArray());
            return lines;
        }

        void Send(byte[] content, string contentType, string fileName)
        {
            HttpResponse response = Page.Response;
            response.ClearContent();
            response.ContentType = contentType;
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
            response.BinaryWrite(content);
            // Mono's End ends the request without a thread abort where the request can't time out, and the page then
            // goes on to render after the file: its markup is emptied first.
            Page.SetRenderMethodDelegate((writer, container) => { });
            response.End();
        }

        /// <summary>
        /// Every row becomes one line of Helvetica text, 12 points apart, with no columns, borders
        /// or styles, where the DevExpress exporter prints a formatted grid table.
        /// </summary>
        byte[] Pdf(List<string> lines)
        {
            int width = Landscape ? 842 : 595, height = Landscape ? 595 : 842, perPage = (height - 80) / 12;
            List<List<string>> pages = new List<List<string>>();
            for (int i = 0; i < lines.Count || pages.Count == 0; i += perPage) pages.Add(lines.Skip(i).Take(perPage).ToList());
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            List<string> kids = new List<string>();
            foreach (List<string> page in pages)
            {
                StringBuilder text = new StringBuilder("BT /F1 9 Tf 12 TL " + Math.Max(LeftMargin, 20) + " " + (height - 40) + " Td\n");
                foreach (string line in page)
                    text.Append("(" + line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
                text.Append("ET");
                objects.Add("<< /Length " + Encoding.GetEncoding(28591).GetByteCount(text.ToString()) + " >>\nstream\n" + text + "\nendstream");
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + width + " " + height + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count) + " 0 R >>");
                kids.Add(objects.Count + " 0 R");
            }
            objects[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";
            MemoryStream stream = new MemoryStream();
            Encoding latin1 = Encoding.GetEncoding(28591);
            List<long> offsets = new List<long>();
            Action<string> write = s => { byte[] b = latin1.GetBytes(s); stream.Write(b, 0, b.Length); };
            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(stream.Position);
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            long xref = stream.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long offset in offsets) write(offset.ToString("D10") + " 00000 n \n");
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return stream.ToArray();
        }
    }
}
