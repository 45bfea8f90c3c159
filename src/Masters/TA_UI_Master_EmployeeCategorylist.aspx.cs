/*
 * Lists employee categories in a DevExpress grid and lets the user add, edit, delete, permanently
 * delete or restore them, with every label and alert taken from a resource set named by the
 * session's active language. Page_Load runs on every request: it rebuilds the resource manager and
 * culture, localizes the controls, registers the restore alert script and applies user rights, so
 * the click handlers can rely on rm and ci being set. As rows are rendered, the row handler
 * localizes the deleted flag and gathers deleted ids into hdnDeletedData. The button handlers act
 * on the comma-separated ids in hdnSelectRow, then alert and reload the list.
 */
using BusinessAccessLayer;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

using DevExpress.Web;

public class Masters_TA_UI_Master_EmployeeCatagory : Base.BasePage
{
    /// <summary>
    /// Controls declared in the page markup; UserRights and LoadStrings address grid columns by
    /// position, so the grid must keep at least six columns in the same order.
    /// </summary>
    protected Label lbl_EmployeeCategory;
    protected SiteMapPath site;
    protected HiddenField hdnSelectRow;
    protected HiddenField hdnGetAllid;
    protected ASPxGridView grv_Category;
    protected ObjectDataSource ObjectDataSource1;
    protected LinkButton btn_add;
    protected Button btn_Delete;
    protected Button btn_Back;
    protected Button btn_Restore;
    protected HiddenField hdnDeletedData;
    protected LinkButton btn_PermanentDelete;

