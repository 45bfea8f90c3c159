/*
 * Adds an overtime type for a chosen company and overtime category. Every request loads a resource
 * manager for the session language, relabels the controls and sends users without add rights for
 * module 100 back to the landing page. On the first load it fills the company list and adds the
 * client-side save confirmation and max-length scripts. Saving asks CheckOtType for a duplicate
 * count first and inserts only when none is found, then alerts and returns to the overtime type
 * list.
 */
using System;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web.UI.WebControls;

public class Masters_TA_UI_Master_OverTimeTypeAdd : Base.BasePage
{
    #region Controls

    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Label lbl_OtCat;
    protected DropDownList ddlOt;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lbl_OverTimeType;
    protected TextBox txt_OverTimeType;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected LinkButton btn_add;
    protected LinkButton btn_Cancel;
    protected ValidationSummary ValidationSummary1;

    #endregion Controls

    #region Variables

    private cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Set in Page_Load before LoadStrings, UserRights or the click handlers run, and used by all
    /// of them for localized text.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert;

    #endregion Variables

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The session language string is the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session ["SiteMapProvider"]);

        // Runs on postbacks too, so labels are relabelled on every request. It needs ddlCompany to
        // already hold item 0 and ddlOt to hold items 0 to 3.
        LoadStrings(ci);
        // Checked before the postback test, so a user without add rights is redirected even on a
        // save postback.
        UserRights();
        ddlCompany.Focus();
        if (!Page.IsPostBack)
        {
            CompanyBinding();
            // Client validation runs first. Only if it passes does the confirm dialog decide
            // whether the postback happens; otherwise the click returns false.
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');" +
                                "return false;";

            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";

            Page.RegisterStartupScript("MaxLengthh", strSetAlert);

            objCommon.menu("Others", "100");      

        }
    }

    private void CompanyBinding()
    {
        ShiftEvenData objShift = new ShiftEvenData();

        string strGroupName = string.Empty;

        DataSet dt = new DataSet();

        strGroupName = Convert.ToString(Session["UserGroupName"]);

        dt = objShift.SelectCompany(strGroupName, Session["LevelRights"].ToString(), 0);

        // With a null result or no rows, the list keeps only the items it already has.
        if (dt != null)
        {
            if (dt.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = dt;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }
        // Each option gets its own text as a tooltip, so long company names can still be read in
        // full.
        foreach (ListItem chk in ddlCompany.Items)
        {
            chk.Attributes.Add("title", chk.Text);
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OtCat.Text = rm.GetString("OverTimeCategory", ci);
        lbl_OverTimeType.Text = rm.GetString("OverTimeType", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("OverTimeType", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        ddlOt.Items[0].Text = rm.GetString("Select", ci);
        ddlOt.Items[1].Text = rm.GetString("OverTimeType_WorkingDay", ci);
        ddlOt.Items[2].Text = rm.GetString("ShiftSetting_WeeklyOff", ci);
        ddlOt.Items[3].Text = rm.GetString("Masters_Holidays_Holidays", ci);

        RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_Select_Company", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectOverTimeCategory", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("OverTime_Type", ci);
    }
    #region UserDefined
    private void UserRights()
    {
        Cls_CheckUser objcheck = new Cls_CheckUser();

        DataSet ds = new DataSet();

        ds = objcheck.checkRights(100, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        // No rows for module 100 with "addPrv" means the group lacks add rights.
        if (ds.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion UserDefined
    protected void btn_add_Click(object sender, EventArgs e)
    {
        int Result = 0;

        string OTtype = "";
        string OTcat = "";
        string Mode = "";

        int CompID;

        // Single quotes are doubled, so O'Neil becomes O''Neil. The duplicate check and the insert
        // both use this same value.
        OTtype = txt_OverTimeType.Text.Trim().Replace("'", "''");
        OTcat = Convert.ToString(ddlOt.SelectedValue).Trim();
        CompID = Convert.ToInt32(ddlCompany.SelectedValue);

        Mode = "I";

        string strMess = "";

        DataSet ds = new DataSet();

        OverTimeCodeEventData objSegment = new OverTimeCodeEventData();

        // Mode "I" and Result 0 are passed for the duplicate check on a new record. The answer is
        // read from the RecCount column of the first row.
        ds = objSegment.CheckOtType(OTtype, OTcat, CompID, Result, Mode);

        if (ds != null && ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A missing table, no rows or a null RecCount all fall through to the insert.
                if (ds.Tables[0].Rows[0]["RecCount"] != DBNull.Value)
                {
                    if (Convert.ToInt16(ds.Tables[0].Rows[0]["RecCount"]) > 0)
                    {
                        strMess = "alert('" + rm.GetString("Alert_OverTimetypealreadyexists", ci) + "');";

                        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strMess, true);
                        return;
                    }
                }
            }
        }
        // You are here it means that there is no duplication...Save the Record ...

        int iEmpId ;
        // The logged-in employee's id from the session is stored with the new overtime type.
        iEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());

        objSegment.InsertOtType(OTtype, OTcat, CompID, iEmpId);

        // location.replace swaps the add page for the list page in browser history after the alert
        // is closed.
        strMess = "alert('" + rm.GetString("Alert_OverTimetypesavedsuccessfully", ci) + "');" +
            "location.replace('TA_UI_Master_OverTimeType.aspx');";

        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strMess, true);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the list page without saving anything.
        Response.Redirect("TA_UI_Master_OverTimeType.aspx");
    }
}
