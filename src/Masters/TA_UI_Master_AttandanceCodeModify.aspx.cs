/*
 * Lets a user edit one existing attendance code record, whose id comes from the "Id" query string
 * value. On every request, Page_Load localizes the labels from a resource set chosen by the
 * session language and checks the user group's rights, which may redirect the user away. On the
 * first request only, it binds the company list and then fills the form from the stored record.
 * Save re-reads the id, asks the data layer for a duplicate count, and stops with an alert if one
 * is found. Otherwise it writes the update and sends the browser back to the list page through
 * client script.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using System.Resources;   // ADDED FOR RESOURCES
using System.Globalization;  //ADDED FOR IMPLEMENT CULTURE
using System.Threading;     //ADDED FOR IMPLEMENT CULTURE
using System.Reflection;    //ADDED FOR ASSEMBLY
using System.Drawing;       //ADDED
using System.Xml;           // ADDED ON 16-05-09 FOR SITEMAPPATH
using System.Xml.XPath;     //ADDED ON 16-05-09 FOR SITEMAPPATH
using System.Xml.Xsl;       //ADDED ON 16-05-09 FOR SITEMAPPATH
using System.Data.SqlClient;//ADDED FOR CONNECTING WITH SQL

public partial class Masters_TA_UI_Master_AttandanceCodeModify : Base.BasePage , System.Web.SessionState.IRequiresSessionState
{
    #region DECLERATION 
    //DEFINE OBJECT OF CLS_COMMON
    cls_Common objcommon = new cls_Common();
    private ResourceManager rm;
    private CultureInfo ci;
    string strSetAlert;
    //DEFINE OBJECT OF CLS_COMMON CLOSED
    #endregion
    #region METHODS

    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load runs first, so anything it sets up is ready before the session
        // values below are read.
        base.Page_Load(sender, e);
        string SessionLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is the resource base name, looked up in the
        // App_GlobalResources assembly. rm must be set here, before LoadStrings and every alert
        // text that uses it.
        rm = new ResourceManager(SessionLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]); //ADDED FOR SITEMAPPATH LOCALIZATION
        LoadStrings(ci);
        // This runs on postbacks too, so a group that lacks the right is redirected before the
        // Save or Back handlers can run.
        UserRights();
        ddlCompany.Focus();
        if (!IsPostBack)
        {
            //Assign javascipt to the Save button
            btn_add.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave") + "');return false;";

            // Companies must be bound before the stored CompanyID is selected below, because
            // SelectedValue needs a matching item already in the list.
            CompanyBinding();

            //To highlight the menu selection
            objcommon.menu("Others", "99");

            int attandanceID;
            attandanceID = 0;
            // With no Id the record is looked up with id 0. A non-numeric Id makes Convert.ToInt32
            // throw a FormatException.
            if (Request.QueryString["Id"] != null)
            {
                attandanceID = Convert.ToInt32(Request.QueryString["Id"]);
            }

            AttandanceCodeEventData obj = new AttandanceCodeEventData();
            DataSet dsData = new DataSet();

            dsData = obj.SelectAttandanceByID(attandanceID, "No", "", "", Convert.ToInt16(Session["parentLevelId"]));
            if (dsData != null && dsData.Tables.Count > 0)
            {
                if (dsData.Tables[0].Rows.Count > 0)
                {
                    if (dsData.Tables[0].Rows[0]["AttandanceCode"] != System.DBNull.Value)
                    {
                        txt_AttandanceCode.Text = Convert.ToString(dsData.Tables[0].Rows[0]["AttandanceCode"]);
                    }
                    // A CompanyID of 0 is treated like a missing value, so the list keeps its
                    // default selection.
                    if (dsData.Tables[0].Rows[0]["CompanyID"] != System.DBNull.Value && Convert.ToInt32(dsData.Tables[0].Rows[0]["CompanyID"]) != 0)
                    {
                        ddlCompany.SelectedValue = Convert.ToString(dsData.Tables[0].Rows[0]["CompanyID"]);
                    }
                    if (dsData.Tables[0].Rows[0]["AttandanceValue"] != System.DBNull.Value)
                    {
                        ddlAttandance.SelectedValue = Convert.ToString(dsData.Tables[0].Rows[0]["AttandanceValue"]);
                    }
                }
            }

            // For Setting MaxLength of Titles
            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + (rm.GetString("Alert_MaximumLengthis", ci)) + "');";
            strSetAlert += "</script>";
            // The script calls MaxLengthh with the localized message text when the page starts in
            // the browser.
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
        } 
    }
    protected void btn_add_Click(object sender, EventArgs e)
    {
        // The id is read again from the query string because the page keeps it in no field of its
        // own.
        int attandanceID = 0;
        if (Request.QueryString["Id"] != null)
        {
            attandanceID = Convert.ToInt32(Request.QueryString["Id"]);
        }

        string strCode = "";
        string strAttandanceValue = "";
        string strFlag = "";
        int intCompanyID = 0;
        intCompanyID = Convert.ToInt32(ddlCompany.SelectedValue);
        // Apostrophes are doubled before the code is passed on, for example O'T becomes O''T. The
        // doubled text is used for both the duplicate check and the update.
        strCode = txt_AttandanceCode.Text.Trim().Replace("'", "''");
        strAttandanceValue = Convert.ToString(ddlAttandance.SelectedValue).Trim();
        strFlag = "U";

        string strResult;
        strResult = "";

        DataSet dsData = new DataSet();
        AttandanceCodeEventData obj = new AttandanceCodeEventData();

        dsData = obj.CheckAttandance(attandanceID, strCode, strAttandanceValue, intCompanyID, strFlag);
        if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
        {
            if (dsData.Tables[0].Rows[0]["RecCount"] != System.DBNull.Value)
            {
                // Any RecCount above zero counts as a duplicate, and the return happens before
                // UpdateAttandance, so nothing is written. A null or empty result skips this check
                // and goes straight on to the update.
                if (Convert.ToInt16(dsData.Tables[0].Rows[0]["RecCount"]) > 0)
                {
                    strResult = "alert('" + rm.GetString("Alert_AttandanceCodealreadyexists", ci) + "');";
                    Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strResult, true);
                    return;
                }
            }
        }

        int UpdatedBy;
        // This throws if the session has no EmpAutoID, so the update cannot run without a
        // logged-in employee id.
        UpdatedBy = Convert.ToInt32(Session["EmpAutoID"].ToString());
        obj.UpdateAttandance(attandanceID, strCode, strAttandanceValue, intCompanyID, UpdatedBy);

        // location.replace loads the list page in place of this one in the browser history. The
        // "alertBox" key is shared with the duplicate alert, but each request registers only one
        // of them.
        strResult = "alert('" + rm.GetString("Alert_AttandanceCodeModifiedsuccessfully", ci) + "');location.replace('TA_UI_Master_AttandanceCode.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strResult, true);
        
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_AttandanceCode.aspx");
    }


    //TO ASSIGN THE LOCALIZED STRINGS
    private void LoadStrings(CultureInfo ci)
    {     
        lbl_Attandance.Text = rm.GetString("Attandance", ci);        
        lbl_AttandanceCode.Text = rm.GetString("AttandanceCode", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Header.Text = rm.GetString("AttandanceCode", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company",ci);
        // The four items are addressed by fixed index, so the page markup must already hold at
        // least four items in this order.
        ddlAttandance.Items[0].Text = rm.GetString("Select", ci);
        ddlAttandance.Items[1].Text = rm.GetString("Dash_Absent", ci);
        ddlAttandance.Items[2].Text = rm.GetString("AttendanceCode_Present", ci);
        ddlAttandance.Items[3].Text = rm.GetString("LeaveApplication_Leave", ci);

        RequiredFieldValidator2.ErrorMessage = rm.GetString("Alert_Select_Company", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelectAttandance", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("Alert_EnterAttandanceCode", ci);

        // LoadStrings runs before CompanyBinding on every request, so item 0 must come from the
        // page markup.
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
    }

    //TO GET USER RIGHTS
    private void UserRights()
    {
        Cls_CheckUser ObjCls = new Cls_CheckUser();
        DataSet dsCheckUserRights = new DataSet();

        // 99 is the same menu number that Page_Load highlights, and the rights are checked against
        // the "addPrv" privilege for the session's user group.
        dsCheckUserRights = ObjCls.checkRights(99, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        //if no rights rows are returned, redirect the user
        if (dsCheckUserRights.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect ends the response here, so the rest of the page does not run.
            Response.Redirect("MasterLandingPage.aspx");
        }

    }

    private void CompanyBinding()
    {
        ShiftEvenData obj = new ShiftEvenData();
        string strUserGroup;
        strUserGroup = string.Empty;
        DataSet ds = new DataSet();
        strUserGroup = Convert.ToString(Session["UserGroupName"]);
        // Session["LevelRights"].ToString() throws if that session value is missing.
        ds = obj.SelectCompany(strUserGroup, Session["LevelRights"].ToString(), 0);
        if (ds != null)
        {
            // The list is bound only when at least one company comes back. Otherwise it keeps just
            // the items declared in the markup.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                ddlCompany.DataBind();
            }
        }
        // Each item gets its own text as a title attribute, so long company names can be read as a
        // tooltip. This includes the unbound items.
        foreach (ListItem l in ddlCompany.Items)
        {
            l.Attributes.Add("title", l.Text);
        }

    }
    #endregion
}