    /// <summary>
    /// Used here only to split the comma-separated selection in the restore handler.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Shared script buffer; each branch that uses it resets it to empty before appending.
    /// </summary>
    string strScript = String.Empty;
    /// <summary>
    /// Resource manager using for multi language support
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    /// <summary>
    /// Typed accessor that casts Context.Profile to the default profile type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    /// <summary>
    /// Typed accessor that casts the running application instance to the site's global application
    /// class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }
    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path is read from session on every request, so a missing value
        // becomes an empty string.
        grv_Category.Styles.CssFilePath = System.Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {
           
            // The menu is set up only on the first load, not on postbacks.
            objcommon.menu("EmployeeMaster","94");
        }
        // The resource manager and culture are not kept across postbacks, so they are rebuilt here
        // before LoadStrings and any click handler that reads them.
        source_Language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // To get the sitemap path for the language
        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        //To display "Alert such records does not exist or please select" if grid does not contain rows and click on Restore link button
        strScript = "";
        strScript += "<script language='javascript'>";
        // Passes five localized messages to the client RestoreAlert function in a fixed order: no
        // records, restore confirmation, not in deleted status, select data to restore, no deleted
        // records.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "'" + ',' + "'" + rm.GetString("Alert_Areyousuretorestore", ci) + "'" + ',' + "'" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) +
                     "'" + ',' + "'" + rm.GetString("Alert_Selectdatatorestore", ci) + "'" + ',' + "'" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);
				//To scroll to the Add Button
        btn_add.Focus();
        UserRights();
        String UsergroupName = String.Empty;
        if (Session["UserGroupName"] != null)
        {
            UsergroupName = Convert.ToString(Session["UserGroupName"]);
        }
        // Runs after UserRights, so for the SuperAdmin group Restore stays hidden whatever the
        // rights row says.
        if (UsergroupName == "SuperAdmin")
        {
            btn_Restore.Visible = false;
        }
    }

    /// <summary>
    /// Reads the first rights row for this page and user group and shows or hides controls from its
    /// add, delete and modify flags; if no row comes back, the user is sent to the landing page,
    /// which ends the request.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser objck = new Cls_CheckUser();
        DataSet dsrights = new DataSet();
        dsrights = objck.checkRights(94, Convert.ToInt32(Session["userGroup_Id"]), " ");
        if (dsrights.Tables[0].Rows.Count > 0)
        {
            // A flag counts as granted only when it is non-null and equals 1; any other value
            // hides the control.
            if (dsrights.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(dsrights.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;
            }
            if (dsrights.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(dsrights.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                // Both branches keep Delete and Restore hidden, so the delete flag only switches
                // the permanent delete button and grid columns 0 and 5.
                btn_Delete.Visible = false;
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = true;
                grv_Category.Columns[0].Visible = true;
                grv_Category.Columns[5].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_Restore.Visible = false;
                btn_PermanentDelete.Visible = false;
                grv_Category.Columns[0].Visible = false;
                grv_Category.Columns[5].Visible = false;
            }
            if (dsrights.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(dsrights.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                // Column 4 is shown only when the modify flag is granted.
                grv_Category.Columns[4].Visible = true;
            }
            else
            {
                grv_Category.Columns[4].Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// Fills the header label, button texts and the captions of grid columns 2 and 3 from the
    /// resource set; the two non-breaking spaces put a gap before each button's text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_EmployeeCategory.Text = rm.GetString("Master_Category", ci);
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        //For This Grid Static Binding Columns
        grv_Category.Columns[2].Caption = rm.GetString("Emp_CategoryName", ci);
        grv_Category.Columns[3].Caption = rm.GetString("IsFlexibleTimings", ci);
    }
    /// <summary>
    /// For each data row, localizes the deleted-status label, disables the row's delete link when
    /// its select box is disabled, and records deleted row ids.
    /// </summary>
    protected void grv_Category_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // Rebuilds the resource manager and culture the same way Page_Load does before
            // localizing the row.
            source_Language = System.Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;


            // Template controls are looked up by id in the row; any of them can come back null,
            // which the checks below allow for.
            System.Web.UI.WebControls.Label lbl = (System.Web.UI.WebControls.Label)grv_Category.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelect = (System.Web.UI.HtmlControls.HtmlInputCheckBox)grv_Category.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            System.Web.UI.WebControls.LinkButton btn_Delete = (System.Web.UI.WebControls.LinkButton)grv_Category.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkSelect != null)
            {
                if (chkSelect.Disabled == false)
                {
                    btn_Delete.Enabled = true;
                }
                else
                {
                    // Removing the client click handler as well keeps the disabled link from
                    // running its client script.
                    btn_Delete.Enabled = false;
                    btn_Delete.OnClientClick = null;
                }
            }

            if (lbl != null)
            {
                // Only the exact texts "True" and "False" are replaced; any other label text is
                // left as it is.
                if (lbl.Text == "True")
                {
                    lbl.Text = rm.GetString("Grid_True", ci);


                    if (hdnDeletedData.Value == String.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("CategoryId").ToString();
                    }
                    else
                    {
                        // Wrapping both sides in commas makes the match whole-id: with "3,7", id 7
                        // matches ",7," and is skipped, while id 17 does not match ",3,7," and is
                        // appended.
                        if (!("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("CategoryId").ToString() + ","))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("CategoryId").ToString();
                        }
                    }
                }
                else if (lbl.Text == "False")
                {
                    lbl.Text = rm.GetString("Grid_False", ci);
                }
            }
        }

    }


    protected void btn_add_Click(Object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EmployeeCategoryAdd.aspx");
    }
    /// <summary>
    /// Sends the whole comma-separated selection to DeleteCategory in one call, with the session
    /// employee id converted to a 16-bit integer.
    /// </summary>
    protected void btn_Delete_Click(Object sender, EventArgs e)
    {
        //Will be used when on demand we need to delete the grid
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            CategoryEventData ED = new CategoryEventData();
            ED.DeleteCategory(hdnSelectRow.Value, Convert.ToInt16(Session["EmpAutoID"]));
            // After the alert, location.replace reloads the list so the grid shows the change.
            String scriptString = "alert('" + rm.GetString("Alert_EmployeeCategorydeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", scriptString, true); 
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            //To display "Alert such records does not exist or please select" if grid does not contain rows and click on delete link button 
            Page.RegisterStartupScript("DelAlert1", strScript);
        }

    }
    /// <summary>
    /// Restores the selected ids only when none of them fails the duplicate check.
    /// </summary>
    protected void btn_Restore_Click(Object sender, EventArgs e)
    {
        DataSet ds = new DataSet();
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            //Will be used when on demand we need to restore the deleted grid
            String[] strIds = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < strIds.Length; i++)
            {
                //this code is to check for the duplicate entry
                CategoryEventData ED1 = new CategoryEventData();
                // Each id is checked separately; the first one that returns a row stops the whole
                // restore with a message, rebinds the grid and clears the selection, so no ids are
                // restored.
                ds = ED1.CheckDuplicate("U",Convert.ToInt32(strIds[i]));
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Message(rm.GetString("Alert_EmployeeCategoryalreadyexists", ci));
                        grv_Category.DataBind();
                        hdnSelectRow.Value = "";
                        return;
                    }
                }

            }
            CategoryEventData ED = new CategoryEventData();
            // Reached only when every id passed the duplicate check; the full comma-separated list
            // is restored in one call.
            ED.RestoreCategory(hdnSelectRow.Value, Convert.ToInt16(Session["EmpAutoID"]));
            String scriptString = "alert('" + rm.GetString("Alert_EmployeeCategoryrestoredsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", scriptString, true); 
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            //To display "Alert such records does not exist or please select" if grid does not contain rows and click on restore link button and "select row from grid" if grid contains rows and click on restore link 
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }

    }
    /// <summary>
    /// Same flow as btn_Delete_Click, but the selection goes to DeletePermanentCategory.
    /// </summary>
    protected void btn_PermanentDelete_Click(Object sender, EventArgs e)
    {
        //Will be used when on demand we need to delete the grid
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            CategoryEventData ED = new CategoryEventData();
            ED.DeletePermanentCategory(hdnSelectRow.Value, Convert.ToInt16(Session["EmpAutoID"]));


            String scriptString = "alert('" + rm.GetString("Alert_EmployeeCategorydeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", scriptString, true); 
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            //To display "Alert such records does not exist or please select" if grid does not contain rows and click on delete link button 
            Page.RegisterStartupScript("DelAlert1", strScript);
        }

    }
    /// <summary>
    /// The row's link button carries the category id in CommandName, which is passed to the modify
    /// page as CatID.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton lb = sender as LinkButton;
        int user_ID = Convert.ToInt32(lb.CommandName);
        Response.Redirect("TA_UI_Master_EmployeeCategoryModify.aspx?CatID=" + user_ID);
    }

    /// <summary>
    /// Permanently deletes the single row whose id is in the link's CommandName, then alerts and
    /// reloads the list like the bulk handlers.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton lb = sender as LinkButton;
        int CatId = Convert.ToInt32(lb.CommandName);
        CategoryEventData ED = new CategoryEventData();
        ED.DeletePermanentCategory(Convert.ToString(CatId), Convert.ToInt16(Session["EmpAutoID"]));
       
        String scriptString = "alert('" + rm.GetString("Alert_EmployeeCategorydeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeCategorylist.aspx');";
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", scriptString, true); 

    }
}
