/*
 * Shows a grid of clocking discrepancies for a month closure and lets the user continue the
 * payroll process for that closure. Page_Load reads the date range, level and closure id from the
 * query string, sets the grid's localized captions and fetches the discrepancy table. The continue
 * button calls PayrollProcess, which relies on the fields Page_Load filled in. PayrollProcess
 * selects employee details for the closure, marks the closure as processed, then alerts and sends
 * the browser back to the month closure view; on any exception it only shows the error message.
 * Two helpers convert between "hh:mm" strings and minute totals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.IO;

using DevExpress.Web;
using DevExpress.Web.Data;

public class Transactions_Transaction_PayrollProcessGrid : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected ASPxGridView grv_Discrepancies;
    protected ObjectDataSource ObjectDataSource1;
    protected LinkButton btnBack;
    protected LinkButton btn_IndividualReprocess;

    private ResourceManager rm;
    private CultureInfo ci;
    private Int32 gintMonClosureId;
    private String source_Language;

    MonthClosureEventData objMonthClosureEventData = new MonthClosureEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    MonthClosureEventData objMonthClosure = new MonthClosureEventData();
    Rpt_Common rptcommon = new Rpt_Common();

    String gstrDateFormat = string.Empty;
    String StartDate = string.Empty;
    String EndDate = string.Empty;
    String strLevels = string.Empty;
    String gstrEmployeeId = string.Empty;
    String gstrDate = string.Empty;
    Int32 gintUserId = 0;
    Int32 MonthCloseID = 0;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }




    /// <summary>
    /// Runs on every request, postbacks included, and in ASP.NET it runs before button click
    /// handlers. That order is why PayrollProcess can use StartDate, EndDate, strLevels and
    /// MonthCloseID without reading the query string again.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {



        base.Page_Load(sender, e);

        grv_Discrepancies.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

       

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        
        // The resource base name is the active language held in session. rm must be set here,
        // before LoadStrings, because LoadStrings reads every caption through it.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

       
        
        LoadStrings(ci);

        StartDate = Convert.ToString(Request.QueryString["StartDate"]);
        EndDate = Convert.ToString(Request.QueryString["EndDate"]);

        strLevels = Convert.ToString(Request.QueryString["LevelID"]);
        // If MonClosureId is missing from the query string, Convert.ToInt32 on a null string gives
        // 0 rather than throwing.
        gintMonClosureId = Convert.ToInt32(Request.QueryString["MonClosureId"]);
        Session.Add("SessiongintMonClosureId", gintMonClosureId);

        // A missing EmpAutoID session value makes ToString throw here, so the page needs a
        // logged-in session.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
       

        MonthCloseID = gintMonClosureId;

        DataTable dtDiscrepancy = new DataTable();

        // LevelID is passed both as the raw string and as a short, so a non-numeric LevelID throws
        // in Convert.ToInt16.
        dtDiscrepancy=objMonthClosureEventData.GetDiscrepanciesForPayroll(StartDate, EndDate, strLevels, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(strLevels));
    }

    #region "Main Functions"
    
    /// <summary>
    /// Back to MonthClosureView Screen
    /// </summary>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // gintMonClosureId was set again from the query string in Page_Load on this postback.
        Response.Redirect("../Transactions/TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=" + gintMonClosureId);
    }


    /// <summary>
    /// Continue Process
    /// </summary>
    protected void btn_IndividualReprocess_Click(object sender, EventArgs e)
    {
        // The type "Process" is the one case where PayrollProcess also updates the closure's
        // process flag.
        PayrollProcess("Process");
    }

    #endregion "Main Functions"

    /// <summary>
    /// This Function Assigns value to Strings
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        grv_Discrepancies.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        grv_Discrepancies.Columns[2].Caption = rm.GetString("Caption_InDeviceId", ci);
        grv_Discrepancies.Columns[3].Caption = rm.GetString("ManualTimeEntry_InDate", ci);
        grv_Discrepancies.Columns[4].Caption = rm.GetString("ManualTimeEntry_In_Time", ci);
        grv_Discrepancies.Columns[5].Caption = rm.GetString("Caption_OutDeviceId", ci);
        grv_Discrepancies.Columns[6].Caption = rm.GetString("ManualTimeEntry_OutDate", ci);
        grv_Discrepancies.Columns[7].Caption = rm.GetString("ManualTimeEntry_Out_Time", ci);
        grv_Discrepancies.Columns[8].Caption = rm.GetString("Caption_ClockDate", ci);

        btn_IndividualReprocess.Text = rm.GetString("Caption_CONTINUEPROCESS", ci);

      

    }

    /// <summary>
    /// Payroll Process
    /// </summary>
    /// <param name="inType">Process type</param>
    public void PayrollProcess(String inType)
    {

        bool ErrorStatus = false;
      
            try
            {
                gstrDateFormat = Session["MDateFormat"].ToString();

                String strStartDate = StartDate;
                String strEndDate = EndDate;
                DateTime dtStartDate = DateTime.Parse(strStartDate);
                DateTime dtEndDate = DateTime.Parse(strEndDate);

                DataSet dsRes = new DataSet();
                DataTable dtRes = new DataTable();

                DataSet dsTranEmployees = new DataSet();
                // The table has one string column, EmployeeId, and no rows. The XML written from
                // it therefore lists no employees.
                DataTable dtTranEmployees = new DataTable("ReprocessEmployees");
                DataColumn dcResults;

                dcResults = new DataColumn();
                dcResults.DataType = System.Type.GetType("System.String");
                dcResults.ColumnName = "EmployeeId";
                dtTranEmployees.Columns.Add(dcResults);
                dsTranEmployees.Tables.Add(dtTranEmployees);

                StringWriter SWReprocessEmployees = new StringWriter();
                dsTranEmployees.Tables[0].WriteXml(SWReprocessEmployees);

                int intTranYes = 0;
                // The flag result is passed on to the employee selection as intTranYes.
                intTranYes = objMonthClosure.CheckMonthClosureProcessFlag(MonthCloseID);

                dsRes = objEmployeeEventData.Select_EmployeeDetailsForMonthClosure(strEndDate, strLevels,
                  Convert.ToString(Session["UserGroupName"]),
                  Convert.ToInt16(strLevels), MonthCloseID,
                  gintUserId, intTranYes, inType, SWReprocessEmployees.ToString(), "", ""
                    );

                // If Normal Process Set Month Is Processed As True
                if (inType == "Process")
                {
                    objMonthClosure.UpdateMonthClosureProcessFlag(MonthCloseID);
                }



            }
            catch (Exception ex)
            {
                // Setting this flag stops the success alert and redirect below, so the user stays
                // on the grid with the error message.
                ErrorStatus = true;
                string script = "<script language='javascript' type='text/javascript'>";
                // JavaScriptStringEncode escapes quotes and line breaks in the message so they
                // cannot end the JavaScript string literal early.
                script += "alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
                script += "</script>";
                this.RegisterStartupScript("setScript", script);
                
            }
            if (ErrorStatus == false)
            {

                string strRedirect = string.Empty;
                strRedirect += "<script language='javascript'>";
                strRedirect += "alert('" + rm.GetString("PayrollProcess_Status", ci) + "');";
                // location.replace swaps out the current history entry, so going back from the
                // closure view skips this page.
                strRedirect += "location.replace('TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=" + MonthCloseID + "');";
                strRedirect += "</script>";
                this.Page.RegisterStartupScript("AlertPAdd9962878766", strRedirect);


            }

    }

    /// <summary>
    /// This Function Convert Time in Hours and mins to mins
    /// </summary>
    /// <param name="inHoursMins">Time hours and Mins</param>
    public double ConvertHoursMinsToMinutes(string inHoursMins)
    {
        int Mins = 0;
        int Hrs = 0;
        int RemMins = 0;

        string[] HrsMins = inHoursMins.Split(':');

        Hrs = short.Parse(HrsMins[0]);
        RemMins = short.Parse(HrsMins[1]);

        Mins = (Hrs * 60) + RemMins;
        return double.Parse(Mins.ToString());
    }

    /// <summary>
    /// Change Total Min in hh:mm
    /// </summary>
    /// <param name="TotMins">Total Minutes</param>
    public string TimeFormat(double TotMins)
    {
        string TotMinsHrs = string.Empty;
        double tempMins = System.Math.Floor(TotMins / 60);
        double tempRemMins = TotMins % 60;
        int TotMin = System.Convert.ToInt32(tempMins);
        int TotRemMin = System.Convert.ToInt32(tempRemMins);

        // ToInt32 rounds the fractional remainder, which can reach 60. For example, 119.7 gives
        // hours 1 and remainder 59.7, which rounds to 60. This branch turns that into 0 minutes
        // and adds one hour, giving "02:00".
        if (System.Convert.ToInt32(tempRemMins) >= 60)
        {
            TotRemMin = System.Convert.ToInt32(tempRemMins) % 60;
            TotMin += (System.Convert.ToInt32(tempRemMins) / 60);
        }
        TotMinsHrs = (TotMin).ToString("00") + ":" + TotRemMin.ToString("00");
      
        return TotMinsHrs;
    }

    /// <summary>
    /// Only data rows are handled. For each one the language resources and culture are loaded again
    /// from session, and the row's clk_outDate1 value is read as a string.
    /// </summary>
    protected void grv_Discrepancies_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            string ftlValue = Convert.ToString(e.GetValue("clk_outDate1"));
        }
    }







}
