/*
 * Shows one country record chosen by the ID query-string value, with every label and button
 * localized from a per-session resource set, and offers modify, delete, restore and permanent
 * delete. Page_Load runs on every request, postbacks included, so CID, auEmpId, rm and ci are set
 * before any click handler runs, and the handlers rely on them. Button visibility is layered:
 * UserRights sets it from the rights row, then non-SuperAdmin users lose restore and permanent
 * delete, then the record's Isdeleted value hides whichever of delete or restore does not apply. A
 * non-zero CountLookup result also disables both delete buttons.
 */
using System;
using System.Data;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Threading;
using System.Globalization;
using BusinessAccessLayer;
public partial class Masters_TA_UI_Master_CountryView : Base.BasePage
{
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)base.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)base.ApplicationInstance;
        }
    }
    private GenericEventdata objgeneric = new GenericEventdata();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    private string gstrUserGroupName = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    int CID;
    int auEmpId;
    /// <summary>
    /// The order matters: rm and ci must exist before LoadStrings and the confirm texts, and
    /// UserRights must set visibility before the later checks hide more buttons.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string sLanguage = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        // The session value is the resource base name, for example "Resources.Resource_AR", which
        // loadcss also tests for right-to-left styling.
        rm = new ResourceManager(sLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        auEmpId = Convert.ToInt32(this.Session["EmpAutoID"].ToString());
        UserRights();
        loadcss();
        // Each confirm returns false when the user cancels, which stops the postback and the
        // server click handler.
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        // Convert.ToInt32 turns a missing ID into 0, and a non-numeric ID throws FormatException.
        CID = Convert.ToInt32(Request.QueryString["ID"]);

        gstrUserGroupName = Convert.ToString(this.Session["UserGroupName"]);
        // Only the exact text "SuperAdmin" keeps the delete status and the restore and permanent
        // delete buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        DataSet ds = new DataSet();
        ds = objgeneric.Getcountry(CID, gstrUserGroupName);
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                lbl_Country.Text = ds.Tables[0].Rows[0]["country"].ToString();
                lbl_DeleteStatus.Text = ds.Tables[0].Rows[0]["Isdeleted"].ToString();
                // The stored value may arrive as raw boolean text or as the localized grid text,
                // so both forms are accepted. For example, "True" hides Delete and leaves Restore
                // as the way back.
                if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
                {
                    btn_Delete.Visible = false;
                }
                else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
                {
                    btn_Restore.Visible = false;
                }
     
                // Raw "True" or "False" is replaced with its localized text. Already localized
                // values are left unchanged.
                if (lbl_DeleteStatus.Text == "True")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_True", ci);
                }
                else if (lbl_DeleteStatus.Text == "False")
                {
                    lbl_DeleteStatus.Text = rm.GetString("Grid_False", ci);
                }

            }
        }
        ds.Dispose();
        btn_Modify.Focus();
        // These buttons stay visible but cannot be clicked while the count is above zero.
        int count = objgeneric.CountLookup(CID);
        if (count > 0)
        {
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }
        if (!IsPostBack)
        {
            // The menu is built only on the first load, not on postbacks.
            objcommon.menu("EmployeeMaster", "225");
       }
    }
    #region ButtonClicked_Events
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CountryModify.aspx?ID=" + CID);
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        int PK = CID;
        // The count is checked again at click time, so a reference added after the page was
        // rendered still blocks the delete.
        int count = objgeneric.CountLookup(PK);
        if (count > 0)
        {
            Message(rm.GetString("Master_Country_Cannot_Delete", ci));
        }
        else
        {
            objgeneric.TemporaryDelete_lookupdata(PK.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Countrydeletedsuccessfully", ci), "TA_UI_Master_CountryList.aspx");
        }
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_CountryList.aspx");
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // The current label text is passed with "M" and CID. Any positive result blocks the
        // restore and shows a message, and the page stays where it is.
        int flag = objgeneric.CheckCountryInsertUpdate("M", CID, lbl_Country.Text);
        if (flag > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objgeneric.Restore_lookupdata(CID.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Countryrestoredsuccessfully", ci), "TA_UI_Master_CountryList.aspx");
        }
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int PK = CID;
        int count = objgeneric.CountLookup(PK);
        if (count > 0)
        {
            Message(rm.GetString("Master_Country_Cannot_Delete", ci));
        }
        else
        {
            objgeneric.PermanentDelete_lookupdata(PK.ToString(), auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Countrydeletedsuccessfully", ci), "TA_UI_Master_CountryList.aspx");
        }
    }
    #endregion
    /// <summary>
    /// Except for Modify, button captions get two non-breaking spaces before the localized text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_CountryName.Text = rm.GetString("Country_Name", ci);
        lbl_HeaderCountry.Text = rm.GetString("Masters_Generic_Country", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);
    }
    private void UserRights()
    {
        // 225 is the same screen number that Page_Load passes to the menu call.
        ds_Checkuser = objCheckUser.checkRights(225, Convert.ToInt32(this.Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            //View
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                // A null or non-1 viewPrv sends the user back to the list. Response.Redirect with
                // one argument ends the response, so the remaining checks do not run.
                Response.Redirect("TA_UI_Master_CountryList.aspx");
            }
            //Modify
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) != 1)
            {
                // A null modify privilege or any value other than 1 hides the button.
                btn_Modify.Visible = false;
            }
            else
            {
                btn_Modify.Visible = true;
            }

            //Delete
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) != 1)
            {
                // The later Isdeleted and SuperAdmin checks can hide this button again, but they
                // never show it once it is hidden here.
                btn_Delete.Visible = false;
            }
            else
            {
                btn_Delete.Visible = true;
            }

        }
        else
        {
            // No rights row for this group sends the user to the landing page.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// The resource's Direction string becomes the page's dir attribute. The Arabic resource set
    /// selects the RTL stylesheet variants, and fonts.css is shared by both branches.
    /// </summary>
    private void loadcss()
    {
        string sLanguage = Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sLanguage, Assembly.Load("App_GlobalResources"));
        // This local culture takes the same value as the field ci and hides it inside this method.
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmlCountry.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (sLanguage == "Resources.Resource_AR")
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
