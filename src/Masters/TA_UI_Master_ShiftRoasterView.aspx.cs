/*
 * Shows one shift roster read-only. The first request reads RoasterId and Nodays from the query
 * string, builds one labelled box per pattern slot, and fills in the company, name, pattern count,
 * deleted status and each slot's pattern name. Which buttons show depends on the group's rights
 * and on SuperAdmin, and the record's deleted flag narrows them further. The id and count are kept
 * in ViewState, so the delete, restore, permanent-delete and modify postbacks act on the same
 * roster, and each ends by alerting and returning to the roster list.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;

public partial class Masters_TA_UI_Master_ShiftRoasterView : Base.BasePage
{
    /// <summary>
    /// This is replaced in FillValues by the company's pattern list, which is used to turn the
    /// stored pattern ids into names.
    /// </summary>
    DataSet ds_Shiftpattern = new DataSet();
    DataSet ds_ShiftRoaster = new DataSet();
    ShiftRoasterEventData objShiftRoaster = new ShiftRoasterEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objCommon = new cls_Common();
    string gstrUserGroupName = string.Empty;
    string strScript = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// These two fields are read from the query string only on the first request. Postbacks must
    /// read the ViewState copies instead.
    /// </summary>
    int ShiftRoasterId;
    int Nodays;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strActive = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActive, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Labels are localized on every request. This needs rm and ci to be set just above.
        LoadStrings(ci);

        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // UserRights sets the visibility of Modify and Delete, and it may redirect. The SuperAdmin
        // block below and FillValues only hide buttons further, so this call must come first.
        UserRights();
        loadcss();

        // Only the SuperAdmin group sees Restore and Permanent delete. Every other group also
        // loses the deleted-status label and its value.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }

        if (!Page.IsPostBack)
        {
            // The confirm prompts are attached on the first request only. Cancelling a prompt
            // stops the postback.
            btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            // A missing or non-numeric RoasterId or Nodays throws here. The catch then skips
            // building and filling the table, but the menu call still runs.
            try
            {
                ShiftRoasterId = System.Convert.ToInt16(Request.QueryString["RoasterId"].ToString());
                Nodays = System.Convert.ToInt16(Request.QueryString["Nodays"].ToString());
                // The values are kept in ViewState because the handlers run on postbacks, when
                // these fields keep their default of 0.
                ViewState["ShiftRoasterId"] = ShiftRoasterId;
                ViewState["NoDays"] = Nodays;
                // The table must be built before FillValues, because FillValues looks up the
                // lbl1..lblN labels that this call creates.
                GenerateHtmlTable();
                FillValues(Nodays);
            }
            catch
            { }
            objCommon.menu("ShiftMaster", "69");
        }
    }

    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        try
        {

            // A stored id of "0" shows DeletionRecordAlert and deletes nothing. Otherwise the
            // roster is deleted with false as the second argument, and the browser goes back to
            // the roster list.
            if (!(Convert.ToString(ViewState["ShiftRoasterId"]) == "0" || Convert.ToString(ViewState["ShiftRoasterId"]) == null))
            {
                objShiftRoaster.DeleteShiftRoaster(Convert.ToString(ViewState["ShiftRoasterId"]), false);
                string strLocComponentMessage = "alert('" + rm.GetString("Alert_Shiftrosterdeletedsuccessfully", ci) + "');" + "location.replace('TA_UI_Master_ShiftRoaster.aspx');";
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strLocComponentMessage, true);
            }
            else
            {
                // The older Page.RegisterStartupScript does not add script tags, so they are
                // written into the string here.
                strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
                strScript += "</script>";
                Page.RegisterStartupScript("DelAlert1", strScript);
            }
        }
        catch (Exception ex)
        {
            strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + ex.Message + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("Error", strScript);
        }

    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        try
        {
            // This uses the same stored-id rule as Delete.
            if (!(Convert.ToString(ViewState["ShiftRoasterId"]) == "0" || Convert.ToString(ViewState["ShiftRoasterId"]) == null))
            {
                DataSet _ds = objShiftRoaster.RestoreShiftRoaster(Convert.ToString(ViewState["ShiftRoasterId"]));

                // The message key defaults to the failure text when the result has no table or no
                // row. Otherwise it is chosen from the first cell: text containing "Failed" gives
                // the failure key, text containing "Exists" gives Message_Cannot_Restore, and
                // anything else counts as restored.
                String Res = "Alert_ShiftrosterRestoreFailed";
                if (_ds.Tables.Count > 0)
                {
                    if (_ds.Tables[0].Rows.Count > 0)
                    {
                        Res = Convert.ToString(_ds.Tables[0].Rows[0][0]);
                        Res = Res.Contains("Failed") ? "Alert_ShiftrosterRestoreFailed" : Res.Contains("Exists") ? "Message_Cannot_Restore" : "Alert_ShiftrosterRestoresuccessfully";
                    }
                }

                string strLocComponentMessage = "alert('" + rm.GetString(Res, ci) + "');" + "location.replace('TA_UI_Master_ShiftRoaster.aspx');";
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strLocComponentMessage, true);
            }
            else
            {
                strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
                strScript += "</script>";
                Page.RegisterStartupScript("DelAlert1", strScript);
            }
        }
        catch (Exception ex)
        {
            strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + ex.Message + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("Error", strScript);
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        try
        {

            // This follows the same path as Delete, but passes true to DeleteShiftRoaster and uses
            // the same success message.
            if (!(Convert.ToString(ViewState["ShiftRoasterId"]) == "0" || Convert.ToString(ViewState["ShiftRoasterId"]) == null))
            {
                objShiftRoaster.DeleteShiftRoaster(Convert.ToString(ViewState["ShiftRoasterId"]), true);
                string strLocComponentMessage = "alert('" + rm.GetString("Alert_Shiftrosterdeletedsuccessfully", ci) + "');" + "location.replace('TA_UI_Master_ShiftRoaster.aspx');";
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strLocComponentMessage, true);
            }
            else
            {
                strScript = "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
                strScript += "</script>";
                Page.RegisterStartupScript("DelAlert1", strScript);
            }
        }
        catch (Exception ex)
        {
            strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + ex.Message + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("Error", strScript);
        }

    }

    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // The id and day count are passed to the modify page. The companyId comes from the
        // Level_Id that FillValues stored, so it is empty if that fill failed.
        Response.Redirect("TA_UI_Master_ShiftRoasterModify.aspx?Id=" + System.Convert.ToInt16(ViewState["ShiftRoasterId"]) + "&Nodays=" + System.Convert.ToInt16(ViewState["NoDays"]) +"&companyId=" + ViewState["companyId"]);
    }

    protected void btn_Back_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ShiftRoaster.aspx");
    }

    /// <summary>
    /// The same ci is used for every label, so a label missing in the active resource set gets
    /// whatever ResourceManager falls back to.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_OrganizationLevel.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_Header.Text = rm.GetString("Masters_ShiftRoster", ci);
        lbl_RoasterName.Text = rm.GetString("ShiftRoster_Name", ci);
        lbl_Nopatterns.Text = rm.GetString("ShiftRoster_NofPatterns", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);

        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    /// <summary>
    /// Builds one entry per pattern slot inside the tbl_ShiftRoaster panel. Each entry holds a
    /// caption, a form-control label named lbl1, lbl2 and so on, whose placeholder text is its own
    /// number, and an empty spacer column.
    /// </summary>
    private void GenerateHtmlTable()
    {
        try
        {
            int rows;
            int cols;
            int i;
            int j;
            int k = 1;


            rows = Nodays;
            int tempRows;
            tempRows = Nodays;
            cols = 1;
            // The panel's height grows by 40px for every two slots: 1–2 slots give 50px, 3–4 give
            // 90px, up to 210px for 9–10. Above 10 slots no height is set, and zero slots hide the
            // border.
            if (rows != 0)
            {
                tbl_ShiftRoaster.Style.Add("border", "1px solid #c5dffc;");
            }
            if (rows == 0)
            {
                tbl_ShiftRoaster.Style.Add("height", "0px");
                tbl_ShiftRoaster.Style.Add("border", "none");
            }
            else if (rows == 1 || rows == 2)
            {
                tbl_ShiftRoaster.Style.Add("height", "50px");
            }
            else if (rows == 3 || rows == 4)
            {
                tbl_ShiftRoaster.Style.Add("height", "90px");
            }
            else if (rows == 5 || rows == 6)
            {
                tbl_ShiftRoaster.Style.Add("height", "130px");
            }
            else if (rows == 7 || rows == 8)
            {
                tbl_ShiftRoaster.Style.Add("height", "170px");
            }
            else if (rows == 9 || rows == 10)
            {
                tbl_ShiftRoaster.Style.Add("height", "210px");
            }

            // With one column, dividing by 1 leaves rows equal to the slot count. A count of 0
            // becomes a single pass, and the k <= tempRows test then adds nothing to it.
            if (rows >= 1)
            {
                if (rows % 1 == 0)
                    rows = rows / 1;
                else
                    rows = rows + 1;

            }
            else
                rows = 1;


            for (i = 1; i <= rows; i++)
            {
                TableRow tr1 = new TableRow();
                for (j = 1; j <= cols; j++)
                {

                    // k counts slots from 1, so the k-th entry is labelled lbl{k}. For example, 3
                    // slots give lbl1, lbl2 and lbl3.
                    if (k <= tempRows)
                    {
                        TableCell tc1 = new TableCell();
                        HtmlGenericControl divlbl = new HtmlGenericControl("div");
                        divlbl.Attributes.Add("class", "col-md-2");
                        divlbl.Style.Add("padding-top", "10px");
                        
                        if(k < 10)
                            divlbl.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern", ci) + " " + (k)));
                        else
                            divlbl.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern", ci) + " " + (k)));

                        // The divs go straight into the panel, one after another, so the grid
                        // layout comes from the col-md classes and not from table rows.
                        tbl_ShiftRoaster.Controls.Add(divlbl);

                        HtmlGenericControl divtxt = new HtmlGenericControl("div");
                        divtxt.Attributes.Add("class", "col-md-3");
                        divtxt.Style.Add("padding-top", "10px");
                        divtxt.Style.Add("padding-left", "14px");
                        divtxt.Style.Add("padding-right", "14px");  
                        Label lbl = new Label();
                        lbl.ID = "lbl" + (k); 
                        lbl.Text = k.ToString();
                        lbl.CssClass = "form-control";
                        k++;
                        divtxt.Controls.Add(lbl);
                        tbl_ShiftRoaster.Controls.Add(divtxt);
                        tbl_ShiftRoaster.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
                    }
                }
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reads the roster's first row, then fills each slot's label with the name of the pattern
    /// whose id matches that slot's column. A slot with no matching pattern keeps its placeholder
    /// number.
    /// </summary>
    private void FillValues(int NoDays)
    {
        try
        {
            ds_Shiftpattern = GetShiftPatternId();
            ds_ShiftRoaster = GetshiftRoasterDeatails();
            lbl_OrgLevel.Text = Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["Name"]);
            // Level_Id is kept in ViewState as the companyId that Modify passes on.
            ViewState["companyId"] = Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["Level_Id"]);
            lblRoasterName.Text = Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["ShiftRoaster_Name"]);
            lbl_Patterns.Text = Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["NumberOfPatterns"]);
            // An empty IsDeleted value leaves the status label and both buttons as UserRights and
            // the SuperAdmin check set them.
            if (Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["IsDeleted"]) != string.Empty)
            {
                String m_Deleted_Data = (Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["IsDeleted"]).Contains("1") ? rm.GetString("Grid_True", ci) : rm.GetString("Grid_False", ci));

                lblDeletedData.Text = m_Deleted_Data;
                // Delete stays visible only if rights allowed it and the record is not deleted.
                // Restore stays visible only for SuperAdmin on a deleted record. The AND keeps any
                // earlier hiding.
                btn_Delete.Visible = btn_Delete.Visible && (Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["IsDeleted"]).Contains("0"));
                btn_Restore.Visible = btn_Restore.Visible && (Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0]["IsDeleted"]).Contains("1"));
            }

            for (int i = 0; i < NoDays; i++)
            {

                for (int j = 0; j < ds_Shiftpattern.Tables[0].Rows.Count; j++)
                {
                    // Slot i reads column Pattern{i+1}. For example, if Pattern2 holds 7 and the
                    // pattern list has ShiftPattern_Id 7 with the name Night, then lbl2 shows
                    // "Night".
                    string pat = "Pattern" + (i + 1);
                    if (Convert.ToString(ds_Shiftpattern.Tables[0].Rows[j]["ShiftPattern_Id"]) == Convert.ToString(ds_ShiftRoaster.Tables[0].Rows[0][pat]))
                    {
                        Label lbl = new Label();
                        string FindControl = "lbl" + (i + 1);
                        // FindControl finds the label only because GenerateHtmlTable added it to
                        // this panel earlier in the same request.
                        lbl = (Label)tbl_ShiftRoaster.FindControl(FindControl);
                        lbl.Text = Convert.ToString(ds_Shiftpattern.Tables[0].Rows[j]["Pattern_Name"]);

                    }
                }
            }
        }
        catch
        { }
    }

    public DataSet GetshiftRoasterDeatails()
    {
        DataSet ds_shiftRoaster = new DataSet();
        try
        {
            // This reads the ShiftRoasterId field, which is set only on the first request before
            // FillValues calls this method. A failed call returns an empty DataSet.
            ds_shiftRoaster = objShiftRoaster.GetShiftRoasterDetailsById(ShiftRoasterId);
        }
        catch
        { }
        return ds_shiftRoaster;
    }

    public DataSet GetShiftPatternId()
    {
        DataSet ds_Shiftpattern = new DataSet();
        try
        {

            // The pattern list is filtered by the user's group, level rights and parent level. A
            // missing LevelRights session value throws inside the try, and the call then returns
            // an empty DataSet.
            ds_Shiftpattern = objShiftRoaster.SelectShiftPattern(gstrUserGroupName, Session["LevelRights"].ToString(), Convert.ToInt16(Session["parentLevelId"]));
        }
        catch
        {
        }
        return ds_Shiftpattern;
    }

    private void UserRights()
    {
        // Right 69 is checked with an empty privilege name, so the returned row carries viewPrv,
        // modifyPrv and deletePrv, which are read below.
        ds_Checkuser = objCheckUser.checkRights(69, System.Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {

            // A null viewPrv, or any value other than 1, sends the user back to the roster list.
            // Response.Redirect ends the request there.
            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value) || (System.Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1))
            {
                Response.Redirect("TA_UI_Master_ShiftRoaster.aspx");
            }
            // Modify and Delete are shown only when their privilege is exactly 1. A null value
            // counts as no right.
            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value) && (System.Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value) && (System.Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                btn_Delete.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
            }

        }
        else
        {
            // A group with no row for right 69 is sent to MasterLandingPage.aspx.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    private void loadcss()
    {
        string strActive = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strActive, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        // The page direction comes from the "Direction" resource of the active language.
        htmlShiftRoaster.Attributes.Add("dir", (rm.GetString("Direction", ci)));
        // Only the Arabic resource set switches bootstrap, font-awesome, AdminLTE and custom
        // styles to their RTL files. The fonts file is the same for both.
        if (strActive == "Resources.Resource_AR")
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
