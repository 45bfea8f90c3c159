/*
 * A popup page where a user picks a leave policy, an optional designation and employee filters,
 * then ticks employees across a paged grid and saves them as a group allocation. Most state lives
 * in Session: the chosen org level, the policy, the IDs ticked on pages other than the one shown,
 * and the header select-all flag. Go sets this state and binds the grid. Paging and the checkbox
 * handlers keep Session["EmployeeIds"] in step with the visible checkboxes. OK writes the ticked
 * employees through InsertEmployeeDetails, stores the saved list in Session, then reloads the top
 * window and hides the modal.
 */
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Data.SqlClient;
using System.Web.UI.WebControls;

public partial class Transactions_TA_UI_Transactions_GroupLeavePolicy_Popup : Base.BasePage
{
    /// <summary>
    /// Data-access objects for leave policies, employee queries and the group allocation writes.
    /// They are created fresh with each page instance, so nothing persists between requests.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    GroupPolicyAllocationEventData obj = new GroupPolicyAllocationEventData();

    /// <summary>
    /// Set in Page_Load from Session["Session_ActiveLanguage"]. LoadStrings, fillLeavePolicyddl and
    /// the error and alert texts read it, so they must run after it is built.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Page_Load resets this to true on every request. PolicyDataBind clears it when no employee is
    /// found, and butGo_Click reads it to choose between showing OK and raising an alert.
    /// </summary>
    bool checkRecordExists;
    /// <summary>
    /// Set only when PolicyDataBind finds no org level; butGo_Click then returns and leaves the
    /// error label as the only feedback.
    /// </summary>
    bool checkLevel;
    int LevelID;
    /// <summary>
    /// Read from Session["EmpAutoID"] in Page_Load. It is passed as the owner of each inserted row
    /// and of the saved-details query.
    /// </summary>
    int loginEmployeeId;

    string Catagory = string.Empty;
    string LeavePolicy = string.Empty;
    string Type = string.Empty;
    string EmployeeName = string.Empty;
    string EmployeeId = string.Empty;
    /// <summary>
    /// Counts InsertEmpDetails calls in the current request. It starts at zero on each new page
    /// instance, and the end of InsertEmployeeDetails tests it.
    /// </summary>
    int count = 0;

    /// <summary>
    /// Shared result of the employee query. PolicyDataBind, InsertEmployeeDetails and
    /// GetEmployeeIdsInOtherPagesOfGrid each overwrite it, so its contents depend on which of them
    /// ran last.
    /// </summary>
    DataSet ds = new DataSet();

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        checkRecordExists = true;
        string strScript = null;

