/*
 * Shows one employee's stored record read-only, in tabbed panels, and offers modify, delete,
 * restore and permanent delete actions. Page_Load builds the language resource manager, checks the
 * user group's rights, picks left-to-right or right-to-left stylesheets and reads the employee id
 * from the query string on every request. Only on the first load does it fill the labels through
 * GetEmpDetailsbyID and register client scripts for the photo, spouse and leave-policy panels. The
 * leave-type table is rebuilt on every request. The click handlers rely on rm, ci, intEmpid and
 * EmployeeID, which Page_Load sets before any postback event runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
public partial class Masters_TA_UI_Master_EmployeeView : Base.BasePage
{
    /// <summary>
    /// Data access object behind the details query, the admin count, duplicate-code check, deletes
    /// and leave types. A page instance is created per request, so these field initialisers run
    /// again on every request.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights with the rights row for the current user group; only row 0 of table 0
    /// is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Leave-type table built by LoadLeaveTypes and added to phLeaveTypes. Dynamic controls are not
    /// kept across postbacks, so a fresh table is built on each request.
    /// </summary>
    Table tbLeaveType = new Table();
    DataSet dsLoadLeavetypes = new DataSet();
    /// <summary>
    /// Result of the licence check made near the end of Page_Load; 0 hides the entrance label and
    /// dropdown.
    /// </summary>
    int payrollConfig = 0;
    string strGender = "";
    string strMstatus = "";
    /// <summary>
    /// Session EmpAutoID value, passed as the third argument of every delete_Employees call. It is
    /// not the employee being viewed; that is intEmpid.
    /// </summary>
    int EmployeeID = 0;
    string gstrUserGroupName = string.Empty;

    #region GlobalResourceObiects
    /// <summary>
    /// Built in Page_Load from the session language name. Every label, button and alert string in
    /// this class is looked up through it, so it must exist before LoadStrings or any handler that
    /// shows a message.
    /// </summary>
    System.Resources.ResourceManager rm;
    /// <summary>
    /// Culture of the current request thread, passed to every GetString call so the resource lookup
    /// follows it.
    /// </summary>
    System.Globalization.CultureInfo ci;
    #endregion
    /// <summary>
    /// Id of the employee being viewed, read from the Emp_Id query value on every request,
    /// postbacks included, so the handlers act on the same record. A missing value converts to 0; a
    /// non-numeric one throws.
    /// </summary>
    int intEmpid;
    /// <summary>
    /// To declare Global DateFormat Variable
    /// </summary>
    string gstrDateFormat;
    /// <summary>
    /// To Declare OutDoorEmployee check variable
    /// </summary>
    bool blOutdoorEmployee;
    /// <summary>
    /// To Declare OTEligible Check variable
    /// </summary>
    bool blOTeligible;
    /// <summary>
    /// To Declare Compensation Eligiable Check variable
    /// </summary>
    bool blCOffeligible;
    /// <summary>
    /// To Declare  Employee Active or Inactive Check variable
    /// </summary>
    bool blActiveness;
    /// <summary>
    /// To Declare Hostel Worker Check variable
    /// </summary>
    bool blHostelWorker;
    /// <summary>
    /// To Declare ESI Check Variable
    /// </summary>
    bool blESI;
    /// <summary>
    /// To Declare PF Check Variable
    /// </summary>
    bool blPF;
    /// <summary>
    /// To Declare Exclude Report Check variable
    /// </summary>
    bool blExRep;

    /// <summary>
    /// Runs before any button click handler, so the fields the handlers use are already set when
    /// they run.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // SET THIS PAGE AS CURRENTLY VISITED PAGE BY THE USER, SO THAT INCASE USER CHANGES THE THEME,
        // HE WILL BE REDIRECTED TO THIS CURSOR POINTED PAGE AFTER THE POST BACK.
        Session["ModeToDisplay"] = "1";
        // The base page load runs after ModeToDisplay is set to "1". The delete and restore
        // handlers clear that session key before sending the user back to the list.
        base.Page_Load(sender, e);
        // Session language name, used as the resource base name here and again in loadcss; loadcss
        // also compares it to pick the stylesheets.
        string strSessionValue = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strSessionValue, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Must follow the creation of rm, because every label text comes from it.
        LoadStrings(ci);
        // Session value converts to 0 when the key is absent.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // If the group lacks the view right, UserRights redirects. A single-argument
        // Response.Redirect ends the request, so nothing below runs in that case.
        UserRights();
        loadcss();
        intEmpid = Convert.ToInt32(Request.QueryString["Emp_Id"]);
        // A positive count marks the viewed employee as one that must not be deleted. The same
        // count is repeated in the delete handlers at click time.
        int intIsAdmin = objEmployee.CountEmployee(intEmpid);
        //Get Date Format from  Session Variable
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
        // The buttons are disabled but still rendered. Visibility is decided separately below, in
        // UserRights and in GetEmpDetailsbyID.
        if (intIsAdmin > 0)
        {
            btn_RestoreP.Enabled = false;
            btn_RestoreOf.Enabled = false;
            btn_RestoreLP.Enabled = false;
            btn_Restore.Enabled = false;
            btn_PermanentDeleteP.Enabled = false;
            btn_PermanentDeleteOf.Enabled = false;
            btn_PermanentDeleteLP.Enabled = false;
            btn_PermanentDelete.Enabled = false;

            // Employee view delete button disabled when admin employee
            btn_Delete.Enabled = false;
            btn_Delete1.Enabled = false;
            btn_Delete2.Enabled = false;
            btn_Delete3.Enabled = false;
        }
        // NOT TO SHOW RESTORE AND PERMANENT DELETE IF GROUP NAME NOT EQUAL TO SUPERADMIN
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Exact, case-sensitive match, so any other group name, including a differently cased one,
        // hides all eight restore and permanent-delete buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            btn_RestoreP.Visible = false;
            btn_RestoreOf.Visible = false;
            btn_RestoreLP.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDeleteP.Visible = false;
            btn_PermanentDeleteOf.Visible = false;
            btn_PermanentDeleteLP.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        // Puts the initial focus on the Official tab header and removes the browser focus outline
        // around it.
        btn_Official_blur.Focus();
        btn_Official_blur.Style.Add("outline", "none");
        // TO ASSIGN CONFIRMATIOIN MESSAGE TO THE DELETE BUTTON.
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        // Each of the four panels has its own delete button with the same prompt. Returning false
        // from confirm cancels the postback, so btn_Delete_Click runs only after the user accepts.
        btn_Delete1.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        btn_Delete2.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        btn_Delete3.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')");
        // The work in this block is done on first load only. Label texts and OnClientClick values
        // set here are carried through view state on postbacks.
        if (!this.Page.IsPostBack)
        {
            // TO GET MENU NAME AND SET THAT TO HEADER ''MASTER''.

            objClassCommon.menu("EmployeeMaster", "18");
            // TO GET DETAILS OF THE EMPLOYEE AND FILL THE TEXTBOX.
            GetEmpDetailsbyID(intEmpid);
            // Re-registered in btn_Delete_Click when deletion is refused, because this block does
            // not run on postback.
            this.Page.RegisterStartupScript("divshow", "<script>div_show();</script>");
            // TO SHOW PHOTO UPLOAD CONTROL AND DATA CORRESPONDING TO THAT  IN A DIV.
            this.Page.RegisterStartupScript("upload", "<script>ajaxfunctionView(" + intEmpid + ");</script>");
            this.Page.RegisterStartupScript("spouse", "<script>ajaxfunctionView_spouse(" + intEmpid + ");</script>");
            // The two localised strings are the messages the client function shows when no leave
            // policy is found and when retrieving the details fails.
            this.Page.RegisterStartupScript("Employee_LeavePolicy", "<script>ajaxLeavePolicyView(" + intEmpid + ",'" + rm.GetString("Alert_NoDetailsfoundinEmpLeavePolicyView", ci) + "','" + rm.GetString("Alert_Errorinretrivingdetails", ci) + "');</script>");
            // Confirmation Message content Restore and Permanent Delete
            btn_RestoreP.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDeleteP.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            btn_RestoreOf.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDeleteOf.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            btn_RestoreLP.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDeleteLP.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
        }


        // The three licence checks run on every request and are not kept in view state.
        int iLicensePageID = 0;
        int iLicensePageID1 = 0;
        int iLicensePageID2 = 0;

        //CHeck for Night Shift Policy page exists in license
        iLicensePageID = objClassCommon.CheckPageExistsInLicense(97);

        //CHeck for Shift Rotation Policy page exists in license
        iLicensePageID1 = objClassCommon.CheckPageExistsInLicense(248);

        //CHeck for Platinum Shift Policy page exists in license
        iLicensePageID2 = objClassCommon.CheckPageExistsInLicense(98);
        // trStatus is hidden only when none of the three policy pages is licensed. For example,
        // results 0, 5, 0 keep it shown.
        if (iLicensePageID == 0 && iLicensePageID1 == 0 && iLicensePageID2 == 0)
        {
            trStatus.Style.Add("display", "none");
        }

        // The leave table is built only when the Demo session value exists and is neither
        // "Express" nor "Standard". A null value skips it. The Express check inside LoadLeaveTypes
        // therefore always passes on this path.
        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express" && Convert.ToString(Session["Demo"]) != "Standard")
        {
            // Called outside the first-load block because the dynamic table must be recreated on
            // every request to appear on postbacks.
            LoadLeaveTypes();
        }

        //Check PayrollConfiguration exixts 
        payrollConfig = objClassCommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 0)	//license not exists
        {
            // Both the caption div and the dropdown div are hidden, so no empty label is left
            // behind.
            divlblEntrance.Style.Add("display", "none");
            divddlEntrance.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// To Get Existing Employee Details to For Modify 
    /// </summary>
    /// <param name="Empid">Employee Id</param>
    private void GetEmpDetailsbyID(int Empid)
    {
        DataSet objDataset = new DataSet();
        // Only table 0 row 0 of the result is read; extra rows are ignored.
        objDataset = objEmployee.Select_EmployeeDetailsbyId(Empid);
        // A null result or an empty first table skips every label. Only the final CompOff line
        // then runs, and it shows "No" because both flags stay false.
        if (objDataset != null && objDataset.Tables[0].Rows.Count > 0)
        {

            // TO BIND AND DISPLAY DETAILS OF THE EMPLOYEE BY Employee ID
            // FOR SELECTION IN DROP DOWN.
            if (objDataset.Tables[0].Rows[0]["Employee_FirstName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_FirstName"]) != "")
            {
                lbl_EmpFirstName.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_FirstName"]));
            }
            if (objDataset.Tables[0].Rows[0]["Employee_MiddleName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_MiddleName"]) != "")
            {
                lbl_EmpMiddleName.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_MiddleName"]));
            }
            if (objDataset.Tables[0].Rows[0]["Employee_LastName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_LastName"]) != "")
            {
                lbl_EmpLastName.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_LastName"]));
            }
            if (objDataset.Tables[0].Rows[0]["Father_name"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Father_name"]) != "")
            {
                lbl_FatherName.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Father_name"]));
            }
            if (objDataset.Tables[0].Rows[0]["Mother_name"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Mother_name"]) != "")
            {
                lbl_Mothername.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Mother_name"]));
            }
            // Placeholders filled only when the matching column has a value. DBTTOB is reused for
            // the passport and visa expiry dates further down.
            DateTime DBTTOB = new DateTime();
            DateTime DBTTOBRecord = new DateTime();
            DateTime DBTTOAnniversary = new DateTime();
            DateTime DBTTOtransport = new DateTime();
            if (objDataset.Tables[0].Rows[0]["DateofBirth"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["DateofBirth"]) != "")
            {
                // Date columns are parsed with Convert.ToDateTime and shown in the session date
                // format. For example, with format "dd/MM/yyyy" a birth date of 5 March 1990 shows
                // as 05/03/1990.
                DBTTOB = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["DateofBirth"]);
                // To Format the Date according to session variable
                lbl_dob.Text = DBTTOB.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["DateofBirth_Record"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["DateofBirth_Record"]) != "")
            {
                DBTTOBRecord = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["DateofBirth_Record"]);
                lbl_dobRecord.Text = DBTTOBRecord.ToString(Convert.ToString(Session["MDateFormat"])); ;
            }
            if (objDataset.Tables[0].Rows[0]["Blood_Group"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Blood_Group"]) != "")
            {
                lbl_BloodGroup.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Blood_Group"]));
            }

            if (objDataset.Tables[0].Rows[0]["EmailId"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["EmailId"]) != "")
            {
                lbl_EmailID.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["EmailId"]));
            }
            if (objDataset.Tables[0].Rows[0]["Contact_Address"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Contact_Address"]) != "")
            {
                lbl_CAddress.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Contact_Address"]));
            }
            if (objDataset.Tables[0].Rows[0]["Permanent_Address"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Permanent_Address"]) != "")
            {
                lbl_PAddress.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Permanent_Address"]));
            }
            if (objDataset.Tables[0].Rows[0]["Phone_Number"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Phone_Number"]) != "")
            {
                lbl_PhoneNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Phone_Number"]));
            }
            if (objDataset.Tables[0].Rows[0]["Mobile_Number"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Mobile_Number"]) != "")
            {
                lbl_MobileNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Mobile_Number"]));
            }
            if (objDataset.Tables[0].Rows[0]["Gender"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Gender"]) != "")
            {
                // Only the exact stored text "Male" maps to the male resource. Any other non-empty
                // value, including "male", shows the female text.
                lbl_Gender.Text = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Gender"]) == "Male" ? rm.GetString("rbtn_EmployeeMaster_Male", ci) : rm.GetString("rbtn_EmployeeMaster_Female", ci);
            }

            if (objDataset.Tables[0].Rows[0]["Marital_status"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Marital_status"]) != "")
            {
                // Only the exact stored text "Single" gives the single resource; every other
                // non-empty value shows the married text.
                lbl_MStatus.Text = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Marital_status"]) == "Single" ? rm.GetString("rbtn_EmployeeMaster_Single", ci) : rm.GetString("rbtn_EmployeeMaster_Married", ci);
            }
            if (objDataset.Tables[0].Rows[0]["Nationality"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Nationality"]) != "")
            {
                lbl_Nationality.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Nationality"]));
            }
            if (objDataset.Tables[0].Rows[0]["Religion"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Religion"]) != "")
            {
                lbl_Religion.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Religion"]));
            }
            if (objDataset.Tables[0].Rows[0]["District"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["District"]) != "")
            {
                lbl_District.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["District"]));
            }
            if (objDataset.Tables[0].Rows[0]["CountryName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CountryName"]) != "")
            {
                lbl_Country.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CountryName"]));
            }
            if (objDataset.Tables[0].Rows[0]["StateName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["StateName"]) != "")
            {
                lbl_State.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["StateName"]));
            }
            if (objDataset.Tables[0].Rows[0]["City"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["City"]) != "")
            {
                lbl_NativePlace.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["City"]));
            }
            if (objDataset.Tables[0].Rows[0]["LevelName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["LevelName"]) != "")
            {
                lbl_OrgLevel.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["LevelName"]));
            }

            // Stays 0 when the employee has no level; the parent-level lookup below then runs with
            // 0.
            int LevelId = 0;
            if (objDataset.Tables[0].Rows[0]["LevelID"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["LevelID"]) != "")
            {
                LevelId = Convert.ToInt32(objDataset.Tables[0].Rows[0]["LevelID"]);
            }

            #region To show flexible timing details
            // Only 0 and 1 are mapped, to the literal texts "No" and "Yes". Any other number
            // leaves the label at its default.
            if (objDataset.Tables[0].Rows[0]["IsFlexible"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["IsFlexible"]) != "")
            {
                if (Convert.ToInt32(objDataset.Tables[0].Rows[0]["IsFlexible"]) == 0)
                    lblFlexibleTimingsData.Text = "No";
                else if (Convert.ToInt32(objDataset.Tables[0].Rows[0]["IsFlexible"]) == 1)
                    lblFlexibleTimingsData.Text = "Yes";
            }
            int UsergroupLevelId = 0;

            org_levelsEventData eventOrgParentLevels = new org_levelsEventData();
            // Called on the same instance just before GetOrgParentLevels, whose first row's
            // LevelID becomes UsergroupLevelId. The two calls are kept together and in this order.
            eventOrgParentLevels.GetOrgParentLevels_FromID(LevelId);
            DataSet objUserLevels = new DataSet();
            objUserLevels = eventOrgParentLevels.GetOrgParentLevels();
            if (objUserLevels != null)
            {
                // A null result or an empty table keeps UsergroupLevelId at 0, and that 0 is then
                // passed to SelectFlexibleEmployeeDetails.
                if (objUserLevels.Tables[0].Rows.Count > 0)
                {
                    UsergroupLevelId = Convert.ToInt32(objUserLevels.Tables[0].Rows[0]["LevelID"]);
                }
            }
            int FlexibleTimingCount = 0;
            FlexibleTimingCount = objEmployee.SelectFlexibleEmployeeDetails(UsergroupLevelId);

            // The flexible-timing section is shown only when the count for that level is positive.
            // This is independent of the employee's own IsFlexible value shown above.
            if (FlexibleTimingCount > 0)
            {
                divFlexibleTimings.Visible = true;
            }
            else
            {
                divFlexibleTimings.Visible = false;
            }
            #endregion
            // The stored photo bytes are written to a file that the image control can point at.
            // Any error is caught here, and the rest of the details still load.
            if (objDataset.Tables[0].Rows[0]["Photo"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Photo"]) != "")
            {
                try
                {
                    // Clears any earlier copy for this employee in the Masters folder under the
                    // application base directory, before the new image is written.
                    DirectoryInfo di = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Masters");
                    FileInfo[] fi = di.GetFiles("Employee_Photo_" + intEmpid + ".bmp");
                    foreach (FileInfo files in fi)
                    {
                        string path = AppDomain.CurrentDomain.BaseDirectory + "Masters\\";
                        File.Delete(path + Convert.ToString(files));
                    }
                    // For employee 42 the file is "Employee_Photo_42.bmp", and the URL becomes
                    // something like "Employee_Photo_42.bmp?rnd=0.7315". The random query value
                    // makes each load request a new URL, so the browser does not reuse a cached
                    // image.
                    Random r = new Random();
                    string file = "Employee_Photo_" + intEmpid + ".bmp";
                    byte[] bytes = (byte[])(objDataset.Tables[0].Rows[0]["Photo"]);
                    System.IO.MemoryStream ms = new MemoryStream(bytes);
                    // The bytes are decoded into an image from the memory stream. Server.MapPath
                    // resolves the relative file name against this page's folder, and the image is
                    // disposed right after saving.
                    System.Drawing.Image tempImage = System.Drawing.Image.FromStream(ms);
                    tempImage.Save(Server.MapPath(file));
                    tempImage.Dispose();
                    img_Photo.ImageUrl = file + "?rnd=" + r.NextDouble();
                    // li_nophoto is shown only after a photo was written, and hidden in the branch
                    // below when there is no photo.
                    li_nophoto.Visible = true;
                }
                catch (Exception ex)
                {
                    Response.Write(ex.ToString());
                    System.Diagnostics.Debug.Write(ex.ToString());
                }
            }
            else
            {
                // With no photo, the image control is hidden and the localised "not available"
                // text is shown instead.
                img_Photo.Visible = false;
                li_nophoto.Visible = false;
                lbl_Nophoto.Text = rm.GetString("Label_PhotoNotavailable", ci);
            }
            if (objDataset.Tables[0].Rows[0]["Personal_mailid"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Personal_mailid"]) != "")
            {
                lbl_PEmailID.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Personal_mailid"]));
            }
            if (objDataset.Tables[0].Rows[0]["Passport_No"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Passport_No"]) != "")
            {
                lbl_PassportNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Passport_No"]));
            }
            if (objDataset.Tables[0].Rows[0]["Passport_expirydate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Passport_expirydate"]) != "")
            {
                // Reuses DBTTOB; the earlier birth-date value is no longer needed at this point.
                DBTTOB = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["Passport_expirydate"]);
                // To Format the Date according to session variable                           
                lbl_PExpiry.Text = DBTTOB.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["Visa_No"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Visa_No"]) != "")
            {
                lbl_VisaNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Visa_No"]));
            }
            if (objDataset.Tables[0].Rows[0]["Visa_expirydate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Visa_expirydate"]) != "")
            {
                DBTTOB = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["Visa_expirydate"]);
                // To Format the Date according to session variable                           
                lbl_VExpiry.Text = DBTTOB.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["Vehicle_Type"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Vehicle_Type"]) != "")
            {
                // The stored placeholder "-Select-" means no vehicle type was chosen, so the label
                // is blanked.
                if (System.Convert.ToString(objDataset.Tables[0].Rows[0]["Vehicle_Type"]) == "-Select-")
                {
                    lbl_VehicleType.Text = "";
                }
                else
                {
                    lbl_VehicleType.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Vehicle_Type"]));

                    // The comparison is made on the encoded text. Both known values have no
                    // characters that encoding changes, so they match and are replaced by
                    // localised resources; other types are shown as stored.
                    if (lbl_VehicleType.Text == "Two Wheeler")
                    {
                        lbl_VehicleType.Text = rm.GetString("VehicleType_TwoWheeler", ci); ;
                    }
                    else if (lbl_VehicleType.Text == "Four Wheeler")
                    {
                        lbl_VehicleType.Text = rm.GetString("VehicleType_FourWheeler", ci); ;
                    }
                }
            }
            if (objDataset.Tables[0].Rows[0]["Vehicle_No"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Vehicle_No"]) != "")
            {
                lbl_VehicleNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Vehicle_No"]));
            }
            if (objDataset.Tables[0].Rows[0]["Anniversary_Date"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Anniversary_Date"]) != "")
            {
                DBTTOAnniversary = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["Anniversary_Date"]);

                // To Format the Date according to session variable                            
                lbl_AnnivDate.Text = DBTTOAnniversary.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["Entrance_Name"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Entrance_Name"]) != "")
            {
                lbl_EntranceName_Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Entrance_Name"]));
            }

            // For Spouse and children
            string str_no_of_spouse;
            // Spouse and child counts default to "0", and the exact text "0" is shown as blank.
            // For example, a stored 2 shows as "2" and a stored 0 shows as nothing.
            str_no_of_spouse = "0";
            if (objDataset.Tables[0].Rows[0]["Spouse_No"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Spouse_No"]) != "")
            {
                str_no_of_spouse = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Spouse_No"]);
            }
            if (str_no_of_spouse == "0")
                lbl_SpouseNo.Text = "";
            else
                lbl_SpouseNo.Text = str_no_of_spouse;
            string str_no_of_children;
            str_no_of_children = "0";
            if (objDataset.Tables[0].Rows[0]["Children_No"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Children_No"]) != "")
            {
                str_no_of_children = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Children_No"]);
            }
            if (str_no_of_children == "0")
                lbl_Children.Text = "";
            else
                lbl_Children.Text = str_no_of_children;
            if (objDataset.Tables[0].Rows[0]["Employee_Code_Id"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_Code_Id"]) != "")
            {
                lbl_EmpCodeID.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_Code_Id"]));
            }
            if (objDataset.Tables[0].Rows[0]["groupName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["groupName"]) != "")
            {
                lbl_UserGroup.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["groupName"]));
            }
            if (objDataset.Tables[0].Rows[0]["TitleName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["TitleName"]) != "")
            {
                lbl_Designation.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["TitleName"]));
            }
            #region To add Effective date for Designation

            if (objDataset.Tables[0].Rows[0]["EDesigEffectDate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["EDesigEffectDate"]) != "")
            {
                DateTime EDesigEffectDate = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["EDesigEffectDate"]);
                lblDesigEffectiveDateData.Text = EDesigEffectDate.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            #endregion
            if (objDataset.Tables[0].Rows[0]["DateOfJoining"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["DateOfJoining"]) != "")
            {
                DateTime strDateOfJoining = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["DateOfJoining"]);
                // To Format the Date according to session variable                          
                lbl_doj.Text = strDateOfJoining.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["Reporting"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Reporting"]) != "")
            {
                lbl_ReportingTo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Reporting"]));
            }
            if (objDataset.Tables[0].Rows[0]["SancAuth"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["SancAuth"]) != "")
            {
                lbl_LeavSancAuthority.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["SancAuth"]));
            }
            if (objDataset.Tables[0].Rows[0]["Bus"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Bus"]) != "")
            {
                lbl_BusNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Bus"]));
            }
            string str_prev_exp;
            // Only the exact text "0.00" is blanked, which matches a zero stored with two
            // decimals. A value such as 3.50 is shown as is.
            str_prev_exp = "0.00";
            if (objDataset.Tables[0].Rows[0]["Prev_Experience"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Prev_Experience"]) != "")
            {
                str_prev_exp = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Prev_Experience"]);
            }
            if (str_prev_exp == "0.00")
                lbl_PrevExp.Text = "";
            else
                lbl_PrevExp.Text = str_prev_exp;
            if (objDataset.Tables[0].Rows[0]["CategoryName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CategoryName"]) != string.Empty)
            {
                lblEmpCategoryData.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CategoryName"]));
            }
            if (objDataset.Tables[0].Rows[0]["CategoryEffDate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CategoryEffDate"]) != "")
            {
                DateTime empCategoryEffDate = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["CategoryEffDate"]);

                // To Format the Date according to session variable                            
                lblEmpCategoryEffDateData.Text = empCategoryEffDate.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            if (objDataset.Tables[0].Rows[0]["TypeName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["TypeName"]) != string.Empty)
            {
                lblEmpTypeData.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["TypeName"]));
            }
            if (objDataset.Tables[0].Rows[0]["TypeEffDate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["TypeEffDate"]) != "")
            {
                DateTime empTypeEffDate = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["TypeEffDate"]);

                // To Format the Date according to session variable                            
                lblEmpTypeEffDateData.Text = empTypeEffDate.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            string Basic_Salary;
            // Only the exact text "0" is blanked. Any other conversion of the stored value, such
            // as a zero with decimals, is displayed unchanged.
            Basic_Salary = "0";
            if (objDataset.Tables[0].Rows[0]["Basic_Salary"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Basic_Salary"]) != "")
            {
                Basic_Salary = System.Convert.ToString(objDataset.Tables[0].Rows[0]["Basic_Salary"]);
            }

            if (Basic_Salary == "0")
                lbl_BasicSalary.Text = "";
            else
                lbl_BasicSalary.Text = Basic_Salary;

            #region To add Effective date for BasicSalary
            if (objDataset.Tables[0].Rows[0]["EPayEffectDate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["EPayEffectDate"]) != string.Empty)
            {
                DateTime empLnTypeEffDate = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["EPayEffectDate"]);

                // To Format the Date according to session variable                            
                lblBasicSalEffectiveDateData.Text = empLnTypeEffDate.ToString(Convert.ToString(Session["MDateFormat"]));
            }
            #endregion

            if (objDataset.Tables[0].Rows[0]["UserName"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["UserName"]) != string.Empty)
            {
                lbl_Username.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["UserName"]));
            }
            if (objDataset.Tables[0].Rows[0]["Qual_JoiningTime"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Qual_JoiningTime"]) != string.Empty)
            {
                lbl_QualJoin.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Qual_JoiningTime"]));
            }
            if (objDataset.Tables[0].Rows[0]["Qual_Employment"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Qual_Employment"]) != string.Empty)
            {
                lbl_QualEmployment.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["Qual_Employment"]));
            }
            if (objDataset.Tables[0].Rows[0]["OutDoorJob"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["OutDoorJob"]) != string.Empty)
            {
                // The boolean flags go through Convert.ToBoolean, so the column must hold a bool
                // or the text "True" or "False". The label shows the localised Yes or No.
                lbl_OutdoorEmp.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["OutDoorJob"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["OT_Eligible"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["OT_Eligible"]) != string.Empty)
            {
                // Kept in a field so the combined CompOff and OT line at the end of this method
                // can use it.
                blOTeligible = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["OT_Eligible"]);
                lbl_OTEligible.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["OT_Eligible"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["CompOff_Eligible"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CompOff_Eligible"]) != string.Empty)
            {
                blCOffeligible = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["CompOff_Eligible"]);
                lbl_COffEligible.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["CompOff_Eligible"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["ESI_Eligible"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["ESI_Eligible"]) != string.Empty)
            {
                lbl_ESIeligible.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["ESI_Eligible"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }

            if (objDataset.Tables[0].Rows[0]["PF_Eligible"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["PF_Eligible"]) != string.Empty)
            {
                lbl_PFeligibleData.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["PF_Eligible"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["Report_Exclude"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Report_Exclude"]) != string.Empty)
            {
                lbl_ExclReport.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["Report_Exclude"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["Employee_Status"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Employee_Status"]) != string.Empty)
            {
                // Kept in a field and used just below to decide whether the inactive date is
                // shown.
                blActiveness = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["Employee_Status"]);
                lbl_EmpStatus.Text = blActiveness ? rm.GetString("rbtn_EmployeeMaster_Active", ci) : rm.GetString("rbtn_EmployeeMaster_InActive", ci);
                if (!blActiveness)
                {
                    if (objDataset.Tables[0].Rows[0]["InActiveDate"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["InActiveDate"]) != string.Empty)
                    {
                        lbl_EmpInActiveDate.Visible = true;
                        // The inactive date appears only for inactive employees that have a stored
                        // date. It uses gstrDateFormat, which Page_Load reads before calling this
                        // method.
                        lbl_EmpInActiveDate.Text = Convert.ToDateTime(objDataset.Tables[0].Rows[0]["InActiveDate"]).ToString(Convert.ToString(gstrDateFormat));
                    }
                }
            }
            if (objDataset.Tables[0].Rows[0]["Hostel"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["Hostel"]) != string.Empty)
            {
                lblHostelWorkerData.Text = Convert.ToBoolean(objDataset.Tables[0].Rows[0]["Hostel"]) ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
            }
            if (objDataset.Tables[0].Rows[0]["SwipeCardNo"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["SwipeCardNo"]) != string.Empty)
            {
                lbl_SwipecardNo.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["SwipeCardNo"]));
            }
            // No DBNull check is needed here, because Convert.ToString of DBNull gives empty text
            // and skips the block. A bool column converts to "True" or "False".
            if (System.Convert.ToString(objDataset.Tables[0].Rows[0]["Isdeleted"]) != "")
            {
                if (System.Convert.ToString(objDataset.Tables[0].Rows[0]["Isdeleted"]) == "True")
                {
                    // The record is already soft-deleted, so the four delete buttons are hidden.
                    // This overrides the visibility UserRights set earlier in Page_Load.
                    btn_Delete.Visible = false;
                    btn_Delete1.Visible = false;
                    btn_Delete2.Visible = false;
                    btn_Delete3.Visible = false;
                }
                else if (System.Convert.ToString(objDataset.Tables[0].Rows[0]["Isdeleted"]) == "False")
                {
                    // The record is live, so the restore buttons are hidden. The permanent-delete
                    // buttons are left to the SuperAdmin rule in Page_Load.
                    btn_Restore.Visible = false;
                    btn_RestoreP.Visible = false;
                    btn_RestoreLP.Visible = false;
                    btn_RestoreOf.Visible = false;
                }
            }
            // The five custom fields follow the same encode-and-show rule; their captions come
            // from LoadStrings.
            if (objDataset.Tables[0].Rows[0]["CustomField1"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField1"]) != string.Empty)
            {
                lblCustomField1Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField1"]));
            }
            if (objDataset.Tables[0].Rows[0]["CustomField2"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField2"]) != string.Empty)
            {
                lblCustomField2Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField2"]));
            }
            if (objDataset.Tables[0].Rows[0]["CustomField3"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField3"]) != string.Empty)
            {
                lblCustomField3Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField3"]));
            }
            if (objDataset.Tables[0].Rows[0]["CustomField4"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField4"]) != string.Empty)
            {
                lblCustomField4Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField4"]));
            }
            if (objDataset.Tables[0].Rows[0]["CustomField5"] != DBNull.Value && System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField5"]) != string.Empty)
            {
                lblCustomField5Value.Text = HttpUtility.HtmlEncode(System.Convert.ToString(objDataset.Tables[0].Rows[0]["CustomField5"]));
            }
        }
        // Yes only when both flags were read as true. For example, CompOff true with OT false
        // shows No, as does a missing row, where both flags stay at their default false.
        lbl_CompOffOT.Text = blCOffeligible && blOTeligible ? rm.GetString("ShiftSetting_Yes", ci) : rm.GetString("ShiftSetting_No", ci);
    }
    /// <summary>
    /// To Redirect to Update Page
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        // The random Rn value makes every redirect URL different. hidPage carries the list page
        // number on to the modify page as curPage.
        Random rn = new Random();
        // CONTINUE FROM THE LASTVIEWED PAGE NO WHILE REDIRECTING FROM LIST TO VIEW PAGE.
        Response.Redirect("TA_UI_Master_EmployeeModify.aspx?Rn=" + rn.NextDouble() + "&Emp_Id=" + intEmpid + "&curPage=" + Convert.ToString(hidPage.Value) + "");
    }
    /// <summary>
    /// To Delete Employee details from the list page
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        // The admin count is checked again at click time instead of relying on the disabled
        // buttons.
        int intIsAdmin = objEmployee.CountEmployee(intEmpid);
        if (intIsAdmin == 0)
        {
            // "TemporaryDelete" is the soft delete, which btn_Restore_Click can later undo with
            // "Restore". A missing ApplnMode session value converts to false.
            objEmployee.delete_Employees(Convert.ToString(intEmpid), "TemporaryDelete", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            // Cleared before leaving, so the value Page_Load set to "1" does not carry over to the
            // list page.
            Session["ModeToDisplay"] = null;
            MessageWithRedirect(rm.GetString("Alert_Employeedeletedsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        }
        else
        {
            Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
            // Re-shows the details panel on this postback, since the first-load script that does
            // this is not emitted again.
            this.Page.RegisterStartupScript("divshow", "<script>div_show();</script>");
        }

    }
    /// <summary>
    /// To redirect to Employee List Page
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        // Clears the session key before going back to the list page.
        Session["EmployeeData"] = null;
        Response.Redirect("TA_UI_Master_Employee.aspx");
    }
    /// <summary>
    /// To load Strings in Selected Language
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // TO RETREIVE THE VALUES FROM RESOURCE FILES TO ASSIGN THEM TO THE LABELS RESPECTIVELY.
        lbl_EntranceName.Text = rm.GetString("lbl_Entrance", ci);
        // Every caption is looked up in rm with ci on each request. A missing key returns null,
        // which leaves the label empty.
        lblHostelWorker.Text = rm.GetString("lbl_EmployeeMaster_HostelWorker", ci);
        lbl_AnniversaryDate.Text = rm.GetString("EmployeeMaster_AnniversaryDate", ci);
        lbl_BasicSalary1.Text = rm.GetString("EmployeeMaster_BasicSalary", ci);
        lbl_BloodGroup1.Text = rm.GetString("EmployeeMaster_BloodGroup", ci);
        lbl_CardNo.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_City.Text = rm.GetString("Masters_Generic_City", ci);
        lbl_ContactAddress.Text = rm.GetString("EmployeeMaster_ContactAddress", ci);
        lbl_Country1.Text = rm.GetString("Masters_Generic_Country", ci);
        lbl_DateofBirth.Text = rm.GetString("EmployeeMaster_DateOfBirth", ci);
        lbl_DateofBirthAsPerRec.Text = rm.GetString("EmployeeMaster_DateOfBirthAsPerRecord", ci);
        lbl_DateofJoining.Text = rm.GetString("EmployeeMaster_DateOfJoining", ci);
        lbl_Designation1.Text = rm.GetString("EmployeeMaster_Designation", ci);
        // The designation, basic-salary, category and type effective-date captions all share the
        // same resource key.
        lblDesigEffectiveDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lblBasicSalEffectiveDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lbl_District1.Text = rm.GetString("EmployeeMaster_District", ci);
        lbl_EmailID1.Text = rm.GetString("EmployeeMaster_EmailId", ci);
        lbl_EmployeeFirstName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeID.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeStatus.Text = rm.GetString("EmployeeMaster_EmployeeStatus", ci);
        lbl_FathersName.Text = rm.GetString("EmployeeMaster_FathersName", ci);
        lbl_Gender1.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lbl_LastName.Text = rm.GetString("EmployeeMaster_LastName", ci);
        lbl_LeaveSanctioninguthority.Text = rm.GetString("EmployeeMaster_LeaveSanctioningAuthority", ci);
        lbl_Maritalstatus.Text = rm.GetString("EmployeeMaster_MaritalStatus", ci);
        lbl_MiddleName.Text = rm.GetString("EmployeeMaster_MiddleName", ci);
        lbl_MobileNumber.Text = rm.GetString("EmployeeMaster_MobileNumber", ci);
        lbl_MothersName.Text = rm.GetString("EmployeeMaster_MothersName", ci);
        lbl_Nationality1.Text = rm.GetString("EmployeeMaster_Nationality", ci);
        lbl_NoofChildren.Text = rm.GetString("EmployeeMaster_NoOfChildren", ci);
        lbl_NoofSpouse.Text = rm.GetString("EmployeeMaster_NoOfSpouse", ci);
        lbl_PassportexpiryDate.Text = rm.GetString("EmployeeMaster_PassportExpiryDate", ci);
        lbl_PassportNo1.Text = rm.GetString("EmployeeMaster_PassportNo", ci);
        lbl_PermanentAddress.Text = rm.GetString("EmployeeMaster_PermanentAddress", ci);
        lbl_PersonalMailID.Text = rm.GetString("EmployeeMaster_PersionalMailId", ci);
        lbl_PhoneNumber.Text = rm.GetString("EmployeeMaster_PhoneNumber", ci);
        lbl_PreviousExperience.Text = rm.GetString("EmployeeMaster_PreviousExperience", ci);
        lbl_QualifactionattheTimeofJoining.Text = rm.GetString("EmployeeMaster_QualifactionAtTheTimeOfJoining", ci);
        lbl_QualificationduringEmployment.Text = rm.GetString("EmployeeMaster_QualificationDuringEmployment", ci);
        lbl_Religion1.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_ReportingTo1.Text = rm.GetString("EmployeeMaster_ReportingTo", ci);
        lbl_State1.Text = rm.GetString("Masters_Generic_State", ci);
        lbl_Transportation.Text = rm.GetString("EmployeeMaster_Transportation", ci);
        lbl_UserGroup1.Text = rm.GetString("EmployeeMaster_UserGroup", ci);
        lbl_UserName1.Text = rm.GetString("EmployeeMaster_UserName", ci);
        lbl_VehicleNumber.Text = rm.GetString("EmployeeMaster_VehicleNumber", ci);
        lbl_VehicleType1.Text = rm.GetString("EmployeeMaster_VehicleType", ci);
        lbl_VisaExpiryDate.Text = rm.GetString("EmployeeMaster_VisaExpiryDate", ci);
        lbl_VisaNO1.Text = rm.GetString("EmployeeMaster_VisaNo", ci);
        lbl_OrganizationLevel.Text = rm.GetString("UserGroups_OrganizationLevel", ci);
        lbl_OTEligible1.Text = rm.GetString("EmployeeMaster_OTEligible", ci);
        // This value label first gets the caption text. GetEmpDetailsbyID runs later on first load
        // and replaces it with Yes or No.
        lbl_OTEligible.Text = rm.GetString("EmployeeMaster_OTEligible", ci);
        lbl_CompOffAndOT.Text = rm.GetString("lblOTCompOffApproval", ci);
        lbl_OutDoorEmployee.Text = rm.GetString("EmployeeMaster_OutDoorEmployee", ci);
        lbl_EligiblefoESI.Text = rm.GetString("chk_EmployeeMaster_EligibleForESI", ci);
        lbl_PFeligible.Text = rm.GetString("chk_EmployeeMaster_EligibleForPF", ci);
        lbl_CompensationOffEligible.Text = rm.GetString("chk_EmployeeMaster_CompensationOffEligible", ci);
        lbl_ExcludefromReports.Text = rm.GetString("chk_EmployeeMaster_ExcludeFromReports", ci);
        lbl_HeaderEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster1.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster2.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);

        // Flexible Timing
        lblFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);

        // BUTTONS IN PERSONAL PLACE HOLDER
        btn_Cancel.Text = rm.GetString("btn_Cancel", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        // Two non-breaking space entities are placed before the text of each delete, restore and
        // permanent-delete button.
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        // BUTTONS IN OFFICIAL PLACE HOLDER
        btn_Cancel1.Text = rm.GetString("btn_Cancel", ci);
        btn_Modify1.Text = rm.GetString("btn_Modify", ci);
        btn_Delete1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        //BUTTONS IN LEAVE POLICY PLACEHOLDER
        btn_Cancel2.Text = rm.GetString("btn_Cancel", ci);
        btn_Modify2.Text = rm.GetString("btn_Modify", ci);
        btn_Delete2.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        //BUTTONS IN OTHERS PLACEHOLDER
        btn_Cancel3.Text = rm.GetString("btn_Cancel", ci);
        btn_Modify3.Text = rm.GetString("btn_Modify", ci);
        btn_Delete3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);

        //RESTORE & PERMANENT DELETE BUTTONS
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDeleteLP.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_RestoreLP.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDeleteOf.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_RestoreOf.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDeleteP.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_RestoreP.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);

        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
        lblEmpCategoryEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lblEmpTypeEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        //UPDATE PANEL HEADERS FROM HERE
        //OUTER
        btn_Personal_main.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur.Text = rm.GetString("Employee_Others", ci);
        //Personal
        btn_Personal_blur.Text = rm.GetString("Employee_personal", ci);
        btn_Official_main.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur1.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur1.Text = rm.GetString("Employee_Others", ci);
        //Official
        btn_Personal_blur1.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur1.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_main.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur2.Text = rm.GetString("Employee_Others", ci);
        //Leavepolicy
        btn_Personal_blur2.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur2.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur2.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_main.Text = rm.GetString("Employee_Others", ci);
        //Labels for New Fields
        lblCustomField1.Text = rm.GetString("Employee_CustomField1", ci);
        lblCustomField2.Text = rm.GetString("Employee_CustomField2", ci);
        lblCustomField3.Text = rm.GetString("Employee_CustomField3", ci);
        lblCustomField4.Text = rm.GetString("Employee_CustomField4", ci);
        lblCustomField5.Text = rm.GetString("Employee_CustomField5", ci);
        lbl_Personal.Text = rm.GetString("Employee_personal", ci);
        lbl_Others.Text = rm.GetString("Employee_Others", ci);
        lbl_Official.Text = rm.GetString("Employee_official", ci);
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);
        lblIsActiveDate.Text = rm.GetString("lbl_InActiveDate", ci);
    }
    /// <summary>
    /// Sets the page direction and chooses between the right-to-left and left-to-right stylesheet
    /// sets.
    /// </summary>
    private void loadcss()
    {
        //Resource manager

        System.Globalization.CultureInfo ci;
        string strSessionValue = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strSessionValue, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The Direction resource of the active language becomes the dir attribute of the
        // htmlEmployee element.
        htmlEmployee.Attributes.Add("dir", rm.GetString("Direction", ci));
        // Only the exact session value "Resources.Resource_AR" selects the -rtl stylesheet
        // variants. The fonts stylesheet is the same in both branches.
        if (strSessionValue == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build-rtl.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            styleallskins.Href = "../dist/css/_all-skins.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
            styleProgressBar.Href = "../css/ProgressBar-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            stylebuild.Href = "../bootstrap/font-awesome/css/build.css";
            stylejvectormap.Href = "../plugins/jvectormap/jquery-jvectormap-1.2.2.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            styleallskins.Href = "../dist/css/_all-skins.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
            styleProgressBar.Href = "../css/ProgressBar.css";
        }

    }
    /// <summary>
    /// To check the user rights and accordingly modify the TA_UI_Master_Employee page
    /// </summary>
    private void UserRights()
    {
        // Rights are looked up for the same id that Page_Load passes to menu and for the session's
        // user group. A missing group converts to 0.
        ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "");
        // With no rights row at all, the user is sent to the master landing page instead.
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            #region Rights for operation[View/Delete/Modify]
            // The view right must be exactly 1. A null or any other value sends the user back to
            // the employee list.
            if (!(ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
            {
                Response.Redirect("TA_UI_Master_Employee.aspx");
            }
            // The modify buttons in all four panels follow the one modifyPrv value.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
                btn_Modify1.Visible = true;
                btn_Modify2.Visible = true;
                btn_Modify3.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
                btn_Modify1.Visible = false;
                btn_Modify2.Visible = false;
                btn_Modify3.Visible = false;
            }
            // Delete visibility set here can later be switched off by GetEmpDetailsbyID for an
            // already deleted record. Page_Load may also disable these buttons for an admin
            // employee.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_Delete1.Visible = true;
                btn_Delete2.Visible = true;
                btn_Delete3.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_Delete1.Visible = false;
                btn_Delete2.Visible = false;
                btn_Delete3.Visible = false;

            #endregion
            }
        }
        else
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }
    /// <summary>
    /// To Restore the Deleted record
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        //To Check existing Employee Code

        string EmpCodeID = HttpUtility.HtmlDecode(lbl_EmpCodeID.Text);
        // The code is HTML-decoded back from the label, which was filled with encoded text. On
        // postback the label text comes from view state.
        int intduplicateEmpCode = objEmployee.CheckDuplicateEmployeeCodeupdate(EmpCodeID, intEmpid, Convert.ToBoolean(Session["ApplnMode"]));
        // A positive count blocks the restore and shows the cannot-delete resource text; the
        // restore runs only when the count is 0.
        if (intduplicateEmpCode > 0)
        {
            Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
        }
        else
        {
            // Restores the soft-deleted record with the same id and session arguments as the soft
            // delete. It then clears ModeToDisplay and returns to the list after the message.
            objEmployee.delete_Employees(Convert.ToString(intEmpid), "Restore", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            Session["ModeToDisplay"] = null;
            MessageWithRedirect(rm.GetString("Alert_Employeerestoredsuccessfully", ci), "TA_UI_Master_Employee.aspx");


        }
    }
    /// <summary>
    /// To Delete the Employee details Permanently
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        // The admin count is rechecked at click time, as in btn_Delete_Click, before the
        // irreversible "PermanentDelete" operation.
        int intIsAdmin = objEmployee.CountEmployee(intEmpid);

        if (intIsAdmin > 0)
        {
            Message(rm.GetString("Master_Employee_Cannot_Delete", ci));
        }
        else
        {
            objEmployee.delete_Employees(Convert.ToString(intEmpid), "PermanentDelete", EmployeeID, Convert.ToBoolean(Session["ApplnMode"]));
            Session["ModeToDisplay"] = null;
            MessageWithRedirect(rm.GetString("Alert_Employeedeletedsuccessfully", ci), "TA_UI_Master_Employee.aspx");
        }

    }
    private void LoadLeaveTypes()
    {
        try
        {

            // Header captions and the tooltip are fetched once, before any rows are built.
            String LeaveType = rm.GetString("lbl_leavetype", ci);
            String lblPreviousYearBalance = rm.GetString("Master_Employee_PreviousYearBalance", ci);
            String lblNoOffLeaveTaken = rm.GetString("Master_Employee_NoOffLeaveTaken", ci);
            String tooltipLeaveTaken = rm.GetString("Master_Employee_NoOffLeaveTaken_ToolTip", ci);

            int intYearSettingId = 0;

            // With no YearSettingsId in session, 0 is passed as the year setting.
            if (this.Session["YearSettingsId"] != null)
                intYearSettingId = Convert.ToInt32(Session["YearSettingsId"]);

            dsLoadLeavetypes = objEmployee.FillLeaveTypesforEmployee(intEmpid, intYearSettingId);
            // The leave-type table is kept in view state, so the DataTable must stay serialisable.
            ViewState["LeaveTypes"] = dsLoadLeavetypes.Tables[0];

            string strDateFormat = string.Empty;
            int i = 1;
            if (dsLoadLeavetypes.Tables[0].Rows.Count > 0)
            {
                // The table is built only when there are rows and the first row's Emp_LeaveType_Id
                // is positive. Otherwise nothing is added to phLeaveTypes.
                if (Convert.ToInt32(dsLoadLeavetypes.Tables[0].Rows[0]["Emp_LeaveType_Id"]) > 0)
                {
                    tbLeaveType.CssClass = "table das-table1 TableWidth";
                    TableHeaderRow HEAD = new TableHeaderRow();
                    HEAD.CssClass = "row";
                    TableHeaderCell TH1 = new TableHeaderCell();
                    TH1.CssClass = "col-md-4 empheader";
                    TH1.Wrap = true;
                    TH1.Text = LeaveType;
                    HEAD.Cells.Add(TH1);
                    TableHeaderCell TH2 = new TableHeaderCell();
                    TH2.HorizontalAlign = HorizontalAlign.Center;
                    TH2.CssClass = "col-md-4 empheader";
                    TH2.Wrap = true;
                    TH2.Text = lblPreviousYearBalance;
                    HEAD.Cells.Add(TH2);

                    TableHeaderCell TH3 = new TableHeaderCell();
                    TH3.CssClass = "col-md-4 empheader";
                    TH3.HorizontalAlign = HorizontalAlign.Center;
                    TH3.Wrap = true;
                    TH3.Text = lblNoOffLeaveTaken;
                    HEAD.Cells.Add(TH3);

                    // The header row goes in first, so the data rows added in the loop render
                    // below it.
                    tbLeaveType.Rows.Add(HEAD);

                    // The table is attached before its rows are filled. Rows added later still
                    // render because the same table object is modified.
                    if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                    {
                        phLeaveTypes.Controls.Add(tbLeaveType);
                    }

                    foreach (DataRow dr in dsLoadLeavetypes.Tables[0].Rows)
                    {
                        TableRow TR1 = new TableRow();
                        TR1.CssClass = "row form-group";
                        TableCell TC1 = new TableCell();
                        TC1.CssClass = "col-md-4";
                        Label hdnLeaveName = new Label();
                        // The control ids come from Emp_LeaveType_Id. For example, id 7 gives the
                        // ids "7", "txtPreviousYearBalance7" and "txtNoOffLeaveAvailed7".
                        hdnLeaveName.ID = Convert.ToString(dr["Emp_LeaveType_Id"]);
                        hdnLeaveName.Text = HttpUtility.HtmlEncode(Convert.ToString(dr["LeaveType"]));
                        hdnLeaveName.CssClass = "form-control";
                        TC1.Controls.Add(hdnLeaveName);
                        TR1.Cells.Add(TC1);

                        TableCell TC2 = new TableCell();
                        TC2.CssClass = "col-md-4";
                        TC2.HorizontalAlign = HorizontalAlign.Center;
                        Label txtPrevYearBalance = new Label();
                        txtPrevYearBalance.ID = "txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                        // The balance and the availed count are shown in labels, and the
                        // onkeypress attribute is rendered on them as written.
                        txtPrevYearBalance.Text = Convert.ToString(dr["PreviousYearBalance"]);
                        txtPrevYearBalance.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txtPrevYearBalance.CssClass = "form-control";
                        TC2.Controls.Add(txtPrevYearBalance);
                        TR1.Cells.Add(TC2);

                        TableCell TC3 = new TableCell();
                        TC3.CssClass = "col-md-12";
                        TC3.HorizontalAlign = HorizontalAlign.Center;
                        Label txtNoofLeaveTaken = new Label();
                        txtNoofLeaveTaken.ID = "txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                        txtNoofLeaveTaken.Text = Convert.ToString(dr["NoOffLeaveAvailed"]);
                        txtNoofLeaveTaken.Attributes.Add("onkeypress", "return number_dot(event,this);");
                        txtNoofLeaveTaken.CssClass = "form-control";
                        // Only the leaves-taken cell carries the tooltip.
                        txtNoofLeaveTaken.ToolTip = tooltipLeaveTaken;
                        TC3.Controls.Add(txtNoofLeaveTaken);
                        TR1.Cells.Add(TC3);
                        tbLeaveType.Rows.Add(TR1);
                        i++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure while loading or building is reported through Message with only the
            // exception text, and the page continues without the table.
            Message(ex.Message);
        }
        finally
        {
        }
    }
}
