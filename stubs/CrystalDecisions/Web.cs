// Stand-in for CrystalDecisions.Web.CrystalReportViewer as the report pages use it (ReportSource,
// ParameterFieldInfo, ToolPanelView, DataBind, the page buttons, OnNavigate in markup). It renders
// the report's data plainly: its parameters and every bound DataTable as an HTML table.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Web
{
    public enum ToolPanelViewType { None }

    public class NavigateEventArgs : EventArgs
    {
    }

    public delegate void NavigateEventHandler(object source, NavigateEventArgs e);

    public class CrystalReportViewer : WebControl
    {
        public object ReportSource { get; set; }
        public ParameterFields ParameterFieldInfo { get; set; } = new ParameterFields();
        public ToolPanelViewType ToolPanelView { get; set; }

        // Raised by no pager: the plain rendering shows the whole report on one page.
        public event NavigateEventHandler Navigate { add { } remove { } }

        public void ShowFirstPage() { }
        public void ShowPreviousPage() { }
        public void ShowNextPage() { }
        public void ShowLastPage() { }

        protected override void Render(HtmlTextWriter writer)
        {
            var doc = ReportSource as ReportDocument;
            writer.Write("<div id=\"" + ClientID + "\" class=\"crystal-report\">");
            if (doc != null) writer.Write(Output.Html(doc, ParameterFieldInfo));
            writer.Write("</div>");
        }
    }
}
