/*
 * Lists the users held in the application cache and lets a user with delete rights log selected
 * users out. On every request, Page_Load styles the grid, loads localized text for the session
 * language, registers the client alert messages, applies page rights and then rebuilds the login
 * table from the cache. btn_Logout_Click runs after Page_Load on a postback, so it reads the
 * freshly built table to turn each selected id into its cache key. Logging out your own id clears
 * the session and sends the browser to the index page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;

using HumanResources;
using System.Data.SqlClient;

using ClsDataAccess;
using Base;




public partial class Organization_Settings_LoginList : Base.BasePage
{
    LoginListEventData loginList     = new LoginListEventData();
    EmployeeEventData ObjEmployeeEventData = new EmployeeEventData();
    LeaveEventData objLeave = new LeaveEventData();
    
    Cls_CheckUser   objCheckUser  = new Cls_CheckUser();
    DataSet         ds_Checkuser  = new DataSet();
    /// <summary>
    /// Rebuilt by LoadLoginList on each request, including postbacks, and read by btn_Logout_Click
    /// in the same request.
    /// </summary>
    DataTable dtLoginList=new DataTable();
    
    
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Set in Page_Load before LoadStrings runs, and also used by the logout handler for its alert
    /// text.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        
        base.Page_Load(sender, e);       
        grv_LoginList.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objCommon.menu("Others", "72");
      
        }
       
        
        string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session, so a missing session value gives an empty
        // base name.
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);
        string str = string.Empty;
        str += "<script language='javascript'>";
        str += "SetAlertMessages('" + rm.GetString("Alert_SureToLogout", ci) + "','" + rm.GetString("Alert_SelectUserIdsToLogout", ci) + "');";
        str += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", str);

    
        btn_Logout.Focus();
        UserRights();        
        // This must run on postbacks too, or the logout handler would filter an empty table.
        LoadLoginList();
    }
    protected void btn_Logout_Click(object sender, EventArgs e)
    {
        string str = string.Empty;


        if (hdnSelectRow.Value != string.Empty)
        {
            // The hidden field holds the ids chosen on the client, and the click is handled only
            // when the field is non-empty.
            string[] selectedLogUser = objLeave.commaStringToArray(hdnSelectRow.Value);
            string userid = "";
            string concurrentUserId = "";

            for (int i = 0; i < selectedLogUser.Length; i++)
            {
                userid = selectedLogUser[i].ToString().ToLower();
                // Doubling apostrophes keeps the filter expression valid, so o'neil becomes
                // 'o''neil'. DataTable string comparison is case-insensitive by default, so the
                // lowercased id still matches the key.
                dtLoginList.DefaultView.RowFilter = "UserId ='" + userid.Replace("'", "''") + "'";
                // Rows[0] is read only when the selected id is present in the list rebuilt by
                // Page_Load on this postback; an id that has since left the cache leaves the view
                // empty and is skipped.
                DataTable dtSelected = dtLoginList.DefaultView.ToTable();
                if (dtSelected.Rows.Count == 0)
                {
                    continue;
                }
                // LoadLoginList stores the same cache key in both UserId and ConcurrentUserId.
                concurrentUserId = dtSelected.Rows[0]["ConcurrentUserId"].ToString();

                // Convert.ToString returns an empty string for a missing entry, so in practice the
                // empty-string test decides.
                string cache = Convert.ToString(Cache[concurrentUserId.ToUpper()]);
                if (cache != null && cache != string.Empty)
                {
                    ObjEmployeeEventData.UpdateLastLogout(userid);
                    // The entry removed is keyed by the uppercased id, so a selection of "abc"
                    // removes "ABC".
                    HttpContext.Current.Cache.Remove(userid.ToUpper());
                }
                // This compares the lowercased id with the session's EmployeeId.
                if (userid == Session["EmployeeId"].ToString())
                {
                    str = "alert('" + rm.GetString("Alert_Logged_Out_Successfully", ci) + "');location.replace('../Index.aspx');";
                }           
            }
        }
        // The script text itself signals a self-logout. When nothing matched or nothing was
        // selected, str is not that text, so the else branch reloads this page with the same
        // alert.
        if (str == "alert('" + rm.GetString("Alert_Logged_Out_Successfully", ci) + "');location.replace('../Index.aspx');")
        {
            Session.Clear();
        }
        else 
        {
            str = "alert('" + rm.GetString("Alert_Logged_Out_Successfully", ci) + "');location.replace('LoginList.aspx');";
        }
        Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", str, true);
        
    }
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderLoginList.Text = rm.GetString("Org_Login_List", ci);
        btn_Logout.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Logout", ci);
        // Captions are set by column position 1 to 5, so reordering the grid columns in markup
        // would mislabel them.
        grv_LoginList.Columns[5].Caption = rm.GetString("email_Status", ci);
        grv_LoginList.Columns[2].Caption = rm.GetString("User_Id", ci);
        grv_LoginList.Columns[1].Caption = rm.GetString("lbl_ConcurrentUserId", ci);
        grv_LoginList.Columns[3].Caption = rm.GetString("IP_Address", ci);
        grv_LoginList.Columns[4].Caption = rm.GetString("Login_Time", ci);
       
    }
    private void LoadLoginList()
    {
        string Temp;
        DataColumn dtConcurrentUserId = new DataColumn("ConcurrentUserId");
        DataColumn dtUserId = new DataColumn("UserId");
        DataColumn dtIpAddress = new DataColumn("IpAddress");
        DataColumn dtLoginTime = new DataColumn("LoginTime");
        DataColumn dtStatus = new DataColumn("Status");

        dtLoginList.Columns.Add(dtConcurrentUserId);
        dtLoginList.Columns.Add(dtUserId);
        dtLoginList.Columns.Add(dtIpAddress);
        dtLoginList.Columns.Add(dtLoginTime);
        dtLoginList.Columns.Add(dtStatus);
        
        
        DataRow dr;
       
        foreach (DictionaryEntry item in Cache)
        {
            if(item.Key.ToString()!="ActiveYearSetting")
            {
            Temp = item.Value.ToString();
            string[] blank = Temp.Split(',');
            
            if (blank.Length > 1)
            {
                dr = dtLoginList.NewRow();
                dr["ConcurrentUserId"] = item.Key.ToString();
                dr["UserId"] = item.Key.ToString();
                dr["IpAddress"] = blank[0].ToString();
                dr["LoginTime"] = blank[1].ToString();

                // Every row gets the same localized status text.
                dr["Status"] = rm.GetString("LoginListStatus", ci);
                dr.EndEdit();

                dtLoginList.Rows.Add(dr);
            }
            }
        }
        grv_LoginList.DataSource = dtLoginList;
        grv_LoginList.DataBind();
    }
    /// <summary>
    /// Reads the rights for page 72 and the session's user group. A missing row, or viewPrv of 0,
    /// redirects away. Only deletePrv of 1 shows the logout button.
    /// </summary>
    public void UserRights()
    {
        
        btn_Logout.Visible = false;
        try
        {
            ds_Checkuser = objCheckUser.checkRights(72, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Logout.Visible = true;
                }
                else
                {
                    btn_Logout.Visible = false;
                }
            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }
        }
        catch (ThreadAbortException)
        {
            // Response.Redirect ends the response by throwing ThreadAbortException. Rethrowing it
            // stops the general catch below from treating the redirect as a failure.
            throw;
        }
        catch
        {
            // Any other error, including a missing or non-numeric group id, hides the button and
            // leaves the page.
            btn_Logout.Visible = false;
            Response.Redirect("OrganizationLandingPage.aspx");
        }
    }
    protected void grv_LoginList_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
    }
}
