/*
 * Shows one shift pattern read-only. Page_Load loads language resources, applies user rights and
 * stylesheets, and reads PatternId from the query string. It then builds one day label per pattern
 * day in Table1 and fills each label with the assigned shift's short name. Pattern details come
 * from SelectPatternDetails, once for the day count and again for names and per-day shift ids. The
 * buttons modify, soft-delete, restore or permanently delete the pattern. The delete and modify
 * checks refuse when a roster row references the pattern in its Pattern1 to Pattern10 columns.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Reflection;
using System.Globalization;
using System.Resources;
using TA_BusinessLogicLayer;
using System.Web.Configuration;
using System.Text;
using TA_BusinessLogicLayer.Configuration;
public partial class Masters_TA_UI_Master_ShiftPatternView : Base.BasePage
{
    #region DECLARATIONS

    /// <summary>
    /// Rights lookup helper; its DataSet result is kept in ds_Checkuser by UserRights.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Read from Session on every load. Only the value "SuperAdmin" shows Restore and permanent
    /// delete. The value is also passed to SelectShiftRoaster by the delete and modify checks.
    /// </summary>
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Filled by GenerateHtmlTable. Page_Load then reads Shift_days from its first row, so it must
    /// be built before FillValues is called.
    /// </summary>
    DataSet ds_Nodays = new DataSet();
    /// <summary>
    /// Filled by GetPatternName from the same SelectPatternDetails call that ds_Nodays uses.
    /// </summary>
    DataSet ds_PatternName = new DataSet();

    Database db_con = DatabaseFactory.CreateDatabase("DBConnection");

    /// <summary>
    /// Shared by all pattern reads, checks and deletes below.
    /// </summary>
    ShiftPatternEventData obj = new ShiftPatternEventData();
    ShiftRoasterEventData obj_ShiftRoaster = new ShiftRoasterEventData();
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// rm and ci are set in Page_Load before any string lookup; loadcss reassigns rm from the same
    /// session key.
    /// </summary>
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Parsed from the PatternId query string on each request. It is zero when the parameter is
    /// absent, because Convert.ToInt16 of a null string returns 0.
    /// </summary>
    int PatternId;

    #endregion

   

    #region METHODS

    #region BASEPAGE METHODS

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session value is used as the resource base name; loadcss compares the same value
        // with Resources.Resource_AR.
        string gstrsel = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(gstrsel, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        // Add a custom attribute on page load, which calls this javascript function and also passes the text which needs to be confirmed for deletion from resource file.
        btn_Delete.OnClientClick = "javascript:return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
        // Restore and permanent delete get the same confirm prompt; returning false from confirm
        // stops the postback.
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        this.gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);

        // UserRights may redirect away before the rest of the load runs. It also sets the three
        // delete-related buttons from deletePrv, and the SuperAdmin branch below then overrides
        // two of them.
        UserRights();
        loadcss();

        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            // Non-SuperAdmin users never see Restore or permanent delete, even with deletePrv, nor
            // the deleted status.
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;

            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }

        PatternId = Convert.ToInt16(Request.QueryString["PatternId"]);

        // Rebuilt on every request, postbacks included, because dynamically added labels are not
        // recreated by ASP.NET. It must run first since it fills ds_Nodays and creates the lbl
        // controls that FillValues looks up.
        GenerateHtmlTable();
        FillValues(Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]));

        if (!IsPostBack)
        {
            // Menu setup runs only on the first request.
            objCommon.menu("ShiftMaster", "20");
        }
    }

    #endregion

    /// <summary>
    /// For each pattern day k, adds three divs straight to Table1: one with the localized day
    /// caption, one holding Label lblk whose text starts as k, and a spacer. With Shift_days 7 it
    /// creates lbl1 through lbl7. Any exception is caught and the table is left as built so far.
    /// </summary>
    private void GenerateHtmlTable()
    {
        try
        {
            int NoOfRows, i, j, l;
            int k = 1;
            ds_Nodays = GetNumberOfdays();
            NoOfRows = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
            int NoOfDays = Convert.ToInt16(ds_Nodays.Tables[0].Rows[0]["Shift_days"]);
            int NoOfColumns = 1;
            TableRow dynamicRow;
            TableCell cell;
            HtmlGenericControl htmldiv1a, htmldiv1b;
            Label lbl;
            // Five or more days get a fixed 230px height and a border.
            if (NoOfRows >= 5)
            {
                Table1.Style.Add("height", "230px");
                Table1.Style.Add("border", "1px solid #c5dffc;");
            }

            // Any integer modulo 1 is 0, so NoOfRows stays equal to the day count. Zero or
            // negative counts become one row, and the k <= NoOfDays test then adds nothing.
            if (NoOfRows >= 1)
            {
                if (NoOfRows % 1 == 0)
                    NoOfRows  /= 1;

                else
                    NoOfRows +=1;
            }
            else
                NoOfRows = 1;

            // With one column per row, the nested loops visit each k from 1 to NoOfDays exactly
            // once.
            for (j = 1; j <= NoOfRows; j++)
            {
                dynamicRow = new TableRow();
                for (i = 1; i <= NoOfColumns; i++)
                {
                    if (k <= NoOfDays)
                    {
                        cell = new TableCell();
                        htmldiv1a = new HtmlGenericControl("div");
                        htmldiv1a.Attributes.Add("class", "col-md-2");
                        htmldiv1a.Style.Add("padding-top", "10px");

                        if (k < 10)
                        {
                            htmldiv1a.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern_Day", ci) + " " + k));
                        }
                        else
                        {
                            htmldiv1a.Controls.Add(new LiteralControl(rm.GetString("ShiftPattern_Day", ci) + " " + k));
                        }

                        Table1.Controls.Add(htmldiv1a); 


                             htmldiv1b = new HtmlGenericControl("div");
                        htmldiv1b.Attributes.Add("class", "col-md-3");
                        htmldiv1b.Style.Add("padding-top", "10px");
                        htmldiv1b.Style.Add("padding-left", "14px");
                        htmldiv1b.Style.Add("padding-right", "14px");
                        lbl = new Label();
                        // The ID "lbl" plus the day number is the key FillValues uses with
                        // Table1.FindControl.
                        lbl.ID = "lbl" + k;
                        lbl.Text = Convert.ToString(k);
                        lbl.CssClass = "form-control";
                        cell.CssClass = "col-md-12";

                        htmldiv1b.Controls.Add(lbl);
                        Table1.Controls.Add(htmldiv1b);

                        Table1.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
                        k = k + 1;
                    }
                }
            }

        }
        catch
        {

        }
    }
    /// <summary>
    /// Writes the header labels from the first pattern row. Then, for each day i, it reads column
    /// Day(i+1)_Shift and sets lbl(i+1) to the matching Shift_ShortName from the shift list, or to
    /// a bold week-off name when the column holds -1. For example, if Day3_Shift is 12 and the
    /// shift list has Shift_Id 12 with short name M, lbl3 shows M. Errors are written to the
    /// response.
    /// </summary>
    private void FillValues(int NoDays)
    {
        try
        {
            DataSet ds_Shiftname = GetShiftName();
            DataSet ds_Patternname = GetPatternName();

            lblNoDays.Text = Convert.ToString(NoDays);


            // Stored in ViewState and read by btn_Modify_Click when building the modify page URL.
            ViewState["companyId"] = Convert.ToString(ds_Patternname.Tables[0].Rows[0]["Level_Id"]);
            lbl_OrgLevel.Text = Convert.ToString(ds_Patternname.Tables[0].Rows[0]["Name"]);
            lblPattern_Name.Text = Convert.ToString(ds_Patternname.Tables[0].Rows[0]["Pattern_Name"]);

            // Isdeleted drives button visibility: a deleted pattern hides Delete and a live one
            // hides Restore. The raw True/False is then swapped for the localized
            // Grid_True/Grid_False text, which is why both forms are compared.
            if (Convert.ToString(ds_Patternname.Tables[0].Rows[0]["Isdeleted"]) != "")
            {
                lblDeletedData.Text = Convert.ToString(ds_Patternname.Tables[0].Rows[0]["Isdeleted"]);

                if ((lblDeletedData.Text == "True") || (lblDeletedData.Text == rm.GetString("Grid_True", ci)))
                {
                    btn_Delete.Visible = false; //True
                }
                else if ((lblDeletedData.Text == "False") || (lblDeletedData.Text == rm.GetString("Grid_False", ci)))
                {
                    btn_Restore.Visible = false;//False
                }

                if (lblDeletedData.Text == "True")
                {
                    lblDeletedData.Text = rm.GetString("Grid_True", ci);
                }
                else if (lblDeletedData.Text == "False")
                {
                    lblDeletedData.Text = rm.GetString("Grid_False", ci);
                }
            }

            // The week-off check sits inside the shift loop, so it runs once per shift row. With
            // no shift rows, a -1 day keeps showing its day number.
            for (int i = 0; i < NoDays; i++)
            {
                for (int j = 0; j < ds_Shiftname.Tables[0].Rows.Count; j++)
                {
                    string str = "Day" + (i + 1) + "_Shift";
                    if (Convert.ToString(ds_Shiftname.Tables[0].Rows[j]["Shift_Id"]) == Convert.ToString(ds_Patternname.Tables[0].Rows[0][str]))
                    {
                        Label lbl = new Label();
                        string lab = "lbl" + (i + 1);
                        lbl = (Label)Table1.FindControl(lab);
                        lbl.Text = Convert.ToString(ds_Shiftname.Tables[0].Rows[j]["Shift_ShortName"]);
                    }
                    if (Convert.ToString(ds_Patternname.Tables[0].Rows[0][str]) == "-1")
                    {
                        Label lbl = new Label();
                        string lab = "lbl" + (i + 1);
                        lbl = (Label)Table1.FindControl(lab);
                        // The AppSettings value WeekOffShortName is used as a resource key, not as
                        // the displayed text.
                        lbl.Text = "<b>" + rm.GetString(System.Configuration.ConfigurationManager.AppSettings["WeekOffShortName"], ci) + "</b>";
                    }
                }
            }
        }

        catch (Exception Er)
        {
            Response.Write(Er.ToString());
        }
    }

    /// <summary>
    /// Returns an empty DataSet if the call throws, after writing the message to the response.
    /// </summary>
    private DataSet GetNumberOfdays()
    {
        DataSet ds_Nodays = new DataSet();
        try
        {
            ds_Nodays = obj.SelectPatternDetails(PatternId);
        }
        catch (Exception Er)
        {
            Response.Write(Er.Message.ToString());
        }
        return ds_Nodays;
    }

    /// <summary>
    /// Passes 0 to ShiftName and returns an empty DataSet on any error.
    /// </summary>
    private DataSet GetShiftName()
    {
        DataSet ds_Shiftname = new DataSet();
        try
        {
            ds_Shiftname = obj.ShiftName(0);
        }
        catch
        {
        }
        return ds_Shiftname;
    }

    /// <summary>
    /// Stores the result in the ds_PatternName field as well as returning it; on error the field
    /// keeps its previous DataSet.
    /// </summary>
    private DataSet GetPatternName()
    {
        try
        {
            ds_PatternName = obj.SelectPatternDetails(PatternId);
        }
        catch
        {
        }
        return ds_PatternName;
    }

    /// <summary>
    /// Returns false when any roster row lists this PatternId in one of its Pattern1 to Pattern10
    /// columns, showing the cannot-modify message. The rows come from the session's group, level
    /// rights and parent level, and blank columns are skipped. Any exception also yields false,
    /// without a message.
    /// </summary>
    public bool CheckShiftPatternMapping()
    {
        bool retval = true;

        DataSet ds_Roaster = new DataSet();
        try
        {
            ds_Roaster = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), (int)Convert.ToInt16(Session["parentLevelId"]));

            for (int i = 0; i < ds_Roaster.Tables[0].Rows.Count; i++)
            {
                for (int p = 1; p <= 10; p++)
                {
                    string patt = "Pattern" + p;
                    string pattVal = Convert.ToString(ds_Roaster.Tables[0].Rows[i][patt]).Trim();
                    if (pattVal != "" && PatternId == Convert.ToInt16(pattVal))
                    {
                        retval = false;
                        Message(rm.GetString("Masters_ShiftPattern_Cannot_Modified", ci));
                        return false;
                    }
                }
            }
        }
        catch (Exception)
        {
            retval = false;
        }

        return retval;
    }

    /// <summary>
    /// Returns true when any shift id other than 0 or -1 in columns 3 through 33 of the pattern row
    /// gives CheckShiftPattern_Delete a positive count. An empty pattern result returns false.
    /// </summary>
    private bool checkshiftdelete()
    {
        bool chk = false; int shift_id; int i = 0;

        DataSet ds = obj.SelectPatternDetails(PatternId);
        if (ds.Tables[0].Rows.Count > 0)
        {
            for (int j = 3; j < 34; j++)
            {
                //shift id column resides at index 3.
                shift_id = Convert.ToInt32(ds.Tables[0].Rows[0][j]);
                //Check if the shift value is -1 or not.
                if (shift_id != -1 && shift_id != 0)
                {

                    i = obj.CheckShiftPattern_Delete(shift_id);

                }
                if (i > 0)
                {
                    chk = true;
                    break;

                }
            }

        }

        return chk;
    }

    /// <summary>
    /// Sets static captions from resources; several button texts get two non-breaking spaces in
    /// front.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_OrganizationLevel.Text = rm.GetString("EntranceMaster_Company", ci);
        lbl_PatternName.Text = rm.GetString("ShiftPattern_PatternName", ci);
        lbl_NumberOfDays.Text = rm.GetString("LeaveSanction_NumberOfDays", ci);
        lbl_HeaderShiftPattern.Text = rm.GetString("Masters_ShiftPattern", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
    }

    #region CHECK USER RIGHTS
    /// <summary>
    /// Checks rights entry 20 for the session's user group. Without a rights row the user is sent
    /// to MasterLandingPage.aspx, and without view privilege (null or not 1) to the pattern list.
    /// modifyPrv and deletePrv must be exactly 1 to show the matching buttons.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(20, Convert.ToInt32(this.Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1) { Response.Redirect("TA_UI_Master_ShiftPattern.aspx"); }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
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

            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    #endregion

    #region LoadCss
    /// <summary>
    /// Sets the page direction from the Direction resource. Only for Resources.Resource_AR does it
    /// switch the stylesheets to their right-to-left variants.
    /// </summary>
    private void loadcss()
    {
        string gstrsel = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(gstrsel, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlShiftPattern.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (gstrsel == "Resources.Resource_AR")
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
    #endregion
    #region BUTTON EVENTS

    /// <summary>
    /// Soft-deletes the pattern unless a roster row references it in Pattern1 to Pattern10. In that
    /// case the cannot-delete message is shown and nothing changes. On success the confirmation is
    /// shown and the user is sent to the pattern list.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        bool retval = true;
        DataSet ds_Roaster = new DataSet();
        ds_Roaster = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), (int)Convert.ToInt16(Session["parentLevelId"]));

        if (ds_Roaster.Tables[0].Rows.Count > 0)
        {
            for (int i = 0; i < ds_Roaster.Tables[0].Rows.Count; i++)
            {
                for (int p = 1; p <= 10; p++)
                {
                    string patt = "Pattern" + p;
                    if (PatternId == Convert.ToInt16(Convert.ToString(ds_Roaster.Tables[0].Rows[i][patt]).Trim()))
                    {
                        retval = false;
                        Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                        return;
                    }
                }
            }
        }

        obj.DeleteShiftPattern(PatternId);
        MessageWithRedirect(rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci), "TA_UI_Master_ShiftPattern.aspx");
    }

    /// <summary>
    /// When the check returned false, this shows the cannot-modify message. That includes the
    /// exception case, in which CheckShiftPatternMapping itself shows none.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        bool retval = true;
        retval = CheckShiftPatternMapping();
        if (retval == false)
        {
            Message(rm.GetString("Masters_ShiftPattern_Cannot_Modified", ci));
        }
        else
        {
            // PatternId is re-read from the query string, and companyId comes from the ViewState
            // value set by FillValues.
            Response.Redirect("TA_UI_Master_ShiftPatternModify.aspx?PatternId=" + Convert.ToInt16(Request.QueryString["PatternId"]) + "&companyId=" + ViewState["companyId"]);
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_ShiftPattern.aspx");
    }

    /// <summary>
    /// Restores only when CheckShiftPattern_Restore returns zero or less; a positive count shows
    /// the cannot-restore message instead.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int val = 0;
        //CHECK ReferENCE
        val = obj.CheckShiftPattern_Restore(PatternId);
        if (val > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            // RestoreShiftPattern takes the id as a string.
            obj.RestoreShiftPattern(Convert.ToString(PatternId));
            MessageWithRedirect(rm.GetString("Alert_ShiftPatternrestoredsuccessfully", ci), "TA_UI_Master_ShiftPattern.aspx");
        }
    }

    /// <summary>
    /// Runs the same roster reference check as btn_Delete_Click before permanently deleting. Any
    /// exception raised in the check or the delete shows the cannot-delete message instead of the
    /// success redirect.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        bool retval = true;
        DataSet ds_Roaster = new DataSet();
        try
        {
            ds_Roaster = obj_ShiftRoaster.SelectShiftRoaster(gstrUserGroupName, Convert.ToString(Session["LevelRights"]), (int)Convert.ToInt16(Session["parentLevelId"]));

            for (int i = 0; i < ds_Roaster.Tables[0].Rows.Count; i++)
            {
                for (int p = 1; p <= 10; p++)
                {
                    string patt = "Pattern" + p;
                    if (PatternId == Convert.ToInt16(Convert.ToString(ds_Roaster.Tables[0].Rows[i][patt]).Trim()))
                    {
                        retval = false;
                        Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                        return;
                    }
                }
            }
            if (retval == false)
            {
                Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
                return;

            }
            else
            {
                obj.PermanentDeleteShiftPattern(PatternId);
                MessageWithRedirect(rm.GetString("Alert_ShiftPatterndeletedsuccessfully", ci), "TA_UI_Master_ShiftPattern.aspx");
            }
        }
        catch
        {
            Message(rm.GetString("Masters_ShiftPattern_Cannot_Delete", ci));
        }
    }

    #endregion

    #endregion
   
   


 



}
