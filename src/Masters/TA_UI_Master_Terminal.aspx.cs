/*
 * Runs the terminal master list page: each request loads localized strings and client alert
 * messages, applies the user group's rights to buttons and grid columns, and binds the terminal
 * grid. Soft delete, restore and permanent delete all work from the comma-separated id list in
 * hdnSelectRow, and most of them refuse terminals that still have mappings. A sync flow lists
 * devices from every active RDBMS data source in a popup grid and keeps that list in Session so
 * paging can rebind it. Checked devices are inserted only if the capacity left under the license
 * allows. The license file is read and split the same way in two places to get the terminal limit.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Web;

public partial class Masters_TA_UI_Master_Terminal : Base.BasePage
{
    #region user defined variables

    /// <summary>
    /// Used here only to split the comma-separated selection in hdnSelectRow into ids.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    cls_Common objcommon = new cls_Common();
    TerminalEventData objTerminalEventData = new TerminalEventData();
    TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
    /// <summary>
    /// Set from Session EmpAutoID on every load and passed to the insert, delete and restore calls;
    /// it is 0 when the session value is missing, since Convert.ToInt32 of null gives 0.
    /// </summary>
    int EmployeeID = 0;
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Page-level buffer appended to by the empty-selection branches of the delete, restore and
    /// permanent delete handlers; the other methods build their scripts in local variables of the
    /// same name.
    /// </summary>
    private string strScript = string.Empty;
    /// <summary>
    /// rm and ci are built in Page_Load from the session's active language, and every message
    /// lookup in the handlers depends on them being set first.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;

    #endregion

    #region Defined Function

    #region "Page Load & Dispose"

    /// <summary>
    /// Runs on every request, postbacks included, and so before any click handler. The resource
    /// manager is created before LoadStrings and the alert script use it, rights are applied, and
    /// the grid is rebound at the end.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        gv_Terminal.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the active language value itself, so each language is a
        // separate resource set in App_GlobalResources.
        rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        //Alert Message
        string strScript = "";

        strScript += "<script language='javascript'>";
        // Passes five localized messages to the client RestoreAlert function, in the order that
        // function takes them.
        strScript = strScript + "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strScript);

        // UserRights runs before the SuperAdmin check so that check can still hide Restore and
        // Permanent Delete after UserRights has made them visible.
        UserRights();
        if (Session["UserGroupName"] != null)
        {
            gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        }
        // Any group other than exactly SuperAdmin loses Restore and Permanent Delete whatever its
        // rights. A missing session value leaves the field empty, which also hides them.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        if (!IsPostBack)
        {
            // The page check with id 224 and the menu setup run only on first load; postbacks skip
            // them.
            CheckPages(224);
            objcommon.menu("Terminal", "224"); 
        }
        DataSet ds = new DataSet();
        ds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));
        // Sync is enabled when at least one data type row has FileType RDBMS, and the loop stops
        // at the first match. Nothing here disables the button, so otherwise it keeps its markup
        // state.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (Convert.ToString(dr["FileType"]) == "RDBMS")
            {
                btnsync.Enabled = true;
                break;
            }
        }
        BindGridView();
        btn_add.Focus();
    }

    #endregion

    /// <summary>
    /// Collects devices from every active RDBMS data source, shows them in the popup grid and
    /// caches the list in Session. Paging and the over-limit branch of GetSelectedRecords rebind
    /// from that cache.
    /// </summary>
    protected void btnsync_Click(object sender, EventArgs e)
    {
        string strConn = string.Empty;
        DataSet ds = new DataSet();
        ds = objTerminalDatatype.Select_TerminalDatatype(Convert.ToString(Session["UserGroupName"]));
        DataSet dsDevice = new DataSet();
        int TerminalLimit = TerminalCount();
        int NoOfTerminalCreated = objTerminalDatatype.intTerminalCreationCount();
        // Remaining capacity is the license limit minus terminals already created. For example, a
        // limit of 10 with 7 created shows 3; the value can go negative.
        TerminalLimit -= NoOfTerminalCreated;
        divNoOfTer.Style.Add("color", "Green");
        lblNoOfTerminal.Text = rm.GetString("lbl_NoofTerminalscanbeadd", ci) + Convert.ToString(TerminalLimit);  
        DataTable dt = new DataTable();
        DataColumnCollection columns = dt.Columns;
        // These column names must match what the device query returns and what GetSelectedRecords
        // rebuilds from the row labels.
        columns.AddRange(new DataColumn[3]{new DataColumn("nReaderIdn"),new DataColumn("sName"),new DataColumn("DataType")});
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Only rows that are RDBMS, BrandId 3 and not deleted are queried. IsDeleted is
            // compared as the text False, so a boolean column must convert to that exact string.
            if (Convert.ToString(dr["FileType"]) == "RDBMS" && Convert.ToInt32(dr["BrandId"]) == 3 && Convert.ToString(dr["IsDeleted"]) == "False")
            {
                // Each matching row's stored connection string is decrypted before its devices are
                // queried.
                strConn = Encryption.Decrypt(Convert.ToString(dr["ConnectionString"]), "");
                dsDevice = objTerminalDatatype.Select_DeviceFromBiostar(strConn);
                if (dsDevice.Tables.Count > 0)
                {
                    foreach (DataRow dr2 in dsDevice.Tables[0].Rows)
                    {
                        dt.Rows.Add(Convert.ToString(dr2["nReaderIdn"]), Convert.ToString(dr2["sName"]), Convert.ToString(dr2["DataType"]));
                    }
                }
            }
        }

        gvDeviceList.DataSource = dt;
        gvDeviceList.DataBind();
        // Cached so fillPunchtype and a rejected selection can rebind the popup without querying
        // the sources again.
        Session["DataDeviceTerminal"] = dt;
        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript += "ShowPopup();";
        strScript = strScript + "</script>";
        // ScriptManager registration lets the popup open after a partial postback as well as a
        // full one.
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
    }

    /// <summary>
    /// Rebinds the popup grid from the Session cache and reopens the popup. Both branches bind the
    /// same table, so a null or empty cache produces an empty grid.
    /// </summary>
    private void fillPunchtype()
    {
        DataTable dt = new DataTable();
        dt = (DataTable)Session["DataDeviceTerminal"];
        if (dt != null && dt.Rows.Count > 0)
        {
            gvDeviceList.DataSource = dt;
            gvDeviceList.DataBind();
        }
        else
        {
            gvDeviceList.DataSource = dt;
            gvDeviceList.DataBind();
        }
        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript += "ShowPopup();";
        strScript = strScript + "</script>";
        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
    }

    /// <summary>
    /// Copies the checked popup rows into a table and compares their count with the capacity left
    /// under the license. Either every row is rejected and the popup stays open, or each row is
    /// inserted as a terminal and the page reloads.
    /// </summary>
    protected void GetSelectedRecords(object sender, EventArgs e)
    {
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        DataTable dt = new DataTable();
        DataColumnCollection columns = dt.Columns;
        columns.AddRange(new DataColumn[3] { new DataColumn("nReaderIdn"), new DataColumn("sName"), new DataColumn("DataType") });
        Label lblReaderId, lblName, lblDataType;
        lblReaderId = new Label();
        lblName = new Label();
        lblDataType = new Label();
        int SelectCount = 0;
        int TerminalLimit = TerminalCount();
        // Rows holds only the popup's current page, so check boxes on other pages are not
        // collected.
        foreach (GridViewRow gvrow in this.gvDeviceList.Rows) 
        {

            if (gvrow.RowType == DataControlRowType.DataRow)
            {
                CheckBox chkbox = (CheckBox)gvrow.FindControl("chkSelected");
                if (chkbox.Checked == true)
                {
                    lblReaderId = (Label)gvrow.FindControl("lblReaderId");
                    lblName = (Label)gvrow.FindControl("lblName");
                    lblDataType = (Label)gvrow.FindControl("lblDataType");
                    dt.Rows.Add(lblReaderId.Text, lblName.Text, lblDataType.Text);
                    SelectCount++;
                }
            }
        }
        int NoOfTerminalCreated = objTerminalDatatype.intTerminalCreationCount();
        TerminalLimit -= NoOfTerminalCreated;
        // All-or-nothing check. With 3 slots left, 4 checked rows rejects all of them and inserts
        // nothing, while 3 checked rows passes.
        if(TerminalLimit < SelectCount)
        {
            divNoOfTer.Style.Add("color", "Red");
            string strScript = "<script language='javascript' type='text/javascript'>";
            strScript = strScript + "alert('"+ rm.GetString("Aleart_TerminalSyncexceeds", ci) +"');ShowPopup();"; 
            strScript += " </script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
            DataTable dts = new DataTable();
            // Rebinds from the cached list so the reopened popup still shows every device.
            dts = (DataTable)Session["DataDeviceTerminal"];

            gvDeviceList.DataSource = dts;
            gvDeviceList.DataBind();
            return;
        }


        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // The reader id is passed as both the first and the second argument. DataType is
                // converted to int here, so a non-numeric value throws partway through, after
                // earlier rows have already been inserted.
                objTerminalEventData.InsertTerminalDetails(Convert.ToString(dr["nReaderIdn"]), Convert.ToString(dr["nReaderIdn"]), Convert.ToString(dr["sName"]), Convert.ToInt32(dr["DataType"]), EmployeeID);
            }
            divNoOfTer.Style.Add("color", "Green");
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Aleart_TerminalSyncComplete", ci) + "');";
            // location.replace reloads the list page without adding a history entry for the sync
            // postback.
            strScript += "location.replace('TA_UI_Master_Terminal.aspx');";
            strScript += "</script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
        }
    }

    #region "Button events"

    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalAdd.aspx");
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_TerminalList.aspx");
    }

    /// <summary>
    /// Soft-deletes the selected ids only if none of them has a terminal mapping. One mapped id
    /// stops the whole batch before anything is deleted and clears the selection.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        string[] strDeleteRecords;
        int i, TerminalMapCount;
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {

            strDeleteRecords = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (i = 0; i < strDeleteRecords.Length; i++)
            {
                TerminalMapCount = objTerminalEventData.GetTerminalMappingCount(Convert.ToInt32(strDeleteRecords[i]));
                if (TerminalMapCount > 0)
                {
                    Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
                    hdnSelectRow.Value="";
                    return;
                }
            }
            // The raw comma-separated string goes to DeleteTerminals in a single call, whereas
            // permanent delete sends the ids one at a time.
            objTerminalEventData.DeleteTerminals(hdnSelectRow.Value, EmployeeID);//for soft delete
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");  
        }

        else
        {
            // Appends to the page-level strScript field rather than to a local variable.
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// Each id is checked and then restored before the next id is checked. A refusal partway
    /// through therefore leaves the earlier ids already restored.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string[] strRestoreRecords;
        int j,TerminalRestoreCount;
       
            if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
            {

                strRestoreRecords = objLeave.commaStringToArray(hdnSelectRow.Value);
                for (j = 0; j < strRestoreRecords.Length; j++)
                {
                    // A positive count from CheckRestoreTerminal blocks the restore; the grid is
                    // rebound and the selection cleared.
                    TerminalRestoreCount = objTerminalEventData.CheckRestoreTerminal(Convert.ToInt32(strRestoreRecords[j]));
                    if (TerminalRestoreCount > 0)
                    {
                        Message(rm.GetString("Message_Cannot_Restore", ci));
                        gv_Terminal.DataBind();
                        hdnSelectRow.Value = "";
                        return;
                    }
                    // The license is read again for every id. On false,
                    // CheckNoOfTerminalForLicense has already queued its own alert, so this
                    // returns without a success message.
                    bool CheckLicese = CheckNoOfTerminalForLicense();
                    if (CheckLicese == true)
                    {
                        objTerminalEventData.RestoreTerminals(strRestoreRecords[j], EmployeeID);//for restore
                    }
                    else
                    {
                        return;                        
                    }
                }
                
                MessageWithRedirect(rm.GetString("Alert_Terminalrestoredsuccessfully", ci), "TA_UI_Master_Terminal.aspx");                
                
            }

            else
            {
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert",ci) + "')";
                strScript += "</script>";
                Page.RegisterStartupScript("DelAlert1", strScript);
            }       
        
    }

    /// <summary>
    /// Permanently deletes each selected id, one call per id, with no mapping check, unlike soft
    /// delete and the per-row delete link.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        string[] strDeleteRecords;
        int i;
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            strDeleteRecords = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (i = 0; i < strDeleteRecords.Length; i++)
            {
                objTerminalEventData.PermanentDeleteTerminals(strDeleteRecords[i], EmployeeID);
            }
            MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");           
        }
        else
        {
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    #endregion

    /// <summary>
    /// Reads the terminal limit from the last .lic file in ../LicenseFile. The decrypted text is
    /// cut at the first '#', split on commas, and the ninth field is parsed. Returns 5 when there
    /// is no file, and 1 after a decryption failure, which also queues an alert and a redirect to
    /// Index.
    /// </summary>
    private int TerminalCount()
    {
        DemoVersion date = new DemoVersion();
        int NoOfTerminals = 0;
        string[] files = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*" + ".lic");
        int length = files.Length;
        if (length > 0)
        {
            // Takes the last entry in the order Directory.GetFiles returns; that order is not
            // guaranteed to be sorted.
            string fileName = Convert.ToString(files[length - 1]);
            FileStream fs = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            String val = sr.ReadToEnd();
            // The file is closed right after reading, so it is not held open during decryption.
            sr.Close();
            fs.Close();
            string strData = string.Empty;
            //Decryption
            try
            {
                strData = Encryption.Decrypt(val, "");
            }
            catch
            {
                string strScript;
                strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strScript = strScript + "location.href='../Index.aspx';";
                strScript += " </script>";
                System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
                return 1;
            }
            string strValue = strData;
            string[] splitVal1;
            string splitVal2;
            splitVal1 = strValue.Split('#');
            splitVal2 = Convert.ToString(splitVal1[0]);
            string[] splitSemi = splitVal2.Split(',');
            // Throws if the text before the first '#' has fewer than nine comma fields or the
            // ninth is not an integer. For example, "a,b,c,d,e,f,g,h,12#x" yields 12.
            int TerminalCountFromLic = Convert.ToInt32(splitSemi[8]);
            NoOfTerminals = TerminalCountFromLic;
            return NoOfTerminals;
        }
        else
        {
            return 5;
        }
    }    
    #region "For showing records in the grid view "

    /// <summary>
    /// Binds the terminal grid for the session's user group and writes each row's first-column
    /// value into hdnGetAllid as a comma list. For example, ids 4, 7 and 9 give "4,7,9"; with no
    /// rows the hidden field keeps its previous value.
    /// </summary>
    public void BindGridView()
    {
        DataSet ds = new DataSet();
        ds = objTerminalEventData.SelectTerminalDetails(Convert.ToString(Session["UserGroupName"]));
        gv_Terminal.DataSource = ds;
        gv_Terminal.DataBind();
        string strAllEmp = string.Empty;
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            strAllEmp = strAllEmp + Convert.ToString(ds.Tables[0].Rows[i][0]) + ",";
        }
        if (strAllEmp != string.Empty && strAllEmp != null)
        {
            // Drops the trailing comma the loop leaves after the last id.
            strAllEmp = strAllEmp.Substring(0, strAllEmp.Length - 1);
            hdnGetAllid.Value = Convert.ToString(strAllEmp);
        }

    }
    
    #endregion


    #endregion

    /// <summary>
    /// Always returns an empty string.
    /// </summary>
    private string CheckDelete()
    {
        string strDel = string.Empty;

        return strDel;
    }

    #region "Control Text display with selected Language from ResourceManager"


    
    //Control Text display with selected Language from ResourceManager

    #region "Control Text display with selected Language from ResourceManager"

    private void LoadStrings(CultureInfo ci)
    {
        lbl_TerminalMaster.Text = rm.GetString("Masters_Terminal_TerminalMaster", ci);
        // The Add, Delete, sync and permanent delete captions start with two non-breaking spaces;
        // Back and Restore do not.
        btn_add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = rm.GetString("btn_Back", ci);
        btn_Restore.Text = rm.GetString("btn_Restore", ci);
        // Permanent delete shows the same caption as soft delete.
        btn_PermanentDelete.Text =  "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        // Column indexes must match the grid markup; UserRights toggles columns 1, 6, 7 and 8 of
        // the same grid.
        gv_Terminal.Columns[2].Caption = rm.GetString("TerminalMaster_Terminal_Id", ci);
        gv_Terminal.Columns[3].Caption = rm.GetString("TerminalMaster_Terminal_Name", ci);
        gv_Terminal.Columns[4].Caption = rm.GetString("TerminalMaster_Terminal_Desc", ci);
        gv_Terminal.Columns[5].Caption = rm.GetString("TerminalDataType_RawDataFormat", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        btnsync.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_DeviceDataSync", ci);
        lblDeviceList.Text = rm.GetString("lbl_DeviceDataSync", ci);
        gvDeviceList.Columns[1].HeaderText = rm.GetString("TerminalMaster_Terminal_Name", ci);
        gvDeviceList.Columns[2].HeaderText = rm.GetString("TerminalMaster_Terminal_Desc", ci);
    }

    #endregion

    #region "For user rights"

    /// <summary>
    /// Applies the add, delete, modify and view flags from the first rights row for right id 10 and
    /// the session user group. A flag counts only when it is non-null and equal to 1. If there is
    /// no row at all, the user is sent to MasterLandingPage.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
            {
                btn_add.Visible = true;
            }

            else
            {
                btn_add.Visible = false;
            }

            // The delete right shows the selection and delete columns and Permanent Delete, but
            // soft Delete and Restore stay hidden either way. Page_Load later hides Permanent
            // Delete again for groups other than SuperAdmin.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1))
            {
                gv_Terminal.Columns[1].Visible = true;
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = false;
                gv_Terminal.Columns[1].Visible = true;
                gv_Terminal.Columns[8].Visible = true;

            }

            else
            {
                btn_Delete.Visible = false;
                gv_Terminal.Columns[1].Visible = false;
                gv_Terminal.Columns[8].Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }

            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                gv_Terminal.Columns[7].Visible = true;
            }

            else
            {
                gv_Terminal.Columns[7].Visible = false;
            }

            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                gv_Terminal.Columns[6].Visible = true;
            }

            else
            {
                gv_Terminal.Columns[6].Visible = false;
            }
        }

        else
        {
            // Response.Redirect ends the response here, so the rest of Page_Load does not run.
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    #endregion


    #endregion

    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btn = sender as LinkButton;
        // The terminal id travels in the link's CommandName; a non-numeric value throws.
        int Terminal_Id = Convert.ToInt32(btn.CommandName);
        Response.Redirect("TA_UI_Master_TerminalModify.aspx?Terminal_Id=" + Terminal_Id);
    }
    /// <summary>
    /// Per-row permanent delete. Unlike the bulk permanent delete, it refuses a terminal that still
    /// has a mapping.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e) //for permamenet delete
    {
        LinkButton  btn = sender as LinkButton;
        int Terminal_Id = Convert.ToInt32(btn.CommandName);
        int TerminalMapCount = objTerminalEventData.GetTerminalMappingCount(Terminal_Id);

        if (TerminalMapCount > 0)
        {
            Message(rm.GetString("Master_Terminal_Reader_Delete", ci));
            return;
        }
        objTerminalEventData.PermanentDeleteTerminals(Convert.ToString(Terminal_Id), EmployeeID);
        MessageWithRedirect(rm.GetString("Alert_Terminaldeletedsuccessfully", ci), "TA_UI_Master_Terminal.aspx");

    }

    /// <summary>
    /// Reads the limit the same way as TerminalCount and asks
    /// DemoVersion.RestoreCheckTerminalCreation whether a restore is allowed. With no license file
    /// the restore is allowed; a decryption failure or a refusal queues an alert and returns false.
    /// </summary>
    private bool CheckNoOfTerminalForLicense()
    {
        DemoVersion date = new DemoVersion();
        bool RestoreCheck = false;
        string[] files = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*" + ".lic");
        int length = files.Length;
        if (length > 0)
        {
            string fileName = Convert.ToString(files[length - 1]);
            FileStream fs = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            String val = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            string strData = string.Empty;
            //Decryption
            try
            {
                strData = Encryption.Decrypt(val, "");
            }
            catch
            {
                string strScript;
                strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strScript = strScript + "location.href='../Index.aspx';";
                strScript += " </script>";
                // Registered through the page rather than ScriptManager, unlike the matching
                // branch in TerminalCount.
                RegisterStartupScript("AlertLicInfoNotCorrect", strScript);
                return false;
            }
            string strValue = strData;
            string[] splitVal1;
            string splitVal2;
            splitVal1 = strValue.Split('#');
            splitVal2 = Convert.ToString(splitVal1[0]);
            string[] splitSemi = splitVal2.Split(',');
            int TerminalCountFromLic = Convert.ToInt32(splitSemi[8]);
            RestoreCheck = date.RestoreCheckTerminalCreation("License", TerminalCountFromLic);
            if (RestoreCheck == true)
            {
                return true;
            }
            else
            {
                string strScript;
                strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_LicensenotallowtoRestoreTerminal", ci) + "');";
                strScript += " </script>";
                RegisterStartupScript("setScript", strScript);
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// For each data row, this marks deleted rows in red and disables the check box and delete link
    /// for terminals with mappings. It also translates the True/False text and collects deleted
    /// terminal ids into hdnDeletedData for the client restore checks.
    /// </summary>
    protected void gv_Terminal_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            // Rebuilds rm and ci from the session for each data row, so this handler does not
            // depend on Page_Load having set them.
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;

            Label lblIsDeleted = (Label)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
            if (lblIsDeleted != null)
            {
                // Matches both the raw text and its translation, since the label's text is
                // replaced with the translation further down.
                if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                {
                    lblIsDeleted.ForeColor =Color.Red;
                }
            }

            HtmlInputCheckBox chkSelect;
            chkSelect = (HtmlInputCheckBox)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
            LinkButton btnDel;
            btnDel = (LinkButton)gv_Terminal.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete");

            if (chkSelect != null)
            {
                // Runs one mapping-count query for every data row created.
                int TerminalMapCount = objTerminalEventData.GetTerminalMappingCount(Convert.ToInt32(e.GetValue("Terminal_Id")));
                if (TerminalMapCount > 0)
                {
                    chkSelect.Disabled = true;
                    btnDel.Enabled = false;
                    // Clearing OnClientClick removes any client script from the disabled link.
                    btnDel.OnClientClick = null;
                }
                else
                {
                    chkSelect.Disabled = false;
                    btnDel.Enabled = true;
                }
            }

            if (lblIsDeleted != null)
            {
                if (lblIsDeleted.Text == "True")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_True",ci);
                    // An id is appended only if it is not already present. Wrapping both the list
                    // and the id in commas makes the match whole-id, so 12 is not found inside
                    // 112.
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("Terminal_Id"));

                    }
                    else if (!("," + hdnDeletedData.Value + ",").Contains("," + Convert.ToString(e.GetValue("Terminal_Id")) + ","))
                    {
                        hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("Terminal_Id"));
                    }
                }
                else if (lblIsDeleted.Text == "False")
                {
                    lblIsDeleted.Text = rm.GetString("Grid_False", ci);


                }
            }
        }
    }
    protected void gvDeviceList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvDeviceList.PageIndex = e.NewPageIndex;
        // Rebinds the new page from the Session cache and reopens the popup; without a cached list
        // the grid comes out empty.
        this.fillPunchtype();
    }
}
