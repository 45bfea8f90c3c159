/*
 * Shows one grade record read-only, chosen by the "Id" query string, with buttons to modify,
 * delete, restore or permanently delete it. Page_Load loads localized strings from the resource
 * set named by the session language, then applies the user's rights, and then narrows button
 * visibility further by user group and by the record's deleted flag. The click handlers run after
 * Page_Load on the same postback and rely on the GradeID, EmpId, rm and ci values it sets, because
 * these fields start empty on every request. Delete and permanent delete go ahead only when
 * CountGrade returns zero, and restore only when CheckGradeName_Update returns zero.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using BusinessAccessLayer;

public partial class Masters_TA_UI_Master_GradeView : Base.BasePage
{
    GenericEventdata objGeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_Common objcommon = new cls_Common();
    DataSet ds_Checkuser = new DataSet();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Set in Page_Load before any handler runs; the handlers' message lookups depend on it.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    #region Load Language

    /// <summary>
    /// Requires rm to be built already, which is why Page_Load creates it before calling this.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_GradeName1.Text = rm.GetString("Grade_GradeName", ci);
        lbl_GradeLevel1.Text = rm.GetString("Grade_GradeLevel", ci);

        lbl_HeaderGrade.Text = rm.GetString("Masters_Generic_Grade", ci);


        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // The leading non-breaking spaces put a gap between this button and the one before it on
        // the page.
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text ="&nbsp;&nbsp;"+ rm.GetString("btn_PermanentDelete", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);

    }
    #endregion
    #region Check User Rights
    private void UserRights()
    {
        // Uses the same id, 228, that Page_Load later passes to objcommon.menu.
        ds_Checkuser = objCheckUser.checkRights(228, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // The page shows only when viewPrv is exactly 1; a null or any other value sends the
            // user back to the list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value
                || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Master_GradeList.aspx");
            }

            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value
                && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
                btn_Modify.Visible = false;

            // The single deletePrv flag controls all three delete-related buttons.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value
                && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
        {
            // A user group with no rights row at all goes to the landing page instead of the list.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion
    #region Load stylesheet
    private void loadcss()
    {

        String lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        // This local ci hides the field, so this method uses the thread culture directly.
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmlGradeView.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only the exact name "Resources.Resource_AR" selects the right-to-left sheets; any other
        // value, including an empty one, falls back to the left-to-right set.
        if (lang == "Resources.Resource_AR")
        {
            // style sheet for Arabic
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";

        }
        else
        {
            // style sheet for English
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";

        }
    }
    #endregion
    int GradeID;
    int EmpId;
    protected override void Page_Load(object sender, EventArgs e)
    {

        base.Page_Load(sender, e);
        //Loading resource file
        string lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(lang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        // Throws if "EmpAutoID" is missing from the session, because ToString is called on the
        // value before it is converted.
        EmpId = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // UserRights sets the first visibility; the code below only hides more controls and never
        // shows them again.
        UserRights();
        loadcss();
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        // A missing Id becomes 0, while a value outside the Int16 range throws an
        // OverflowException.
        GradeID = Convert.ToInt16(Request.QueryString["Id"]);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Only the exact group name "SuperAdmin" keeps the delete status, Restore and Permanent
        // Delete visible.
        if (gstrUserGroupName == "SuperAdmin")
        { }
        else
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            
        }

        DataSet ds = new DataSet();
        ds = objGeneric.Getgrade(GradeID, gstrUserGroupName);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_GradeName.Text = ds.Tables[0].Rows[0]["Grade_Name"].ToString();
                lbl_GradeLevel.Text = ds.Tables[0].Rows[0]["Grade_Level"].ToString();
                lbl_DeleteStatus.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();
                // Compares against both the raw value and the localized one, so the check works
                // either way; for example, "True" hides Delete and leaves Restore as UserRights
                // set it.
                if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                {
                    btn_Delete.Visible = false;
                }
                else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
                {
                    btn_Restore.Visible = false;
                }
                // Translation comes after the button choice, so the raw value is still there when
                // the check above runs.
                if (lbl_DeleteStatus.Text == "True")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
                }
                else if (lbl_DeleteStatus.Text == "False")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
                }

            }
        }
        ds.Dispose();
        // The menu and the confirm prompts are set only on the first load, not on postbacks.
        if (!IsPostBack)
        {
            objcommon.menu("EmployeeMaster", "228");
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        }    

        // Runs on every request, so the delete buttons stay disabled even when they are still
        // visible.
        int Count = objGeneric.CountGrade(GradeID);
        if (Count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        
    }
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_GradeModify.aspx?Id=" + GradeID + "");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The count is checked again at click time, because the value can change between rendering
        // the page and the click.
        int Count = objGeneric.CountGrade(GradeID);
        if (Count > 0)
        {
            Message(rm.GetString("Message_Grade_Cannot_Deleted", ci));
        }
        else
        {
            objGeneric.TemporaryDeleteGrade(GradeID.ToString(), EmpId);
            MessageWithRedirect(rm.GetString("Alert_Gradedeletedsuccessfully", ci), "TA_UI_Master_GradeList.aspx");
        }

    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_GradeList.aspx");
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // Restore is refused whenever this call returns a value above zero.
        int Count = objGeneric.CheckGradeName_Update(GradeID);
        if (Count > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objGeneric.RestoreGrade(GradeID.ToString(), EmpId);
            MessageWithRedirect(rm.GetString("Alert_Graderestoredsuccessfully", ci), "TA_UI_Master_GradeList.aspx");
        }

    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int Count = objGeneric.CountGrade(GradeID);
        if (Count > 0)
        {
            Message(rm.GetString("Message_Grade_Cannot_Deleted", ci));
        }
        else
        {
            // EmpId is passed along with the id, just as the soft delete and the restore do.
            objGeneric.PermanentDeleteGrade(GradeID.ToString(), EmpId);
            MessageWithRedirect(rm.GetString("Alert_Gradedeletedsuccessfully", ci), "TA_UI_Master_GradeList.aspx");
        }


    }
}
