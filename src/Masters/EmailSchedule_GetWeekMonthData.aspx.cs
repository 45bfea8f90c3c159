/*
 * Answers a request for sample week or month dates with plain text. Page_Load reads the frequency,
 * day range and previous date range from the query string and passes them to getValue. getValue
 * asks EmailConfiguration.GetSampleWeekDays for a DataSet, then writes either the first row's
 * values joined with "$" or the word "Fail". The response is ended in every branch, so no page
 * markup follows the text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;

using System.Resources;
using System.Globalization;
using System.Threading;



using System.Reflection;






public partial class Masters_EmailSchedule_GetWeekMonthData : Base.BasePage
{

    /// <summary>
    /// When a query parameter is missing or empty, these defaults are used: 0 for numbers and ""
    /// for day names.
    /// </summary>
    int Frequency = 0;
    string DayFrom = "";
    string DayTo = "";
    int Prev_DateFrom = 0;
    int Prev_DateTo = 0;

    string ConcatenateString = string.Empty;
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);

        string lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Convert.ToInt32 throws on a non-numeric value, so a malformed Frequency, Prev_DateFrom
        // or Prev_DateTo fails the request before any lookup.
        if (Request.QueryString["Frequency"] != null && Request.QueryString["Frequency"] != "")
        {
            Frequency = Convert.ToInt32(Request.QueryString["Frequency"]);
        }
        if (Request.QueryString["DayFrom"] != null && Request.QueryString["DayFrom"] != "")
        {
            DayFrom = Convert.ToString(Request.QueryString["DayFrom"]);
        }
        if (Request.QueryString["DayTo"] != null && Request.QueryString["DayTo"] != "")
        {
            DayTo = Convert.ToString(Request.QueryString["DayTo"]);
        }
        if (Request.QueryString["Prev_DateFrom"] != null && Request.QueryString["Prev_DateFrom"] != "")
        {
            Prev_DateFrom = Convert.ToInt32(Request.QueryString["Prev_DateFrom"]);
        }
        if (Request.QueryString["Prev_DateTo"] != null && Request.QueryString["Prev_DateTo"] != "")
        {
            Prev_DateTo = Convert.ToInt32(Request.QueryString["Prev_DateTo"]);
        }
        getValue(Frequency, DayFrom, DayTo, Prev_DateFrom, Prev_DateTo);
    }

    private void getValue(int Frequency, string DayFrom, string DayTo, int DateFrom, int DateTo)
    {
        EmailConfiguration objemail = new EmailConfiguration();
        DataSet ds = new DataSet();
        ds = objemail.GetSampleWeekDays(Frequency, DayFrom, DayTo,Prev_DateFrom,Prev_DateTo);
        if (ds != null)
        {
            // Only the first row is read, and any further rows are ignored.
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["Fromdate"] != DBNull.Value)
                {
                    // Each present value gets a "$" prefix, so a full row gives
                    // "$from$to$frequency". A null column is skipped with no placeholder, which
                    // shifts the later values left.
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Fromdate"]);
                }
                if (ds.Tables[0].Rows[0]["Todate"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Todate"]);
                }
                if (ds.Tables[0].Rows[0]["frequency"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["frequency"]);
                }
            }

            else
            {
                // Response.End stops the request here, so the final write below is never reached
                // for an empty result.
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
        else
        {

            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        // Reached only when a row exists. If all three columns are null, the body is empty.
        Response.Write(ConcatenateString);
        Response.End();
    }
}
