// The plain output of the Crystal Reports stand-in: a report is its title (the .rpt name), its
// parameter values and its bound tables. HTML for the viewer and for Word/Excel exports, a text
// PDF and a text RTF for the other exports. No report layout is rebuilt.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions
{
    internal static class Output
    {
        internal static string ContentType(ExportFormatType f)
        {
            switch (f)
            {
                case ExportFormatType.PortableDocFormat: return "application/pdf";
                case ExportFormatType.Excel: return "application/vnd.ms-excel";
                case ExportFormatType.RichText: return "application/rtf";
                default: return "application/msword";
            }
        }

        internal static string Extension(ExportFormatType f)
        {
            switch (f)
            {
                case ExportFormatType.PortableDocFormat: return ".pdf";
                case ExportFormatType.Excel: return ".xls";
                case ExportFormatType.RichText: return ".rtf";
                default: return ".doc";
            }
        }

        internal static byte[] Export(ReportDocument doc, ParameterFields viewer, ExportFormatType f)
        {
            // Only PortableDocFormat and RichText get an output of their own here. Every other
            // format falls through to HTML bytes, so an Excel export is an HTML page named with an
            // .xls extension. Crystal Reports instead writes a native spreadsheet for Excel.
            if (f == ExportFormatType.PortableDocFormat) return Pdf(Lines(doc, viewer), doc.PrintOptions.PaperSize);
            if (f == ExportFormatType.RichText) return Encoding.ASCII.GetBytes(Rtf(Lines(doc, viewer)));
            return Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"></head><body>" + Html(doc, viewer) + "</body></html>");
        }

        static string Title(ReportDocument doc)
        {
            return doc.FileName == null ? "Report" : Path.GetFileNameWithoutExtension(doc.FileName.Replace('\\', '/'));
        }

        static string Text(object v)
        {
            return v == null || v is DBNull ? "" : Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        // The document's parameters, then the viewer's (which win on the same name).
        static List<KeyValuePair<string, string>> Parameters(ReportDocument doc, ParameterFields viewer)
        {
            var all = doc.Parameters.Select(p => new KeyValuePair<string, string>(p.Key, Text(p.Value))).ToList();
            foreach (ParameterField f in viewer ?? new ParameterFields())
            {
                all.RemoveAll(p => string.Equals(p.Key, f.Name, StringComparison.OrdinalIgnoreCase));
                all.Add(new KeyValuePair<string, string>(f.Name, string.Join(", ", f.CurrentValues.Select(v => Text(v.Value)))));
            }
            return all;
        }

        static IEnumerable<KeyValuePair<string, DataTable>> Tables(ReportDocument doc)
        {
            return doc.Database.Tables.List.SelectMany(t => t.Data.Select(d => new KeyValuePair<string, DataTable>(t.Name, d)));
        }

        internal static string Html(ReportDocument doc, ParameterFields viewer)
        {
            var sb = new StringBuilder("<h3>" + HttpUtility.HtmlEncode(Title(doc)) + "</h3>");
            var ps = Parameters(doc, viewer);
            if (ps.Count > 0)
            {
                sb.Append("<table class=\"report-parameters\">");
                foreach (var p in ps) sb.Append("<tr><th>" + HttpUtility.HtmlEncode(p.Key) + "</th><td>" + HttpUtility.HtmlEncode(p.Value) + "</td></tr>");
                sb.Append("</table>");
            }
            foreach (var t in Tables(doc))
            {
                sb.Append("<table class=\"report-table\" border=\"1\"><caption>" + HttpUtility.HtmlEncode(t.Key) + "</caption><tr>");
                foreach (DataColumn c in t.Value.Columns) sb.Append("<th>" + HttpUtility.HtmlEncode(c.ColumnName) + "</th>");
                sb.Append("</tr>");
                foreach (DataRow r in t.Value.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    sb.Append("<tr>");
                    foreach (object v in r.ItemArray) sb.Append("<td>" + HttpUtility.HtmlEncode(Text(v)) + "</td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
            return sb.ToString();
        }

        // Text lines: title, parameters, then each table with columns padded to their widths.
        static List<string> Lines(ReportDocument doc, ParameterFields viewer)
        {
            var lines = new List<string> { Title(doc), "" };
            foreach (var p in Parameters(doc, viewer)) lines.Add(p.Key + ": " + p.Value);
            foreach (var t in Tables(doc))
            {
                var rows = new List<string[]> { t.Value.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() };
                rows.AddRange(t.Value.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted).Select(r => r.ItemArray.Select(Text).ToArray()));
                int[] w = Enumerable.Range(0, rows[0].Length).Select(i => Math.Min(40, rows.Max(r => r[i].Length))).ToArray();
                lines.Add("");
                lines.Add(t.Key);
                foreach (var r in rows) lines.Add(string.Join(" | ", r.Select((v, i) => (v.Length > w[i] ? v.Substring(0, w[i]) : v).PadRight(w[i]))).TrimEnd());
            }
            return lines;
        }

        static string Rtf(List<string> lines)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fmodern Courier New;}}\f0\fs16 ");
            foreach (string l in lines)
            {
                foreach (char c in l)
                {
                    if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                    else if (c > 127) sb.Append(@"\u" + (short)c + "?");
                    else sb.Append(c);
                }
                sb.Append("\\par\n");
            }
            return sb.Append('}').ToString();
        }

        // A text-only PDF in Courier 8pt, long lines wrapped, pages of the chosen paper size.
        static byte[] Pdf(List<string> lines, PaperSize size)
        {
            int w = size == PaperSize.PaperA3 ? 842 : size == PaperSize.PaperCsheet ? 1224 : 595;
            int h = size == PaperSize.PaperA3 ? 1191 : size == PaperSize.PaperCsheet ? 1584 : 842;
            int perLine = (w - 72) * 10 / 48, perPage = (h - 72) / 10;
            var wrapped = new List<string>();
            foreach (string l in lines)
                for (int i = 0; i == 0 || i < l.Length; i += perLine) wrapped.Add(l.Length - i > perLine ? l.Substring(i, perLine) : l.Substring(i));
            int pages = Math.Max(1, (wrapped.Count + perPage - 1) / perPage);
            var objs = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Count " + pages + " /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(p => (4 + 2 * p) + " 0 R")) + "] >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>"
            };
            for (int p = 0; p < pages; p++)
            {
                var s = new StringBuilder("BT /F1 8 Tf 10 TL 36 " + (h - 44) + " Td\n");
                foreach (string l in wrapped.Skip(p * perPage).Take(perPage))
                    s.Append('(').Append(l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                s.Append("ET");
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objs.Add("<< /Length " + s.Length + " >>\nstream\n" + s + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (int o in offsets) pdf.Append(o.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return Encoding.GetEncoding(1252, new EncoderReplacementFallback("?"), new DecoderReplacementFallback("?")).GetBytes(pdf.ToString());
        }
    }
}
