// Stand-in for System.Web.UI.DataVisualization.Charting, which Mono lacks. Two pages
// (TA_UI_Transactions_PermissionBulkSanction_Angler.aspx, Organization_EmployeeFlexiEligible.aspx)
// import the namespace and place no chart of their own, so this is the least that keeps it: a Chart
// whose series' points (AddXY) render as a plain HTML table, one row per point. No chart is drawn.
using System.Collections.Generic;
using System.Linq;

namespace System.Web.UI.DataVisualization.Charting
{
    public class DataPoint
    {
        public object XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public void AddXY(object xValue, params double[] yValue)
        {
            Add(new DataPoint { XValue = xValue, YValues = yValue });
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class Chart : WebControls.WebControl
    {
        public List<Series> Series { get; } = new List<Series>();

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table id=\"" + ClientID + "\" class=\"chart\">");
            foreach (Series s in Series)
            {
                writer.Write("<tr><th colspan=\"2\">" + HttpUtility.HtmlEncode(s.Name) + "</th></tr>");
                foreach (DataPoint p in s.Points)
                    writer.Write("<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(p.XValue)) + "</td><td>" + string.Join(", ", p.YValues.Select(y => y.ToString())) + "</td></tr>");
            }
            writer.Write("</table>");
        }
    }
}
