/*
 * Shows a popup listing discrepancy records for the employee and date given in the query string,
 * with labels, text direction and stylesheets taken from the session's active language. Page_Load
 * checks the session first, then loads localized strings and CSS, picks a client-side time pattern
 * and enforces view rights. On first load it clears the hidden fields, binds the grid and
 * registers localized alert text for the page's scripts. The page reads the session keys
 * Session_ActiveLanguage, ITimeFormat, userGroup_Id, UserGroupName and MDateFormat. Both the Close
 * button and the no-records path close the window from script.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlTypes;
using System.Globalization;


/// <summary>
/// Marked with IRequiresSessionState so the handler gets read/write session access; every step of
/// Page_Load depends on session values.
/// </summary>
public class Transactions_TA_UI_Transaction_Discrepancy : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected Label lblDiscrepancyReport;
    protected Button btnSave;
    protected HtmlInputHidden hiddenTime;
    protected GridView grd;
    protected HiddenField hid1;
    protected HiddenField hid2;
    protected HiddenField hid3;
    protected HiddenField hid4;
    protected HiddenField hid5;
    protected HiddenField hid6;
    protected HiddenField hid7;
    protected HiddenField hid8;
    protected HiddenField hid9;
    protected HiddenField hid10;
    protected HiddenField hidTime1;
    protected HiddenField hidTime2;
    protected HiddenField hidTime3;
    protected HiddenField hidTime4;
    protected HiddenField hidTime5;
    protected HiddenField hidTime6;
    protected HiddenField hidTime7;
    protected HiddenField hidTime8;
    protected HiddenField hidTime9;
    protected HiddenField hidTime10;
    protected HtmlForm aspnetForm;
    protected HtmlGenericControl htmlDiscrepancyPop;

    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    HeaderInformation hdrTable = new HeaderInformation();
    GetReports rptEmp = new GetReports();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    int intIndividualUser = 0;
    /// <summary>
    /// Set in Page_Load before LoadStrings and BindGrid run; both call GetString on it, so it must
    /// be assigned before either is called.
    /// </summary>
    private System.Resources.ResourceManager rm;
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    /// <summary>
    /// Taken from the request thread's current culture and used as the lookup culture for most
    /// resource strings.
    /// </summary>
    System.Globalization.CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        // With no active language in session, only an alert-and-close script is registered; rights
        // checks, string loading and binding are all skipped.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string script = "<script language='javascript' type='text/javascript'>";
            script += "alert('Session Expired...');self.close();";
            script += " </script>";
            RegisterStartupScript("closeScript1", script);
        }
        else
        {
            string LangName = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value is used directly as the resource base name inside the
            // App_GlobalResources assembly.
            rm = new System.Resources.ResourceManager(LangName, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            LoadStrings(ci);
            loadcss();
            string strCulturename = string.Empty;
            // This throws NullReferenceException if ITimeFormat is missing from session, even when
            // the language is set.
            strCulturename = Session["ITimeFormat"].ToString();

            // strftime-style patterns for the client: the 24-hour "%H:%M" becomes "%H:%M:%S"; any
            // other value becomes 12-hour "%I:%M:%S %p" with an AM/PM marker.
            if (strCulturename == "%H:%M")
            {
                hiddenTime.Value = "%H:%M:%S";

            }
            else
            {
                hiddenTime.Value = "%I:%M:%S %p";
            }

            // Runs on every request, including postbacks, before any binding; a denied user is
            // redirected, which ends the request.
            UserRights();
            if (!Page.IsPostBack)
            {
                btnSave.Focus();
                // The hidden fields are reset only on first load, so values set in the browser
                // survive postbacks.
                hid1.Value = "";
                hid2.Value = "";
                hid3.Value = "";
                hid4.Value = "";
                hid5.Value = "";
                hid6.Value = "";
                hid7.Value = "";
                hid8.Value = "";
                hid9.Value = "";
                hid10.Value = "";

                hidTime1.Value = "";
                hidTime2.Value = "";
                hidTime3.Value = "";
                hidTime4.Value = "";
                hidTime5.Value = "";
                hidTime6.Value = "";
                hidTime7.Value = "";
                hidTime8.Value = "";
                hidTime9.Value = "";
                hidTime10.Value = "";

                BindGrid();
                string strAlert = "";

                strAlert += "<script language='javascript'>";

                // Passes localized messages to the client function as single-quoted script
                // literals. The two lookups without ci fall back to the thread's CurrentUICulture.
                strAlert += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete", ci) + "','" +
                    rm.GetString("Alert_SelectItemsToDelete", ci) + "','" + rm.GetString("Alert_ConfirmDeletePermanent", ci) + "','" +
                    rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_SelectItemsToRestore", ci) + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" +
                    rm.GetString("Alert_SelectItemToApproved") + "');";

                strAlert += "SetAlertCheckDate('" +
                   rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" +
                   rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" +
                   rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" +
                   rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" +
                   rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

                strAlert += "</script>";
                // Startup scripts are keyed; a key already registered on this page is not emitted
                // again, so each block needs its own key.
                Page.RegisterStartupScript("SetAlertMessages", strAlert);

                string strAlert1 = "";

                strAlert1 += "<script language='javascript'>";
                strAlert1 = strAlert1 + "SetAlertMessages('" + rm.GetString("Alert_EntervalidTime", ci) + "');";
                strAlert1 += "</script>";
                Page.RegisterStartupScript("SetAlertMessages1", strAlert1);

            }

            // Runs on every request after the rights check and binding, and stores its results in
            // instance fields.
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            gstrDateFormat = Session["MDateFormat"].ToString();


        }
    }

    /// <summary>
    /// Sets the page's dir attribute from the localized "Direction" string. The Arabic resource set
    /// switches four stylesheets to their RTL variants, while fonts.css is the same for both.
    /// </summary>
    private void loadcss()
    {
        string LangName = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Rebuilds the same resource manager that Page_Load already created; the local ci shadows
        // the field.
        rm = new System.Resources.ResourceManager(LangName, System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        htmlDiscrepancyPop.Attributes.Add("dir", rm.GetString("Direction", ci));

        if (LangName == "Resources.Resource_AR")
        {

            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";

        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }

    /// <summary>
    /// If a query value is missing, an empty string is passed in its place, so the data call always
    /// receives two non-null strings.
    /// </summary>
    protected void BindGrid()
    {
        string strEmpId = "";
        string strdate = "";
        if (Request.QueryString["clkDate"] != null)
        {
            strdate = Convert.ToString((Request.QueryString["clkDate"]));
        }
        if (Request.QueryString["clkEmpId"] != null)
        {
            strEmpId = Convert.ToString((Request.QueryString["clkEmpId"]));
        }

        DiscrepancyEventData objDis = new DiscrepancyEventData();
        DataSet dsDis = new DataSet();
        dsDis = objDis.SelectDiscrepancyData(strEmpId, strdate);
        // Cleared on every bind, so any parentLevelId left from another page does not carry into
        // this one.
        Session["parentLevelId"] = null;
        // Only the table named "Table", the default name for the first filled table, is checked; a
        // null table and an empty table both count as no records.
        if (dsDis.Tables["Table"] != null && dsDis.Tables["Table"].Rows.Count != 0)
        {
            grd.DataSource = dsDis;
            grd.DataBind();
            btnSave.Visible = true;

        }
        else
        {
            string strAlert1 = "";

            strAlert1 += "<script language='javascript'>";
            // With no rows, the user sees a localized alert and the popup closes itself. The Close
            // button is hidden, and the grid is bound to an empty string, which acts as a data
            // source with zero items.
            strAlert1 = strAlert1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');window.close();";
            strAlert1 += "</script>";
            Page.RegisterStartupScript("Display Message", strAlert1);
            btnSave.Visible = false;
            grd.DataSource = "";
            grd.DataBind();
        }



    }

    protected void btn_View_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// The column indexes 0 to 8 must match the grid's column order in the markup. A grid with
    /// fewer than nine columns throws ArgumentOutOfRangeException here, and because this runs on
    /// every load, the page fails before binding.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lblDiscrepancyReport.Text = rm.GetString("Discrepancy_Entry", ci);
        // The save button is captioned as Close; its click handler only closes the window.
        btnSave.Text = rm.GetString("Caption_Close", ci);
        grd.Columns[0].HeaderText = rm.GetString("email_EmployeeId", ci);
        grd.Columns[1].HeaderText = rm.GetString("email_EmployeeName", ci);
        grd.Columns[2].HeaderText = rm.GetString("Permission_PermissionDate", ci);
        grd.Columns[3].HeaderText = rm.GetString("Shift_Time", ci);
        grd.Columns[4].HeaderText = rm.GetString("ManualTimeEntry_InDate", ci);
        grd.Columns[5].HeaderText = rm.GetString("ManualTimeEntry_In_Time", ci);
        grd.Columns[6].HeaderText = rm.GetString("ManualTimeEntry_OutDate", ci);
        grd.Columns[7].HeaderText = rm.GetString("ManualTimeEntry_Out_Time", ci);
        grd.Columns[8].HeaderText = rm.GetString("email_Reason", ci);

    }

    /// <summary>
    /// Checks the view right for page id 222 for the session's user group; a missing group id
    /// converts to 0.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(222, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv is treated as allowed, the same as 1; any other value, such as 0,
            // redirects to the landing page.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)
            {
            }
            else
            {
                Response.Redirect("TransactionLandingPage.aspx");
            }
        }
        else
        {
            // No rights row at all is also treated as denied.
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    protected void grd_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {

        string script = "window.close();";
        // Runs after the postback, so the browser reloads the page and then closes it; the final
        // argument adds the script tags.
        ClientScript.RegisterClientScriptBlock(GetType(), "alert", script, true);


    }

    /// <summary>
    /// Returns "Approved", "Pending" or "NotDefined". A license count other than exactly 1 for id
    /// 98 gives "Approved". Otherwise the approval settings for the employee's company decide.
    /// </summary>
    private string GetManualEntryStatus(int EmployeeAutoId)
    {
        string ApprvlStatus = "Pending";
        int licCount = 0;
        licCount = objCommon.CheckPageExistsInLicense(98);
        if (licCount == 1)
        {

            // check the corporate approval settings are done

            int intCompanyId = GetCompanyId(EmployeeAutoId);

            DataSet ds = new DataSet();
            ShiftEvenData shift = new ShiftEvenData();
            ds = shift.SelectApprovalSettings(intCompanyId);
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // A false ManualEntry flag means manual entries need no approval, so the
                        // result is "Approved" at once.
                        if (!Convert.ToBoolean(ds.Tables[0].Rows[0]["ManualEntry"]))
                        {
                            ApprvlStatus = "Approved";
                            return ApprvlStatus;

                        }
                    }
                    else
                    {
                        // Settings that exist with no row give "NotDefined". A null DataSet, a
                        // DataSet with no tables, or a true flag falls through to "Pending".
                        return "NotDefined";
                    }
                }
            }
        }
        else
        {
            ApprvlStatus = "Approved";
        }
            
        return(ApprvlStatus);
    }
}
