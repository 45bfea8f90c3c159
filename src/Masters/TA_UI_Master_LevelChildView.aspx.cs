/*
 * Shows one child organisation level read-only and lets the user modify, temporarily delete,
 * restore or permanently delete it. Page_Load picks the stylesheets and localised texts, applies
 * the menu 6 rights to the buttons and disables delete when the level is mapped. On first load it
 * stores the tid and chID query values in Session["orgLevelid"] and Session["levelid"], then
 * getLevelDetails fills the labels, the parent-level path and the logo. The click handlers run on
 * later postbacks and read the level only from Session["levelid"], so they depend on a first load
 * having set it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Masters_TA_UI_Master_LevelChildView : Base.BasePage
{
    #region Controls

    protected System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label lblCaption;
    protected System.Web.UI.WebControls.Label lblText;
    protected System.Web.UI.WebControls.Panel pnl;
    protected System.Web.UI.WebControls.Label lbl_Name;
    protected System.Web.UI.WebControls.Label lblLevelName;
    protected System.Web.UI.WebControls.Label lbl_Description;
    protected System.Web.UI.WebControls.Label lblDescription;
    protected System.Web.UI.WebControls.Label lbl_City;
    protected System.Web.UI.WebControls.Label lblCity;
    protected System.Web.UI.WebControls.Label lbl_State;
    protected System.Web.UI.WebControls.Label lblState;
    protected System.Web.UI.WebControls.Label lbl_Country;
    protected System.Web.UI.WebControls.Label lblCountry;
    protected System.Web.UI.WebControls.Label lbl_Zip;
    protected System.Web.UI.WebControls.Label lblZip;
    protected System.Web.UI.WebControls.Label lbl_Phone1;
    protected System.Web.UI.WebControls.Label lblPhone1;
    protected System.Web.UI.WebControls.Label lbl_Phone2;
    protected System.Web.UI.WebControls.Label lblPhone2;
    protected System.Web.UI.WebControls.Label lbl_Fax;
    protected System.Web.UI.WebControls.Label lblFax;
    protected System.Web.UI.WebControls.Label lbl_Mobile;
    protected System.Web.UI.WebControls.Label lblMobile;
    protected System.Web.UI.WebControls.Label lbl_Email;
    protected System.Web.UI.WebControls.Label lblEmail;
    protected System.Web.UI.WebControls.Label lbl_WebAdd;
    protected System.Web.UI.WebControls.Label lblWeb;
    protected System.Web.UI.WebControls.Label lbl_Logo;
    protected System.Web.UI.WebControls.Image imgLogo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl LogoIdView;
    protected System.Web.UI.WebControls.Label lbl_Status;
    protected System.Web.UI.WebControls.Label lbl_RecordStatus;
    protected System.Web.UI.HtmlControls.HtmlGenericControl RowStatus;
    protected System.Web.UI.WebControls.Label lblHead;
    protected System.Web.UI.WebControls.LinkButton btn_modify;
    protected System.Web.UI.WebControls.LinkButton btn_delete;
    protected System.Web.UI.WebControls.LinkButton btn_cancel;
    protected System.Web.UI.WebControls.Button btn_Restore;
    protected System.Web.UI.WebControls.Button btn_PermanentDelete;
    protected System.Web.UI.WebControls.HiddenField hid_levelId;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl LevelView;

    #endregion Controls

    #region ClassVariables

    /// <summary>
    /// del is set in Page_Load before getLevelDetails runs, so the record-status branch there can
    /// use it to decide whether a record that is not deleted shows the delete button.
    /// </summary>
    int del = 0;//Variable used to check whether the delete is allowed
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Holds the logo bytes read in getLevelDetails until GetImage writes them to disk in the same
    /// request.
    /// </summary>
    private byte[] Image;
    cls_Common objCommon = new cls_Common();

    #endregion ClassVariables

    #region UserDefinedFunctions

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // loadcss runs before LoadStrings and builds its own ResourceManager; the next lines build
        // rm again from the same session language.
        loadcss();
        string cculturename = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new
        System.Resources.ResourceManager(cculturename, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        string userinfo = string.Empty;
       
        if (userinfo != "SuperAdmin")
           {
               lbl_Status.Visible = false;
               RowStatus.Visible = false;
               lbl_RecordStatus.Visible = false;
               btn_Restore.Visible = false;
               btn_PermanentDelete.Visible = false;
           }
        //Logo is enabled only for Clients

        if (Request.QueryString["tid"] != null)
        {
            // A tid that is not a number makes Convert.ToInt32 throw here, outside the try block
            // below. When tid is absent, LogoIdView keeps the visibility set in the markup.
            if (Convert.ToInt32(Request.QueryString["tid"].ToString()) == 1)
            {
                LogoIdView.Visible = true;
            }
            else
            {
                LogoIdView.Visible = false;
            }
        }
        Cls_CheckUser objUser = new Cls_CheckUser();
        // The rights row for menu 6 carries viewPrv, deletePrv and modifyPrv; each counts as
        // granted only when it is non-null and equal to 1.
        DataSet newDs = objUser.checkRights(6, Convert.ToInt32(Session["userGroup_Id"]), " ");
        if (newDs.Tables[0].Rows.Count > 0)
        {
            if (!(newDs.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(newDs.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                // Response.Redirect with one argument ends the response, so nothing after this
                // line runs for a user without view rights.
                Response.Redirect("TA_UI_Master_OrganisationLevels.aspx");
            }
            if (newDs.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(newDs.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_delete.Visible = true;
                // Recording the delete right here lets getLevelDetails restore the right button
                // visibility after it handles the deleted flag.
                del = 1;
            }
            else
            {
                btn_delete.Visible = false;
                del = 0;
            }
            if (newDs.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(newDs.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_modify.Visible = true;
            }
            else
            {
                btn_modify.Visible = false;
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
        //Enable or Diable the delete button based on the level mapping
        org_levelsEventData objlvl = new org_levelsEventData();
        // chID wins over the session value. With neither present, Convert.ToInt16 of null gives 0,
        // and 0 is what gets checked.
        int levelid = Request.QueryString["chID"] != null ? Convert.ToInt16(Request.QueryString["chID"]) : Convert.ToInt16(Session["levelid"]);
        DataSet ds = new DataSet();
        // A checkFlag above 0 means the level is mapped elsewhere. The button is only disabled,
        // not hidden, and btn_delete_Click repeats the same check at click time.
        ds = objlvl.CheckForDel(levelid, "C", "");
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["checkFlag"] != DBNull.Value)
            {
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["checkFlag"]) > 0)
                {
                    btn_delete.Enabled = false;
                }
            }
        }
        try
        {
            // Everything in this block runs only on first load; postbacks keep the session values
            // and the labels restored from view state.
            if (!IsPostBack)
            {
                Session["PreviousPage"] = Convert.ToString(Request.UrlReferrer);
                // Expiring the page and forbidding storage makes the browser request it again, so
                // a back navigation after a delete or restore shows fresh data.
                Response.Cache.SetExpires(DateTime.UtcNow.AddMinutes(-1));
                Response.Cache.SetCacheability(HttpCacheability.NoCache);
                Response.Cache.SetNoStore();
                // A missing tid becomes 0 here, because Convert.ToInt16 of null returns 0. Values
                // above 32767 throw and land in the catch below.
                int orgLevelId = Convert.ToInt16(Request.QueryString["tid"]);
                // Session["orgLevelid"] feeds the query strings of the cancel, modify, delete and
                // restore redirects, and the selectLevelDetails call in getLevelDetails.
                Session["orgLevelid"] = orgLevelId;
                int chlLevelId = Convert.ToInt16(Request.QueryString["chID"]);
                // With chID 0 or absent, no details are loaded and Session["levelid"] keeps
                // whatever an earlier page left there, which the click handlers then act on.
                if (chlLevelId != 0)
                {
                    // This must be set before getLevelDetails, because GetImage names the logo
                    // file from Session["levelid"] while the image URL uses the levelid argument;
                    // both give the same name only in this order.
                    Session["levelid"] = chlLevelId;
                    getLevelDetails(chlLevelId);
                }
                // OnClientClick is kept in view state, so setting the confirm prompts once on
                // first load is enough for later postbacks.
                btn_delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "');";
                btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
                objCommon.menu("OrgSettings", "6");

            }
        }
        catch (Exception ee)
        {
            // Errors from the first-load work are written into the response rather than thrown, so
            // the page still renders.
            Response.Write(ee.ToString());
        }
    }

    protected void getLevelDetails(int levelid)
    {


        org_levelsEventData objLevels = new org_levelsEventData();
        DataSet ds = new DataSet();
        // The heading comes from the tid level in the session, not from the levelid argument; only
        // the first row is read, and an empty name leaves the heading as it was.
        ds = objLevels.selectLevelDetails(Convert.ToInt16(Session["orgLevelid"]), Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["LevelRights"]), Convert.ToInt16(Session["parentLevelId"]));
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (Convert.ToString(ds.Tables[0].Rows[0]["levelName"]) != "")
            {
                lblHead.Text = HttpUtility.HtmlEncode(Convert.ToString(ds.Tables[0].Rows[0]["levelName"])) + " - View";
            }

        }
        ds.Clear();
        ds.Dispose();
        DataSet dsPath = new DataSet();
        // selectOrgDetails returns the child level's own row; every field below is read from its
        // first row only.
        dsPath = objLevels.selectOrgDetails(Convert.ToInt16(levelid));
        if (dsPath.Tables[0].Rows.Count > 0)
        {
            DataSet dspath = new DataSet();

            // The parent chain is loaded into objCommon by the first call and returned by the
            // second, so the two calls must stay in this order on the same object; objLevelParents
            // below follows the same pattern.
            objCommon.GetParentLevels_FromLevelID(Convert.ToInt16(dsPath.Tables[0].Rows[0]["levelId"]));
            dspath = objCommon.GetParentLevels();

            int levelid_parents = Convert.ToInt16(levelid);
            org_levelsEventData objLevelParents = new org_levelsEventData();
            objLevelParents.GetOrgParentLevels_FromID(levelid_parents);
            DataSet dsOrgLevels = new DataSet();
            dsOrgLevels = objLevelParents.GetOrgParentLevels();

            // The loop stops two short of the row count, so the last path row is left out. For
            // example, 4 rows give captions for indices 0 to 2, and 1 row or none gives no output.
            for (int i = 0; i <= (dspath.Tables[0].Rows.Count) - 2; i++)
            {
                HtmlGenericControl divLabel = new HtmlGenericControl("div");
                divLabel.Attributes.Add("class", "col-md-2");
                divLabel.Style.Add("padding-top", "10px");
                // Column 1 of each path row is the caption, HTML-encoded before it becomes literal
                // markup.
                divLabel.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(dspath.Tables[0].Rows[i][1].ToString())));
                pnl.Controls.Add(divLabel);

                // Values are read from dsOrgLevels at the same index i, so that set must have at
                // least as many rows as the loop reaches.
                if (dsOrgLevels.Tables[0].Rows.Count > 0)
                {
                    // Unit names come HTML-encoded from the add and modify pages, as typed from an import:
                    // decoded and encoded again, each shows as text.
                    HtmlGenericControl divValue = new HtmlGenericControl("div");
                    divValue.Attributes.Add("class", "col-md-3");
                    divValue.Style.Add("padding-top", "10px");
                    divValue.Controls.Add(new LiteralControl("<label class='form-control'>"+HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(dsOrgLevels.Tables[0].Rows[i][1].ToString()))+"</label>"));
                    pnl.Controls.Add(divValue);

                    pnl.Controls.Add(new LiteralControl("<div class='col-md-1'></div>"));
                }
            }

            // Each field is copied only when the column is non-null. A null value leaves the label
            // with its markup text.
            if (dsPath.Tables[0].Rows[0]["name"] != DBNull.Value)
            {
                lblLevelName.Text = HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsPath.Tables[0].Rows[0]["name"])));
            }
            if (dsPath.Tables[0].Rows[0]["description"] != DBNull.Value)
            {
                lblDescription.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["description"]);
            }
            if (dsPath.Tables[0].Rows[0]["city"] != DBNull.Value)
            {
                lblCity.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["city"]);
            }
            if (dsPath.Tables[0].Rows[0]["state"] != DBNull.Value)
            {
                lblState.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["state"]);
            }
            if (dsPath.Tables[0].Rows[0]["country"] != DBNull.Value)
            {
                lblCountry.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["country"]);
            }
            if (dsPath.Tables[0].Rows[0]["zip"] != DBNull.Value)
            {
                lblZip.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["zip"]);
            }
            if (dsPath.Tables[0].Rows[0]["phone1"] != DBNull.Value)
            {
                lblPhone1.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["phone1"]);
            }
            if (dsPath.Tables[0].Rows[0]["phone2"] != DBNull.Value)
            {
                lblPhone2.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["phone2"]);
            }
            if (dsPath.Tables[0].Rows[0]["fax1"] != DBNull.Value)
            {
                lblFax.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["fax1"]);
            }
            if (dsPath.Tables[0].Rows[0]["fax2"] != DBNull.Value)
            {
                lblMobile.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["fax2"]);
            }
            if (dsPath.Tables[0].Rows[0]["email"] != DBNull.Value)
            {
                lblEmail.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["email"]);
            }
            if (dsPath.Tables[0].Rows[0]["webAddress"] != DBNull.Value)
            {
                lblWeb.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["webAddress"]);
            }
            // The raw flag text is shown in the status label. A deleted record swaps delete for
            // restore; otherwise delete follows the del value set from the rights row.
            if (dsPath.Tables[0].Rows[0]["Isdeleted"] != DBNull.Value)
            {
                lbl_RecordStatus.Text = Convert.ToString(dsPath.Tables[0].Rows[0]["Isdeleted"]);
                if (Convert.ToBoolean(dsPath.Tables[0].Rows[0]["Isdeleted"]) == true)
                {
                    btn_delete.Visible = false;
                    btn_Restore.Visible = true;
                }
                else
                {
                    if (del == 1)
                    {
                        btn_delete.Visible = true;
                    }
                    else
                    {
                        btn_delete.Visible = false;
                    }
                    btn_Restore.Visible = false;
                }

            }




            if (dsPath.Tables[0].Rows[0]["logo"] != DBNull.Value)
            {
                // The random number in the query string gives each render a new URL, so the
                // browser does not show a cached logo after the file is rewritten.
                Random rand = new Random();
                imgLogo.Visible = true;
                // The logo column is cast straight to a byte array and must hold image data that
                // System.Drawing can read.
                Image = (byte[])dsPath.Tables[0].Rows[0]["logo"];

                GetImage(Image);
                HttpContext.Current.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                imgLogo.ImageUrl = "logo" + levelid + ".bmp?rnd=" + rand.NextDouble();
                
            }
            else
            {
                imgLogo.Visible = false;
            }
        }
    }

    public void GetImage(byte[] Logo)
    {
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Masters");

        // Server.MapPath with a relative name resolves against the requesting page's folder. The
        // delete step below looks in the Masters folder under the application base, so both point
        // at the same place only while this page sits in Masters.
        string path = Server.MapPath("logo" + Convert.ToInt16(Session["levelid"]) + ".bmp");

        // Only a file with exactly this name is matched, so at most one old logo for this level is
        // removed before the new one is saved.
        System.IO.FileInfo[] files = di.GetFiles(System.IO.Path.GetFileName(path));
        foreach (System.IO.FileInfo log in files)
        {
            string loc = AppDomain.CurrentDomain.BaseDirectory + "Masters\\";
            System.IO.File.Delete(loc + log.ToString());
        }
        // The stream wraps the logo bytes, and System.Drawing decodes them before saving to the
        // computed path.
        System.IO.MemoryStream ms = new System.IO.MemoryStream(Logo);
        System.Drawing.Image bmp = System.Drawing.Image.FromStream(ms);
        bmp.Save(path);

    }

    #endregion UserDefinedFunctions

    #region EventHandlers

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
     
        // The return address is built from the session values stored on first load, not from the
        // current query string.
        Response.Redirect("TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + " &chID= " + Session["levelid"]);
    }
    protected void btn_modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_LevelChildModify.aspx?tid=" + Session["orgLevelid"] + " &chID= " + Session["levelid"]);

    }
    protected void btn_delete_Click(object sender, EventArgs e)
    {

        org_levelsEventData objlvl = new org_levelsEventData();
        // The level comes from the session, not from the query string or hid_levelId.
        int levelid = Convert.ToInt16(Session["levelid"]);
        DataSet ds = new DataSet();
        // The mapping check runs again at click time, so a mapping made after the page loaded
        // still blocks the delete.
        ds = objlvl.CheckForDel(levelid, "C", "");
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["checkFlag"] != DBNull.Value)
            {
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["checkFlag"]) > 0)
                {
                    string myStringVariable1 = "";
                    myStringVariable1 += "<script language='javascript'>";
                    // After the alert, history.go(-1) sends the browser back one page.
                    myStringVariable1 += "alert('" + rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci) + "');history.go(-1)";
                    myStringVariable1 += "</script>";
                    this.Page.RegisterStartupScript("DelAlert1", myStringVariable1);
                }
                else
                {
                    // The "TemporaryDelete" mode is used here; the Isdeleted branch in
                    // getLevelDetails then shows restore for such a record.
                    objlvl.DelLevel(levelid, "D", "TemporaryDelete");
                    string msg = rm.GetString("Alert_Leveldeletedsuccessfully", ci);
                    // MessageWithRedirect receives the localised message and the level-details
                    // address built from the session values.
                    MessageWithRedirect(msg, "TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + " &chID= " + Session["levelid"]);
                       
                }
            }
        }
    }

    #endregion EventHandlers

    #region UserDefinedFunctions

    /// <summary>
    /// Fills the static captions and button texts from the resource set for the session language.
    /// The buttons get a leading space or two non-breaking spaces before their text.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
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
        btn_modify.Text = " " + rm.GetString("btn_Modify", ci);
        btn_cancel.Text = " " + rm.GetString("btn_Back", ci);
        btn_delete.Text = " " + rm.GetString("btn_Delete", ci);
        lbl_Status.Text = rm.GetString("DeleteStatus", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);

    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {

        org_levelsEventData objlvl = new org_levelsEventData();
        int levelid = Convert.ToInt16(Session["levelid"]);
        DataSet ds = new DataSet();
        // Restore uses its own check mode; a checkFlag above 0 blocks the restore and shows an
        // alert. No rows, or a null flag, leaves the page as it is without a message.
        ds = objlvl.CheckForDel(levelid, "R", "CheckRestore");
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["checkFlag"] != DBNull.Value)
            {
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["checkFlag"]) > 0)
                {
                    string myStringVariable1 = "";
                    myStringVariable1 += "<script language='javascript'>";
                    myStringVariable1 += "alert('" + rm.GetString("Alert_AlreadyExistsCannotRestorethisRecord", ci) + "')";
                    myStringVariable1 += "</script>";
                    this.Page.RegisterStartupScript("RestoreAlert", myStringVariable1);
                    return;
                }
                else
                {

                    objlvl.DelLevel(levelid, "D", "Restore");
                    string msg = rm.GetString("Alert_Levelrestoredsuccessfully", ci);
                    MessageWithRedirect(msg, "TA_UI_Master_LevelDetails.aspx?tid=" + Session["orgLevelid"] + " &chID= " + Session["levelid"]);

                }
            }
        }
    }
  
    /// <summary>
    /// Runs the same mapping check as btn_delete_Click and, when it passes, deletes with the
    /// "PermanentDelete" mode.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        org_levelsEventData objlvl = new org_levelsEventData();
        int levelid = Convert.ToInt16(Session["levelid"]);
        DataSet ds = new DataSet();
        ds = objlvl.CheckForDel(levelid, "C", "");
        if (ds.Tables[0].Rows.Count > 0)
        {
            if (ds.Tables[0].Rows[0]["checkFlag"] != DBNull.Value)
            {
                if (Convert.ToInt16(ds.Tables[0].Rows[0]["checkFlag"]) > 0)
                {
                    string myStringVariable1 = "";
                    myStringVariable1 += "<script language='javascript'>";
                    myStringVariable1 += "alert('" + rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci) + "')";
                    myStringVariable1 += "</script>";
                    this.Page.RegisterStartupScript("DelAlert1", myStringVariable1);
                    return;
                }
                else
                {

                    objlvl.DelLevel(levelid, "D", "PermanentDelete");
                    string msg1 = rm.GetString("Alert_Leveldeletedsuccessfully", ci);
                    // After a permanent delete the user goes to the organisation levels list, not
                    // back to the level details.
                    MessageWithRedirect(msg1, "TA_UI_Master_OrganisationLevels.aspx");
                }

            }
        }
    }
    #endregion EventHandlers

    /// <summary>
    /// Sets the page's text direction from the "Direction" resource and picks the stylesheets for
    /// that language.
    /// </summary>
    private void loadcss()
    {
        string cculturename = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new
        System.Resources.ResourceManager(cculturename, System.Reflection.Assembly.Load("App_GlobalResources"));
        // This local ci hides the field and lives only for this method.
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        LevelView.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only the "Resources.Resource_AR" resource name selects the right-to-left stylesheets;
        // every other language gets the left-to-right ones. fonts.css is the same in both
        // branches.
        if (cculturename == "Resources.Resource_AR")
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
