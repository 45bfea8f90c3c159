/*
 * Edits the grade named by the Id query value. Page_Load checks the modifyPrv right on rights
 * entry 228 and sets the same captions and messages as the add page. On first view it loads the
 * grade and fills the two text boxes. The save handler repeats the duplicate-name check with the
 * grade's id and then updates that grade.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The modify page that the grade list's Edit and the grade view's Modify open (?Id=: the grade; no part brings its code): the add page's fields and check, saved over the grade.</summary>
public class Masters_TA_UI_Master_GradeModify : Base.BasePage
{
    protected SiteMapPath site;
    protected Label lbl_HeaderGrade, lbl_GradeName, lbl_GradeLevel, lbl_Man;
    protected TextBox txt_GradeName, txt_GradeLevel;
    protected RequiredFieldValidator Req_GradeName, Req_GradeLevel;
    protected CompareValidator Cmp_GradeLevel;
    protected LinkButton btn_save, btn_cancel;
    /// <summary>
    /// Set from the query string on every request, postbacks included, so the save handler still
    /// has the id.
    /// </summary>
    int GradeID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        if (new Cls_CheckUser().checkRights(228, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        lbl_HeaderGrade.Text = rm.GetString("Masters_Generic_Grade");
        lbl_GradeName.Text = rm.GetString("Grade_GradeName");
        lbl_GradeLevel.Text = rm.GetString("Grade_GradeLevel");
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields");
        Req_GradeName.ErrorMessage = rm.GetString("Alert_EnterName");
        Req_GradeLevel.ErrorMessage = Cmp_GradeLevel.ErrorMessage = rm.GetString("Alert_Entervalid") + " " + rm.GetString("Grade_GradeLevel");
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save");
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back");
        // Convert.ToInt32 returns 0 when the Id key is absent, so a missing id reaches Getgrade as
        // 0.
        GradeID = Convert.ToInt32(Request.QueryString["Id"]);
        // The boxes are filled only on first view. Refilling them on postback would overwrite the
        // user's edits before btn_save_Click reads them.
        if (!IsPostBack)
        {
            // The session's user group name goes to Getgrade with the id. With no row the user
            // returns to the list, and Response.Redirect ends the request, so Rows[0] is read only
            // when a row exists.
            DataSet ds = new GenericEventdata().Getgrade(GradeID, Convert.ToString(Session["UserGroupName"]));
            if (ds.Tables[0].Rows.Count == 0)
                Response.Redirect("TA_UI_Master_GradeList.aspx");
            txt_GradeName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Grade_Name"]);
            txt_GradeLevel.Text = Convert.ToString(ds.Tables[0].Rows[0]["Grade_Level"]);
            new cls_Common().menu("EmployeeMaster", "228");
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        GenericEventdata objGeneric = new GenericEventdata();
        // Passes GradeID, the only difference from the add page's call. A positive count blocks
        // the update.
        if (objGeneric.CheckGradeName(GradeID, txt_GradeName.Text) > 0)
        {
            Message(rm.GetString("Alert_GradeAlreadyExists"));
            return;
        }
        // Same trimmed integer conversion as on the add page, with the session's EmpAutoID last.
        objGeneric.UpdateGrade(GradeID, txt_GradeName.Text, Convert.ToInt32(txt_GradeLevel.Text.Trim()), Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithReplace(rm.GetString("Alert_SavedSuccessfully"), "TA_UI_Master_GradeList.aspx");
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_GradeList.aspx");
    }
}
