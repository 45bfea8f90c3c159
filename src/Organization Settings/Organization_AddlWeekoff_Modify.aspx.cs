/*
 * Lets a user edit one existing additional weekly-off entry, given by the AddlWeekoff_Id query
 * value, by picking a day of the week and a week of the month. Page_Load localizes the labels and
 * drop-downs, checks modify rights and, on first load only, preselects the stored day and week.
 * btn_Save_Click takes the organization level from session, checks for a duplicate entry and then
 * either updates the entry or shows an alert. Both the load and the save rely on the same
 * intAddlWeekofID, which is read from the query string on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Globalization;


public partial class Organization_Settings_Organization_AddlWeekoff_Modify : Base.BasePage
{
    AddlWeekOffEventData objAddlWeekOff = new AddlWeekOffEventData();
    int intAddlWeekofID = 0;
    string strAddlWeekOffDay = "";
    string strAddlWeekOffWeek = "";
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    ResourceManager rm;
    CultureInfo ci;
    int LevelID;
    int auditEmpId;
    /// <summary>
    /// Rights are checked before the ID is read, so a user without modify rights is redirected
    /// before any data is loaded.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strlanguagename = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strlanguagename, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;                  
    	LoadStrings(ci);        
        auditEmpId = Convert.ToInt32(Session["EmpAutoID"]);

       UserRights();
        try
        {
            // A missing ID converts to 0, while a malformed one throws. The empty catch then
            // leaves the form unfilled.
            intAddlWeekofID = Convert.ToInt32(Request.QueryString["AddlWeekoff_Id"]);
            GC.Collect();
            if (!IsPostBack)
            {
                FillAddlWeekoffDetails();
                ddl_Day.Focus();
            }

        }
        catch
        {
        }

        // The confirm dialog appears only when client validation passes. Otherwise the handler
        // returns false, so no postback happens.
        btn_Save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
    }
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        strAddlWeekOffDay = ddl_Day.SelectedItem.Value;
        strAddlWeekOffWeek = ddl_Week.SelectedItem.Value;

        int intAlreadyExists = 0;

        // The level must have been put in session before saving. It is cleared right after being
        // read, so a second save needs it set again.
        LevelID = (int)Session["parentLevelId"];
        Session["parentLevelId"] = null;

        if (LevelID == 0)
        {
            lbl_Error.Text = rm.GetString("Alert_Selectallorganizationlevels", ci);
        }
        else
        {
            // A nonzero result means another entry already has this level, day and week. The
            // update runs only when the result is 0.
            intAlreadyExists = objAddlWeekOff.CheckAddlWeekoff_Update(intAddlWeekofID, LevelID, strAddlWeekOffDay, strAddlWeekOffWeek);

            if (intAlreadyExists == 0)
            {
                objAddlWeekOff.Update_AddlWeekoffDetails(intAddlWeekofID, LevelID, strAddlWeekOffDay, strAddlWeekOffWeek, auditEmpId);
                // After the success alert, location.replace opens the view page for the same ID in
                // place of this page in history.
                string strScriptsucess = "alert('" + rm.GetString("Additional_WeekOff_AddedSuccess") + "');location.replace('Organization_AddlWeekoffView.aspx?AddlWeekoff_Id=" + intAddlWeekofID + "');";
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", strScriptsucess, true);
            }
            else
            {
                string strScriptsucess = rm.GetString("AdditionalWeeklyOff_Already_Exists", ci);
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + strScriptsucess + "');", true);
            }
        
        
        }
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {


        Response.Redirect("Organization_AddlWeekoff.aspx");
    }
    private void FillAddlWeekoffDetails()
    {
        DataSet ds_interval = new DataSet();
        ds_interval = objAddlWeekOff.Select_AddlWeekoffdetails_Modify(intAddlWeekofID);
        if (ds_interval.Tables[0].Rows.Count > 0)
        {
            Session["parentLevelId_modify"] = ds_interval.Tables[0].Rows[0]["LevelId_Id"].ToString();
        }
        // If no item has the stored value, FindByValue gives null, IndexOf gives -1 and the
        // selection is cleared.
        ddl_Day.SelectedIndex = ddl_Day.Items.IndexOf(ddl_Day.Items.FindByValue(ds_interval.Tables[0].Rows[0]["Addl_WeekOff_Day"].ToString()));
        ddl_Week.SelectedIndex = ddl_Week.Items.IndexOf(ddl_Week.Items.FindByValue(ds_interval.Tables[0].Rows[0]["Addl_WeekOff_Week"].ToString()));

    }
    /// <summary>
    /// Only the item texts are localized; the item values the save reads stay as declared.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_man.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_selectedweek.Text = rm.GetString("AdditionalWeeklyOff_WeeklyOffDay", ci);
        lbl_Weekof.Text = rm.GetString("AdditionalWeeklyOff_SelectedWeek", ci);
        lbl_Header.Text = rm.GetString("Org_Additional_Weeklyoff", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_SelectDay", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("ReqField_SelectWeek", ci);
        btn_Save.Text = rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        // Texts are set by position, so the markup must list a placeholder first, then the seven
        // days from Sunday, and for weeks the placeholder then first to fifth.
        ddl_Day.Items[0].Text = rm.GetString("Select", ci);
        ddl_Day.Items[1].Text = rm.GetString("Sunday", ci);
        ddl_Day.Items[2].Text = rm.GetString("Monday", ci);
        ddl_Day.Items[3].Text = rm.GetString("Tuesday", ci);
        ddl_Day.Items[4].Text = rm.GetString("Wednesday", ci);
        ddl_Day.Items[5].Text = rm.GetString("Thursday", ci);
        ddl_Day.Items[6].Text = rm.GetString("Friday", ci);
        ddl_Day.Items[7].Text = rm.GetString("Saturday", ci);

        ddl_Week.Items[0].Text = rm.GetString("Select", ci);
        ddl_Week.Items[1].Text = rm.GetString("FirstWeek", ci);
        ddl_Week.Items[2].Text =rm.GetString("SecondWeek", ci);
        ddl_Week.Items[3].Text =rm.GetString("ThirdWeek", ci);
        ddl_Week.Items[4].Text = rm.GetString("FourthWeek", ci);
        ddl_Week.Items[5].Text = rm.GetString("FifthWeek", ci);

        
    }
    public void UserRights()
    {
        try
        {
            // Rights are looked up for this page's code and the user's group. No row, or a null or
            // zero modifyPrv, sends the user to the landing page.
            ds_Checkuser = objCheckUser.checkRights(49, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 0)
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }

        }
        catch (ThreadAbortException)
        {
            throw;
        }
        catch
        {
            Response.Redirect("OrganizationLandingPage.aspx");
        }
    }









    

}
