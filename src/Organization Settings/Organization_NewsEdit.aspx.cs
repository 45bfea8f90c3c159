/*
 * Edits one news or banner entry chosen by the nId query value. Every request loads localized
 * text, pushes alert strings to client script and checks modify rights; only the first request
 * reads the record into the form. An empty title marks a banner, otherwise it is news. Session nId
 * and MDateFormat and ViewState strLocation carry the record id, date format and old image path
 * from that first load to btn_save_Click. btn_save_Click sends the HTML-encoded fields and new
 * image name to insertNews, then swaps the banner file on disk.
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
using System.Threading;
using System.IO;


public partial class Organization_Settings_Organization_NewsEdit : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    NewsEventData news = new NewsEventData();
    cls_Common objCommon = new cls_Common();
    string strLocation = "";
    private ResourceManager rm;
    private CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session language string is the resource base name, so each user's active language
        // picks which resource set every later rm.GetString call reads.
        string aa = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(aa, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture; //gets current culture
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        string s = "";
        s += "<script language='javascript'>";
        // Passes localized messages into client functions so browser-side checks show the user's
        // language. The script is rebuilt and registered under one key on every request, postbacks
        // included.
        s = s + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        s = s + "SetAlertMessages('" + rm.GetString("Alert_EnterDate", ci) + "','" + rm.GetString("Alert_EnterToDate", ci) + "','" + rm.GetString("Alert_EntertheTitle", ci) + "','" + rm.GetString("Alert_EntertheDescription", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_SelectanImageFile", ci) + "');";
        s = s + "SetAlertCheckDate('" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" +
                                        rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" +
                                        rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" +
                                        rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" +
                                        rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" +
                                        rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" +
                                        rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" +
                                        rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        s = s + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", s);

        // Runs before any record is read, so a user without modify rights is redirected before the
        // form is filled.
        UserRights();
        if (!IsPostBack)
        {
            // Uses the same 53 as the rights check in UserRights.
            objCommon.menu("Others", "53");
            // Hidden1 gives client script the session date format.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            txtDate.Focus();
            
            // Without an nId value the form stays empty and divId stays 0.
            if (Request.QueryString["nId"] != "" && Request.QueryString["nId"] != null)
            {
                // Convert.ToInt16 throws on non-numeric text or a value past 32767. The id goes
                // into Session so btn_save_Click can reuse it after the query string is gone.
                int nId = Convert.ToInt16(Request.QueryString["nId"]);
                Session["nId"] = nId;
                DataSet ds = new DataSet();
                ds = news.getNews(nId);
                if(ds.Tables[0].Rows.Count>0)
                {
                    if (ds.Tables[0].Rows[0]["NewsEventFromDate"] != System.DBNull.Value)
                    {
                        // The stored date is parsed and shown in the session MDateFormat, the same
                        // format CompareDate and btn_save_Click later convert back from.
                        txtDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["NewsEventFromDate"].ToString()).ToString(Session["MDateFormat"].ToString());                        
                    }
                    if (ds.Tables[0].Rows[0]["NewsEventToDate"] != System.DBNull.Value)
                    {
                        txtToDate.Text = DateTime.Parse(ds.Tables[0].Rows[0]["NewsEventToDate"].ToString()).ToString(Session["MDateFormat"].ToString());                        
                    }
                    string elemTitle = ds.Tables[0].Rows[0]["NewsEventTitle"].ToString();
                    // An empty title is what marks a banner record. Banners fill no title or
                    // description, only the image, active flag and position.
                    if (elemTitle.Length == 0)
                    {
                        rbtnBanner.Checked = true;
                        // divId selects which panel ShowMe reveals on the client: 2 for banner, 1
                        // for news.
                        divId = 2; 
                        // Flag columns hold 1 for on. Any other value leaves the box unchecked.
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["NewsEventActive"]) == 1)
                        {
                            cbActive.Checked = true;
                        }
                        else
                        {
                            cbActive.Checked = false;
                        }
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["LeftNewsEvent"]) == 1)
                        {
                            rbleftNews.Checked = true;
                        }
                        else
                        {
                            rbleftNews.Checked = false;
                        }
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["RightNewsEvent"]) == 1)
                        {
                            rbRightNews.Checked = true;
                        }
                        else
                        {
                            rbRightNews.Checked = false;
                        }
                        if (ds.Tables[0].Rows[0]["NewsEventImage"] != System.DBNull.Value)
                        {
                            // Keeps the physical path of the current banner across postbacks so
                            // btn_save_Click can delete it when a new image replaces it. The path
                            // is recorded even when the file is gone, but the image is shown only
                            // if it exists.
                            ViewState["strLocation"] = "";
                            string imagePath = ds.Tables[0].Rows[0]["NewsEventImage"].ToString();
                            strLocation = AppDomain.CurrentDomain.BaseDirectory + "Banners\\" + imagePath;
                            ViewState["strLocation"] = strLocation;
                            if (File.Exists(strLocation))
                            {
                                imgBanner.ImageUrl = "~/Banners/" + imagePath;
                            }
                        }
                    }
                    else
                    {
                        rbtnNews.Checked = true ;
                        // Title and description are stored HTML-encoded by btn_save_Click, so they
                        // are decoded here for editing.
                        txtTitle.Text = Server.HtmlDecode(elemTitle);
                        txtDescription.Text = Server.HtmlDecode(Convert.ToString(ds.Tables[0].Rows[0]["NewsEventDescription"]));
                        divId = 1; 
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["NewsEventActive"]) == 1)
                        {
                            cbActive.Checked = true;
                        }
                        else
                        {
                            cbActive.Checked = false;
                        }
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["LeftNewsEvent"]) == 1)
                        {
                            rbleftNews.Checked = true;
                        }
                        else
                        {
                            rbleftNews.Checked = false;
                        }
                        if (Convert.ToInt16(ds.Tables[0].Rows[0]["RightNewsEvent"]) == 1)
                        {
                            rbRightNews.Checked = true;
                        }
                        else
                        {
                            rbRightNews.Checked = false;
                        }
                    }
                }
            }            
        }

        // divId is a plain field, not kept in ViewState. On a postback it is 0 when this script is
        // built.
        string strPost = "<script language='javascript' type='text/javascript'>";
        strPost += " ShowMe('" + divId + "')";
        strPost += " </script>";
        Page.RegisterStartupScript("setDivId", strPost);
    }

    /// <summary>
    /// Runs on every request, so labels, radio text and validator messages always follow the
    /// current session language, even after a language change between postbacks.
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
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Reqfiled_Title", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("rfv_EnterDescription", ci);
        rbleftNews.Text = rm.GetString("RblLeftNewsEvents", ci);
        rbRightNews.Text = rm.GetString("RblRightNewsEvents", ci);
        rbtnNews.Text = rm.GetString("NewsEvents_News", ci);
        rbtnBanner.Text = rm.GetString("rbtn_Banner", ci);
        // The leading non-breaking spaces pad the button caption.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblToDate.Text = rm.GetString("OnDuty_OutDate", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Validator_Holidays_FromDate", ci);
        cus_ComDate.ErrorMessage = rm.GetString("Msg_GrearterThanFrmDate", ci);
        CustomValidator2.ErrorMessage = rm.GetString("Validator_Holidays_ToDate2", ci);
        lblImage.Text = rm.GetString("NewsEvents_Image", ci);
        lblDivNews.Text = rm.GetString("NewsEvents_News", ci);
        lblDivBanner.Text = rm.GetString("rbtn_Banner", ci);
        RequiredFieldValidator2.ErrorMessage = rm.GetString("Reqfiled_Title", ci);
        RequiredFieldValidator3.ErrorMessage = rm.GetString("rfv_EnterDescription", ci);
    }

    /// <summary>
    /// These fields hold scratch values for the validator handlers and are overwritten each call.
    /// </summary>
    string strFromdate;
    string gstrDateFormat;
    string strTodate;
    int divId;
    /// <summary>
    /// Server check that the To date is not before the From date. Both boxes are converted from
    /// MDateFormat with objCommon.DateConvertion and parsed. The whole-day difference must be zero
    /// or more: From 10th and To 12th gives 2 and passes, To 8th gives -2 and fails with an alert.
    /// Any conversion or parse exception marks the value invalid.
    /// </summary>
    public void CompareDate(Object s, ServerValidateEventArgs e)
    {
        {
            try
            {
                strFromdate = txtDate.Text;
                strTodate = txtToDate.Text;
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                DateTime dtDateTo = DateTime.Parse(strTodate);
                DateTime dtDateFrom = DateTime.Parse(strFromdate);
                TimeSpan ts = dtDateTo.Subtract(dtDateFrom);
                int intDelDays;
                intDelDays = ts.Days;
                if (intDelDays >= 0)
                {
                    e.IsValid = true;
                }
                else
                {
                    e.IsValid = false;
                    string alertMsg = rm.GetString("Alert_FromDateShouldLesser");
                    Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + alertMsg + "');", true);
                }
            }
            catch(Exception ex){ e.IsValid = false; }
        }

    }

    /// <summary>
    /// Server check that the From date is today or later. From equal to today gives 0 and passes;
    /// yesterday gives -1, fails and raises an alert. If conversion or parsing throws, the catch
    /// leaves e.IsValid unchanged.
    /// </summary>
    public void CompareCurrentdate(Object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtDate.Text;
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime dtDateTo = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtDateFrom = DateTime.Parse(strFromdate);
            TimeSpan ts = dtDateFrom.Subtract(dtDateTo);
            int intDelDays;
            intDelDays = ts.Days;
            if (intDelDays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
                string alertMsg = rm.GetString("Alert_From_Date_Should_not_be_lesser_than_current_date", ci);
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + alertMsg + "');", true);
            }
        }
        catch (Exception ex) { }

    }

    /// <summary>
    /// Same rule as CompareCurrentdate, applied to the To date box. A To date of today passes,
    /// yesterday fails with an alert.
    /// </summary>
    public void CompareTodate(Object s, ServerValidateEventArgs e)
    {
        
        try
        {
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime dtDateTo = Convert.ToDateTime(DateTime.Today.Date);
            DateTime dtDateFrom = DateTime.Parse(strTodate);
            TimeSpan ts = dtDateFrom.Subtract(dtDateTo);
            int intDelDays;
            intDelDays = ts.Days;
            if (intDelDays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
                string alertMsg = rm.GetString("Alert_To_Date_Should_not_be_lesser_than_current_date", ci);
                Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", "alert('" + alertMsg + "');", true);
            }
        }
        catch (Exception ex) { }
        
    }

    /// <summary>
    /// Looks up modify rights for page id 53 and the session user group. No rows means no right,
    /// and Response.Redirect ends the request at the list page.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        DataSet ds_Checkuser = objCheckUser.checkRights(53, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("Organization_NewsView.aspx");
        }
    }

    /// <summary>
    /// Saves the edited record. The upload is checked and renamed first, dates are converted, and
    /// nothing is written when the To date is in the past.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        // Only cus_ComDate is checked here; the other validators do not stop the save in this
        // handler.
        if (!cus_ComDate.IsValid)
            return;

        int activeChecked = 0;
        int leftChecked = 0;
        int rightChecked = 0;
        string fileName = "";

        if (cbActive.Checked == true)
            activeChecked = 1;

        if (rbleftNews.Checked == true)
            leftChecked = 1;

        if (rbRightNews.Checked == true)
            rightChecked = 1;

        // An empty FileName means no new image was posted; fileName stays empty and the old file
        // is left alone.
        if (fp_Banner.FileName != "")
        {
            string upExt = Path.GetExtension(fp_Banner.FileName).ToLowerInvariant();
            // The extension is lowercased first, so .JPG and .jpg both pass. Anything else shows
            // the error and returns before any save.
            if (upExt != ".jpg" && upExt != ".jpeg" && upExt != ".gif" && upExt != ".png" && upExt != ".bmp")
            {
                lblError.Text = rm.GetString("Alert_SelectanImageFile", ci);
                return;
            }
            strLocation = Convert.ToString(ViewState["strLocation"]);
            fileName = fp_Banner.FileName;
            // The name is rebuilt from the record id and the original extension: for photo.jpg the
            // last dot is at 5, ext holds photo, and with nId 42 the result is 42.jpg.
            int index = fp_Banner.FileName.LastIndexOf(".");
            string ext = fileName.Substring(0, index);
            fileName = fileName.Replace(ext, Convert.ToString(Session["nId"]));
        }

        string gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        string strFromDate = objCommon.DateConvertion(gstrDateFormat, txtDate.Text);
        string strTodate = objCommon.DateConvertion(gstrDateFormat, txtToDate.Text);

        // Only the date part of now is used, so a To date of today still passes the check below.
        DateTime strCurDate = System.DateTime.Now.Date;
        DateTime strDate = Convert.ToDateTime(strTodate);

        if (strDate < strCurDate)
        {
            lblError.Text = rm.GetString("TemporaryWeekDaySetting_PastDate", ci);
        }
        else
        { 
            // Title and description are HTML-encoded before storage and decoded on load. The
            // record id from Session and mode U go with the call, and the position flags are sent
            // as 1 or 0.
            news.insertNews(strFromDate, strTodate, Server.HtmlEncode(txtTitle.Text), Server.HtmlEncode(txtDescription.Text), activeChecked, fileName, leftChecked, rightChecked, 0, 0, Convert.ToString(Session["EmpAutoID"]), "U", (int)Convert.ToInt16(Session["nId"]));
            // The file work runs only after the database call returns. The old banner path from
            // the first load is deleted only if that file exists, then the upload is written under
            // Banners with the renamed file name.
            if (fp_Banner.FileName != "")
            {
                if (File.Exists(strLocation))
                {
                    File.Delete(strLocation);
                }
                string destPath = AppDomain.CurrentDomain.BaseDirectory + "Banners\\" + fileName;
                fp_Banner.PostedFile.SaveAs(destPath);
            }
            // Clearing the id ends the edit, so a later save in this session without a fresh load
            // sends no stored id.
            Session["nId"] = null;
            // location.replace swaps the page in browser history, so Back does not return to the
            // submitted form.
            string str = "alert('" + rm.GetString("Alert_NewsEvents_Saved_Successfully", ci) + ".');location.replace('Organization_NewsView.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", str, true);
        }
    }
    /// <summary>
    /// Returns to the list page without saving.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_NewsView.aspx");
    }


}
