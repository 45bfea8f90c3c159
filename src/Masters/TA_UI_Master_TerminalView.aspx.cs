/*
 * Shows one terminal record read-only, picked by the Terminal_Id query string, and offers modify,
 * soft delete, restore, permanent delete and back actions. Page_Load runs on every request,
 * postbacks included, in a fixed order: captions and stylesheets, then user rights, the SuperAdmin
 * check, the record load and the mapping-count check. Because of this order, each later step can
 * override button visibility or enabled state set by an earlier one. The click handlers use
 * intTerminal_ID and EmployeeID as set by Page_Load in the same request. Delete and permanent
 * delete check the mapping count again, restore also checks a license file, and each success shows
 * a message and redirects to the terminal list.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Threading;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Globalization;
using BusinessAccessLayer.Elements;

public class Masters_TA_UI_Master_TerminalView : Base.BasePage
{
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlHead Head1;
    protected Label lbl_TerminalId;
    protected Label lbl_TerReaderID;
    protected Label lbl_TerminalName1;
    protected Label lbl_TerminalName;
    protected Label lbl_TerminalDescription1;
    protected Label lbl_TerminalDescription;
    protected Label lbl_RawDataFormat1;
    protected Label lbl_RawDataFormat;
    protected Label lbl_DeleteStatus_Main;
    protected Label lbl_DeleteStatus;
    protected Label lbl_TerminalMaster;
    protected Button btn_modify;
    protected Button btn_delete;
    protected Button btn_Restore;
    protected Button btn_PermanentDelete;
    protected Button btn_cancel;
    protected HtmlForm form1;
    protected HtmlGenericControl htmTerminal;

  private ResourceManager rm;
  private CultureInfo ci;
  private TerminalEventData objTerminalEventData = new TerminalEventData(); 
  private cls_Common objCommon = new cls_Common();
  private Cls_CheckUser objCheckUser = new Cls_CheckUser();
  private DataSet ds_Checkuser = new DataSet();
   /// <summary>
   /// Filled from the EmpAutoID session value and passed to the data layer as the acting employee
   /// for delete, restore and permanent delete.
   /// </summary>
   private int EmployeeID = 0;
   /// <summary>
   /// Parsed from the query string on every request; a missing value gives 0, and non-numeric text
   /// makes Convert.ToInt32 throw.
   /// </summary>
   private int intTerminal_ID = 0;
   private string gstrUserGroupName = string.Empty;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The session value is used as the base name of the resource set; loadcss reads it again
        // and compares it with "Resources.Resource_AR" to choose stylesheets.
        string sActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Captions are set first because the steps after this only change visibility or enabled
        // state, not text.
        LoadStrings(ci);
        loadcss();
        
       //Check user rights
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);        
        // UserRights may redirect before the record is read, and it runs before the SuperAdmin
        // block, so that block's hiding wins over visibility granted by the delete privilege.
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]); 
        }
        // Exact, case-sensitive match; other groups keep the delete-status labels and buttons as
        // the earlier and later steps set them.
        if (gstrUserGroupName == "SuperAdmin")
        {
            lbl_DeleteStatus_Main.Visible = false;
            lbl_DeleteStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }

        intTerminal_ID = Convert.ToInt32(Request.QueryString["Terminal_Id"]);
        // Runs after UserRights, so a deleted record hides the delete button and a live one hides
        // restore even when the user has the delete privilege.
        GetTerminalDetails();

        btn_modify.Focus();
        // The localized text is put inside a single-quoted JavaScript string; when confirm returns
        // false the postback is cancelled and the server handler does not run.
        btn_delete.Attributes.Add("onclick", "return confirm('"+rm.GetString("Alert_ConfirmDelete",ci)+"');");
        btn_Restore.OnClientClick = "return confirm('"+rm.GetString("Alert_Areyousuretorestore",ci)+"')";
        btn_PermanentDelete.OnClientClick = "return confirm('"+rm.GetString("Alert_AreyouwantDeleteRecordPermanently",ci)+"')";

        #region "Delete buttons enable/disable"

        // The buttons are disabled rather than hidden, so they stay on screen but cannot be
        // clicked while the terminal has mappings.
        int iMappingCount = objTerminalEventData.GetTerminalMappingCount(intTerminal_ID);
        if (iMappingCount > 0)
        {
            btn_delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
        }

        #endregion "Delete buttons enable/disable"


        // The menu is set only on the first request, not on postbacks.
        if (!IsPostBack)
        {
            objCommon.menu("Terminal", "224");
        }
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_Terminal.aspx");
    }
    protected void btn_modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalModify.aspx?Terminal_Id=" + intTerminal_ID);
    }
    protected void btn_delete_Click(object sender, EventArgs e)
    {
        // The count is read again at click time, so a mapping added after the page was rendered
        // still blocks the delete; any count above 0 shows a message and changes nothing.
        int iMappingCount = objTerminalEventData.GetTerminalMappingCount(intTerminal_ID);
        if (iMappingCount > 0)
        {
            Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            return;
        }
        else
        {            
            objTerminalEventData.DeleteTerminals(Convert.ToString(intTerminal_ID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");            
        }
    }

    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        // A positive count blocks the restore before the license file is read.
        int restoreTerminalCount = objTerminalEventData.CheckRestoreTerminal(intTerminal_ID);
        if (restoreTerminalCount > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
            return;
        }
        // True means the restore may go ahead; false means an alert script has already been
        // registered, so the handler just returns.
        bool bNotAllowedToRestore = CheckNoOfTerminalForLicense();
        if (bNotAllowedToRestore == false)
        {
            return;
        }
        else
        {
            objTerminalEventData.RestoreTerminals(Convert.ToString(intTerminal_ID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Terminalrestoredsuccessfully", ci), "TA_UI_Master_Terminal.aspx");            
        }
    }

    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int iMappingCount =  objTerminalEventData.GetTerminalMappingCount(intTerminal_ID);
        if (iMappingCount > 0)
        {
            Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            return;
        }
        else
        {            
            objTerminalEventData.PermanentDeleteTerminals(Convert.ToString(intTerminal_ID), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");            
        }
    }

    /// <summary>
    /// Returns true when there is no .lic file or when the license check allows the restore.
    /// Returns false, after registering an alert, when the file cannot be decrypted or the check
    /// refuses.
    /// </summary>
    private bool CheckNoOfTerminalForLicense()
    {
        DemoVersion objDemoVersion = new DemoVersion();
        bool LicenseExpired;
        LicenseExpired = false;

        // The path is resolved relative to the page's folder, and only the last path in the
        // returned array is read.
        String[] FindFileCount = System.IO.Directory.GetFiles(Server.MapPath(@"../LicenseFile"), "*.lic");
        int filecount = FindFileCount.Length;
        if (filecount > 0)
        {
            string flplth = System.Convert.ToString(FindFileCount[filecount - 1]);
            FileStream aFile = new FileStream(flplth, FileMode.Open);
            StreamReader sr = new StreamReader(aFile);
            string ss = sr.ReadToEnd();
            sr.Close();
            aFile.Close();

            string encryptpwd = "";
            try
            {
                // Any exception from decryption is treated as bad license data: the page shows an
                // alert, navigates to ../Index.aspx and returns false.
                encryptpwd = Encryption.Decrypt(ss, "");
            }
            catch
            {
                string strloginscript4 = "<script language='javascript' type='text/javascript'>";
                strloginscript4 = strloginscript4 + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strloginscript4 = strloginscript4 + "location.href='../Index.aspx';";
                strloginscript4 = strloginscript4 + " </script>";
                RegisterStartupScript("AlertLicInfoNotCorrect", strloginscript4);
               return false;
            }

            //Client Authentication........
            string[] Words = encryptpwd.Split('#');
            // The text before the first '#' is split on commas and its ninth field (index 8) is
            // parsed. For example, "a,b,c,d,e,f,g,h,5#x" gives 5; fewer than nine fields or a
            // non-numeric field throws.
            string spwd = System.Convert.ToString(Words[0]);
            string[] passwordlist = spwd.Split(',');
            int Terminal_Creation = System.Convert.ToInt32(passwordlist[8]);

            // A true result allows the restore; false leads to the refusal alert below.
            LicenseExpired = objDemoVersion.RestoreCheckTerminalCreation("License", Terminal_Creation);

            if (LicenseExpired == true)
                return true;
            else
            {
                string strloginscript3 = "<script language='javascript' type='text/javascript'>";
                strloginscript3 = strloginscript3 + "alert('" + rm.GetString("Alert_LicensenotallowtoRestoreTerminal", ci) + "');";
                strloginscript3 = strloginscript3 + " </script>";
                RegisterStartupScript("setScript", strloginscript3);

                return false;
            }
        }
        else
        {
            // With no license file in the folder, no limit is applied and the restore proceeds.
            return true;
        }
    }

    //getting Terminal details by id
   private void GetTerminalDetails()
   {
       DataSet dsTerminalDetails = new DataSet();

       dsTerminalDetails = objTerminalEventData.SelectTerminalDetailsBYIdView(intTerminal_ID);
       // With no rows, the value labels stay empty and the delete and restore buttons keep their
       // earlier visibility.
       if (dsTerminalDetails.Tables[0].Rows.Count > 0)
       {
           lbl_DeleteStatus.Text = Convert.ToString(dsTerminalDetails.Tables[0].Rows[0]["IsDeleted"]);
          
           // Accepts either the plain boolean text or the localized Grid_True/Grid_False strings;
           // any other value leaves both delete and restore as they were.
           if (lbl_DeleteStatus.Text == "True" || lbl_DeleteStatus.Text == rm.GetString("Grid_True", ci))
           {              
                btn_delete.Visible = false;              
           }
           else if (lbl_DeleteStatus.Text == "False" || lbl_DeleteStatus.Text == rm.GetString("Grid_False", ci))
           {
                btn_Restore.Visible = false;                               
           }

           lbl_TerReaderID.Text = Convert.ToString(dsTerminalDetails.Tables[0].Rows[0]["Terminal_ReaderID"]); //Terminal Id
           lbl_TerminalName.Text = Convert.ToString(dsTerminalDetails.Tables[0].Rows[0]["Terminal_Name"]); //Terminal Name
           lbl_TerminalDescription.Text = Convert.ToString(dsTerminalDetails.Tables[0].Rows[0]["Terminal_Description"]); //Terminal Description
           lbl_RawDataFormat.Text = Convert.ToString(dsTerminalDetails.Tables[0].Rows[0]["Raw_Data_Format"]); //Raw Data Format 
       }
  }

    //To Load languages
    private void LoadStrings(CultureInfo ci)
    {
        //labels
        lbl_TerminalId.Text = rm.GetString("TerminalMaster_Terminal_Id", ci);
        lbl_TerminalName1.Text = rm.GetString("TerminalMaster_Terminal_Name", ci);
        lbl_TerminalDescription1.Text = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        lbl_RawDataFormat1.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
        lbl_DeleteStatus_Main.Text = rm.GetString("DeleteStatus", ci);
       
        //Buttons
        btn_modify.Text = rm.GetString("btn_Modify", ci);
        btn_delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }


    //User rights
    private void UserRights()
    {
        // Rights are looked up with the fixed value 10 and the session's user group; a missing
        // session group converts to 0.
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null or any value other than 1 counts as no privilege; without the view privilege
            // the user is sent back to the terminal list.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Master_Terminal.aspx");
            }
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) != 1)
            {
                btn_modify.Visible = false; 
            }
            else
            {
                btn_modify.Visible = true;
            }
            // The one delete privilege controls the delete, permanent delete and restore buttons
            // together.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) != 1)
            {
                btn_delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
            else
            {
                btn_delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
        }
        else
        {
            // When no rights row comes back, the user is sent to the landing page instead.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    //load css
    private void loadcss()
    {
        // Builds rm again, and a local ci that hides the field of the same name, to set the page's
        // dir attribute from the Direction resource.
        string sActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(sActiveLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        htmTerminal.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only this exact resource name selects the right-to-left stylesheet variants; fonts.css
        // is the same in both branches.
        if (sActiveLanguage == "Resources.Resource_AR")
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
