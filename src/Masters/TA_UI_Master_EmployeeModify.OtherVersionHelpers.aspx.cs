/*
 * Fills the employee edit form's drop-down lists from data-layer datasets, moves stored values
 * into the form's check boxes and radio buttons and reads them back as codes or 0/1 flags, and
 * saves spouse, children and leave-policy rows taken from hidden fields. Each Bind method reads
 * the first table of a returned DataSet, binds one list (two for reporting persons) and then gives
 * every item a title equal to its text. The save methods parse hidden-field strings made of
 * '*'-separated records whose fields are ','-separated, then call employeeData for each record.
 * SaveLeavePolicies also depends on the page fields dt, flag, provEmpId, ppSCode and
 * sDateSeparator, on the session value stored under sDateSeparator, and it sets flgdt when the
 * date ranges fail to check.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI;
using DevExpress.Web;
using System.IO;
using DevExpress.Data;
using DevExpress.Data.Helpers;
using BusinessAccessLayer;
using System.Drawing.Text;
using Base;

public partial class Masters_TA_UI_Master_EmployeeModify : BasePage
{

    /// <summary>
    /// Binds the reporting-to list and the leave-sanctioning list from the same dataset, showing
    /// the long name and posting the employee id. When the call returns null or the first table has
    /// no rows, neither list is rebound and any items already in them stay. The first table must
    /// exist, because Tables[0] is read without checking the table count.
    /// </summary>
    void BindReportingPersons(int ID)
    {
        DataSet PersonDs = new DataSet();
        PersonDs = employeeData.SelectReportingPerson(ID);
        if (PersonDs != null)
        {
            if (PersonDs.Tables[0].Rows.Count > 0)
            {
                ddl_ReportingTo.DataSource = (DataSet)PersonDs;
                ddl_ReportingTo.DataTextField = "ENTITY_NAME_LONG_DESC";
                ddl_ReportingTo.DataValueField = "EMP_ID";
                ddl_ReportingTo.DataBind();

                ddl_LeaveSancAuthority.DataSource = (DataSet)PersonDs;
                ddl_LeaveSancAuthority.DataTextField = "ENTITY_NAME_LONG_DESC";
                ddl_LeaveSancAuthority.DataValueField = "EMP_ID";
                ddl_LeaveSancAuthority.DataBind();
            }
            // DataBind has already copied the rows into list items, so the dataset can be disposed
            // here.
            PersonDs.Dispose();
        }

        // These loops run even when nothing was bound, so items left over from an earlier binding
        // also get their tooltip.
        foreach (ListItem li in ddl_ReportingTo.Items)
        {
            // The title attribute is rendered on the option element and shows the item's text on
            // hover.
            li.Attributes.Add("title", li.Text);
        }

        foreach (ListItem li in ddl_LeaveSancAuthority.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// This method and BindCommonDesignations both fill ddl_Designation with the same text and
    /// value fields, so the one called last decides the items. An empty result keeps whatever the
    /// list already held.
    /// </summary>
    void BindDesignations(int ID)
    {
        DataSet designationDs = new DataSet();
        designationDs = employeeData.select_Designationdetails(ID);
        if (designationDs != null)
        {
            if (designationDs.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = (DataSet)designationDs;
                ddl_Designation.DataTextField = "DESIG_NAME";
                ddl_Designation.DataValueField = "DESIG_CODE";
                ddl_Designation.DataBind();
            }
            designationDs.Dispose();
        }

        foreach (ListItem li in ddl_Designation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    void BindCommonDesignations()
    {
        DataSet designationDs = new DataSet();
        designationDs = employeeData.select_CommonDesignation();
        if (designationDs != null)
        {
            if (designationDs.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = (DataSet)designationDs;
                ddl_Designation.DataTextField = "DESIG_NAME";
                ddl_Designation.DataValueField = "DESIG_CODE";
                ddl_Designation.DataBind();
            }
            designationDs.Dispose();
        }

        foreach (ListItem li in ddl_Designation.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Binds the states returned for the given ID. An empty result leaves the previous states in
    /// place, so a changed ID with no states does not clear the list.
    /// </summary>
    void BindStates(int ID)
    {
        DataSet StateDs = new DataSet();
        StateDs = employeeData.SelectStates(ID);
        if (StateDs != null)
        {
            if (StateDs.Tables[0].Rows.Count > 0)
            {
                ddl_State.DataSource = (DataSet)StateDs;
                ddl_State.DataTextField = "DISP_TEXT_PER";
                ddl_State.DataValueField = "CODE";
                ddl_State.DataBind();
            }
            StateDs.Dispose();
        }

        foreach (ListItem li in ddl_State.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Binds cities the same way as BindStates. When the new ID returns no cities, the cities bound
    /// for an earlier ID remain in the list.
    /// </summary>
    void BindCities(int ID)
    {
        DataSet CityDs = new DataSet();
        CityDs = employeeData.SelectCities(ID);
        if (CityDs != null)
        {
            if (CityDs.Tables[0].Rows.Count > 0)
            {
                ddl_City.DataSource = (DataSet)CityDs;
                ddl_City.DataTextField = "DISP_TEXT_PER";
                ddl_City.DataValueField = "CODE";
                ddl_City.DataBind();
            }
            CityDs.Dispose();
        }


        foreach (ListItem li in ddl_City.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Copies val straight onto the ESI check box, so false clears a box that was ticked earlier.
    /// </summary>
    void SetEligibleEsi(bool val)
    {
        if (val == true)
        {
            chk_EligibleESI.Checked = true;
        }
        else
        {
            chk_EligibleESI.Checked = false;
        }
    }

    void SetEligiblePf(bool val)
    {
        if (val == true)
        {
            chk_EligiblePF.Checked = true;
        }
        else
        {
            chk_EligiblePF.Checked = false;
        }
    }

    void SetReportsExcluded(bool val)
    {
        if (val == true)
        {
            chk_ReportsExcl.Checked = true;
        }
        else
        {
            chk_ReportsExcl.Checked = false;
        }
    }

    /// <summary>
    /// Only "M" or "F" checks a button. Any other value, including null or "", leaves both buttons
    /// as they were. No branch clears the opposite button.
    /// </summary>
    void SetGender(string val)
    {
        if (val == "M")
        {
            rbtn_Male.Checked = true;
        }

        if (val == "F")
        {
            rbtn_Female.Checked = true;
        }
    }

    /// <summary>
    /// Only "S" or "M" checks a button. Any other value changes nothing, and neither branch
    /// unchecks the other button.
    /// </summary>
    void SetMaritalStatus(string val)
    {
        if (val == "S")
        {
            rbtn_Single.Checked = true;
        }

        if (val == "M")
        {
            rbtn_Married.Checked = true;
        }
    }

    void SetOutdoorEmployee(bool val)
    {
        if (val == true)
        {
            chk_OutdoorEmployee.Checked = true;
        }
        else
        {
            chk_OutdoorEmployee.Checked = false;
        }
    }

    /// <summary>
    /// Ticks or clears the OT box from val, then recomputes the combined box from both OT and
    /// comp-off.
    /// </summary>
    void SetOvertimeEligible(bool val)
    {
        if (val == true)
        {
            chk_OTEligible.Checked = true;
        }
        else
        {
            chk_OTEligible.Checked = false;
        }

        // This line reads chk_CompOffEligible as it stands now. SetCompOffEligible must therefore
        // run first, or the combined box is computed from a stale comp-off state.
        chk_CompOffAndOT.Checked = chk_CompOffEligible.Checked && chk_OTEligible.Checked;
    }

    void SetCompOffEligible(bool val)
    {
        if (val == true)
        {
            chk_CompOffEligible.Checked = true;
        }
        else
        {
            chk_CompOffEligible.Checked = false;
        }
    }

    /// <summary>
    /// Checks exactly one button of the pair and never unchecks the other one in code.
    /// </summary>
    void SetActiveStatus(bool val)
    {
        if (val == true)
        {
            rbtn_Active.Checked = true;
        }
        else
        {
            rbtn_Inactive.Checked = true;
        }
    }

    /// <summary>
    /// Like SetActiveStatus, this sets only the chosen button of the yes/no pair.
    /// </summary>
    void SetHostelStatus(bool val)
    {
        if (val == true)
        {
            rbtn_HostelYes.Checked = true;
        }
        else
        {
            rbtn_HostelNo.Checked = true;
        }
    }

    /// <summary>
    /// Returns "S" or "M", or "" when neither button is checked. If both were checked, the later
    /// test wins and the result is "M".
    /// </summary>
    string GetSelectedMaritalStatus(RadioButton singleButton, RadioButton marriedButton)
    {
        string Marital = "";

        if (singleButton.Checked)
        {
            Marital = "S";
        }

        if (marriedButton.Checked)
        {
            Marital = "M";
        }

        return Marital;
    }

    /// <summary>
    /// Returns "M" or "F", or "" when neither is checked. The female test runs last, so it wins if
    /// both buttons are checked.
    /// </summary>
    string GetSelectedGender(RadioButton maleButton, RadioButton femaleButton)
    {
        string Gender = "";

        if (maleButton.Checked)
        {
            Gender = "M";
        }

        if (femaleButton.Checked)
        {
            Gender = "F";
        }

        return Gender;
    }

    /// <summary>
    /// Returns 1 or 0. It defaults to 1 when neither button is checked, and the inactive test runs
    /// last, so it wins if both are.
    /// </summary>
    int GetActiveFlag(RadioButton activeButton, RadioButton inactiveButton)
    {
        int activeemp=1;

        if (activeButton.Checked)
        {
            activeemp = 1;
        }

        if (inactiveButton.Checked)
        {
            activeemp = 0;
        }

        return activeemp;
    }

    /// <summary>
    /// Returns true when neither button is checked. If both are checked, the no button wins because
    /// it is tested last.
    /// </summary>
    bool GetRadioBoolean(RadioButton yesButton, RadioButton noButton)
    {
        bool Hostel = true;

        if (yesButton.Checked)
        {
            Hostel = true;
        }

        if (noButton.Checked)
        {
            Hostel = false;
        }

        return Hostel;

    }

    /// <summary>
    /// Returns 1 for checked and 0 for unchecked. The two tests are exhaustive, so the starting
    /// value of 1 is always overwritten.
    /// </summary>
    int ConvertCheckedToBit(CheckBox checkBox)
    {
        int activeODemp = 1;

        if (checkBox.Checked)
        {
            activeODemp = 1;
        }

        if (!checkBox.Checked)
        {
            activeODemp = 0;
        }

        return activeODemp;
    }

    /// <summary>
    /// This method and the four after it share one rule: a checked box gives 1 and an unchecked box
    /// gives 0.
    /// </summary>
    int ConvertCheckedToFlag(CheckBox checkBox)
    {
        int activeCompoff = 0;

        if (checkBox.Checked)
        {
            activeCompoff = 1;
        }

        return activeCompoff;
    }

    int ConvertCheckedToInt(CheckBox checkBox)
    {
        int activeOT = 0;

        if (checkBox.Checked)
        {
            activeOT = 1;
        }

        return activeOT;
    }

    int ConvertCheckedToValue(CheckBox checkBox)
    {
        int activeCompoffOT = 0;

        if (checkBox.Checked)
        {
            activeCompoffOT = 1;
        }

        return activeCompoffOT;
    }

    int ConvertCheckedToNumber(CheckBox checkBox)
    {
        int activePF = 0;

        if (checkBox.Checked)
        {
            activePF = 1;
        }

        return activePF;
    }

    int ConvertCheckedToCount(CheckBox checkBox)
    {
        int activeEST = 0;

        if (checkBox.Checked)
        {
            activeEST = 1;
        }

        return activeEST;
    }

    /// <summary>
    /// Reads the whole file at sPath into memory. The size comes from FileInfo before the stream
    /// opens, and FileMode.Open throws if the file does not exist. If the file shrinks in between,
    /// ReadBytes returns a shorter array.
    /// </summary>
    byte[] ReadFileBytes(string sPath)
    {
        //Initialize byte array with a null value initially.
        byte[] data = null;

        //Use FileInfo object to get file size.
        long numBytes = new FileInfo(sPath).Length;

        //Open FileStream to read file
        FileStream fStream = new FileStream(sPath, FileMode.Open);

        //Use BinaryReader to read file stream into byte array.
        BinaryReader br = new BinaryReader(fStream);

        //When you use BinaryReader, you need to pass it the number of bytes from the source file you want to read.
        data = br.ReadBytes((int)numBytes);
        // The stream is closed only after a successful read. The BinaryReader is left open and is
        // not closed separately.
        fStream.Close();
        return data;
    }

    /// <summary>
    /// Binds user groups with the short description as text and the entity code as value. An empty
    /// result keeps the existing items.
    /// </summary>
    void BindUserGroups()
    {
        DataSet grpDs = new DataSet();
        grpDs = employeeData.select_Usergroupdetails();
        if (grpDs != null)
        {
            if (grpDs.Tables[0].Rows.Count > 0)
            {
                ddl_UserGroup.DataSource = (DataSet)grpDs;
                ddl_UserGroup.DataTextField = "ENTITY_NAME_SHORT_DESC";
                ddl_UserGroup.DataValueField = "ENTITY_CODE";
                ddl_UserGroup.DataBind();
            }
            grpDs.Dispose();
        }

        foreach (ListItem li in ddl_UserGroup.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Binds every route the transport layer returns for an empty employee id, using route name as
    /// text and route id as value.
    /// </summary>
    void BindBusRoutes()
    {
        DataSet grpDs = new DataSet();
        string strCheckEmpId = string.Empty;
        grpDs = transportData.SelectTransportationRouteDetails(strCheckEmpId);
        if (grpDs != null)
        {
            if (grpDs.Tables[0].Rows.Count > 0)
            {
                ddl_BusRouteNo.DataSource = (DataSet)grpDs;
                ddl_BusRouteNo.DataTextField = "ROUTE_NAME";
                ddl_BusRouteNo.DataValueField = "ROUTE_ID";
                ddl_BusRouteNo.DataBind();
            }
            grpDs.Dispose();
        }

        foreach (ListItem li in ddl_BusRouteNo.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Binds countries the same way as states and cities: display text from DISP_TEXT_PER and value
    /// from CODE.
    /// </summary>
    void BindCountries()
    {
        DataSet CountryDs = new DataSet();
        CountryDs = employeeData.SelectCountries();
        if (CountryDs != null)
        {
            if (CountryDs.Tables[0].Rows.Count > 0)
            {
                ddl_Country.DataSource = (DataSet)CountryDs;
                ddl_Country.DataTextField = "DISP_TEXT_PER";
                ddl_Country.DataValueField = "CODE";
                ddl_Country.DataBind();
            }
            CountryDs.Dispose();
        }

        foreach (ListItem li in ddl_Country.Items)
        {
            li.Attributes.Add("title", li.Text);
        }

    }

    /// <summary>
    /// The category, type and religion lists must each have a selected item with an integer value
    /// before this runs. Otherwise SelectedItem is null or Convert.ToInt32 throws. The genderFilter
    /// field is passed through unchanged.
    /// </summary>
    void BindLeavePolicies()
    {
        DataSet LeavePoliDs = new DataSet();
        // The lookup goes through objETD, not employeeData, so that object must be ready at this
        // point.
        LeavePoliDs = objETD.SelectLeavePolicyDetailsBasedOnFilter(Convert.ToInt32(ddlEmpCatagory.SelectedItem.Value), Convert.ToInt32(ddlEmpType.SelectedItem.Value), genderFilter, Convert.ToInt32(ddlReligion.SelectedItem.Value));
        if (LeavePoliDs != null)
        {
            if (LeavePoliDs.Tables[0].Rows.Count > 0)
            {
                ddl_LeavePolicy.DataSource = (DataSet)LeavePoliDs;
                ddl_LeavePolicy.DataTextField = "POLICY_NAME";
                ddl_LeavePolicy.DataValueField = "POLICY_CODE";
                ddl_LeavePolicy.DataBind();
            }
            LeavePoliDs.Dispose();
        }

        foreach (ListItem li in ddl_LeavePolicy.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    /// <summary>
    /// Expects hid_Spouse to hold records like "X,D1*Y,D2": the first field is a name and the
    /// second a date. Every record must have at least two fields, or strde1[1] throws. An empty
    /// string inserts nothing.
    /// </summary>
    void SaveSpouseDetails(int ID)
    {
        string strSpouse = hid_Spouse.Value;
        if (strSpouse != "")
        {
            char[] splitter = { ',' };
            char[] splitters = { '*' };
            int childrencount = 0;
            string[] strde1 = new string[childrencount];
            string[] split = strSpouse.Split(splitters);
            foreach (string s1 in split)
            {
                strde1 = s1.Split(splitter);
                // The date is converted with sDateSeparator itself. SaveLeavePolicies instead uses
                // the session value stored under that key.
                employeeData.InsertSpouseDetails(ID, strde1[0], xconversion.DateConvertion(sDateSeparator, strde1[1]), flag);
            }
        }
    }

    /// <summary>
    /// Uses the same "name,date*name,date" format and the same rules as SaveSpouseDetails. One
    /// InsertChildrenDetails call is made for each '*'-separated record.
    /// </summary>
    void SaveChildrenDetails(int ID)
    {
        string strChild = hid_Children.Value;
        if (strChild != "")
        {
            char[] splitter = { ',' };
            char[] splitters = { '*' };
            int childrencount = 0;
            string[] strde1 = new string[childrencount];
            string[] split = strChild.Split(splitters);
            foreach (string s1 in split)
            {
                strde1 = s1.Split(splitter);
                employeeData.InsertChildrenDetails(ID, strde1[0], xconversion.DateConvertion(sDateSeparator, strde1[1]), flag);
            }
        }
    }

    /// <summary>
    /// Saves the leave policies posted in hdf_Policy, with records "from,to,policyCode" joined by
    /// '*'. It checks that the ranges follow each other, removes the employee's existing policies,
    /// inserts each new policy with leave-type details from dt, then writes or deletes year-closure
    /// rows. An empty or "0" field deletes the policies instead.
    /// </summary>
    void SaveLeavePolicies(int ID)
    {
        bool maxdaysgreaterminus1 = false;
        string save = hdf_Policy.Value;

        if (save != "" & save != "0")
        {
            char[] splitter = { ',' };
            char[] splitters = { '*' };
            string[] value = new string[] { };
            string[] row = save.Split(splitters);
            // These arrays hold only ten slots, so an eleventh policy record throws
            // IndexOutOfRangeException.
            string[] dtFrmOld = new string[10];
            string[] dtToOld = new string[10];
            for (int i = 0; i < row.Length; i++)
            {
                string[] dates = row[i].Split(splitter);
                // A record with an empty from or to date leaves its slot null, and that null is
                // then read by the range check below.
                if (dates[0] != "" && dates[1] != "")
                {
                    dtFrmOld[i] = dates[0];
                    dtToOld[i] = dates[1];
                }
            }
            for (int i = 0; i < row.Length; i++)
            {
                string strings = row[i];
                // Each line is split.
                value = strings.Split(splitter);

                // Each range must start and end after both the start and the end of the range
                // before it. For example, Jan 1 to Mar 31 followed by Apr 1 to Jun 30 passes, but
                // a second range starting Mar 15 fails.
                if (i > 0)
                {
                    DateTime dtFrmOldConverted = Convert.ToDateTime(xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), dtFrmOld[i - 1]));
                    DateTime dtToOldConverted = Convert.ToDateTime(xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), dtToOld[i - 1]));
                    DateTime dtFrmNewConverted = Convert.ToDateTime(xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), dtFrmOld[i]));
                    DateTime dtToNewConverted = Convert.ToDateTime(xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), dtToOld[i]));
                    if (!(dtFrmNewConverted > dtFrmOldConverted && dtFrmNewConverted > dtToOldConverted && dtToNewConverted > dtFrmOldConverted && dtToNewConverted > dtToOldConverted))
                    {
                        // The method returns before anything is deleted or inserted, so the stored
                        // policies stay unchanged and the caller can check flgdt.
                        flgdt = false;
                        return;
                    }
                }
            }

            // Existing rows are looked up and deleted through provEmpId, while the inserts below
            // use ID. The delete runs once for each pair of existing row and new record, always
            // with the same argument.
            DataSet EmpLP = employeeData.select_EmpLP(provEmpId);
            foreach (DataRow dRow in EmpLP.Tables[0].Rows)
            {
                for (int i = 0; i < row.Length; i++)
                {
                    string strings = row[i];
                    // Each line is split.
                    value = strings.Split(splitter);
                    employeeData.delete_EmployeeLeavePolicy(provEmpId);
                }
            }

            // count starts at 1 and rises once per record, and only inside the dt != null branch.
            // It is appended to the filter below, so the filter changes with the record's
            // position.
            int count = 1;
            for (int i = 0; i < row.Length; i++)
            {
                string strings = row[i];
                // Each line is split.
                value = strings.Split(splitter);
                string dtFrm = xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), value[0]);
                string dtTo = xconversion.DateConvertion(Convert.ToString(Session[sDateSeparator]), value[1]);
                employeeData.InsertLeavePolicy(ID, Convert.ToInt32(value[2]), dtFrm, dtTo, flag);

                // The id of the policy just inserted is looked up by its converted dates and ID.
                // It must be positive before any leave-type details are attached.
                int MaxEmpLeavePolicyID = employeeData.select_MaxEmpLeavepolicyIDUpdated(dtFrm, dtTo, ID);
                if (dt != null)
                {
                    DataRow[] Result = dt.Select(QMM_.DTC_EDLP_LEAVE_POLICY_ID + Convert.ToInt32(count));
                    // With exactly one policy record, year-closure rows are written here. With
                    // several, they are written after the loop from the reloaded details.
                    if (row.Length == 1)
                    {
                        if (dt.Rows.Count > 0)
                        {
                            if (MaxEmpLeavePolicyID > 0)
                            {
                                for (int resCount = 0; resCount < Result.Length; resCount++)
                                {
                                    int LEAVE_TYPE_ID = Convert.ToInt32(Result[resCount][QMM_.DTC_EDLP_ID]);
                                    int LEAVE_TYPE_CODE = Convert.ToInt32(Result[resCount][QMM_.DTC_EDLP_LEAVE_TYPE_ID]);
                                    decimal LEAVE_TYPE_MAX = Convert.ToDecimal(Result[resCount][QMM_.DTC_EDLP_MAX_LEAVES]);
                                    decimal LEAVE_TYPE_CF_LIMIT = Convert.ToDecimal(Result[resCount][QMM_.DTC_EDLP_CFWDLIMIT]);

                                    employeeData.InsertEmpLeavePolicyDetails(ID, MaxEmpLeavePolicyID, LEAVE_TYPE_ID, LEAVE_TYPE_CODE, LEAVE_TYPE_MAX, flag, LEAVE_TYPE_CF_LIMIT);

                                    #region Leave Policy Without Leave Type

                                    // For a single policy, each leave type from
                                    // GetMaxDaysWithoutLeavePolicy whose GetMaxDays exceeds -1
                                    // gets a year-closure row carrying that value. This is
                                    // repeated for every matched dt row.
                                    DataTable dtMaxDaysWithoutLeavePolicy = this.GetMaxDaysWithoutLeavePolicy();
                                    if (dtMaxDaysWithoutLeavePolicy.Rows.Count > 0)
                                    {
                                        for (int ini = 0; ini < dtMaxDaysWithoutLeavePolicy.Rows.Count; ini++)
                                        {
                                            int LeaveTypeCodeWith = Convert.ToInt32(dtMaxDaysWithoutLeavePolicy.Rows[ini][QMM_.DTC_EDLP_LEAVE_TYPE_ID]);

                                            if (Convert.ToDecimal(GetMaxDays(LeaveTypeCodeWith)) > -1)//check for non accrual type
                                            {
                                                employeeData.InsertYearclosure_Modify(ppSCode, ID, LeaveTypeCodeWith, Convert.ToDecimal(GetMaxDays(LeaveTypeCodeWith)), flag);
                                                maxdaysgreaterminus1 = true;
                                            }
                                        }
                                    }
                                    #endregion


                                    // A leave type whose GetMaxDays is -1 or less takes its
                                    // year-closure value from the policy's own maximum instead.
                                    if (Convert.ToDecimal(GetMaxDays(LEAVE_TYPE_CODE)) <= -1)//check for non accrual type
                                    {
                                        employeeData.InsertYearclosure_Modify(ppSCode, ID, LEAVE_TYPE_CODE, LEAVE_TYPE_MAX, flag);
                                        maxdaysgreaterminus1 = false;
                                    }
                                }

                            }

                        }
                        else
                        {
                            #region Leave Policy Without Leave Type

                            // When dt has no rows, the year-closure rows come only from
                            // GetMaxDaysWithoutLeavePolicy, using its max-days column. This path
                            // calls InsertYearclosure, not the _Modify variant.
                            DataTable dtMaxDaysWithoutLeavePolicy = this.GetMaxDaysWithoutLeavePolicy();
                            if (dtMaxDaysWithoutLeavePolicy.Rows.Count > 0)
                            {
                                for (int ini = 0; ini < dtMaxDaysWithoutLeavePolicy.Rows.Count; ini++)
                                {
                                    int LEAVE_TYPE_CODE = Convert.ToInt32(dtMaxDaysWithoutLeavePolicy.Rows[ini][QMM_.DTC_EDLP_LEAVE_TYPE_ID]);
                                    decimal LEAVE_TYPE_MAX = Convert.ToDecimal(dtMaxDaysWithoutLeavePolicy.Rows[ini][QMM_.DTC_EMLD_MAXDAYS]);

                                    employeeData.InsertYearclosure(ppSCode, ID, LEAVE_TYPE_CODE, LEAVE_TYPE_MAX, flag);
                                    maxdaysgreaterminus1 = true;
                                }
                            }
                            #endregion
                        }


                    }
                    else
                    {
                        // With several policy records, only the leave-type details are inserted
                        // for each one here.
                        if (dt.Rows.Count > 0)
                        {
                            if (MaxEmpLeavePolicyID > 0)
                            {
                                for (int resCount = 0; resCount < Result.Length; resCount++)
                                {
                                    int LEAVE_TYPE_ID = Convert.ToInt32(Result[resCount][QMM_.DTC_EDLP_ID]);
                                    int LEAVE_TYPE_CODE = Convert.ToInt32(Result[resCount][QMM_.DTC_EDLP_LEAVE_TYPE_ID]);
                                    decimal LEAVE_TYPE_MAX = Convert.ToDecimal(Result[resCount][QMM_.DTC_EDLP_MAX_LEAVES]);
                                    decimal LEAVE_TYPE_CF_LIMIT = Convert.ToDecimal(Result[resCount][QMM_.DTC_EDLP_CFWDLIMIT]);

                                    employeeData.InsertEmpLeavePolicyDetails(ID, MaxEmpLeavePolicyID, LEAVE_TYPE_ID, LEAVE_TYPE_CODE, LEAVE_TYPE_MAX, flag, LEAVE_TYPE_CF_LIMIT);
                                }
                            }
                        }
                    }
                    count++;
                }
            }

            DataSet EmpDs = new DataSet();
            {
                DataTable dtVal = new DataTable();
                // Reloads the employee's leave-type details after the inserts. The first table is
                // read before the null check below.
                EmpDs = employeeData.select_EmpLeavepolicyDetailsForUpdateYearClosure(ID);
                dtVal = EmpDs.Tables[0];

                if (row.Length != 1)
                {
                    if (dtVal != null)
                    {
                        if (dtVal.Rows.Count > 0)
                        {

                            foreach (DataRow dr in dtVal.Rows)
                            {
                                // For several policies, each reloaded leave type with GetMaxDays
                                // above -1 gets that value. Otherwise its "max" column is used.
                                // maxdaysgreaterminus1 ends up reflecting only the last row.
                                if (Convert.ToDecimal(GetMaxDays(Convert.ToInt32(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]))) > -1)//check for non accrual type
                                {
                                    employeeData.InsertYearclosure_Modify(ppSCode, ID, Convert.ToInt32(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]), Convert.ToDecimal(GetMaxDays(Convert.ToInt32(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]))), flag);
                                    maxdaysgreaterminus1 = true;
                                }
                                else//For Accrual type
                                {
                                    employeeData.InsertYearclosure_Modify(ppSCode, ID, Convert.ToInt32(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]), Convert.ToDecimal(dr["max"]), flag);
                                    maxdaysgreaterminus1 = false;
                                }
                            }
                        }
                    }
                }

                // The flag is false when the last year-closure write used a policy maximum, or
                // when no write set it. For example, a single policy with a null dt leaves it
                // false.
                if (!maxdaysgreaterminus1)
                {
                    string LvTypeCodes = string.Empty;

                    foreach (DataRow dr in dtVal.Rows)
                    {
                        if (LvTypeCodes == string.Empty)
                            LvTypeCodes = Convert.ToString(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]);
                        else
                            LvTypeCodes = LvTypeCodes + "," + Convert.ToString(dr[QMM_.DTC_EDLP_LEAVE_TYPE_ID]);
                    }
                    // The ids are joined with commas; for leave types 3 and 7 the string is "3,7".
                    // An empty table passes an empty string.
                    employeeData.DeleteYearClosureLeaveTypedetails(ID, LvTypeCodes, sUserID, flag);
                }
            }
        }
        else
        {
            // An empty or "0" hidden value removes all of the employee's leave policies through
            // provEmpId.
            employeeData.delete_EmployeeLeavePolicy(provEmpId);
        }
    }
}
