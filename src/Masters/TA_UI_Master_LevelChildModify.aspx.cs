/*
 * Lets a user edit an existing child organisation level. On the first GET it reads the level's
 * record into the text boxes, and on save it writes the edited record back. The save uses either
 * an uploaded .bmp or the logo already stored in the database. It proceeds only when
 * SelectMinLevel returns 1 and CheckLevelNameUpdate returns 0. Session carries the state between
 * requests: orgLevelid comes from tid, levelid from chID, and parentLevelId from the record's
 * parentId. The first load must set these before btn_save_Click reads them. After a save the
 * handler clears them, caches a fresh level tree in Session["OrgLevels"] and sends the browser
 * back to the details page.
 */
using System;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base;
using BusinessAccessLayer;
using OrgMgmtModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO.Compression;

public class Masters_TA_UI_Master_LevelChildModify : BasePage
{
    protected Label lblHead;
    protected SiteMapPath site;
    protected Label lbl_Man;
    protected Label lblErr;
    protected UserControls_TA_uc_LevelsModify TA_uc_LevelsModify1;
    protected Label lbl_Name;
    protected TextBox txtLevelName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Label lbl_Description;
    protected TextBox txtDescription;
    protected Label lbl_City;
    protected TextBox txtCity;
    protected Label lbl_State;
    protected TextBox txtState;
    protected Label lbl_Country;
    protected TextBox txtCountry;
    protected Label lbl_Zip;
    protected TextBox txtZip;
    protected Label lbl_Phone1;
    protected TextBox txtPhone1;
    protected Label lbl_Phone2;
    protected TextBox txtPhone2;
    protected Label lbl_Fax;
    protected TextBox txtFax;
    protected Label lbl_Mobile;
    protected TextBox txtMobile;
    protected Label lbl_Email;
    protected TextBox txtEmail;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected Label lbl_WebAdd;
    protected TextBox txtWeb;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected Label lbl_Logo;
    protected FileUpload upLogo;
    protected HtmlGenericControl LogoIdView;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;
    protected ValidationSummary ValidationSummary1;
    protected HiddenField hid_levelId;

     Cls_CheckUser objCheckUser = new Cls_CheckUser();
     DataSet ds_Checkuser = new DataSet();
     cls_Common objcommon = new cls_Common();
     DataSet ds_ParentLevels = new DataSet();
    System.Resources.ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Holds the logo bytes for the current request only. A new page instance serves every
    /// postback, so btn_save_Click refills this field itself rather than relying on
    /// getLevelDetails.
    /// </summary>
    byte[] Image; 
    int id;
    /// <summary>
    /// Runs on every request. It loads resources, checks rights and sets the mandatory-field note;
    /// only a first GET also loads the record.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string name = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the user's language in Session and is looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(name, System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture; 
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        string sJavaScriptMessages = "";
        sJavaScriptMessages = sJavaScriptMessages + "<script language='javascript'>";
        // Passes localized alert texts into the client functions MaxLengthh and SetAlertMessages.
        // Those functions must exist on the page before the startup script runs.
        sJavaScriptMessages = sJavaScriptMessages + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        sJavaScriptMessages = sJavaScriptMessages + "SetAlertMessages('" + rm.GetString("Alert_Entervalid") + "','" + rm.GetString("Alert_number") + "','" + rm.GetString("Alert_PhoneNumber") + "','" + rm.GetString("Alert_Entervalidphonenumber") + "','" + rm.GetString("Alert_EntervalidFaxnumber") + "','" + rm.GetString("Alert_EntervalidMobilenumber") + "','" + rm.GetString("Alert_ConfirmSave") + "');";
        sJavaScriptMessages = sJavaScriptMessages + "</script>";
        this.Page.RegisterStartupScript("SetAlertMessages", sJavaScriptMessages);

        // UserRights redirects away when the user group lacks modify rights.
        // Response.Redirect(string) ends the request, so nothing below runs for such users.
        UserRights();
        // This still holds the orgLevelid left by the previous page: the tid value is only written
        // into Session further down, on the first GET.
        int LevelID = Convert.ToInt16(Session["orgLevelid"]);

        objcommon.GetParentLevels_FromLevelID(LevelID);
        ds_ParentLevels = objcommon.GetParentLevels();

       

