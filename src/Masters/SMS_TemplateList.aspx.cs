/*
 * Lists SMS templates in a DevExpress grid and lets users with modify rights enable or disable the
 * selected ones. Every request checks rights for menu id 244, sets localized captions and binds
 * the grid, either from a DataSet cached in ViewState or freshly from SMSNotification. As data
 * rows render, their template ids are sorted by status into two comma-separated hidden fields. The
 * enable and disable handlers send the selected ids from hdnSelectRow to the data layer, clear the
 * cache and reload the page through a client-side alert script.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessLayer;
using BusinessAccessLayer;
using Resources;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Drawing;
public class Masters_SMS_TemplateList : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    protected DevExpress.Web.ASPxGridView grdSmstemplate;
    protected HiddenField hdnDisabledData;
    protected HiddenField hdnEnabledData;
    protected LinkButton btn_Enable;
    protected LinkButton btn_Disable;
    //+++++++++++++++++++++++++Class Declaration+++++++++++++++++++++++++++++++++++++++++
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    SMSNotification objsms = new SMSNotification();
    //++++++++++++++++++++++++++++++End of Class Decalaration+++++++++++++++++++++++++
    //+++++++++++++++++++++++++Data Set Declaration++++++++++++++++++++++++++++++++++++
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Templates = new DataSet();
    //++++++++++++++++++++++++End of Data Set Declaration+++++++++++++++++++++++++++++
    string gstrUserGroupName = string.Empty;
    int EmployeeID = 0;
    string strScript = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    /// <summary>
    /// The order matters: rights are applied first so the SuperAdmin check below can override
    /// button visibility, and the grid is bound on every request, postbacks included.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language value is used as the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        if (!IsPostBack)
        {
            //++++++++++++++++++++++++Breadcrum assign on page_load available in Base_Page+++++++++++
            objCommon.menu("Configuration", "244");
        }
        UserRights();
        LoadStrings(ci);
        // A missing EmpAutoID becomes an empty string here, which Convert.ToInt32 rejects with a
        // FormatException.
        EmployeeID = Convert.ToInt32(Convert.ToString(Session["EmpAutoID"]));
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // This runs after UserRights, so SuperAdmin users never see the buttons, even with modify
        // rights.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Enable.Visible = false;
            btn_Disable.Visible = false;
        }
        BindTemplates();
    }
    /// <summary>
    /// Fetches templates only when the cache is empty, otherwise reuses the DataSet kept in
    /// ViewState across postbacks.
    /// </summary>
    private void BindTemplates()
    {
        DataSet ds = new DataSet();
        // Convert.ToString turns both a missing entry and the empty string stored by the click
        // handlers into "", so either case triggers a fresh query with argument 0.
        if (Convert.ToString(ViewState["SMSTemplate"]) == "")
        {
            ds = objsms.SelectTemplateDetails(0);
        }
        else
        {
            ds = (DataSet)ViewState["SMSTemplate"];
        }
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // The grid is bound only when the first table has rows, so an empty result leaves
                // the grid unbound.
                grdSmstemplate.DataSource = ds;
                grdSmstemplate.DataBind();
            }
        }
        // The DataSet is cached even when it is empty, so later postbacks reuse it without
        // querying again.
        ViewState["SMSTemplate"] = ds;
    }
    #region "Load Captions"
    private void LoadStrings(CultureInfo ci)
    {
        btn_Enable.Text = "&nbsp;&nbsp;" + rm.GetString("SMSTemplateList_btnEnable", ci);
        btn_Disable.Text = "&nbsp;&nbsp;" + rm.GetString("SMSTemplateList_btnDisable", ci);
        (grdSmstemplate.Columns[2] as DevExpress.Web.GridViewDataColumn).Caption = rm.GetString("SMSTemplateList_TemplateName", ci);
        (grdSmstemplate.Columns[3] as DevExpress.Web.GridViewDataColumn).Caption = rm.GetString("SMSTemplateList_Message", ci);
        (grdSmstemplate.Columns[4] as DevExpress.Web.GridViewDataColumn).Caption = rm.GetString("email_Status", ci);
        (grdSmstemplate.Columns[5] as DevExpress.Web.GridViewDataColumn).Caption = rm.GetString("SMSTemplateList_LastModified", ci);
        lbl_Header.Text = rm.GetString("SMSTemplateList_Header", ci);
    }
    #endregion
    #region UserRights
    private void UserRights()
    {
        // Rights are looked up for page id 244, the same id used for the menu, and for the
        // session's user group.
        ds_Checkuser = objCheckUser.checkRights(244, Convert.ToInt32(Session["userGroup_Id"]), "");
        // An empty rights table means the group has no entry for this page, and the user is
        // redirected away.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null modifyPrv, or any value other than 1, hides both buttons.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                btn_Disable.Visible = true;
                btn_Enable.Visible = true;
            }
            else
            {
                btn_Disable.Visible = false;
                btn_Enable.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
    
    #region Button_Events

    protected void btn_Enable_Click(object sender, EventArgs e)
    {
        if (!(String.IsNullOrEmpty(hdnSelectRow.Value)) && (hdnSelectRow.Value != null))
        {
           
            // The raw selection string is passed unchanged, together with the logged-in employee
            // id.
            objsms.UpdatingSMSTemplateStaus(Convert.ToString(hdnSelectRow.Value),"Enable",EmployeeID);
            // Clearing the cache makes the reloaded page query fresh statuses instead of showing
            // the old DataSet.
            ViewState["SMSTemplate"] = "";
            // location.replace reloads the list once the alert is closed, without adding a history
            // entry.
            string strScript = "alert('" + rm.GetString("Alert_SMSTemplateenabledsuccessfully", ci) + "');location.replace('SMS_TemplateList.aspx');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strScript, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Norecordstoenable", ci) + "')";
            strScript += "</script>";
            // With nothing selected, only an alert is shown and no update is made.
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    
    protected void btn_Disable_Click(object sender, EventArgs e)
    {
        if (!(String.IsNullOrEmpty(hdnSelectRow.Value)) && (hdnSelectRow.Value != null))
        {
            
            objsms.UpdatingSMSTemplateStaus(Convert.ToString(hdnSelectRow.Value), "Disable", EmployeeID);
            ViewState["SMSTemplate"] = "";
            string strScript = "alert('" + rm.GetString("Alert_SMSTemplatedisabledsuccessfully", ci) + "');location.replace('SMS_TemplateList.aspx');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strScript, true);
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_Norecordstodisable", ci) + "')";
            strScript += "</script>";
            // Uses the same script key as the enable handler, so only one such alert is registered
            // per request.
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    
    #endregion
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {    
        LinkButton senderLink = sender as LinkButton;
        // The link's CommandName carries the template id; a value that is not numeric throws
        // before the redirect.
        int Id = Convert.ToInt32(senderLink.CommandName);
        Response.Redirect("SMS_TemplateModify.aspx?TemplateId=" + Id);
    }
    protected void grdSmstemplate_HtmlDataCellPrepared(object sender, DevExpress.Web.ASPxGridViewTableDataCellEventArgs e)
    {
        Label lblStatus = (Label)grdSmstemplate.FindRowCellTemplateControl(e.VisibleIndex, null, "lblStatus");

        // Only the text "Disabled" turns red; a label holding any other text keeps its default
        // color.
        if (lblStatus != null && Convert.ToString(lblStatus.Text) == "Disabled")
        {
            lblStatus.ForeColor = Color.Red;

        }
       
    }
    
    #region DataBoundValue

    protected void Page_UnLoad(object sender, EventArgs e)
    {
    }
    protected void grdSmstemplate_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {

        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // The status label is a template control in the row's cell, found by its id
            // "lblStatus".
            Label lblStatus = (Label)grdSmstemplate.FindRowCellTemplateControl(e.VisibleIndex, null, "lblStatus");
            if (lblStatus != null)
            {
                #region EnabledStatus
                if (lblStatus.Text == "Enabled")
                {
                    lblStatus.Text = "Enabled";
                    // The first id is stored without a comma, so the field holds a list like
                    // "3,12".
                    if (hdnEnabledData.Value == string.Empty)
                        hdnEnabledData.Value = e.GetValue("Templateid").ToString();
                    else
                    {
                        // Wrapping both sides in commas matches whole ids only. For example, with
                        // "3,12" and id 2, ",3,12," does not contain ",2,", so the field becomes
                        // "3,12,2". With id 12 the match is found and nothing is appended. A plain
                        // Contains("2") would have matched "12".
                        if (!(("," + hdnEnabledData.Value + ",").Contains("," + e.GetValue("Templateid").ToString() + ",")))
                        {
                            hdnEnabledData.Value = hdnEnabledData.Value + "," + e.GetValue("Templateid").ToString();
                        }
                    }
                }
                #endregion
                #region DisabledStatus
                else if (lblStatus.Text == "Disabled")
                {
                    // Disabled rows build their own list in the same way, so the two hidden fields
                    // split the ids by status.
                    if (hdnDisabledData.Value == string.Empty)
                        hdnDisabledData.Value = e.GetValue("Templateid").ToString();
                    else
                    {
                        if (!(("," + hdnDisabledData.Value + ",").Contains("," + e.GetValue("Templateid").ToString() + ",")))
                        {
                            hdnDisabledData.Value = hdnDisabledData.Value + "," + e.GetValue("Templateid").ToString();
                        }
                    }
                }
                #endregion
            }

        }
    }


    #endregion
    
}
