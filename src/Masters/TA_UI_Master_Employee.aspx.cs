/*
 * Employee master list. Every request runs the employee search, but the result is cached in
 * Session["EmployeeData"] only when that key is empty; once it is filled, later loads bind the
 * cached rows. Search replaces the cache and Clear empties it. Add and restore read the last .lic
 * file in ../LicenseFile and ask DemoVersion whether the employee limit taken from its header
 * allows one more employee. Delete, permanent delete and restore act on the comma-separated ids in
 * hdnSelectRow. An employee whose CountEmployee is above zero cannot be deleted: the batch
 * handlers refuse it, and its row's checkbox and delete link are disabled as the row renders.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DevExpress.Web;

public class Masters_TA_UI_Master_Employee : Base.BasePage {
    
    /// <summary>
    /// Control lbl_HeaderEmployeeMaster
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbl_HeaderEmployeeMaster;
    
    /// <summary>
    /// Control site
    /// </summary>
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    
    /// <summary>
    /// Control lblDataView
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblDataView;
    
    /// <summary>
    /// Control iframePopup
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl iframePopup;
    
    /// <summary>
    /// Control lblFilter
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblFilter;
    
    /// <summary>
    /// Control Search2
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Search2;
    
    /// <summary>
    /// Control lblEmpSwipe
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmpSwipe;
    
    /// <summary>
    /// Control ddlSwipeOpt
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlSwipeOpt;
    
    /// <summary>
    /// Control ucOrganizationLevel
    /// </summary>
    protected global::UserControls_TA_uc_OrganizationLevels ucOrganizationLevel;
    
    /// <summary>
    /// Control PlaceHolderLateEntry
    /// </summary>
    protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolderLateEntry;
    
    /// <summary>
    /// Control upOrgLevel
    /// </summary>
    protected global::System.Web.UI.UpdatePanel upOrgLevel;
    
    /// <summary>
    /// Control trOrgLevel
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trOrgLevel;
    
    /// <summary>
    /// Control lblEmpSwipeCard
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmpSwipeCard;
    
    /// <summary>
    /// Control txtSwipeCard
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtSwipeCard;
    
    /// <summary>
    /// Control acSwipeCardNo
    /// </summary>
    protected global::AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    
    /// <summary>
    /// Control trSwipeCardNo
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trSwipeCardNo;
    
    /// <summary>
    /// Control lbl_EmployeeName
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeName;
    
    /// <summary>
    /// Control txt_EmpName
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txt_EmpName;
    
    /// <summary>
    /// Control lbl_EmployeeId
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lbl_EmployeeId;
    
    /// <summary>
    /// Control txtEmployeeId
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeId;
    
    /// <summary>
    /// Control lblEmpCategory
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmpCategory;
    
    /// <summary>
    /// Control ddlEmpCatagory
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpCatagory;
    
    /// <summary>
    /// Control lblEmpType
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblEmpType;
    
    /// <summary>
    /// Control ddlEmpType
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlEmpType;
    
    /// <summary>
    /// Control lblGender
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblGender;
    
    /// <summary>
    /// Control ddlGender
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    
    /// <summary>
    /// Control lblAdvanced
    /// </summary>
    protected global::System.Web.UI.WebControls.Label lblAdvanced;
    
    /// <summary>
    /// Control ddlAdvanced
    /// </summary>
    protected global::System.Web.UI.WebControls.DropDownList ddlAdvanced;
    
    /// <summary>
    /// Control Search3
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Search3;
    
    /// <summary>
    /// Control btn_Search
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_Search;
    
    /// <summary>
    /// Control btn_Clear
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_Clear;
    
    /// <summary>
    /// Control trSearchButton
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trSearchButton;
    
    /// <summary>
    /// Control Search1
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl Search1;
    
    /// <summary>
    /// Control hdnSelectRow
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnSelectRow;
    
    /// <summary>
    /// Control hdnGetAllid
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnGetAllid;
    
    /// <summary>
    /// Control grv_EmpDetails
    /// </summary>
    protected global::DevExpress.Web.ASPxGridView grv_EmpDetails;
    
    /// <summary>
    /// Control btn_Add
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_Add;
    
    /// <summary>
    /// Control btn_PermanentDelete
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_PermanentDelete;
    
    /// <summary>
    /// Control hlbulk
    /// </summary>
    protected global::System.Web.UI.WebControls.HyperLink hlbulk;
    
    /// <summary>
    /// Control btn_Delete
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_Delete;
    
    /// <summary>
    /// Control btn_Restore
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton btn_Restore;
    
    /// <summary>
    /// Control LinkButton1
    /// </summary>
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    
    /// <summary>
    /// Control hdnDeletedData
    /// </summary>
    protected global::System.Web.UI.WebControls.HiddenField hdnDeletedData;
    
    /// <summary>
    /// Control trSaveButton
    /// </summary>
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl trSaveButton;

    /// <summary>
    /// Rebuilt from the session language on each load and again in every row-created event.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string source_Language;

    private EmployeeEventData objEmployee = new EmployeeEventData();
    private cls_Common objcommon = new cls_Common();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DemoVersion objDemoVersion = new DemoVersion();
    private DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// The signed-in employee's id from the session. It is passed as the acting user to the search
    /// and to every delete and restore call.
    /// </summary>
    private int EmployeeID = 0;
    private LeaveEventData objLeave = new LeaveEventData();
    private Licensing objLicense = new Licensing();
    /// <summary>
    /// Reused by the delete, permanent delete and restore handlers to build the no-selection alert.
    /// </summary>
    private string strScript = string.Empty;

    protected override void Page_Load(object sender, EventArgs e) {
        // These session keys are cleared on every request, postbacks included, before the base
        // load runs.
        Session["country"] = null;
        Session["state"] = null;
        Session["city"] = null;
        Session["Designation"] = null;
        Session["Reporting"] = null;
        Session["LeaveSanc"] = null;
        base.Page_Load(sender, e);
        grv_EmpDetails.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        objLicense.ActivateEmployeeBasedOnLicence(Convert.ToString(Session["ActiveEmployee"]));
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // The labels are translated on every request, so the page follows a language change
        // without a fresh visit.
        LoadStrings(ci);
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);

        if (!Page.IsPostBack) {
            Session["Level"] = string.Empty;
            base.CheckPages(18);
            // Emptying the cache on first load makes the search below become the new cached
            // result.
            Session["EmployeeData"] = null;
            BindingEmployeeCategoryandType();
            objcommon.menu("EmployeeMaster", "18");
        }

        // This search passes zeros for the level, the advanced filter, the category and the type,
        // and "Both" for gender, so those dropdowns are ignored here. Only the name, the employee
        // id and the card filters apply.
        DataSet dsEmployee = objEmployee.Search_EmployeeDetailsbyName(
            txt_EmpName.Text.Replace("'", "''").Replace(' ', ' '),
            txtEmployeeId.Text.Trim(),
            Convert.ToString(Session["UserGroupName"]),
            Convert.ToString(Session["LevelRights"]),
            Convert.ToString(Session["GradeLevel"]),
            ddlSwipeOpt.SelectedValue,
            Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''"),
            0,
            EmployeeID,
            Convert.ToBoolean(Session["ApplnMode"]),
            0,
            0,
            0,
            "Both",
            Convert.ToInt32(Session["EmpAutoID"]));

        // Once the cache is filled, a postback binds the stored rows, not this fresh result. A
        // click handler such as btn_Search_Click runs after this load and replaces the cache.
        if (Session["EmployeeData"] == null) {
            Session["EmployeeData"] = dsEmployee;
            grv_EmpDetails.DataSource = dsEmployee;
            grv_EmpDetails.DataBind();
        } else {
            grv_EmpDetails.DataSource = (DataSet)Session["EmployeeData"];
            grv_EmpDetails.DataBind();
            // Only on the cached branch is AdjustSize run on the client and ModeToDisplay cleared.
            Page.ClientScript.RegisterStartupScript(GetType(), "scriptsKey", "<script language='javascript'>AdjustSize();</script>");
            Session["ModeToDisplay"] = null;
        }

        // Rights are applied after binding. A group with no rights row is redirected to the
        // landing page from inside UserRights.
        UserRights();

        string script = "";
        script += "<script language='javascript'>";
        script += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        // Five translated texts are passed to the client function RestoreAlert in a fixed order,
        // and the function's parameters must match that order.
        script += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci)
            + "','" + rm.GetString("Alert_Areyousuretorestore", ci)
            + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci)
            + "','" + rm.GetString("Alert_Selectdatatorestore", ci)
            + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        script += "</script>";
        Page.RegisterStartupScript("MaxLengthh", script);

        int individualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
        // A positive individual-user count hides the card number, organisation level, search and
        // save rows for this group.
        if (individualUser >= 1) {
            trSwipeCardNo.Visible = false;
            trOrgLevel.Visible = false;
            trSearchButton.Visible = false;
            trSaveButton.Visible = false;
        }

        // Set after UserRights, so this decides the restore and permanent-delete buttons whatever
        // the rights row says. Users who are not SuperAdmin also lose the three search panels.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        } else {
            Search1.Visible = false;
            Search2.Visible = false;
            Search3.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
    }

    /// <summary>
    /// The same search as on load, but with the organisation level, the advanced, category and type
    /// dropdowns and the gender filter applied. A null parentLevelId converts to 0, and a value
    /// outside the Int16 range throws. The result replaces the session cache, so later postbacks
    /// keep showing these rows until Clear.
    /// </summary>
    protected void btn_Search_Click(object sender, EventArgs e) {
        DataSet dsEmployee = objEmployee.Search_EmployeeDetailsbyName(
            txt_EmpName.Text.Replace("'", "''").Replace(' ', ' '),
            txtEmployeeId.Text.Trim(),
            Convert.ToString(Session["UserGroupName"]),
            Convert.ToString(Session["LevelRights"]),
            Convert.ToString(Session["GradeLevel"]),
            ddlSwipeOpt.SelectedValue,
            Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''"),
            Convert.ToInt16(Session["parentLevelId"]),
            EmployeeID,
            Convert.ToBoolean(Session["ApplnMode"]),
            Convert.ToInt32(ddlAdvanced.SelectedValue),
            Convert.ToInt32(ddlEmpCatagory.SelectedValue),
            Convert.ToInt32(ddlEmpType.SelectedValue),
            Convert.ToString(ddlGender.SelectedValue),
            Convert.ToInt32(Session["EmpAutoID"]));
        Session["EmployeeData"] = dsEmployee;
        grv_EmpDetails.DataSource = dsEmployee;
        grv_EmpDetails.DataBind();
    }

    /// <summary>
    /// A null DataSet or an empty first table leaves the list unbound. Either way, every item in
    /// the list gets a title attribute equal to its text, which browsers show as a tooltip.
    /// </summary>
    private void BindingEmployeeCategoryandType() {
        DataSet dsCategory = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsCategory != null) {
            if (dsCategory.Tables[0].Rows.Count > 0) {
                ddlEmpCatagory.DataSource = dsCategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsCategory.Dispose();
            foreach (ListItem item in ddlEmpCatagory.Items) {
                item.Attributes.Add("title", item.Text);
            }
        }

        DataSet dsType = objEmployee.SelectTypeDetailsEmployee("");
        if (dsType != null) {
            if (dsType.Tables[0].Rows.Count > 0) {
                ddlEmpType.DataSource = dsType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsType.Dispose();
            foreach (ListItem item in ddlEmpType.Items) {
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// With both keys cleared, the reloaded page caches a fresh search and drops the level filter.
    /// </summary>
    protected void btn_Clear_Click(object sender, EventArgs e) {
        Session["EmployeeData"] = null;
        Session["parentLevelId"] = null;
        Response.Redirect("TA_UI_Master_Employee.aspx");
    }

    protected void btn_Add_Click(object sender, EventArgs e) {
        DemoVersion demoVersion = new DemoVersion();
        // With no .lic file the limit check is skipped and the add page opens. Otherwise the last
        // path returned by GetFiles is read.
        string[] licenseFiles = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int fileCount = licenseFiles.Length;
        if (fileCount > 0) {
            string licensePath = Convert.ToString(licenseFiles[fileCount - 1]);
            FileStream stream = new FileStream(licensePath, FileMode.Open);
            StreamReader reader = new StreamReader(stream);
            string encrypted = reader.ReadToEnd();
            reader.Close();
            stream.Close();

            string decrypted = string.Empty;
            string script;
            // If decryption throws, the user sees the invalid-license alert and the browser is
            // sent to ../Index.aspx; the add page is not opened.
            try {
                decrypted = Encryption.Decrypt(encrypted, "");
            } catch {
                script = "<script language='javascript' type='text/javascript'>";
                script += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                script += "location.href='../Index.aspx';";
                script += " </script>";
                RegisterStartupScript("AlertLicInfoNotCorrect", script);
                return;
            }

            // The decrypted text before the first '#' is split on commas, and field index 4 is
            // read as the allowed number of employees. For example, a header "a,b,c,d,50" allows
            // 50. A header with fewer than five fields throws here.
            string licenseHeader = Convert.ToString(decrypted.Split('#')[0]);
            string[] licenseFields = licenseHeader.Split(',');
            int allowedEmployees = Convert.ToInt32(licenseFields[4]);
            // A false result shows the limit alert and the user stays on the list.
            bool canCreate = demoVersion.DVCheckEmployeeCreation("License", allowedEmployees);
            if (!canCreate) {
                script = "<script language='javascript' type='text/javascript'>";
                script += "alert('" + rm.GetString("Alert_LicensenotallowtoAddmoreEmployee", ci) + "');";
                script += " </script>";
                RegisterStartupScript("setScript", script);
                return;
            }
        }
        // Rd makes every add URL different.
        Random random = new Random();
        Response.Redirect("TA_UI_Master_EmployeeAdd.aspx?Rd=" + random.NextDouble());
    }

    /// <summary>
    /// Every ticked id is checked first. The first id with CountEmployee above zero clears the
    /// selection and returns before any delete. Otherwise all ids go to one TemporaryDelete call.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e) {
        if (!string.IsNullOrEmpty(hdnSelectRow.Value)) {
            string[] selectedIds = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int index = 0; index < selectedIds.Length; index++) {
                int count = objEmployee.CountEmployee(Convert.ToInt32(selectedIds[index]));
                if (count > 0) {
                    base.Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
            }
            objEmployee.delete_Employees(hdnSelectRow.Value, "TemporaryDelete", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            base.MessageWithRedirect(rm.GetString("Alert_Employeedeletedsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        } else {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// Same checks as the delete button; only the mode passed to delete_Employees differs,
    /// PermanentDelete.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e) {
        if (!string.IsNullOrEmpty(hdnSelectRow.Value)) {
            string[] selectedIds = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int index = 0; index < selectedIds.Length; index++) {
                int count = objEmployee.CountEmployee(Convert.ToInt32(selectedIds[index]));
                if (count > 0) {
                    base.Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
                    hdnSelectRow.Value = "";
                    return;
                }
            }
            objEmployee.delete_Employees(hdnSelectRow.Value, "PermanentDelete", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            base.MessageWithRedirect(rm.GetString("Alert_Employeedeletedsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        } else {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// Unlike delete, restore works one id at a time. Each id is checked and then restored at once,
    /// so if a later id fails, the earlier ones stay restored and the success message is not shown.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e) {
        if (!string.IsNullOrEmpty(hdnSelectRow.Value)) {
            string[] selectedIds = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int index = 0; index < selectedIds.Length; index++) {
                int employeeId = Convert.ToInt32(selectedIds[index]);
                DataSet dsEmployee = objEmployee.GetEmployeesDetailsForDuplicationChecking(Convert.ToString(employeeId));
                string employeeCode = Convert.ToString(dsEmployee.Tables[0].Rows[0]["Employee_Code_Id"]);
                // The employee's code is checked against the others. A count above zero clears the
                // selection and stops before this id is restored.
                int duplicates = objEmployee.CheckDuplicateEmployeeCodeupdate(employeeCode, employeeId, Convert.ToBoolean(Session["ApplnMode"]));
                if (duplicates > 0) {
                    base.Message(rm.GetString("Message_Cannot_Restore", ci));
                    hdnSelectRow.Value = "";
                    return;
                }

                bool canRestore = false;
                bool isActive = Convert.ToBoolean(dsEmployee.Tables[0].Rows[0]["Employee_Status"]);
                // Only employees whose Employee_Status is true are checked against the license
                // restore limit; the others are restored without it.
                if (isActive) {
                    canRestore = CheckNoOfEmployeeForLicense();
                } else {
                    canRestore = true;
                }

                if (canRestore) {
                    objEmployee.delete_Employees(selectedIds[index], "Restore", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
                } else {
                    // The license check has already registered its own alert, so this handler
                    // returns without adding one.
                    return;
                }
            }
            base.MessageWithRedirect(rm.GetString("Alert_Employeerestoredsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        } else {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// The row's link carries the employee id in CommandName. Rn makes the URL different each time,
    /// and curPage is sent empty.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e) {
        LinkButton button = sender as LinkButton;
        int employeeId = Convert.ToInt32(button.CommandName);
        Random random = new Random();
        Response.Redirect("TA_UI_Master_EmployeeModify.aspx?Rn=" + random.NextDouble() + "&Emp_Id=" + employeeId + "&curPage=");
    }

    /// <summary>
    /// Permanent delete for a single row. The id comes from the link's CommandName, and the row is
    /// deleted only when CountEmployee is zero.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e) {
        LinkButton button = sender as LinkButton;
        int employeeId = Convert.ToInt32(button.CommandName);
        int count = objEmployee.CountEmployee(employeeId);
        if (count > 0) {
            base.Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
        } else {
            objEmployee.delete_Employees(Convert.ToString(employeeId), "PermanentDelete", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            Session["ModeToDisplay"] = null;
            base.MessageWithRedirect(rm.GetString("Alert_Employeedeletedsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        }
    }

    /// <summary>
    /// ScriptManager registration also runs on partial postbacks, so Loaddropdown is called after
    /// an update-panel refresh.
    /// </summary>
    protected void btnPageButton_Click(object sender, EventArgs e) {
        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "Loaddropdown();", true);
    }

    /// <summary>
    /// Items are set by position: the swipe list needs four items, the gender list three, and the
    /// category, type and advanced lists at least one each, or an out-of-range exception is thrown.
    /// </summary>
    private void LoadStrings(CultureInfo ci) {
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_HeaderEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        hlbulk.Text = "&nbsp;&nbsp;" + rm.GetString("btn_BulkConfiguration", ci);
        grv_EmpDetails.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        grv_EmpDetails.Columns[3].Caption = rm.GetString("email_EmployeeId", ci);
        grv_EmpDetails.Columns[4].Caption = rm.GetString("EmployeeMaster_Designation", ci);
        grv_EmpDetails.Columns[6].Caption = rm.GetString("EmployeeMaster_EmployeeStatus", ci);
        lblEmpSwipe.Text = rm.GetString("Employee_Card_No_Status", ci);
        lblEmpSwipeCard.Text = rm.GetString("TerminalDataType_Card_No", ci);
        ddlSwipeOpt.Items[0].Text = rm.GetString("Select", ci);
        ddlSwipeOpt.Items[1].Text = rm.GetString("ExportData_All", ci);
        ddlSwipeOpt.Items[2].Text = rm.GetString("Report_Exists", ci);
        ddlSwipeOpt.Items[3].Text = rm.GetString("Report_NotExists", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblAdvanced.Text = rm.GetString("lblFilter", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        ddlGender.Items[0].Text = rm.GetString("Caption_Both", ci);
        ddlGender.Items[1].Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        ddlGender.Items[2].Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        ddlAdvanced.Items[0].Text = rm.GetString("ExportData_All", ci);
    }

    /// <summary>
    /// Each privilege counts only when it is not DBNull and equals 1. deletePrv controls the delete
    /// button and columns 0 and 9, modifyPrv column 8, and viewPrv column 7, so moving grid columns
    /// means changing these indexes.
    /// </summary>
    private void UserRights() {
        ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0) {
            DataRow rights = ds_Checkuser.Tables[0].Rows[0];

            if (rights["addPrv"] != DBNull.Value && Convert.ToInt32(rights["addPrv"]) == 1) {
                btn_Add.Visible = true;
            } else {
                btn_Add.Visible = false;
            }

            if (rights["deletePrv"] != DBNull.Value && Convert.ToInt32(rights["deletePrv"]) == 1) {
                btn_Delete.Visible = true;
                grv_EmpDetails.Columns[9].Visible = true;
                grv_EmpDetails.Columns[0].Visible = true;
            } else {
                btn_Delete.Visible = false;
                grv_EmpDetails.Columns[9].Visible = false;
                grv_EmpDetails.Columns[0].Visible = false;
            }

            if (rights["modifyPrv"] != DBNull.Value && Convert.ToInt32(rights["modifyPrv"]) == 1) {
                grv_EmpDetails.Columns[8].Visible = true;
            } else {
                grv_EmpDetails.Columns[8].Visible = false;
            }

            if (rights["viewPrv"] != DBNull.Value && Convert.ToInt32(rights["viewPrv"]) == 1) {
                grv_EmpDetails.Columns[7].Visible = true;
            } else {
                grv_EmpDetails.Columns[7].Visible = false;
            }
        } else {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// Returns true when there is no license file. Otherwise the file is read as in the add
    /// handler, and the limit goes to RestoreCheckEmployeeCreation. Every false result has already
    /// registered its alert.
    /// </summary>
    private bool CheckNoOfEmployeeForLicense() {
        DemoVersion demoVersion = new DemoVersion();
        string[] licenseFiles = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int fileCount = licenseFiles.Length;
        if (fileCount <= 0) {
            return true;
        }

        string licensePath = Convert.ToString(licenseFiles[fileCount - 1]);
        FileStream stream = new FileStream(licensePath, FileMode.Open);
        StreamReader reader = new StreamReader(stream);
        string encrypted = reader.ReadToEnd();
        reader.Close();
        stream.Close();

        string decrypted = string.Empty;
        string script;
        try {
            decrypted = Encryption.Decrypt(encrypted, "");
        } catch {
            script = "<script language='javascript' type='text/javascript'>";
            script += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
            script += "location.href='../Index.aspx';";
            script += " </script>";
            RegisterStartupScript("AlertLicInfoNotCorrect", script);
            return false;
        }

        string licenseHeader = Convert.ToString(decrypted.Split('#')[0]);
        string[] licenseFields = licenseHeader.Split(',');
        int allowedEmployees = Convert.ToInt32(licenseFields[4]);
        bool canRestore = demoVersion.RestoreCheckEmployeeCreation("License", allowedEmployees);
        if (canRestore) {
            return true;
        }

        script = "<script language='javascript' type='text/javascript'>";
        script += "alert('" + rm.GetString("Alert_LicensenotallowtoRestoreEmployee", ci) + "');";
        script += " </script>";
        RegisterStartupScript("setScript", script);
        return false;
    }

    /// <summary>
    /// Applies the sort kept in view state, such as Sort_Field "Name" with Sort_Order "DESC", which
    /// gives "Name DESC". It binds the view and stores the sorted copy back in the session.
    /// </summary>
    protected void LoadEmployeeDetailsInGrid() {
        DataTable employeeData = (DataTable)Session["EmployeeData"];
        DataView view = new DataView(employeeData);
        if (ViewState["Sort_Field"] != null) {
            view.Sort = Convert.ToString(ViewState["Sort_Field"]) + " " + Convert.ToString(ViewState["Sort_Order"]);
        }
        grv_EmpDetails.DataSource = view;
        grv_EmpDetails.DataBind();
        Session["EmployeeData"] = view.ToTable();
    }

    /// <summary>
    /// Runs for each rendered row; only data rows are handled, and header or footer rows return at
    /// once.
    /// </summary>
    protected void grv_EmpDetails_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e) {
        if (e.RowType != GridViewRowType.Data) {
            return;
        }

        // Rebuilt from the session here, so this handler does not depend on the values set during
        // load.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        Label lblIsDeleted = grv_EmpDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted") as Label;
        if (lblIsDeleted != null) {
            // Accepts both the raw "True" and the translated Grid_True text, so a label this
            // handler has already translated still turns red.
            if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci)) {
                lblIsDeleted.ForeColor = System.Drawing.Color.Red;
            }
        }

        HtmlInputCheckBox chkSelect = grv_EmpDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect") as HtmlInputCheckBox;
        LinkButton btnDelete = grv_EmpDetails.FindRowCellTemplateControl(e.VisibleIndex, null, "btnDelete") as LinkButton;
        // A CountEmployee above zero disables both the row's checkbox and its delete link. This
        // matches the refusal in the delete handlers.
        if (chkSelect != null) {
            int employeeId = Convert.ToInt32(e.GetValue("Employee_Id"));
            int count = objEmployee.CountEmployee(employeeId);
            if (count > 0) {
                chkSelect.Disabled = true;
                btnDelete.Enabled = false;
            } else {
                chkSelect.Disabled = false;
                btnDelete.Enabled = true;
            }
        }

        if (lblIsDeleted != null) {
            // A deleted row's Employee_Id is added to hdnDeletedData once. Both sides are wrapped
            // in commas so that 1 is not found inside 12: ",12,15," does not contain ",1,".
            if (lblIsDeleted.Text == "True") {
                lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                string deletedId = Convert.ToString(e.GetValue("Employee_Id"));
                if (hdnDeletedData.Value == string.Empty) {
                    hdnDeletedData.Value = deletedId;
                } else if (!("," + hdnDeletedData.Value + ",").Contains("," + deletedId + ",")) {
                    hdnDeletedData.Value = hdnDeletedData.Value + "," + deletedId;
                }
            } else if (lblIsDeleted.Text == "False") {
                lblIsDeleted.Text = rm.GetString("Grid_False", ci);
            }
        }
    }
}

#pragma warning restore 1591
