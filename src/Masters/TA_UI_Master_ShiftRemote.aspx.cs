/*
 * Page_Load reads the "Pattern" query string value and writes the matching HTML fragment for a
 * shift-pattern editor. It first loads the resource manager for the session's language and fetches
 * the shift list once into ds_Shift. It then calls one of four builders, each of which writes its
 * markup straight to the response and ends it. The weekly, fortnightly and monthly builders fill
 * every day's dropdown from ds_Shift, while the daily builder uses the resource manager for its
 * alert text.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Masters_TA_UI_Master_ShiftRemote : Base.BasePage
{
    #region Fields
    /// <summary>
    /// Supplies the shift list through SelectShift, called from filldataset.
    /// </summary>
    ShiftPatternEventData objShiftPattern = new ShiftPatternEventData();
    /// <summary>
    /// Refilled on every load before any builder runs; the builders read only Tables[0].
    /// </summary>
    DataSet ds_Shift = new DataSet();
    /// <summary>
    /// Set in Page_Load before dispatch, since DailyPattern reads rm and ci to build its alert
    /// text.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    cls_Common objCommon = new cls_Common();
    #endregion

    #region " Events"
    /// <summary>
    /// Form load event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string rptString = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active-language string, resolved against the
        // App_GlobalResources assembly.
        rm = new ResourceManager(rptString, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        string Pattern = Convert.ToString(Request.QueryString["Pattern"]);
        // Loaded before dispatch for every pattern, including Daily, which does not read it.
        ds_Shift = filldataset();

        if (Pattern == "Daily")
            DailyPattern();

        if (Pattern == "Weekly")
            CreateWeeklyTable();

        if (Pattern == "Fortnightly")
            CreateForNigthTable();

        if (Pattern == "Monthly")
            createMonthlyTable();

        // When a pattern matches, its builder calls Response.End and stops the request, so this
        // menu setup runs only for requests with no matching pattern.
        if (!IsPostBack)
        {
            objCommon.menu("ShiftMaster", "69");
        }
    }


    private void DailyPattern()
    {

        StringBuilder sb = new StringBuilder();
        sb.Append("<table>");
        sb.Append("<tr>");
        sb.Append("<td class='td'>");
        sb.Append("Number of Days");
        sb.Append("</td>");
        sb.Append("<td class='td'>");
        // The encoder's second argument wraps the text in quotes, so the alert text reaches
        // AjaxDvia as one JavaScript string literal.
        sb.Append("<select id='sel_daily' class='dlist' onchange='AjaxDvia(" + HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Errorretrievingdata", ci), true) + ");'>");
        sb.Append("<option >-Select-</option>");
        sb.Append("<option value='1'>1</option>");
        sb.Append("<option value='2'>2</option>");
        sb.Append("<option value='3'>3</option>");
        sb.Append("<option value='4'>4</option>");
        sb.Append("<option value='5'>5</option>");
        sb.Append("<option value='6'>6</option>");
        sb.Append("</select>");
        sb.Append("</td>");
        sb.Append("</tr>");

        // Clear drops anything already buffered, so only this fragment is sent; the other builders
        // write without clearing first.
        Response.Clear();
        Response.Write(sb);
        Response.End();
    }

    private void CreateWeeklyTable()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<table>");

        for (int i = 1; i <= 7; i++)
        {
            // The id and name are the same, ddl_WeeklyPattern1 through ddl_WeeklyPattern7, so
            // posted values map to a day by number.
            string wname = "ddl_WeeklyPattern" + i;

            sb.Append("<tr>");
            sb.Append("<td class='td' width='30%'>Day " + i + " </td> ");
            sb.Append("<td width='50%'> <select id='" + wname + "' name='" + wname + "' class='dlist'>");

            // Each shift row becomes one option, so an empty table gives empty dropdowns. Shift_Id
            // goes through Convert.ToInt16, which throws OverflowException for ids above 32767.
            // Names are HTML-encoded.
            for (int k = 0; k < ds_Shift.Tables[0].Rows.Count; k++)
            {
                sb.Append("<option value=" + Convert.ToInt16(ds_Shift.Tables[0].Rows[k]["Shift_Id"])
                    + ">" + HttpUtility.HtmlEncode(Convert.ToString(ds_Shift.Tables[0].Rows[k]["Shift_Name"])) + "</option> ");
            }

            sb.Append("</select></td>");
            sb.Append("</tr>");
        }
        sb.Append("</table>");
        Response.Write(sb);
        Response.End();
    }

    private void CreateForNigthTable()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<table cellpadding='0' cellspacing='0' width='400px'>");

        sb.Append("<tr> <td class='td'></td> <td class='td'></td> <td class='td'></td></tr> ");

        // Five rows of three give fifteen dropdowns, ddl_ForthNight1 to ddl_ForthNight15.
        for (int i = 1; i <= 5; i++)
        {

            sb.Append("<tr>");
            sb.Append("<td class='td'>");

            for (int j = 1; j <= 3; j++)
            {
                // For i = 2 and j = 1, (2 - 1) * 3 + 1 = 4, which is both the control suffix and
                // the day label.
                string wname = "ddl_ForthNight" + ((i - 1) * 3 + j);

                // Days are numbered in order across each row, so row 2 shows Day 4, Day 5 and Day
                // 6.
                sb.Append("<td class='td'>Day " + ((i - 1) * 3 + j) + " </td> ");
                sb.Append("<td> <select id='" + wname + "' name='" + wname + "' class='dlist'>");

                for (int k = 0; k < ds_Shift.Tables[0].Rows.Count; k++)
                {
                    sb.Append("<option value=" + Convert.ToInt16(ds_Shift.Tables[0].Rows[k]["Shift_Id"])
                        + ">" + HttpUtility.HtmlEncode(Convert.ToString(ds_Shift.Tables[0].Rows[k]["Shift_Name"])) + "</option> ");
                }

                sb.Append("</select> </td>");
            }
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        sb.Append("</table>");
        Response.Write(sb);
        Response.End();
    }

    private void createMonthlyTable()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<table cellpadding='0' cellspacing='0' width='400px'>");

        sb.Append("<tr> <td class='td'></td> <td class='td'></td> <td class='td'></td></tr> ");

        // Ten rows of three give thirty dropdowns, ddl_Monthly1 to ddl_Monthly30.
        for (int i = 1; i <= 10; i++)
        {
            sb.Append("<tr>");
            sb.Append("<td class='td'>");
            for (int j = 1; j <= 3; j++)
            {

                string wname = "ddl_Monthly" + ((i - 1) * 3 + j);
                // As in the fortnightly grid, days are numbered in order across each row, so row 10
                // shows Day 28, Day 29 and Day 30.
                sb.Append("<td class='td'>Day " + ((i - 1) * 3 + j) + " </td> ");
                sb.Append("<td> <select id='" + wname + "' name='" + wname + "' class='dlist'>");

                for (int k = 0; k < ds_Shift.Tables[0].Rows.Count; k++)
                {
                    sb.Append("<option value=" + Convert.ToInt16(ds_Shift.Tables[0].Rows[k]["Shift_Id"])
                        + ">" + HttpUtility.HtmlEncode(Convert.ToString(ds_Shift.Tables[0].Rows[k]["Shift_Name"])) + "</option> ");

                }

                sb.Append("</select> </td>");

            }
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        sb.Append("</table>");
        Response.Write(sb);
        Response.End();
    }
    #endregion Events

    #region Methods

    public DataSet filldataset()
    {
        DataSet ds;
        // Session["LevelRights"] is read with ToString(), so a missing value throws
        // NullReferenceException, while a missing UserGroupName becomes an empty string through
        // Convert.ToString.
        ds = objShiftPattern.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);
        return ds;
    }
    #endregion


}
