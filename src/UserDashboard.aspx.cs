/*
 * Shows a seven-row attendance table in a grid. The table is built in code rather than loaded from
 * storage, and it is bound only on the first request so that postbacks keep the grid from view
 * state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using DataAccessLayer;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Resources;
using System.Web.Script.Serialization;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.UserModel.Helpers;
using NPOI.SS.UserModel;
using NPOI.HSSF.Util;
using NPOI.HSSF.Converter;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.HSSF.Extractor;
using DevExpress.Web;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DevExpress.XtraCharts.Web;
using DevExpress.XtraCharts;
using System.ServiceProcess;
 
using BusinessAccessLayer;



public partial class UserDashboard : Base.BasePage
{
    #region PageLoad
    protected override void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            bindData();
        }
    }
    #endregion

    #region Functions

    public void bindData()
    {
       
        // All seven columns are typed as strings, so the numeric values added below are stored as
        // text.
        DataTable dtTable = new DataTable();
        dtTable.Columns.Add("Date", typeof(string));
        dtTable.Columns.Add("InTime", typeof(string));
        dtTable.Columns.Add("OutTime", typeof(string));
        dtTable.Columns.Add("HoursWorked", typeof(string));
        dtTable.Columns.Add("LateBy", typeof(string));
        dtTable.Columns.Add("EarlyExit", typeof(string));
        dtTable.Columns.Add("Status", typeof(string));

        // Row i is dated i days before today, giving today down to six days ago. In and out times
        // both show the current time, and the three count columns all hold i, e.g. row 3 shows 3
        // in each.
        for (int i = 0; i < 7; i++)
        {
            dtTable.Rows.Add(DateTime.Now.AddDays(-i).ToShortDateString(), DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortTimeString(), i, i, i, "Present / Absent");
        }
       gvBoardDetails.DataSource = dtTable;
        gvBoardDetails.DataBind();
    }
    #endregion
}