        // With no active language in Session, the popup cannot localise anything. The script
        // focuses the opener, reloads it with ?fl=1 and closes the popup, and the return skips all
        // other setup.
        if (this.Session["Session_ActiveLanguage"] == null)
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "opener.focus();";
            strScript = strScript + "opener.location.href = opener.location + '?fl=1';";
            strScript = strScript + "self.close();";
            strScript = strScript + "</script>";
            Response.Write(strScript);
            return;
             
        }
        else
        {
            loginEmployeeId = int.Parse(Session["EmpAutoID"].ToString());
            string strLanguageCode = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
            // The language code is used as the resource base name inside the App_GlobalResources
            // assembly, so each language maps to its own resource class.
            rm = new ResourceManager(strLanguageCode, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));

            LoadStrings(ci);
        }

        // Dropdowns and stylesheets are filled only on the first load; on postbacks the controls
        // keep their items and attributes from view state.
        if (!IsPostBack)
        {
              fillLeavePolicyddl();
              FillDesignation();
              btn_done1.Visible = false;
              loadcss();
        }

        // Registered on every request so the client-side validation and delete/restore functions
        // always receive localised alert texts.
        string strScriptMessages = "";
        strScriptMessages += "<script language='javascript'>";
        strScriptMessages += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";      
        strScriptMessages += "SelectLeavePolicy('" + rm.GetString("Alert_SelectLeavePolicy", ci) + "');";

        strScriptMessages += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_SelectItemsToDelete") + "','" + rm.GetString("Alert_ConfirmDeletePermanent") + "','" + rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";
        strScriptMessages += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScriptMessages);
    }

    /// <summary>
    /// Picks the right-to-left stylesheet set when the language code is exactly
    /// Resources.Resource_AR, and the left-to-right set for any other code. fonts.css is the same
    /// in both sets.
    /// </summary>
    private void loadcss()
    {
        CultureInfo ci;
        string strLanguageCode = System.Convert.ToString(this.Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLanguageCode, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        htmlSelectpop.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (strLanguageCode == "Resources.Resource_AR")
        {
            stylebootstrap.Attributes.Add("Href", "../bootstrap/css/bootstrap-rtl.min.css");
            stylefontawesome.Attributes.Add("Href", "../bootstrap/font-awesome/css/font-awesome-rtl.css");
            styleAdminLTE.Attributes.Add("Href", "../dist/css/AdminLTE.min-rtl.css");
            stylecustom.Attributes.Add("Href", "../dist/css/custom-rtl.css");
            stylefonts.Attributes.Add("Href", "../dist/css/fonts.css");
            styleAutocomp.Attributes.Add("Href", "../bootstrap/css/autoCompleteNew-rtl.css");
            styleselect2.Attributes.Add("Href", "../plugins/select2/select2.min-rtl.css");
        }
        else
        {
            stylebootstrap.Attributes.Add("Href", "../bootstrap/css/bootstrap.min.css");
            stylefontawesome.Attributes.Add("Href", "../bootstrap/font-awesome/css/font-awesome.css");
            styleAdminLTE.Attributes.Add("Href", "../dist/css/AdminLTE.min.css");
            stylecustom.Attributes.Add("Href", "../dist/css/custom.css");
            stylefonts.Attributes.Add("Href", "../dist/css/fonts.css");
            styleAutocomp.Attributes.Add("Href", "../bootstrap/css/autoCompleteNew.css");
            styleselect2.Attributes.Add("Href", "../plugins/select2/select2.min.css");
        }
    }

    /// <summary>
    /// Binds the grid from the level, policy and filters held in Session and in the text boxes. It
    /// also sets the flags and button visibility that the callers read afterwards.
    /// </summary>
    public void PolicyDataBind()
    {
        //employees tagged to group of levels are filtered here

        LevelID = Convert.ToInt32(this.Session["currentSession"]);

        Rpt_Common common_rpt = new Rpt_Common();
        string test = "";

        // A level id of 0, which is also what Convert gives for a missing session value, empties
        // the grid, hides OK and shows the level error. It then returns before any query runs.
        if (LevelID != 0)
        {
            // getNodes turns the level and the user's LevelRights into a string, which is passed
            // to the query as its second argument.
            test = common_rpt.getNodes(LevelID, Convert.ToString(this.Session["LevelRights"]));
            lblError.Text = "";
        }
        else
        {
            grv_Shift.DataSourceID = "";
            grv_Shift.DataBind();
            divShift.Visible = false;
            btn_done1.Visible = false;            
            lblError.Text = rm.GetString("Alert_Selectallorganizationlevels", ci);
            checkLevel = true;
            checkRecordExists = false;
            return;
        }


        // For a DropDownList, Text returns the selected value, so "0" means the placeholder
        // inserted by fillLeavePolicyddl is selected.
        if (ddlLeavePolicy.Text.Equals("0"))
        {
            LeavePolicy = null;
        }
        else
        {
            LeavePolicy = ddlLeavePolicy.SelectedItem.Text.ToString();
        }
      
        string Policy = null;
        string Designation = null;

        // The query filters by the policy name saved in Session by butGo_Click, not by the
        // dropdown's current text, so a policy changed after Go has no effect until Go is pressed
        // again.
        if (Session["GPLeavePolicy"] != null)
        {
            Policy = this.Session["GPLeavePolicy"].ToString();
        }
        // A designation is passed to the query only when its id is positive; otherwise null is
        // passed for it.
        if(Convert.ToInt32(ddlDesignation.SelectedValue)>0)
        {
            ds = objEmployeeEventData.Select_EmployeeForGroupPolicy(Convert.ToInt32(Session["EmpAutoId"]), test, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToString(ddlDesignation.SelectedValue), Policy, LevelID, Convert.ToString(txtEmpCodeID.Text), Convert.ToString(txtEmployeeName.Text));
        }
        else
        {
            ds = objEmployeeEventData.Select_EmployeeForGroupPolicy(Convert.ToInt32(Session["EmpAutoId"]), test, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), null, Policy, LevelID, Convert.ToString(txtEmpCodeID.Text), Convert.ToString(txtEmployeeName.Text));
        }


       
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                grv_Shift.DataSource = ds.Tables[0];
                grv_Shift.DataBind();

                // The full filtered row count, not just one page of it, is stored here.
                // grv_Check_CheckedChanged compares the number of ticked rows with it to decide
                // the header checkbox.
                Session["TotalEmployees"] = ds.Tables[0].Rows.Count;
                divShift.Visible = true;
                btn_done1.Visible = true;

            }
            else
            {
                btn_done1.Visible = false;
            
                checkRecordExists = false;

            }

        }
        else
        {
          
            checkRecordExists = false;

        }


        // This restores the header checkbox after a rebind. SelectAllStatus may hold the string
        // "False" from butGo_Click or a bool from paging; ToString followed by Convert.ToBoolean
        // reads both forms.
        if (checkRecordExists)
        {
            CheckBox chkall = new CheckBox();
            chkall = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
            chkall.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());

        }
    }

    /// <summary>
    /// Restores ticks on the newly shown page from Session["EmployeeIds"] and removes each restored
    /// ID from that string. Afterwards the session holds only ticked IDs that are not on screen.
    /// For example, with "A1,B2,C3" and B2 shown, ",B2," is found at index 2, three characters are
    /// removed, and "A1,C3" is left.
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string result = "";
        result = (string)Session["EmployeeIds"];

        int len = result.Length;
        char[] tokens = new Char[] { ',' };
        string[] strvalues = result.Split(tokens);
        CheckBox chk_level = new CheckBox();
        foreach (GridViewRow gr in grv_Shift.Rows)
        {
            string text = ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();

            foreach (string value in strvalues)
            {
                if (value == text)
                {

                    chk_level = (CheckBox)gr.Cells[0].FindControl("deletethis");
                    chk_level.Checked = true;

                    int gridCIDLength = text.Length;
                    // Three patterns are tried in turn: the ID with commas on both sides, the ID
                    // first, and the ID last. With "A1,B2", removing A1 matches the leading
                    // pattern and leaves "B2", while removing B2 matches the trailing pattern and
                    // leaves "A1". If none of the three patterns match, the string is left
                    // unchanged.
                    if (len > gridCIDLength)
                    {
                        int indexOf = result.IndexOf("," + value + ",", 0);
                        if (indexOf != -1)
                        {
                            result = result.Remove(indexOf, gridCIDLength + 1);
                        }
                        else if ((result.IndexOf(value + ",") != -1) && (result.IndexOf(value + ",") == 0))
                        {
                            result = result.Remove(0, gridCIDLength + 1);
                        }
                        else if ((result.IndexOf("," + value) != -1) && (result.IndexOf("," + value) + gridCIDLength + 1 == len))
                        {
                            result = result.Substring(0, len - (gridCIDLength + 1));
                        }
                    }
                    else
                    {
                        // Reached when the string is no longer than the ID, which means it holds
                        // only that ID; the string becomes empty.
                        result = result.Replace(text, "");
                    }

                    // len is refreshed because the next grid row is compared against the shortened
                    // string.
                    len = result.Length;
                    Session["EmployeeIds"] = result;

                    // One match per grid row is enough; the inner loop stops after the first.
                    break;
                }
            }
        }
    }
    //to retain existing employee ids on page change
    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The IDs ticked on the page being left are added to the session string before the page
        // changes. After the rebind, CheckEmployeeId_CheckBox moves the IDs that belong to the new
        // page back into checkboxes.
        grv_Shift.EnableViewState = true;
        string result = "";
        CheckBox selectCheckBox = new CheckBox();
        foreach (GridViewRow gr in grv_Shift.Rows)
        {

            selectCheckBox = (CheckBox)gr.Cells[0].FindControl("deletethis");
            if (selectCheckBox.Checked)
            {
                if (result == "")
                {
                    result = ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();
                }
                else
                {
                    result = result + "," + ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();
                }
            }
        }
        // This runs ToString on Session["EmployeeIds"], so the key must already be set, which
        // butGo_Click does. A comma is added only when both parts are non-empty, so the list never
        // has an empty token in the middle.
        if (Session["EmployeeIds"].ToString() == "")
        {
            Session["EmployeeIds"] = result;
        }
        else
        {
            if (result != "")
            {
                Session["EmployeeIds"] = Session["EmployeeIds"] + "," + result;
            }
        }
        CheckBox chk_GHeader = new CheckBox();
        chk_GHeader = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
        // The header state is saved before the rebind because PolicyDataBind writes it back to the
        // new header row.
        Session["SelectAllStatus"] = chk_GHeader.Checked;
        grv_Shift.PageIndex = e.NewPageIndex;
        PolicyDataBind();
        CheckEmployeeId_CheckBox();
    }
    /// <summary>
    /// Saves the current selection, refreshes Session["EmpDetails"], then closes the modal and
    /// reloads the host page. It runs only when a level is held in Session["currentSession"].
    /// </summary>
    protected void btn_done1_Click(object sender, EventArgs e)
    {
        if (this.Session["currentSession"] != null && Convert.ToString(this.Session["currentSession"]) != string.Empty)
        {
            // The selected policy value goes through Convert.ToInt16, so a policy id outside the
            // Int16 range throws here.
            int k = Convert.ToInt16(ddlLeavePolicy.SelectedItem.Value);
            this.Session["PolicyID"] = k;
            org_levelsEventData objEditLevel = new org_levelsEventData();
            // Both calls run on the same instance: the first is given the current level id, and
            // the second returns the DataSet that is read below.
            objEditLevel.GetOrgParentLevels_FromID(Convert.ToInt32(Session["currentSession"]));
            DataSet ds = new DataSet();
            ds = objEditLevel.GetOrgParentLevels();


            #region Insertion into Employee table
            if (ds != null)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    int LevelIDNew = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());                   

                    // Both branches run the same steps: delete the user's earlier group rows if
                    // the policy differs from OldLeavePolicy, insert the selection, and set the
                    // CheckRecordsAddInPopUP marker.
                    if (Convert.ToInt32(Session["previousCompanyId"]) == LevelIDNew)
                    {                       

                        if (Session["GPLeavePolicy"] != string.Empty && Session["GPLeavePolicy"] != null)
                        {
                            //  Leave Policy changed since the last allocation
                            if (Convert.ToString(Session["OldLeavePolicy"]) != Convert.ToString(Session["GPLeavePolicy"]))
                            {
                                int a = int.Parse(Session["EmpAutoID"].ToString());
                                obj.DeleteEmpNameGroupPolicy(a);
                            }
                        }
                        InsertEmployeeDetails();
                        Session["CheckRecordsAddInPopUP"] = "TEst";
                    }
                    else
                    {                       

                        if (Session["GPLeavePolicy"] != string.Empty && Session["GPLeavePolicy"] != null)
                        {
                            //  Leave Policy changed since the last allocation
                            if (Convert.ToString(Session["OldLeavePolicy"]) != Convert.ToString(Session["GPLeavePolicy"]))
                            {
                                int a = int.Parse(Session["EmpAutoID"].ToString());
                                obj.DeleteEmpNameGroupPolicy(a);
                            }
                        }
                        InsertEmployeeDetails();
                        Session["CheckRecordsAddInPopUP"] = "TEst";
                    }
                    // This runs after InsertEmployeeDetails, so during the insert OldLeavePolicy
                    // still holds the policy from the previous save.
                    Session["OldLeavePolicy"] = Session["GPLeavePolicy"];
                }
            }
        }
        else
        {
        }
        #endregion Insertion into Employee table

        #region Employee Table details Selected

        // The saved rows for this user are read back into Session["EmpDetails"] for the parent
        // page to pick up after it reloads.
        DataSet dsEmployee = new DataSet();
        dsEmployee = obj.SelectEmployeeDetails(loginEmployeeId);
        Session["EmpDetails"] = dsEmployee;
        #endregion

        // The script reloads the top window with ?fl=1 and hides the parent's Bootstrap modal
        // #myModal.
        string strScript = "<script language=\"javascript\">";
        strScript = strScript + "window.top.location.href = window.top.location.href + '?fl=1';";
        strScript = strScript + "parent.$('#myModal').modal('hide');";
        strScript = strScript + "</script>";
        this.Session["GroupLeavePolicyAvailable"] = "Allowed";
        Response.Write(strScript);
    } 

    /// <summary>
    /// Inserts one row for each selected employee, using data from a fresh query and not from the
    /// grid cells. The selection is the union of the ticked rows on the visible page and the IDs in
    /// Session["EmployeeIds"]. When select-all is on and every filtered row fits on the visible
    /// page, it inserts every row of the query instead.
    /// </summary>
    protected void InsertEmployeeDetails()
    {
        int emp_Id = 0;
        int i = 0;
        string emp_CodeId = string.Empty;
        string empName = string.Empty;
        string empDateofJoining = string.Empty;
        string LevelId = string.Empty;
        string result = Session["EmployeeIds"].ToString();
        //EmployeeIds string is split up for each employee id
        char[] tokens = new Char[] { ',' };
        string[] strvalues = result.Split(tokens);

        LevelID = Convert.ToInt32(this.Session["currentSession"]);

        Rpt_Common common_rpt = new Rpt_Common();
        string test = "";
        if (LevelID != 0)
            test = common_rpt.getNodes(LevelID, Convert.ToString(this.Session["LevelRights"]));
        string Policy = null;

        if (this.Session["GPLeavePolicy"] != null)
        {
            Policy = this.Session["GPLeavePolicy"].ToString();
        }
        // Unlike PolicyDataBind, this query passes null for the designation.
        ds = objEmployeeEventData.Select_EmployeeForGroupPolicy(Convert.ToInt32(Session["EmpAutoId"]), test, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), null, Policy, LevelID, Convert.ToString(txtEmpCodeID.Text), Convert.ToString((txtEmployeeName.Text)));
        int rowCount = ds.Tables[0].Rows.Count;
 
        CheckBox chk_level = new CheckBox();
        CheckBox chkAll = new CheckBox();
        chkAll = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");

        if (chkAll.Checked)
        {
            // The row counts are equal only when the whole filtered set is on the visible page;
            // then every row is inserted without reading the checkboxes.
            if (ds.Tables[0].Rows.Count == grv_Shift.Rows.Count)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {       

                        emp_Id = Convert.ToInt32(dr["Employee_Id"].ToString());
                        emp_CodeId = dr["Employee_Code_Id"].ToString();
                        empName = dr["Employee Name"].ToString();
                        empDateofJoining = Convert.ToDateTime(dr["DateOfJoining"]).ToString("yyyy/MM/dd");
                        LevelId = dr["LevelID"].ToString();
                        // Single quotes in the name are doubled before the call, for example
                        // O'Neil becomes O''Neil. The joining date is sent as text in yyyy/MM/dd
                        // form.
                        obj.InsertEmpDetails(emp_Id, emp_CodeId, empName.Replace("'","''"), loginEmployeeId, empDateofJoining, Convert.ToInt32(LevelId));
                        count++;

                }
            }
            else
            {
                foreach (GridViewRow gr in grv_Shift.Rows)
                {
                    chk_level = (CheckBox)gr.Cells[0].FindControl("deletethis");
                    if (chk_level.Checked)
                    {
                        string text = ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();
                        // Each ticked row's code ID is matched against the query rows by
                        // Employee_Code_Id, and every matching row is inserted.
                        for (i = 0; i < rowCount; i++)
                        {
                            if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == text)
                            {
                                emp_Id = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                                emp_CodeId = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                                empName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                                empDateofJoining = Convert.ToDateTime(ds.Tables[0].Rows[i]["DateOfJoining"]).ToString("yyyy/MM/dd");
                                LevelId = ds.Tables[0].Rows[i]["LevelID"].ToString();
                                obj.InsertEmpDetails(emp_Id, emp_CodeId, empName.Replace("'", "''"), loginEmployeeId, empDateofJoining, Convert.ToInt32(LevelId));
                                count++;
                            }
                        }
                    }
                }
                // These are the IDs ticked on pages other than the visible one.
                // CheckEmployeeId_CheckBox has already taken the visible page's IDs out of this
                // string.
                foreach (string value in strvalues)
                {
                    for (i = 0; i < rowCount; i++)
                    {
                        if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == value)
                        {
                            emp_Id = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                            emp_CodeId = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                            empName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                            empDateofJoining = Convert.ToDateTime(ds.Tables[0].Rows[i]["DateOfJoining"]).ToString("yyyy/MM/dd");
                            LevelId = ds.Tables[0].Rows[i]["LevelID"].ToString();
                            obj.InsertEmpDetails(emp_Id, emp_CodeId, empName.Replace("'", "''"), loginEmployeeId, empDateofJoining, Convert.ToInt32(LevelId));
                            count++;
                        }
                    }
                }
            }
        }
        else
        {

            foreach (GridViewRow gr in grv_Shift.Rows)
            {
                chk_level = (CheckBox)gr.Cells[0].FindControl("deletethis");
                if (chk_level.Checked)
                {
                    string text = ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();
                    for (i = 0; i < rowCount; i++)
                    {
                        if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == text)
                        {
                            emp_Id = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                            emp_CodeId = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                            empName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                            empDateofJoining = Convert.ToDateTime(ds.Tables[0].Rows[i]["DateOfJoining"]).ToString("yyyy/MM/dd");
                            LevelId = ds.Tables[0].Rows[i]["LevelID"].ToString();
                            obj.InsertEmpDetails(emp_Id, emp_CodeId, empName.Replace("'", "''"), loginEmployeeId, empDateofJoining, Convert.ToInt32(LevelId));
                            count++;
                        }
                    }
                }
            }
            // This loop inserts the session IDs the same way as above but does not add to count.
            foreach (string value in strvalues)
            {
                for (i = 0; i < rowCount; i++)
                {
                    if (ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString() == value)
                    {
                        emp_Id = Convert.ToInt32(ds.Tables[0].Rows[i]["Employee_Id"].ToString());
                        emp_CodeId = ds.Tables[0].Rows[i]["Employee_Code_Id"].ToString();
                        empName = ds.Tables[0].Rows[i]["Employee Name"].ToString();
                        empDateofJoining = Convert.ToDateTime(ds.Tables[0].Rows[i]["DateOfJoining"]).ToString("yyyy/MM/dd");
                        LevelId = ds.Tables[0].Rows[i]["LevelID"].ToString();
                        obj.InsertEmpDetails(emp_Id, emp_CodeId, empName.Replace("'", "''"), loginEmployeeId, empDateofJoining, Convert.ToInt32(LevelId));
                    }
                }
            }
        }

        // Both session values are typed as object, so == compares references, not string contents.
        // When it holds and nothing was inserted, the stored policy is cleared.
        if (Session["GPLeavePolicy"] == Session["OldLeavePolicy"])
        {
            if (count == 0)
            {
                this.Session["GPLeavePolicy"] = null;
            }
        }
    }
    /// <summary>
    /// Starts a new search. It clears the select-all flag and the saved IDs, and moves the pending
    /// parentLevelId into currentSession before clearing it. It then stores the policy name, or
    /// null when the item text is "-Select-".
    /// </summary>
    protected void butGo_Click(object sender, EventArgs e)
    {
        Session["SelectAllStatus"] = "False";
        Session["EmployeeIds"] = "";
        Session["currentSession"] = Session["parentLevelId"];       
        if (ddlLeavePolicy.SelectedItem.Text != "-Select-")
        { Session["GPLeavePolicy"] = ddlLeavePolicy.SelectedItem.Text.ToString(); }
        else
        {
            Session["GPLeavePolicy"] = null;
        }
         
        Session["parentLevelId"] = null;

        // PolicyDataBind sets checkLevel and checkRecordExists, and the three branches below
        // depend on them.
        PolicyDataBind();
        if (checkLevel)
        {          
            return;
        }
        else if (checkRecordExists)
        {
            btn_done1.Visible = true;
        }
        else
        {
            btn_done1.Visible = false;            
            string strScript1 = "<script language='javascript'>";
            strScript1 = strScript1 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript1 = strScript1 + "</script>";
            Page.RegisterStartupScript("Display Message ShiftAllocationAdd", strScript1);

            divShift.Visible = false;
        }
    } 
    /// <summary>
    /// Fills button, label and grid header texts from resources. The grid columns are addressed by
    /// index 1 to 3, so the column order in the markup must match.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        butGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_done1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);

        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_Shift.Columns[3].HeaderText = rm.GetString("EmployeeMaster_DateOfJoining", ci);
        lblLeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);       
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);       
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblFilter.Text= rm.GetString("lblFilter", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

    }

    //when check all checkbox box is checked
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        // When the header is ticked, the session gets the IDs of filtered employees that are not
        // on the visible page, and the visible rows are ticked directly. When the header is
        // cleared, the session is emptied.
        CheckBox chkAll = new CheckBox();
        chkAll = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");
        string result = string.Empty;
        if (chkAll.Checked)
        {
            result = GetEmployeeIdsInOtherPagesOfGrid();
            // If the other-page list is empty but the session already has IDs, the session keeps
            // its old value.
            if (Session["EmployeeIds"].ToString() == "")
            {
                Session["EmployeeIds"] = result;
            }
            else
            {
                if (result != "")
                {
                    Session["EmployeeIds"] = result;
                }
            }


        }
        else
        {
            Session["EmployeeIds"] = string.Empty;
        }

        // Every visible row takes the sender's checked state.
        foreach (GridViewRow row in grv_Shift.Rows)
        {
            chkAll = (CheckBox)row.Cells[0].FindControl("deletethis");
            chkAll.Checked = ((CheckBox)sender).Checked;
        }
    }

    //to set check all checkbox

    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        string result = string.Empty;
        // This local count shadows the class field of the same name.
        int count = 0;
        int page_size = grv_Shift.PageSize;
        int page_count = grv_Shift.PageCount;

        bool mismatch = false;

        CheckBox chk_level = new CheckBox();
        CheckBox chkAll = new CheckBox();
        chkAll = (CheckBox)grv_Shift.HeaderRow.Cells[0].FindControl("checkall");

        if (((CheckBox)sender).Checked)
        {
            foreach (GridViewRow gr in grv_Shift.Rows)
            {
                chk_level = (CheckBox)gr.Cells[0].FindControl("deletethis");
                if (chk_level.Checked)
                    count++;
            }

            // Equal only when the whole filtered set is visible and every row is ticked.
            if (Convert.ToInt32(Session["TotalEmployees"].ToString()) == count)
            {
                chkAll.Checked = true;
            }
            else if (count > 0 && Convert.ToInt32(Session["TotalEmployees"].ToString()) > count && Convert.ToInt32(Session["TotalEmployees"].ToString()) > page_size)
            {

                // A full page ticked is not enough on its own: the IDs saved from other pages must
                // also cover every employee not shown.
                if (count == page_size)
                {

                    if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                    {
                        result = GetEmployeeIdsInOtherPagesOfGrid();
                        char[] tokens = new Char[] { ',' };
                        string[] employeeIds = Session["EmployeeIds"].ToString().Split(tokens);
                        string[] result_add = result.Split(tokens);
                        // Both lists are sorted so that an element-by-element comparison ignores
                        // order. mismatch ends true only when the lengths are equal and every pair
                        // matches.
                        Array.Sort(employeeIds);
                        Array.Sort(result_add);

                        if (employeeIds.Length == result_add.Length)
                        {
                            for (int i = 0; i < result_add.Length; i++)
                            {

                                if (employeeIds[i] != result_add[i])
                                {
                                    mismatch = false;
                                    break;

                                }
                                else
                                {
                                    mismatch = true;
                                }
                            }
                        }

                        if (mismatch)
                        {
                            chkAll.Checked = true;
                        }
                    }
                }

                else if (grv_Shift.PageIndex == page_count - 1)
                {
                    // The last page holds the remainder. For example, with 23 employees, a page
                    // size of 10 and 3 pages, it shows 23 - 10 * 2 = 3 rows, so all 3 must be
                    // ticked.
                    int new_count = Convert.ToInt32(Session["TotalEmployees"].ToString()) - (page_size * (page_count - 1));
                    if (count == new_count)
                    {

                        if (Session["EmployeeIds"] != null || Session["EmployeeIds"].ToString() != string.Empty)
                        {
                            result = GetEmployeeIdsInOtherPagesOfGrid();
                            char[] tokens = new Char[] { ',' };
                            string[] employeeIds = Session["EmployeeIds"].ToString().Split(tokens);
                            string[] result_add = result.Split(tokens);
                            Array.Sort(employeeIds);
                            Array.Sort(result_add);
                            if (employeeIds.Length == result_add.Length)
                            {
                                for (int i = 0; i < result_add.Length; i++)
                                {

                                    if (employeeIds[i] != result_add[i])
                                    {
                                        mismatch = false;
                                        break;
                                    }
                                    else
                                    {
                                        mismatch = true;
                                    }
                                }
                            }

                            if (mismatch)
                            {
                                chkAll.Checked = true;
                            }
                        }
                    }

                }
            }
        }
        else
        {
            // Unticking any row clears select-all.
            chkAll.Checked = false;            
        }
    }
    /// <summary>
    ///  Returns the employee code ids of the filtered employees that are not shown on the current page of the grid
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        // The same filters as PolicyDataBind, including a designation only when its id is
        // positive, so the result matches the rows the grid is paging through.
        LevelID = Convert.ToInt32(Session["currentSession"]);

        Rpt_Common common_rpt = new Rpt_Common();
        string test = "";
        if (LevelID != 0)
            test = common_rpt.getNodes(LevelID, Convert.ToString(this.Session["LevelRights"]));
        string Policy = null;

        if (Session["GPLeavePolicy"] != null)
        {
            Policy = Session["GPLeavePolicy"].ToString();
        }
        ds = objEmployeeEventData.Select_EmployeeForGroupPolicy(Convert.ToInt32(Session["EmpAutoId"]), test, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToInt32(ddlDesignation.SelectedValue) > 0 ? Convert.ToString(ddlDesignation.SelectedValue) : null, Policy, LevelID, Convert.ToString(txtEmpCodeID.Text), Convert.ToString((txtEmployeeName.Text)));   

        string gridID = string.Empty;
        string result = string.Empty;
        // Each query row is skipped if its code ID is on a visible grid row, and the rest are
        // joined with commas. For example, filtered A,B,C,D with A,B shown gives "C,D".
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool retain = false;
            foreach (GridViewRow gr in grv_Shift.Rows)
            {
                gridID = ((Label)gr.FindControl("lbl_EmpId")).Text.ToString();
                if (gridID == dr["Employee_Code_Id"].ToString())
                {
                    retain = true;
                    break;
                }
            }

            if (retain)
            {
                continue;
            }

            if (result == "")
            {
                result = dr["Employee_Code_Id"].ToString();

            }
            else
            {
                result = result + "," + dr["Employee_Code_Id"].ToString();
            }

        }
        return result;
    }    
    /// <summary>
    /// Re-formats each joining date label from its bound text into the pattern held in
    /// Session["MDateFormat"].
    /// </summary>
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {


        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label date = (Label)e.Row.Cells[3].FindControl("lbl_EmpDateOfJoining");
            date.Text = Convert.ToDateTime(date.Text.ToString()).ToString(this.Session["MDateFormat"].ToString());
          
        }
    }  
    //Fill Designation Ddl    
    private void FillDesignation()
    {
        // Binds designations with TitleName as the text and TitleId as the value. No placeholder
        // item is added, so the first designation is selected by default.
        DataSet ds_Designation = new DataSet();
        ds_Designation = objEmployeeEventData.select_CommonDesignation();


        if (ds_Designation != null)
        {
            if (ds_Designation.Tables[0].Rows.Count > 0)
            {
                ddlDesignation.DataSource = ds_Designation;
                ddlDesignation.DataTextField = "TitleName";
                ddlDesignation.DataValueField = "TitleId";
                ddlDesignation.DataBind();
            }
            ds_Designation.Dispose();

            // To set title attributes for Degination ddl
            foreach (ListItem li in ddlDesignation.Items)
            {
                li.Attributes.Add("title", li.Text);
            }
        }
    }
    //Fill Leave Policy
    private void fillLeavePolicyddl()
    {
        DataSet ds_CasualLeave = new DataSet();
        // Binds all leave policies with PolicyName as the text and Policy_Id as the value. A
        // value-"0" item from the "Select" resource is added at the top even when no policy is
        // found.
        ds_CasualLeave = objLeave.SelectAllLeavePolicy(string.Empty);
        if (ds_CasualLeave != null)
        {
            if (ds_CasualLeave.Tables[0].Rows.Count > 0)
            {
                ddlLeavePolicy.DataSource = ds_CasualLeave;
                ddlLeavePolicy.DataTextField = "PolicyName";
                ddlLeavePolicy.DataValueField = "Policy_Id";
                ddlLeavePolicy.DataBind();
            }
            ListItem li = new ListItem();
            li.Value = "0";
            li.Text = rm.GetString("Select", ci);
            // The placeholder goes in after DataBind, because binding would otherwise replace it,
            // and PolicyDataBind checks for its value "0".
            ddlLeavePolicy.Items.Insert(0, li);

            ds_CasualLeave.Dispose();

            // To set title attributes for Leave Policy ddl
            foreach (ListItem li1 in ddlLeavePolicy.Items)
            {
                li1.Attributes.Add("title", li1.Text);
            }
         
        }
    }    
}
