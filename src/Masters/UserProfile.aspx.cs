/*
 * Shows and saves the signed-in employee's own profile. Every request, Page_Load loads localized
 * labels and registers startup scripts that pass alert texts and the session employee id to
 * client-side functions. On first load, GetEmpDetailsbyID fills the form from
 * Select_EmployeeDetailsbyId, writes the stored photo to an image file and sets the marital status
 * controls. btn_Save_Click reads the form back and picks the photo bytes, either a new upload or
 * the stored ones. It then calls UpdateEmployeeProfile and rebuilds the children and spouse rows:
 * it deletes them and re-inserts them from hidden fields parsed by ChildrenData and SpouseData.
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
using System.Threading;
using System.Resources;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

public partial class Masters_UserProfile : Base.BasePage
{
    #region Variable Declaration
    /// <summary>
    /// Two separate cls_Common instances are kept: objcommon serves the menu call and child date
    /// conversion, objCommon serves the save and spouse date conversion.
    /// </summary>
    cls_Common objcommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// Built per request in Page_Load from the session language, so LoadStrings and every alert
    /// lookup depend on Page_Load running first.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Photo bytes handed to UpdateEmployeeProfile; stays null when neither photo branch in
    /// btn_Save_Click assigns it.
    /// </summary>
    byte[] image;
    /// <summary>
    /// Set from session in Page_Load, so it is filled before any click handler runs; used in client
    /// scripts and as the last argument of the child and spouse inserts.
    /// </summary>
    int EmployeeID;

    /// <summary>
    /// Empty until btn_Save_Click copies the session MDateFormat into it; ChildrenData and
    /// SpouseData read it, so that assignment must come before they are called.
    /// </summary>
    string gstrDateFormat = "";
    
    #endregion

    /// <summary>
    /// Typed view of the request's profile object, obtained by casting Context.Profile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    /// <summary>
    /// Typed view of the running application instance, obtained by casting
    /// Context.ApplicationInstance.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }

    protected override void Page_Load(object sender, EventArgs e)
    {
        // Base page logic runs before anything here reads session or resources.
        base.Page_Load(sender, e);
        //Clear the Memory in Run-Time
        System.GC.Collect();
        #region Culture Info
        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is used as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        // The lookup culture comes from the current thread, not from the session language used for
        // the base name.
        ci = Thread.CurrentThread.CurrentCulture;
        // Each session can point the site map at its own provider.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        #endregion
        //----------Load String from Resource-----
        LoadStrings(ci);
        //---Set the Alert Messages---------
        string jsenquiryCall = "";
        // One script block hands every localized alert text to client functions, so the client
        // shows messages in the session language.
        jsenquiryCall += "<script language='javascript'>";
        jsenquiryCall = jsenquiryCall + "ChMaxLengthh('" + rm.GetString("Alert_Maximumlengthis250", ci) + "');";
        jsenquiryCall = jsenquiryCall + "ChMaxLength500Fun('" + rm.GetString("Alert_Maximumlengthis500", ci) + "');";     
        // These GetString calls pass no culture, so the ResourceManager uses the thread's current
        // UI culture for them instead of ci.
        jsenquiryCall = jsenquiryCall + "SetAlertMessages('" + rm.GetString("Alert_Enterchildrendetails") + "','" + rm.GetString("Alert_Enterspousedetails") + "','" + rm.GetString("Alert_EnterEmployeeFirstName")+ "',";
        jsenquiryCall = jsenquiryCall + "'" + rm.GetString("Alert_InvalidDOB") + "','" + rm.GetString("Alert_EnterValidEmailId") + "');";
        jsenquiryCall = jsenquiryCall + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        // The call is split across two lines: the closing quote of the second argument and the
        // remaining arguments continue on the next line, so both lines must be edited together.
        jsenquiryCall = jsenquiryCall + "SetAlert_AjaxChild('" + rm.GetString("Alert_EntertheChildrenintherangeof1to10", ci) + "','" + rm.GetString("Alert_NoDetailsfoundinChild", ci);
        jsenquiryCall = jsenquiryCall + "','"+rm.GetString("Alert_Errorinretrivingdetails",ci)+"','"+rm.GetString("Alert_InvalidChildDOB",ci)+ "');";
        // Same split as the child call; the first alert text is passed again as the last argument.
        jsenquiryCall = jsenquiryCall + "SetAlert_AjaxSpouse('" + rm.GetString("Alert_EntertheSpouseintherangeof1to4", ci) + "','" + rm.GetString("Alert_NoDetailsfoundinspouse", ci);
        jsenquiryCall = jsenquiryCall + "','" + rm.GetString("Alert_Errorinretrivingdetailsfromspouse", ci) + "','" + rm.GetString("Alert_InvalidSpouseDOB", ci) + "','" + rm.GetString("Alert_EntertheSpouseintherangeof1to4", ci) + "');";
        jsenquiryCall = jsenquiryCall + "Alert_LookUp('" + rm.GetString("Alert_Errorretrievingdatafromlookup", ci) + "');";
        jsenquiryCall += "</script>";
        // Registered under a fixed key, so the block is emitted once per request.
        Page.RegisterStartupScript("SetAlertMessages", jsenquiryCall);

        // A missing session value converts to 0.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // Exposes the id to client script on every request, postbacks included.
        Page.RegisterStartupScript("pageldMod", "<script>var EmpID=" + EmployeeID + "</script>");

        if (Page.IsPostBack == false)
        {
            // Carries the session input date format to client-side date checks.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // checkPageLoad is 0 on first load and 1 on postback, which lets client script tell
            // the two apart.
            Page.RegisterStartupScript("pageld", "<script>var checkPageLoad=0</script>");
            // Changing a count re-runs the client lookup for that employee's detail rows.
            txt_ChildrenNo.Attributes.Add("onchange", "ajaxfunctionModify(" + EmployeeID + ");");
            txt_SpouseNo.Attributes.Add("onchange", "ajaxfunctionModify_spouse(" + EmployeeID + ");");
            GetEmpDetailsbyID(Convert.ToInt32(Session["EmpAutoID"]));
            // The same lookups also run once at startup, so detail rows for the stored counts
            // appear without user input.
            Page.RegisterStartupScript("upload", "<script>ajaxfunctionModify(" + EmployeeID + ")</script>");
            Page.RegisterStartupScript("spouse", "<script>ajaxfunctionModify_spouse(" + EmployeeID + ")</script>");
            // Key presses in the count boxes go through the client number filter.
            txt_ChildrenNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");
            txt_SpouseNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");
            objcommon.menu("EmployeeMaster", "18");

        }
        else
            Page.RegisterStartupScript("pageload", "<script>var checkPageLoad=1</script>");       
    }

    //Get the Employee Details based on EmployeeId
    private void GetEmpDetailsbyID(int Empid)
    {
        DataSet ds = new DataSet();
        ds = objEmployee.Select_EmployeeDetailsbyId(Empid);
        string EmpName = string.Empty;

        // A null dataset skips everything; a table with no rows leaves the controls as the markup
        // defines them.
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Every field follows one pattern: copy it only when it is neither DBNull nor
                // empty, so blank columns keep the control's default text.
                if (ds.Tables[0].Rows[0]["Employee_FirstName"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Employee_FirstName"]) != "")
                {
                    EmpName = Convert.ToString(ds.Tables[0].Rows[0]["Employee_FirstName"]);
                    txt_FirstName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Employee_FirstName"]);

                }
                if (ds.Tables[0].Rows[0]["Employee_MiddleName"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Employee_MiddleName"]) != "")
                {
                    txt_MiddleName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Employee_MiddleName"]);
                }
                if (ds.Tables[0].Rows[0]["Employee_LastName"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Employee_LastName"]) != "")
                {
                    // The header label joins only first and last names, e.g. "First" and "Last"
                    // become "First Last"; a missing first name leaves a leading space.
                    EmpName = EmpName + " " + Convert.ToString(ds.Tables[0].Rows[0]["Employee_LastName"]);
                    txt_LastName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Employee_LastName"]);
                }
                lbl_EmployeeName.Text = EmpName;
                if (ds.Tables[0].Rows[0]["TitleName"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["TitleName"]) != "")
                {
                    lbldesignation.Text = Convert.ToString(ds.Tables[0].Rows[0]["TitleName"]);
                }

                if (ds.Tables[0].Rows[0]["Father_name"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Father_name"]) != "")
                {
                    txt_FatherName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Father_name"]);
                }
                if (ds.Tables[0].Rows[0]["Mother_name"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Mother_name"]) != "")
                {
                    txt_MotherName.Text = Convert.ToString(ds.Tables[0].Rows[0]["Mother_name"]);
                }

                DateTime dt;
                dt = new DateTime();

                if (ds.Tables[0].Rows[0]["DateofBirth"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["DateofBirth"]) != "")
                {
                    dt = Convert.ToDateTime(ds.Tables[0].Rows[0]["DateofBirth"]);
                    // Shown in the session MDateFormat, the same pattern btn_Save_Click passes to
                    // DateConvertion when reading the date back.
                    txt_dob.Text = dt.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                if (ds.Tables[0].Rows[0]["Blood_Group"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Blood_Group"]) != "")
                {
                    txt_BloodGroup.Text = Convert.ToString(ds.Tables[0].Rows[0]["Blood_Group"]);
                }
                if (ds.Tables[0].Rows[0]["Permanent_Address"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Permanent_Address"]) != "")
                {
                    txt_PermanentAddress.Text = Convert.ToString(ds.Tables[0].Rows[0]["Permanent_Address"]);
                }
                if (ds.Tables[0].Rows[0]["Mobile_Number"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Mobile_Number"]) != "")
                {
                    txt_MobileNo.Text = Convert.ToString(ds.Tables[0].Rows[0]["Mobile_Number"]);
                }
                if (ds.Tables[0].Rows[0]["Spouse_No"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Spouse_No"]) != "")
                {
                    txt_SpouseNo.Value = Convert.ToString(ds.Tables[0].Rows[0]["Spouse_No"]);
                    // A stored count of 0 is shown as a blank box; saving turns a blank box back
                    // into 0.
                    if (txt_SpouseNo.Value == "0")
                    {
                        txt_SpouseNo.Value = "";
                    }
                }
                if (ds.Tables[0].Rows[0]["Children_No"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Children_No"]) != "")
                {
                    txt_ChildrenNo.Value = Convert.ToString(ds.Tables[0].Rows[0]["Children_No"]);
                    if (txt_ChildrenNo.Value == "0")
                    {
                        txt_ChildrenNo.Value = "";
                    }
                }

                // For a byte array, Convert.ToString yields the type name, so in practice the
                // DBNull test decides this branch.
                if (ds.Tables[0].Rows[0]["Photo"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Photo"]) != "")
                {
                    try
                    {
                        DirectoryInfo thefolder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Masters");

                        //Gets this employee's photo file from that folder
                        FileInfo[] filesToDelete = thefolder.GetFiles("Employee_Photo_" + Empid + ".bmp");
                        
                        foreach (FileInfo fileToDelete in filesToDelete)
                        {
                            string strfolder = AppDomain.CurrentDomain.BaseDirectory + "Masters" + "\\";
                            System.IO.File.Delete(strfolder + Convert.ToString(fileToDelete));
                        }
                       
                            string strFileName = "Employee_Photo_" + Empid + ".bmp";
                            // The stored bytes are decoded into an image and saved beside the
                            // page, so the image control can point to them by relative URL.
                            byte[] img = (byte[])ds.Tables[0].Rows[0]["Photo"];
                            MemoryStream strm = new MemoryStream(img);
                            System.Drawing.Image image_1 = System.Drawing.Image.FromStream(strm);
                            image_1.Save(Server.MapPath(strFileName));
                            image_1.Dispose();
                            imgUser.ImageUrl = strFileName;
                    }
                    catch (Exception ex)
                    {
                        // A failure in deleting, decoding or saving ends up here; the image URL
                        // then stays unset.
                        Response.Write(ex.ToString());
                    }
                }
                else
                {
                    // Employees with no stored photo get the shared default picture.
                    imgUser.ImageUrl = "../LoginImage/emp-photo.png";
                }

                string mstatus = "";
                if (ds.Tables[0].Rows[0]["Marital_status"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Marital_status"]) != "")
                {
                    mstatus = Convert.ToString(ds.Tables[0].Rows[0]["Marital_status"]);
                }
                if (ds.Tables[0].Rows[0]["Personal_mailid"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Personal_mailid"]) != "")
                {
                    txt_PersonalMailID.Text = Convert.ToString(ds.Tables[0].Rows[0]["Personal_mailid"]);
                }

                // Runs after all fields are filled; only the values "Single" and "Married" change
                // the controls, and any other value leaves both radio buttons unchecked.
                checkMstatus(mstatus);
            }

            ds.Dispose();
        }
    }

    //Set the controls for the marital status
    private void checkMstatus(string mstatus)
    {
        // Single hides and disables both count boxes and their labels; save forces both counts to
        // 0 for Single anyway.
        if (mstatus == "Single")
        {
            rbtn_Single.Checked = true;
            txt_SpouseNo.Attributes.Add("style", "display:none");
            txt_ChildrenNo.Attributes.Add("style", "display:none");
            lbl_NoofSpouse.Attributes.Add("style", "display:none");
            lbl_NoofChildren.Attributes.Add("style", "display:none");
            txt_SpouseNo.Disabled = true;
            txt_ChildrenNo.Disabled = true;

        }
        // Married shows and enables the count boxes so the client lookups can add detail rows.
        if (mstatus == "Married")
        {
            rbtn_Married.Checked = true;
            txt_SpouseNo.Attributes.Add("style", "display:block");
            txt_ChildrenNo.Attributes.Add("style", "display:block");
            lbl_NoofSpouse.Attributes.Add("style", "display:block");
            lbl_NoofChildren.Attributes.Add("style", "display:block");
            txt_SpouseNo.Disabled = false;
            txt_ChildrenNo.Disabled = false;
        }
    }

    //To Load Strings from Resource file
    private void LoadStrings(CultureInfo ci)
    {

        // Called on every request, so labels are relocalized on postbacks too.
        lbl_BloodGroup.Text = rm.GetString("EmployeeMaster_BloodGroup", ci);
        lbl_DateofBirth.Text = rm.GetString("EmployeeMaster_DateOfBirth", ci);
        lbl_FathersName.Text = rm.GetString("EmployeeMaster_FathersName", ci);
        lbl_Maritalstatus.Text = rm.GetString("EmployeeMaster_MaritalStatus", ci);
        lbl_MobileNumber.Text = rm.GetString("EmployeeMaster_MobileNumber", ci);
        lbl_MothersName.Text = rm.GetString("EmployeeMaster_MothersName", ci);
        lbl_PermanentAddress.Text = rm.GetString("EmployeeMaster_PermanentAddress", ci);
        lbl_PersonalMailID.Text = rm.GetString("EmployeeMaster_PersionalMailId", ci);
        rbtn_Married.Text = rm.GetString("rbtn_EmployeeMaster_Married", ci);
        rbtn_Single.Text = rm.GetString("rbtn_EmployeeMaster_Single", ci);
        // The button texts are prefixed with two non-breaking spaces.
        btn_Save.Text = "&nbsp;&nbsp;"+rm.GetString("btn_Save", ci);

        lbl_FirstName.Text = rm.GetString("Field_EmployeeName", ci);
        lbl_LastName.Text = rm.GetString("EmployeeMaster_LastName", ci);
        lbl_MiddleName.Text = rm.GetString("EmployeeMaster_MiddleName", ci);
        lbl_NoofChildren.Text = rm.GetString("EmployeeMaster_NoOfChildren", ci);
        lbl_NoofSpouse.Text = rm.GetString("EmployeeMaster_NoOfSpouse", ci);
        lbl_HeaderEmployeeprofile.Text = rm.GetString("UserProfile_Header", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    //check the Martial status fo rthe Records
    private string CheckMstatus(RadioButton r1, RadioButton r2)
    {
        // Turns the radio buttons back into the stored status string; it differs from checkMstatus
        // only in letter case. Neither checked gives "", and if both are checked r2 wins.
        string s = "";
        if (r1.Checked)
        {
            s = "Single";
        }
        if (r2.Checked)
        {
            s = "Married";
        }
        return s;
    }


    /// <summary>
    /// Event to Save the Employee details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            // Stays empty when the birth date box is blank.
            string strDOB = string.Empty;
            int intEmpID = Convert.ToInt32(Session["EmpAutoID"]);
            // Each apostrophe in the name fields is doubled, e.g. d'Arc becomes d''Arc; the other
            // text fields are only trimmed.
            string fname = txt_FirstName.Text.Trim().Replace("'","''");
            string mname = txt_MiddleName.Text.Trim().Replace("'", "''");
            string lname = txt_LastName.Text.Trim().Replace("'", "''");
            string fathername = txt_FatherName.Text.Trim().Replace("'", "''");
            string mothername = txt_MotherName.Text.Trim().Replace("'", "''");
            // The format saved here is the one ChildrenData and SpouseData later use for their
            // dates.
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            if (txt_dob.Text != "")
            {
                strDOB = objCommon.DateConvertion(gstrDateFormat, txt_dob.Text.Trim());
            }

            string BloodGroup = txt_BloodGroup.Text.Trim();
            string PermanentAddress = txt_PermanentAddress.Text.Trim();
            string MobileNo = txt_MobileNo.Text.Trim();
            string Mstatus = CheckMstatus(rbtn_Single, rbtn_Married);
            string PersonalMailID = txt_PersonalMailID.Text.Trim();
            // A blank box is written back as "0" before conversion.
            if (txt_SpouseNo.Value.Trim() == "")
            {
                txt_SpouseNo.Value = "0";
            }
            int SpouseNo;
            // Single forces 0 whatever the box holds; for Married, text that is not a number makes
            // Convert.ToInt32 throw, and the catch below rethrows it.
            if (Mstatus == "Single")
            {
                SpouseNo = 0;
            }
            else
            {
                SpouseNo = Convert.ToInt32(txt_SpouseNo.Value.Trim());
            }
            if (txt_ChildrenNo.Value.Trim() == "")
            {
                txt_ChildrenNo.Value = "0";
            }
            int ChildrenNo;
            if (Mstatus == "Single")
            {
                ChildrenNo = 0;
            }
            else
            {
                ChildrenNo = Convert.ToInt32(txt_ChildrenNo.Value.Trim());
            }
            DataSet ds = new DataSet();
            if (fup_Photo.HasFile)
            {
                //Insert Photo
                string filename = fup_Photo.PostedFile.FileName;// file data
                // The extension is taken after the last dot and lowercased, e.g. "me.JPG" gives
                // "jpg"; a name with no dot yields the whole name lowercased, which then fails the
                // check.
                int i = filename.LastIndexOf(".");
                string strpext = filename.Substring(i + 1).ToLower();
                if (strpext == "jpeg" || strpext == "jpg" || strpext == "bmp" || strpext == "gif")
                {
                    // Accepted uploads are stored as raw file bytes, with no conversion.
                    image = fup_Photo.FileBytes;
                }
                else
                {
                    // Returns before any update, so a wrong extension changes nothing in the
                    // database.
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "AlertMessage('" + rm.GetString("Alert_PleaseSelectJPGorGIForBMPFileforPhoto",ci) + "');", true);
                    return;
                }
            }
            else if(fup_Photo.PostedFile.FileName == "")
            {
                // With no new file, the stored photo is read again and resent, so the update keeps
                // the current picture.
                ds = objEmployee.Select_EmployeeDetailsbyId(intEmpID);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToString(ds.Tables[0].Rows[0]["Photo"]) != "")
                    {
                        image = (byte[])ds.Tables[0].Rows[0]["Photo"];
                    }
                }
            }
            // Saves the main profile first; the child and spouse rows are rebuilt after it.
            objEmployee.UpdateEmployeeProfile(intEmpID,fname,mname,lname,fathername,mothername, BloodGroup, strDOB, PersonalMailID, PermanentAddress, MobileNo, Mstatus, SpouseNo, ChildrenNo, image);
            // Child rows are always deleted; they are re-inserted only when the hidden field holds
            // data and the count is above 0.
            if (hid_Children.Value != "" && ChildrenNo > 0)
            {
                objEmployee.delete_EmployeeChildren(intEmpID);
                ChildrenData(intEmpID);
            }
            else
                objEmployee.delete_EmployeeChildren(intEmpID);

            // Spouse rows follow the same delete-then-reinsert rule as children.
            if (hid_Spouse.Value != "" && SpouseNo > 0)
            {
                objEmployee.delete_EmployeeSpouse(intEmpID);
                SpouseData(intEmpID);
            }
            else
                objEmployee.delete_EmployeeSpouse(intEmpID);
            string successjs = "";
            successjs += "<script language='javascript'>";
            successjs = successjs + "alert('" + rm.GetString("Alert_Employeeinformaitonsavedsucessfully",ci) + "');";
            // location.replace reloads the page as a fresh request that refills from the database
            // and keeps the post out of browser history.
            successjs += "location.replace('UserProfile.aspx');";
            successjs += "</script>";
            // Shares the "Alert" key with the extension alert, but that path returns first, so
            // only one of them is registered per request.
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", successjs, false);
        }
        catch (Exception)
        {
            // A bare throw rethrows the exception with its original stack.
            throw;
        }
    }


    //Insert Child Data
    private void ChildrenData(int MaxID)
    {
        //Save Child Details
        string childrendetails = hid_Children.Value;
        // Records are separated by '*' and fields by ','; e.g. "A,d1*B,d2" gives two inserts. A
        // record with no comma has no second field, so reading Child[1] throws.
        if (childrendetails != "")
        {
            char[] delimiter1 = new char[] { ',' };
            char[] delimiter2 = new char[] { '*' };
            string[] Child = new string[0];
            string[] Child1 = childrendetails.Split(delimiter2);

            for (int j = 0; j <= Child1.Length - 1; j++)
            {
                Child = Child1[j].Split(delimiter1);
                // The first field is the name and the second the date, converted with
                // gstrDateFormat; MaxID and EmployeeID both carry the session employee id here.
                objEmployee.InsertChildrenDetails(MaxID, Child[0], objcommon.DateConvertion(gstrDateFormat, Child[1]), EmployeeID);
            }

            
        }
    }


    //Insert Spouse Data
    private void SpouseData(int MaxID)
    {
        //Save Spouse Details
        string spousedetails = hid_Spouse.Value;
        if (spousedetails != "")
        {
            char[] delimiter1 = new char[] { ',' };
            char[] delimiter2 = new char[] { '*' };
            string[] Spouse = new string[0];
            // Parsed exactly like the children field: '*' between records, ',' between name and
            // date.
            string[] Spouse1 = spousedetails.Split(delimiter2);
            for (int j = 0; j <= Spouse1.Length - 1; j++)
            {
                Spouse = Spouse1[j].Split(delimiter1);
                // Dates are converted through objCommon, while ChildrenData uses objcommon.
                objEmployee.InsertSpouseDetails(MaxID, Spouse[0], objCommon.DateConvertion(gstrDateFormat, Spouse[1]), EmployeeID);
            }
        }
    }


    //Back to Dash board page
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Goes to the dashboard one folder up without saving anything.
        Response.Redirect("../DashBoard.aspx");
    }
}
