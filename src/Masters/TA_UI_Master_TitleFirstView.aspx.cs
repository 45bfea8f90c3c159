/*
 * Shows the details of one title record, chosen by the integer TitleId in the query string, and
 * handles its Modify, Back, Delete, Restore and Permanent Delete buttons. Page_Load runs on every
 * request, postbacks included. It rebuilds the resource manager, user id, TitleId and button state
 * before any click handler runs, and the handlers rely on those fields. Button visibility is set
 * in layers: user rights first, then the SuperAdmin group override, then the record's deleted
 * state. A later layer can hide a button an earlier one showed, but not the reverse.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;

public class Master_TA_UI_Master_TitleFirstView : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlHead Head1;
    protected Label lbl_OrganizationLevel;
    protected Label lbl_OrgLevel;
    protected Label lbl_DesignationName;
    protected Label lbl_TitleName;
    protected Label lbl_DesignationDescription;
    protected Label lbl_TitleDesc;
    protected Label lbl_GradeName;
    protected Label lbl_Grade;
    protected Label lbl_DeleteStatus_Main;
    protected Label lbl_DeleteStatus;
    protected HtmlGenericControl trStatus;
    protected Label lbl_LeavePolicy;
    protected Label lbl_Policy;
    protected Label lbl_HeaderDesignation;
    protected Button btn_Modify;
    protected Button btn_Delete;
    protected Button btn_Restore;
    protected Button btn_PermanentDelete;
    protected Button btn_cancel;
    protected HtmlForm form1;
    protected HtmlGenericControl htmlTitle;

    /// <summary>
    /// These helper objects and datasets are created again for each request, so nothing here lasts
    /// across postbacks.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Master_Title objTitle = new cls_Master_Title();
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Title = new DataSet();

    string gstrUserGroupName = string.Empty;

    ResourceManager rm;
    CultureInfo ci;

    int TitleId = 0;
    int auEmpId = 0;

    /// <summary>
    /// Holds the license check result for page 228; zero hides the status row.
    /// </summary>
    int gradeMasterExists = 0;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // The session holds a resource base name, such as "Resources.Resource_AR", which loadcss
        // also tests. It is looked up in the App_GlobalResources assembly and must be set before
        // LoadStrings and every later rm.GetString call.
        string rm1 = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(rm1, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        loadcss();

        // EmpAutoID must be in session; a missing value makes ToString throw. This id is passed to
        // the delete and restore calls.
        auEmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());

        // UserRights runs before the group and record checks because those may only hide buttons
        // it made visible. It may also redirect away before the record is loaded.
        UserRights();

        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }

        // For SuperAdmin, the delete status and the Restore and Permanent Delete buttons are
        // hidden whatever the rights allow.
        if (gstrUserGroupName == "SuperAdmin")
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        btn_Modify.Focus();

        // A missing or non-numeric TitleId makes this line throw. The value is kept for the click
        // handlers and the Modify redirect.
        TitleId = Convert.ToInt32(Request.QueryString["TitleId"].ToString());

        // LoadTitle passes gstrUserGroupName to the query, so it must run after that field is set
        // above.
        LoadTitle(TitleId);

        gradeMasterExists = objClassCommon.CheckPageExistsInLicense(228);

        if (gradeMasterExists == 0)
        {
            trStatus.Style.Add("display", "none");
        }

        // The localized text is placed inside a JavaScript confirm string. If the user cancels,
        // the client returns false and no postback happens.
        btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

        // When CountTitle reports a positive count, both delete buttons are disabled. The click
        // handlers count again because the value can change between page load and click.
        int count = objTitle.CountTitle(TitleId);

        if (count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }

        //To Set Menu
        if (!Page.IsPostBack)
        {
            // The menu is set only on the first request, not on postbacks.
            objClassCommon.menu("EmployeeMaster", "17");
        }
    }

    private void LoadTitle(int id)
    {
        // If the dataset is null or has no rows, the labels keep their markup defaults and no
        // button is changed.
        ds_Title = objTitle.SelectTitleFirstDetailsById(id, gstrUserGroupName);
        if (ds_Title != null)
        {
            if (ds_Title.Tables[0].Rows.Count > 0)
            {
                // Displayed text fields are HTML-encoded; the IsDeleted value is not, since it is
                // only compared and then replaced.
                lbl_OrgLevel.Text = HttpUtility.HtmlEncode(ds_Title.Tables[0].Rows[0]["Name"].ToString());
                lbl_TitleName.Text = HttpUtility.HtmlEncode(ds_Title.Tables[0].Rows[0]["TitleName"].ToString());
                lbl_TitleDesc.Text = HttpUtility.HtmlEncode(ds_Title.Tables[0].Rows[0]["TitleDescription"].ToString());
                lbl_Grade.Text = HttpUtility.HtmlEncode(ds_Title.Tables[0].Rows[0]["Grade_Name"].ToString());
                lbl_Policy.Text = HttpUtility.HtmlEncode(ds_Title.Tables[0].Rows[0]["PolicyName"].ToString());
                lbl_DeleteStatus.Text = ds_Title.Tables[0].Rows[0]["IsDeleted"].ToString();

                // The status is checked as either the raw boolean text or its localized form. A
                // deleted record hides Delete, and a live one hides Restore.
                if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                {
                    btn_Delete.Visible = false;
                }
                else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
                {
                    btn_Restore.Visible = false;
                }


                // Raw boolean text is turned into localized text for display. For example, "True"
                // becomes the Grid_True resource string.
                if (lbl_DeleteStatus.Text == "True")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
                }
                else if (lbl_DeleteStatus.Text == "False")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
                }
            }
            ds_Title.Dispose();
        }
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OrganizationLevel.Text = rm.GetString("UserGroups_OrganizationLevel", ci);
        lbl_DesignationName.Text = rm.GetString("Designation_DesignationName", ci);
        lbl_DesignationDescription.Text = rm.GetString("Designation_DesignationDesc", ci);        
        lbl_GradeName.Text = rm.GetString("Grade_GradeName", ci);
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);
        lbl_HeaderDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);

        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
    }
    private void UserRights()
    {
        // Rights are read for page 17 and the session's user group. A missing group converts to 0.
        ds_Checkuser = objCheckUser.checkRights(17, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // If view rights are missing (DBNull) or not 1, the user is sent back to the list
            // page.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value) || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1))
            {
                Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
            }

            // Modify is shown only when modifyPrv is exactly 1; DBNull hides it.
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                btn_Modify.Visible = true; 
            }
            else
            {
                btn_Modify.Visible = false; 
            }


            // One deletePrv flag controls Delete, Restore and Permanent Delete together. LoadTitle
            // and the SuperAdmin check may hide some of them afterwards.
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btn_Delete.Visible = true;
                btn_Restore.Visible = true;
                btn_PermanentDelete.Visible = true;
            }
            else
            {
                btn_Restore.Visible = false;
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
            }
        }
        else
        {
            // With no rights row for the group, the user goes to the landing page.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstModify.aspx?TitleId=" + TitleId);
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TitleFirstList.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is taken again at click time. Deletion goes ahead only if it is zero;
        // otherwise a message is shown and the user stays on the page.
        int count = objTitle.CountTitle(TitleId);

        if (count == 0)
        {
            // The id is passed as a string together with the acting employee id, then the page
            // redirects to the list with a message.
            objTitle.DeleteTitles(Convert.ToString(TitleId), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_DesignationDeletedSuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");

        }
        else
        {
            Message(rm.GetString("Alert_DesignationCannotbeDeleted", ci));
        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // A positive result from CheckTitleName_Update blocks the restore and shows a message.
        // Zero restores the record and redirects to the list.
        int intResult = objTitle.CheckTitleName_Update(TitleId);

        if (intResult > 0)
        {
            base.Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objTitle.RestoreTitles(TitleId.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Designationrestoredsuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");
        }
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // This uses the same zero-count rule as Delete, but calls PermanentDeleteTitles instead.
        int count = objTitle.CountTitle(TitleId);

        if (count == 0)
        {
            objTitle.PermanentDeleteTitles(Convert.ToString(TitleId), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_DesignationDeletedSuccessfully", ci), "TA_UI_Master_TitleFirstList.aspx");
        }
        else
        {
            Message(rm.GetString("Alert_DesignationCannotbeDeleted", ci));
        }
    }
    /// <summary>
    /// Rebuilds rm the same way Page_Load does, and uses a local ci that shadows the field. The
    /// page's dir attribute comes from the "Direction" resource.
    /// </summary>
    private void loadcss()
    {
        string rm1 = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(rm1, System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        htmlTitle.Attributes.Add("dir", rm.GetString("Direction", ci));

        // The Arabic resource set selects the RTL stylesheets; any other set gets the LTR ones.
        // fonts.css is the same in both cases.
        if (rm1 == "Resources.Resource_AR")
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
}
