/*
 * Code-behind for a DevExpress grid page that lists employee types and lets a user add, edit,
 * delete, permanently delete and restore them. Page_Load loads localized text through a
 * ResourceManager picked by the session language, registers the restore alert script, and shows or
 * hides buttons and grid columns from the rights returned for menu 95 and from the SuperAdmin
 * group check. The client keeps the selected row ids as a comma list in hdnSelectRow. The click
 * handlers turn that list into TypeEventData calls, then alert and reload the list page.
 * grv_Type_HtmlRowCreated localizes the deleted flag per row and collects deleted TypeIds in
 * hdnDeletedData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.Web;
using System.Resources;
using BusinessAccessLayer;
using System.Reflection;
using Base;
using System.Threading;
using System.Globalization;

public partial class Masters_TA_UI_Master_EmployeeTypeList : BasePage
{
    #region Variable Decalartion
    /// <summary>
    /// Used here only for its commaStringToArray helper, which splits the selected id lists.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    cls_Common objcommon = new cls_Common();
    string strScript = string.Empty;
    /// <summary>
    /// rm and ci are set in Page_Load; the click handlers run after Page_Load on postback and use
    /// them for their alert text.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;
    #endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path comes from the session on every request.
        grv_Type.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {
            // Menu tracking is recorded only on the first, non-postback request.
            objcommon.menu("EmployeeMaster", "95");//To Track Menus
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session language string itself, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture; site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        strScript = "";
        strScript += "<script language='javascript'>";
        // The five localized messages are passed to the client RestoreAlert function in this fixed
        // order.
        strScript += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);
        btn_add.Focus();
        // UserRights may redirect away if no rights row exists for the user group.
        UserRights();
        string stringValue = string.Empty;
        if (Session["UserGroupName"] != null)
        {
            stringValue = Convert.ToString(Session["UserGroupName"]);
        }
        // Runs after UserRights, so for any group other than SuperAdmin these stay hidden even
        // when deletePrv is 1.
        if (stringValue != "SuperAdmin")
        {
            grv_Type.Columns[3].Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;

        }
    }

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_EmployeeTypeAdd.aspx");
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        TypeEventData objEmpType = new TypeEventData();
        // ToIdList returns empty both when nothing is selected and when any part is not an
        // integer; both cases show DeletionRecordAlert.
        string selectedIds = ToIdList(hdnSelectRow.Value);

        if (selectedIds != string.Empty)
        {
            // Convert.ToInt16 throws OverflowException for session values outside -32768 to 32767.
            objEmpType.DeleteType(selectedIds, Convert.ToInt16(Session["EmpAutoID"]));

            // location.replace reloads the list so the grid shows the change, and the postback
            // page is not kept in browser history.
            string strmessage = "alert('" + rm.GetString("Alert_EmployeeTypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeTypelist.aspx');";

            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strmessage, true);

        }
        else
        {

            strScript = "";
            strScript += "<script language='javascript'>";


            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        TypeEventData objEmpType = new TypeEventData();
        string selectedIds = ToIdList(hdnSelectRow.Value);
        if (selectedIds != string.Empty)
        {
            // Uses the same validated id list as the soft delete above.
            objEmpType.DeletePermanentType(selectedIds, Convert.ToInt16(Session["EmpAutoID"]));

            string strmessage = "alert('" + rm.GetString("Alert_EmployeeTypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeTypelist.aspx');";

            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strmessage, true);

        }
        else
        {

            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        TypeEventData objEmpType = new TypeEventData();
        DataSet ds = new DataSet();
        // The raw hidden value is checked here, and each part goes through Convert.ToInt32 before
        // ToIdList is applied further down.
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            String[] hdnselected_value;
            hdnselected_value = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < hdnselected_value.Length; i++)
            {
                // Each id is checked with mode "U". The first id that returns a row stops the
                // whole restore: the grid is rebound, the selection is cleared, and no id is
                // restored.
                ds = objEmpType.CheckDuplicate("U", Convert.ToInt32(hdnselected_value[i]));
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Message(rm.GetString("Alert_EmployeeTypealreadyexists", ci));
                        grv_Type.DataBind();
                        hdnSelectRow.Value = "";
                        return;
                    }
                }
            }
            // All ids are restored in one call, and only after every id has passed the duplicate
            // check.
            objEmpType.RestoreType(ToIdList(hdnSelectRow.Value), Convert.ToInt16(Session["EmpAutoID"]));
            string strmessage = "alert('" + rm.GetString("Alert_EmployeeTypeRestoredsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeTypelist.aspx');";

            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strmessage, true);

        }
        else
        {

            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }

    protected void grv_Type_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == GridViewRowType.Data)
        {
            // The ResourceManager and culture are rebuilt for each data row so the labels get the
            // session language.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // FindRowCellTemplateControl returns null when a row template lacks the control, hence
            // the null checks below.
            Label lblIsDeleted = (Label)grv_Type.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)grv_Type.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");

            LinkButton btnDelete = (LinkButton)grv_Type.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");
            if (chkSelect != null)
            {
                if (chkSelect.Disabled == false)
                {
                    // btnDelete is used without a null check whenever chkSelect is found.
                    btnDelete.Enabled = true;

                }
                else
                {
                    btnDelete.Enabled = false;
                    // Clearing OnClientClick removes any client-side handler from the disabled
                    // button.
                    btnDelete.OnClientClick = null;
                }
            }

            if (lblIsDeleted != null)
            {
                // The label holds the bound boolean as the text "True" or "False", which is
                // replaced with localized wording.
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                    // Builds a comma list of deleted TypeIds without repeats. For example, rows 3,
                    // 7 and 3 again give "3,7", because the split check skips an id that is
                    // already present.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = e.GetValue("TypeId").ToString();
                    }
                    else
                    {
                        if (hdnDeletedData.Value.Split(',').Contains(e.GetValue("TypeId").ToString()) == false)
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("TypeId").ToString();
                        }
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);

                }



            }
        }
    }

    /// <summary>
    /// Normalizes a comma list of ids. Blank parts are skipped and each remaining part must parse
    /// as an invariant-culture integer, so parts "07", " 12" and "" give "7,12". A single bad part
    /// such as "x" makes the whole result empty.
    /// </summary>
    private string ToIdList(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return string.Empty;
        }
        List<string> ids = new List<string>();
        foreach (string part in objLeave.commaStringToArray(value))
        {
            if (string.IsNullOrEmpty(part) || part.Trim() == string.Empty)
            {
                continue;
            }
            int id;
            // NumberStyles.Integer allows leading and trailing whitespace and a leading sign.
            if (!int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                return string.Empty;
            }
            ids.Add(id.ToString(CultureInfo.InvariantCulture));
        }
        return string.Join(",", ids.ToArray());
    }

    /// <summary>
    /// Column captions are set by index, so reordering the grid columns means changing these
    /// indexes.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
        {
            lbl_EmployeeType.Text = rm.GetString("Master_Type", ci); //Master_Type
            btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
            
            btn_Delete.Text = rm.GetString("btn_Delete", ci);
            btn_Restore.Text = rm.GetString("btn_Restore", ci);
            // The permanent delete button reuses the btn_Delete caption text.
            btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);



            ///Grid Header
            grv_Type.Columns[2].Caption = rm.GetString("Emp_TypeName", ci);
            grv_Type.Columns[3].Caption = rm.GetString("IsFlexibleTimings", ci);
        }

    /// <summary>
    /// Rights come from the first row returned for menu 95 and the session user group. A DBNull
    /// flag, or any value other than 1, means no right. btn_Delete and btn_Restore end up hidden in
    /// both delete branches; deletePrv only controls permanent delete and grid columns 0 and 5.
    /// </summary>
    private void UserRights()
    {
        //To Check user rights for Employee Type
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        DataSet checkUser = objCheckUser.checkRights(95, Convert.ToInt32(Session["userGroup_Id"]), " ");
        // Assumes checkRights always returns at least one table.
        if (checkUser.Tables[0].Rows.Count > 0)
        {
            if (checkUser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(checkUser.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_add.Visible = true;
            }
            else
            {
                btn_add.Visible = false;

            }
            if (checkUser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(checkUser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                grv_Type.Columns[0].Visible = true;
                grv_Type.Columns[5].Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
                grv_Type.Columns[0].Visible = false;
                grv_Type.Columns[5].Visible = false;
            }
            if (checkUser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(checkUser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                grv_Type.Columns[4].Visible = true;
            }
            else
            {
                grv_Type.Columns[4].Visible = false;
            }
        }
        else
        {
            // Response.Redirect with one argument ends the current response, so no further
            // Page_Load code runs.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        // The link's CommandName carries the TypeId, and Convert.ToInt32 forces it to be numeric
        // before it goes into the query string.
        int TID = Convert.ToInt32(link.CommandName);
        Response.Redirect("TA_UI_Master_EmployeeTypeModify.aspx?TypeID="+ TID + "");
    }
    /// <summary>
    /// Per-row delete: permanently deletes the single TypeId from the link's CommandName, without
    /// going through ToIdList or any selection check.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton link = sender as LinkButton;
        int TID = Convert.ToInt32(link.CommandName);
        TypeEventData objType = new TypeEventData();
        objType.DeletePermanentType(Convert.ToString(TID), Convert.ToInt16(Session["EmpAutoID"]));
        string strmessage = "alert('" + rm.GetString("Alert_EmployeeTypedeletedsuccessfully", ci) + "');location.replace('TA_UI_Master_EmployeeTypelist.aspx');";

        Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strmessage, true);
    }
}
