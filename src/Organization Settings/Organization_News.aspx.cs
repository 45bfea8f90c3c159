/*
 * Code-behind for the form that creates a news item or a banner. On every request Page_Load builds
 * a ResourceManager from the session language, localizes the labels, sends localized alert texts
 * to client-side script and checks the add right, redirecting away when it is missing. The rm and
 * ci fields set there are read later by the click handler and by the server validators
 * CompareDate, CompareCurrentdate and CompareTodate. btn_save_Click converts the entered dates
 * with the session date format, checks them against today and the year settings, and inserts a row
 * through NewsEventData. For a banner it also saves the uploaded image under the Banners folder.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Resources;
using System.Reflection;
using BusinessAccessLayer;
using System.Data;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Drawing.Imaging;
using Base;


public class Organization_Settings_Organization_News : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Variables

    protected System.Web.UI.WebControls.Label lbl_Header;
    protected System.Web.UI.WebControls.HiddenField Hidden1;
    protected System.Web.UI.WebControls.SiteMapPath site;

    protected System.Web.UI.WebControls.Label lblError;
    protected System.Web.UI.WebControls.Label lbl_NewsBanner;

    protected System.Web.UI.WebControls.RadioButton rbtnNews;
    protected System.Web.UI.WebControls.RadioButton rbtnBanner;

    protected System.Web.UI.WebControls.Label lbl_Position;

    protected System.Web.UI.WebControls.RadioButton rbleftNews;
    protected System.Web.UI.WebControls.RadioButton rbRightNews;


    protected System.Web.UI.WebControls.Label lbl_Date;
    protected System.Web.UI.WebControls.TextBox txtDate;
    protected System.Web.UI.WebControls.CustomValidator CustomValidator1;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

    protected System.Web.UI.WebControls.Label lblToDate;
    protected System.Web.UI.WebControls.TextBox txtToDate;
    protected System.Web.UI.WebControls.CustomValidator cus_ComDate;
    protected System.Web.UI.WebControls.CustomValidator CustomValidator2;


    protected System.Web.UI.WebControls.Label lbl_Active;
    protected System.Web.UI.WebControls.CheckBox cbActive;

    protected System.Web.UI.WebControls.Label lblDivNews;

    protected System.Web.UI.WebControls.Label lbl_Title;
    protected System.Web.UI.WebControls.TextBox txtTitle;

    protected System.Web.UI.WebControls.Label lbl_Des;
    protected System.Web.UI.WebControls.TextBox txtDescription;

    protected System.Web.UI.WebControls.Label lblDivBanner;

    protected System.Web.UI.WebControls.Label lblImage;
    protected System.Web.UI.WebControls.FileUpload fp_Banner;

    protected System.Web.UI.WebControls.LinkButton btn_save;
    protected System.Web.UI.WebControls.LinkButton btn_Cancel;
    /// <summary>
    /// Set afresh in Page_Load on each request. Every later handler and validator reads localized
    /// text through it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Working fields that the validators overwrite with the converted date strings. Nothing reads
    /// them across requests.
    /// </summary>
    string strFromdate = string.Empty;
    string strTodate = string.Empty;
    string gstrDateFormat = string.Empty;
 
    #endregion


    #region Page_Load

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)Context.Profile);
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)Context.ApplicationInstance);
        }
    }

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        // The session language value is used as the resource base name inside the
        // App_GlobalResources assembly.
        String activelan = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(activelan, Assembly.Load("App_GlobalResources"));
        // ci is the thread culture, not the session language. Passing it to GetString picks the
        // matching culture-specific resources.
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // for setting alert type to javascript
        string strScript = "<script language='javascript'>";
        // Each localized message is placed between single quotes as a JavaScript argument, so the
        // client functions receive the texts in this exact order.
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "'," +
                                  "'" + rm.GetString("Alert_EnterToDate", ci) + "'," +
                                  "'" + rm.GetString("Alert_EntertheTitle", ci) + "'," +
                                  "'" + rm.GetString("Alert_EntertheDescription", ci) + "'," +
                                 "'" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "'," +
                                 "'" + rm.GetString("Alert_SelectanImageFile", ci) + "');";


        // Passes fifteen strings positionally. Some keys appear twice (date-and-time, hours,
        // minutes), so removing one shifts every later argument.
        strScript = strScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidyearentry", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidmonthentry", ci) + "'," +
                                "'" + rm.GetString("Alert_Invaliddateentry", ci) + "'," +
                                "'" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "'," +
                                "'" + rm.GetString("Alert_Entertime", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidtimeformat1", ci) + "'," +
                                "'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'," +
                                "'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "'," +
                                "'" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "'," +
                                "'" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidvalueforhours", ci) + "'," +
                                "'" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";



        strScript += "</script>";
        // Registered under the key "SetAlertMessages", so the block is emitted once per page.
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        #region Check User Rights

        // Runs on every request, postbacks included, before any click handler. A user without the
        // right never reaches the save logic.
        UserRights();

        #endregion
        if (!Page.IsPostBack)
        {
            // Only on the first load. The hidden field then carries the display date format to the
            // client, and posted form data keeps it on postbacks.
            Hidden1.Value = System.Convert.ToString(Session["IDateFormat"]);
            objCommon.menu("Others", "53");
        }

    }

    //When Save Button Clicked, which is used to save the particular settings
    protected void btn_save_Click(object sender, EventArgs e)
    {

        // Nothing is saved unless every validator on the page passed, including the server-side
        // date checks below.
        if (Page.IsValid)
        {
            NewsEventData data = new NewsEventData();

            int chkActive = 0;
            int chkInActive = 0;
            int chkRight = 0;

            String imgName = "";
            String titleEng = "";
            String conEng = "";

            DataSet ds1 = new DataSet();
            string strFDate = System.Convert.ToString(Session["MDateFormat"]);
            // DateConvertion turns the text typed in the session's MDateFormat into a string that
            // Convert.ToDateTime can read. The same strings are also handed to insertNews.
            string strfromDate = objCommon.DateConvertion(strFDate, txtDate.Text);
            string strTDate = objCommon.DateConvertion(strFDate, txtToDate.Text);


            DateTime CurrenDate = System.DateTime.Now.Date;
            DateTime toDate = System.Convert.ToDateTime(strTDate);
            DateTime fromDate = System.Convert.ToDateTime(strfromDate);

            // If today is day 10, a to-date of day 9 gets the past-date message. A from-date of
            // day 12 with a to-date of day 11 gets the from/to message. Either way nothing is
            // inserted.
            if (toDate < CurrenDate)
            {
                lblError.Text = rm.GetString("TemporaryWeekDaySetting_PastDate", ci);

            }
            else if (fromDate > toDate)
            {
                lblError.Text = rm.GetString("TemporaryWeekDaySetting_FromDateToDate", ci);
            }
            else
            {
                // The first row's RESULT column decides: "0" shows an alert and stops before any
                // insert.
                ds1 = data.CheckthedateYearSettings(fromDate, toDate);
                if (ds1.Tables[0].Rows[0]["RESULT"].ToString() == "0")
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert(' Invalid Fromdate or Todate');", true);
                    return;
                }


                //check where News or Banner
                #region News radio Button
                if (rbtnNews.Checked) // to check News active
                {
                    if (cbActive.Checked)
                    {
                        // to check News/Banner active y/n
                        chkActive = 1;
                    }

                    if (rbleftNews.Checked)
                    {
                        // to check add to left is checked
                        chkInActive = 1;
                    }

                    if (rbRightNews.Checked)
                    {
                        // to check add to right is checked
                        chkRight = 1;
                    }


                    // Title and description are trimmed, single quotes are doubled, then the text
                    // is HTML-encoded. News rows get an empty image name.
                    data.insertNews(strfromDate,
                           strTDate,
                            Server.HtmlEncode(txtTitle.Text.Trim().Replace("'", "''")),
                            Server.HtmlEncode(txtDescription.Text.Trim().Replace("'", "''")),
                            chkActive, imgName, chkInActive, chkRight, 0, 0, System.Convert.ToString(Session["EmpAutoID"]), "I", 0);
                }
                #endregion

                #region Banner Radio Button
                //if Banner radio button is selected
                else
                {
                    if (cbActive.Checked)
                    {
                        // to check News/Banner active y/n
                        chkActive = 1;
                    }

                    if (rbleftNews.Checked)
                    {
                        // to check add to left is checked
                        chkInActive = 1;
                    }

                    if (rbRightNews.Checked)
                    {
                        // to check add to right is checked
                        chkRight = 1;
                    }


                    // With a file chosen, its extension must match an installed image decoder, or
                    // the handler stops before inserting. Without a file the banner is inserted
                    // with an empty image name.
                    if (fp_Banner.FileName != "")
                    {
                        if (!IsImageFileName(fp_Banner.FileName))
                        {
                            lblError.Text = rm.GetString("Alert_SelectanImageFile", ci);
                            return;
                        }
                        imgName = fp_Banner.FileName;
                    }
                    else
                    {
                    }


                    // Banner rows are stored with empty title and content.
                    data.insertNews(strfromDate,
                           strTDate,
                            titleEng,
                            conEng,
                            chkActive, imgName, chkInActive, chkRight, 0, 0, System.Convert.ToString(Session["EmpAutoID"]), "I", 0);

                    DataSet ds2 = new DataSet();
                    // The name written to disk is taken from NewsEventImage in the last row that
                    // selectAllNews returns, not directly from the uploaded file name.
                    ds2 = data.selectAllNews();
                    int count1 = ds2.Tables[0].Rows.Count - 1;
                    string imagename = ds2.Tables[0].Rows[count1]["NewsEventImage"].ToString();

                    if (fp_Banner.FileName != "")
                    {

                        String fileSavePath = fp_Banner.PostedFile.FileName;
                        // Path.GetFileName strips any directory part of the stored name, and the
                        // file goes to Banners under the application base directory. The extension
                        // is checked again, so a stored name without an image extension saves
                        // nothing.
                        string fileName = AppDomain.CurrentDomain.BaseDirectory + "Banners\\" + Path.GetFileName(imagename);
                        if (IsImageFileName(fileName))
                        {
                            fp_Banner.PostedFile.SaveAs(fileName);
                        }
                    }
                }

                #endregion

                // Shows the success alert, then location.replace loads the list page in place of
                // this one in the browser history.
                string script1 = "alert('" + rm.GetString("Alert_NewsEvents_Saved_Successfully", ci) + "');location.replace('Organization_NewsView.aspx');"; 
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", script1, true);
                
            }

        }
    }
   


    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving anything.
        Response.Redirect("Organization_NewsView.aspx");
    }

    #endregion

    #region "Methods"
    /// <summary>
    /// Compares the extension with every GDI+ decoder's FilenameExtension list, such as
    /// "*.BMP;*.DIB": each pattern is split on ';', trimmed and stripped of the leading '*', then
    /// matched ignoring case. "photo.png" yields ".png", which matches "*.PNG" and returns true. A
    /// name without an extension returns false.
    /// </summary>
    private static bool IsImageFileName(string name)
    {
        string ext = Path.GetExtension(name);
        if (string.IsNullOrEmpty(ext))
        {
            return false;
        }
        foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageDecoders())
        {
            foreach (string pattern in codec.FilenameExtension.Split(';'))
            {
                if (string.Equals(pattern.Trim().TrimStart('*'), ext, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Runs on every request, so the texts follow the session language even on postbacks. Several
    /// keys are shared with other screens.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        lbl_Header.Text = rm.GetString("UserGroups_NewsEvents", ci);

        lbl_NewsBanner.Text = rm.GetString("NewsEvents_NewsBanner", ci);
        lbl_Active.Text = rm.GetString("rbtn_EmployeeMaster_Active", ci);
        lbl_Date.Text = rm.GetString("OnDuty_InDate", ci);
        lbl_Des.Text = rm.GetString("Designation_DesignationDesc", ci);
        lbl_Position.Text = rm.GetString("NewsEvents_Position", ci);

        lbl_Title.Text = rm.GetString("NewsEvents_Title", ci);

        lblImage.Text = rm.GetString("NewsEvents_Image", ci);

        lblDivNews.Text = rm.GetString("NewsEvents_News", ci);
        lblDivBanner.Text = rm.GetString("rbtn_Banner", ci);

        rbleftNews.Text = rm.GetString("RblLeftNewsEvents", ci);
        rbRightNews.Text = rm.GetString("RblRightNewsEvents", ci);

        rbtnNews.Text = rm.GetString("NewsEvents_News", ci);
        rbtnBanner.Text = rm.GetString("rbtn_Banner", ci);

         // The two non-breaking spaces put a gap before the button caption.
         btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        lblToDate.Text = rm.GetString("OnDuty_OutDate", ci);

        CustomValidator1.ErrorMessage = rm.GetString("Validator_Holidays_FromDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        CustomValidator2.ErrorMessage = rm.GetString("Validator_Holidays_ToDate2", ci);

    }

    /// <summary>
    /// Days is the whole number of days from the from-date to the to-date, so equal dates pass.
    /// From day 5 to day 4 gives -1, which marks the args invalid and queues an alert. A conversion
    /// or parse failure also marks them invalid.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dt1 = DateTime.Parse(strTodate);
            DateTime dt2 = DateTime.Parse(strFromdate);


            TimeSpan ts = dt1.Subtract(dt2);
            int Days = ts.Days;
            if (Days >= 0)
            {

                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
                // Looked up without ci, so the ResourceManager falls back to the current UI
                // culture.
                string message1 = rm.GetString("Alert_FromDateShouldLesser");

                // Uses the key "alertBox", the same key as the success script. Only the first
                // registration with a given type and key is rendered.
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + message1 + "');", true);
            }

        }
        catch
        {
            e.IsValid = false;
        }
    }
    /// <summary>
    /// Passes when the from-date is today or later. TimeSpan.Days truncates, so any time of day on
    /// today still counts as 0.
    /// </summary>
    public void CompareCurrentdate(object s, ServerValidateEventArgs e)
    {
        try
        {

            strFromdate = txtDate.Text;
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            // Today's date at midnight is the baseline, so only the calendar day of the entered
            // date matters.
            DateTime dt1 = System.Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime dt2 = DateTime.Parse(strFromdate);
            TimeSpan ts = dt2.Subtract(dt1);
            int Days = ts.Days;
            if (Days >= 0)
            {

                e.IsValid = true;

            }
            else
            {
                e.IsValid = false;
                string message1 = rm.GetString("Alert_From_Date_Should_not_be_lesser_than_current_date", ci);

                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + message1 + "');", true);
            }

        }
        catch
        {
        }
    }
    /// <summary>
    /// Same check as CompareCurrentdate, applied to the to-date: today or later passes.
    /// </summary>
    public void CompareTodate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = System.Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dt1 = System.Convert.ToDateTime(System.DateTime.Today.Date);
            DateTime dt2 = DateTime.Parse(strTodate);


            TimeSpan ts = dt2.Subtract(dt1);
            int Days = ts.Days;
            if (Days >= 0)
            {
                e.IsValid = true;

            }
            else
            {
                e.IsValid = false;
                string message1 = rm.GetString("Alert_To_Date_Should_not_be_lesser_than_current_date", ci);

                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + message1 + "');", true);
            }

        }
        catch
        {
        }
    }

    #region UserRights

    /// <summary>
    /// Asks for the add privilege on right 53 for the session's user group. A missing group in the
    /// session converts to 0.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser userRights = new Cls_CheckUser();

        DataSet dtsetRights = userRights.checkRights(53, System.Convert.ToInt32(Session["userGroup_Id"]), "addPrv");

        // No rows means no right, and the user is sent to the landing page before any page logic
        // runs.
        if (dtsetRights.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("OrganizationLandingPage.aspx");
            return;
        }
    }

    #endregion


    #endregion
}