        // A tid of 1 shows the logo upload and any other tid hides it. With tid=1 and no parent
        // rows the note reads "(1 No.)". With tid=3 and two parent rows it reads "(2 No.)". With
        // tid not 1 and zero rows, the note keeps the text set by LoadStrings.
        if (Request.QueryString["tid"] != null)
        {
            if (Convert.ToInt32(Request.QueryString["tid"].ToString()) != 1)
            {
                LogoIdView.Visible = false;
                if (ds_ParentLevels.Tables[0].Rows.Count > 0)
                    lbl_Man.Text = "<span style='color: Red'>|</span>" + rm.GetString("IndicatesMandatoryFields", ci) + " (" + Convert.ToString(ds_ParentLevels.Tables[0].Rows.Count) + " No.)";    
            }
            else
            {
                LogoIdView.Visible = true;
                if (ds_ParentLevels.Tables[0].Rows.Count > 0)
                    lbl_Man.Text = "<span style='color: Red'>|</span>" + rm.GetString("IndicatesMandatoryFields", ci) + " (" + Convert.ToString(ds_ParentLevels.Tables[0].Rows.Count) + " No.)";
                else
                    lbl_Man.Text = "<span style='color: Red'>|</span>" + rm.GetString("IndicatesMandatoryFields", ci) + " (1 No.)";
            }
        }
        try
        {
            // No-cache headers stop the browser from showing a stale copy of the form when the
            // user navigates back.
            Response.Cache.SetExpires(DateTime.UtcNow.AddMinutes(-1));
            Response.Cache.SetCacheability(HttpCacheability.NoCache);
            Response.Cache.SetNoStore();

            // Loading only on the first GET matters: on a postback, reloading would overwrite the
            // values the user just typed.
            if (!IsPostBack)
            {
                // If tid is missing, Convert.ToInt16(null) gives 0. Values above 32767 make
                // Convert.ToInt16 throw, and the catch below writes that exception to the
                // response.
                id = Convert.ToInt16(Request.QueryString["tid"]);
                Session["orgLevelid"] = id;
                txtLevelName.Focus();
                int levelid = Convert.ToInt16(Request.QueryString["chID"]);
                // A missing chID or a chID of 0 leaves the form empty and Session["levelid"]
                // untouched.
                if (levelid != 0)
                {
                    Session["levelid"] = levelid;
                    getLevelDetails(levelid);
               }

                objcommon.menu("OrgSettings", "6");
            }


        }
        catch (Exception ex)
        {
            Response.Write(ex);
        }
        
    }

    /// <summary>
    /// Makes two queries. selectLevelDetails supplies the heading, and selectOrgDetails supplies
    /// the record for this levelid. selectLevelDetails reads Session["parentLevelId"] before this
    /// method refreshes it from the record, so it sees the value left by an earlier page.
    /// </summary>
    protected void getLevelDetails(int levelid)
    {
        org_levelsEventData objOrgLevels = new org_levelsEventData();
        DataSet ds = new DataSet();


        ds = objOrgLevels.selectLevelDetails(Convert.ToInt16(Session["orgLevelid"]), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) != "")
            {
                // A levelName of "Region" gives the heading "Region - Modify". An empty name keeps
                // the heading set by LoadStrings.
                lblHead.Text = Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) + " - Modify";
            }
        }
        ds.Clear();
        ds.Dispose();

       

        
            DataSet ds2 = new DataSet();
            ds2 = objOrgLevels.selectOrgDetails(Convert.ToInt16(levelid));
            if (ds2.Tables[0].Rows.Count > 0)
            {
                if (ds2.Tables[0].Rows[0]["parentId"] != System.DBNull.Value)
                {
                    // The record's parent goes into two keys. btn_save_Click reads parentLevelId
                    // for the minimum-level check, the name check and the update.
                    Session["parentLevelId"] = ds2.Tables[0].Rows[0]["parentId"];
                    Session["parentLevelId_modify"] = ds2.Tables[0].Rows[0]["parentId"];
                }
                if (ds2.Tables[0].Rows[0]["name"] != System.DBNull.Value)
                {
                    // The save HTML-encodes name, description, city, state and country, so this
                    // code decodes them here for editing. Zip, phones, email and web address are
                    // saved unencoded and shown as stored.
                    txtLevelName.Text = Server.HtmlDecode((ds2.Tables[0].Rows[0]["name"]).ToString());
                }
                if (ds2.Tables[0].Rows[0]["description"] != System.DBNull.Value)
                {
                    txtDescription.Text = Server.HtmlDecode((ds2.Tables[0].Rows[0]["description"]).ToString());
                }
                if (ds2.Tables[0].Rows[0]["city"] != System.DBNull.Value)
                {
                    txtCity.Text = Server.HtmlDecode((ds2.Tables[0].Rows[0]["city"]).ToString());
                }
                if (ds2.Tables[0].Rows[0]["state"] != System.DBNull.Value)
                {
                    txtState.Text = Server.HtmlDecode((ds2.Tables[0].Rows[0]["state"]).ToString());
                }
                if (ds2.Tables[0].Rows[0]["country"] != System.DBNull.Value)
                {
                    txtCountry.Text = Server.HtmlDecode((ds2.Tables[0].Rows[0]["country"]).ToString());
                }
                if (ds2.Tables[0].Rows[0]["zip"] != System.DBNull.Value)
                {
                    txtZip.Text = Convert.ToString(ds2.Tables[0].Rows[0]["zip"]);
                }
                if (ds2.Tables[0].Rows[0]["phone1"] != System.DBNull.Value)
                {
                    txtPhone1.Text = Convert.ToString(ds2.Tables[0].Rows[0]["phone1"]);
                }
                if (ds2.Tables[0].Rows[0]["phone2"] != System.DBNull.Value)
                {
                    txtPhone2.Text = Convert.ToString(ds2.Tables[0].Rows[0]["phone2"]);
                }
                if (ds2.Tables[0].Rows[0]["fax1"] != System.DBNull.Value)
                {
                    txtFax.Text = Convert.ToString(ds2.Tables[0].Rows[0]["fax1"]);
                }
                if (ds2.Tables[0].Rows[0]["fax2"] != System.DBNull.Value)
                {
                    // The fax2 column fills the Mobile box.
                    txtMobile.Text = Convert.ToString(ds2.Tables[0].Rows[0]["fax2"]);
                }
                if (ds2.Tables[0].Rows[0]["email"] != System.DBNull.Value)
                {
                    txtEmail.Text = Convert.ToString(ds2.Tables[0].Rows[0]["email"]);
                }
                if (ds2.Tables[0].Rows[0]["webAddress"] != System.DBNull.Value)
                {
                    txtWeb.Text = Convert.ToString(ds2.Tables[0].Rows[0]["webAddress"]);
                }
                if (ds2.Tables[0].Rows[0]["logo"] != System.DBNull.Value)
                {
                    Image = (byte[])ds2.Tables[0].Rows[0]["logo"];
                }
            }
      
    }

    /// <summary>
    /// Runs in this order: choose the logo bytes, check SelectMinLevel, check the name, update the
    /// record, clear Session, refresh the cached tree, then alert and redirect. Any failed check
    /// shows a message and stops before anything is written.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        org_levelsEventData objOrgLevels = new org_levelsEventData();
        org_levelsEventData objOrgLevels2 = new org_levelsEventData();

        if (upLogo.HasFile)
        {
            // Only the extension is checked: it is the text after the last dot, lowercased.
            // "Logo.BMP" passes and "logo.png" is rejected. A name with no dot makes LastIndexOf
            // return -1, so Substring(0) compares the whole name.
            int i = upLogo.PostedFile.FileName.LastIndexOf(".");
            string lcase = upLogo.PostedFile.FileName.Substring(i + 1);
            lcase = lcase.ToLower();
            if (lcase == "bmp")
            {
                Image = upLogo.FileBytes;
            }
            else
            {
                //Logo file should be in bmp format
                Message(rm.GetString("Alert_PleaseSelectFileforlogo",ci));
                return;
            }
        }
        else
        {
            // With no upload, the stored logo is read again so the update keeps it. If the stored
            // logo is DBNull, Image stays null.
            DataSet ds = new DataSet();

            ds = objOrgLevels.selectOrgDetails(Convert.ToInt16(Session["levelid"]));
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["logo"] != System.DBNull.Value)
                {
                    Image = (byte[])ds.Tables[0].Rows[0]["logo"];
                }
            }
        }
        int parentLevelId = Convert.ToInt16(Session["parentLevelId"]);

        int res2 = 0;

        DataSet dsResult = new DataSet();
        // res2 stays 0 when the result is null, has no table or row, or holds DBNull. Each of
        // these leads to the "select all organization levels" message.
        dsResult = objOrgLevels2.SelectMinLevel(Convert.ToInt16(Session["orgLevelid"]), Convert.ToInt16(Session["parentLevelId"]));

        if (dsResult != null)
        {
            if (dsResult.Tables.Count > 0)
            {
                if (dsResult.Tables[0].Rows.Count > 0)
                {
                    if (dsResult.Tables[0].Rows[0]["Result"] != DBNull.Value)
                    {
                        res2 = Convert.ToInt16(dsResult.Tables[0].Rows[0]["Result"]);
                    }
                }
            }
        }

        if (res2 == 1)
        {
            // A return of 0 lets the update proceed. Any other value shows the "level name already
            // exists" message, with the trimmed name checked under the same parent and levelid.
            if (objOrgLevels.CheckLevelNameUpdate(Convert.ToInt16(Session["parentLevelId"]), Convert.ToInt16(Session["orgLevelid"]), Convert.ToInt16(Session["levelid"]), txtLevelName.Text.Trim()) == 0)
            {
                // Runs in "U" mode. Free-text fields are HTML-encoded and the others are passed
                // raw. Session["EmpAutoID"] must be present, because calling ToString on a missing
                // entry throws.
                objOrgLevels.InsertChildLevel("U", Convert.ToInt16(Session["orgLevelid"]), Server.HtmlEncode(txtLevelName.Text.Trim()), Convert.ToInt16(Session["parentLevelId"]), Server.HtmlEncode(txtDescription.Text), Server.HtmlEncode(txtCity.Text), Server.HtmlEncode(txtState.Text), Server.HtmlEncode(txtCountry.Text), txtZip.Text, txtPhone1.Text, txtPhone2.Text, txtFax.Text, txtMobile.Text, txtEmail.Text, txtWeb.Text, Convert.ToInt16(Session["levelid"]), Image, Session["EmpAutoID"].ToString());
                // Clears the per-record keys so the next page starts fresh. orgLevelid is kept
                // because the redirect URL below needs it.
                Session["Logo"] = null;
                Session["parentLevelId"] = null;
                Session["levelid"] = null;
                Session["orgChildId"] = null;
                Session["parentLevelId"] = null;
                cls_master_levels objLevels = new cls_master_levels();
                DataSet dsLevels = new DataSet();
                // Without a UserGroupName in Session, an empty DataSet is cached as OrgLevels.
                if (Session["UserGroupName"] != null)
                {
                    dsLevels = objLevels.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
                }
                Session["OrgLevels"] = dsLevels;

                // chID is URL-encoded and then JavaScript-string-encoded before going into the
                // script literal. Request.QueryString["chID"] must exist, because ToString is
                // called on it.
                string script = "alert('" + rm.GetString("Alert_Levelsavedsuccessful", ci) + "');location.replace('TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + "&chID=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request.QueryString["chID"].ToString())) + "');";
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", script, true);


            }
            else
            {
                Message(rm.GetString("Alert_Levelnamealreadyexits", ci));
                return;
            }
        }
        else
        {
            Message(rm.GetString("Alert_Selectallorganizationlevels", ci));
        }

    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Goes back to the details page with the current orgLevelid and the chID from the query
        // string.
        Response.Redirect("TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + "&chID=" + Request.QueryString["chID"].ToString() + "");
    }

    /// <summary>
    /// Runs on every request before any data loads. Page_Load and getLevelDetails may later
    /// overwrite lblHead and lbl_Man.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblHead.Text = rm.GetString("Menu_Masters_OrgLevels", ci);
        lbl_Name.Text = rm.GetString("OrgLevels_CompDetails_Name", ci);
        lbl_Description.Text = rm.GetString("Designation_DesignationDesc", ci);
        lbl_City.Text = rm.GetString("Masters_Generic_City", ci);
        lbl_State.Text = rm.GetString("Masters_Generic_State", ci);
        lbl_Country.Text = rm.GetString("Masters_Generic_Country", ci);
        lbl_Zip.Text = rm.GetString("OrgLevels_CompDetails_Zip", ci);
        lbl_Phone1.Text = rm.GetString("OrgLevels_CompDetails_Phone1", ci);
        lbl_Phone2.Text = rm.GetString("OrgLevels_CompDetails_Phone2", ci);
        lbl_Fax.Text = rm.GetString("OrgLevels_CompDetails_Fax", ci);
        lbl_Mobile.Text = rm.GetString("OrgLevels_CompDetails_Mobile", ci);
        lbl_Email.Text = rm.GetString("OrgLevels_CompDetails_Email", ci);
        lbl_WebAdd.Text = rm.GetString("OrgLevels_CompDetails_WebAddr", ci);
        lbl_Logo.Text = rm.GetString("OrgLevels_CompDetails_Logo", ci);
        lbl_Man.Text = rm.GetString("IndicatesMandatoryFields", ci);

        // The non-breaking spaces pad the button text.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);


        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_EnterName", ci);
        RegularExpressionValidator1.ErrorMessage = rm.GetString("Alert_EnterValidEmailId", ci);
        RegularExpressionValidator2.ErrorMessage = rm.GetString("Alert_EnterValidWebAddress", ci);
    }
    
    private void UserRights()
    {
        // Checks rights for form id 6 with "modifyPrv". Any returned row counts as permission, and
        // no row redirects to the landing page.
        ds_Checkuser = objCheckUser.checkRights(6, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    
}
