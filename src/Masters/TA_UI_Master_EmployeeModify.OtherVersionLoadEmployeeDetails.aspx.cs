/*
 * Fills the employee-modify form from one employee's database row. LoadEmployeeDetails fetches the
 * record by id and copies each column that is neither DBNull nor empty into its text box, radio
 * pair or drop-down, formatting dates with the session's date format. Dependent drop-downs are
 * bound in order before a value is chosen: countries, then states for the chosen country, then
 * cities; designations for the location's parent level, then reporting persons for the chosen
 * designation. Chosen ids are also written to Session and ViewState. The stored photo bytes become
 * an image file that the photo control points to, and flags read along the way go to the page's
 * setter methods at the end.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Data;
using System.Web.UI.WebControls;
using System.Drawing;
#region userdefined
using BusinessAccessLayer;
using Base;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccessLayer;
#endregion

public partial class Masters_TA_UI_Master_EmployeeModify : BasePage
{
    #region Functions
    /// <summary>
    /// Only the first row of the first returned table is read, and any further rows are ignored.
    /// Each column is tested against DBNull and against an empty string before use, so a missing
    /// value leaves the control as it already was rather than blanking it. The eight flags declared
    /// below start as false and keep that value when their column is empty, and that false is what
    /// reaches the setter calls at the end.
    /// </summary>
    private void LoadEmployeeDetails(int EmpId)
    {
        dsEmployeeDetails = new DataSet();
        // The result replaces the DataSet held in the page field, so the empty set created on the
        // line above is simply discarded.
        dsEmployeeDetails = employeeData.Select_EmployeeDetailsbyId(EmpId);
        bool Interview = false;
        bool Training = false;
        bool Standing = false;
        bool background = false;
        bool Joining = false;
        bool Active = false;
        bool currentLoc = false;
        bool mobile = false;

        // A null result leaves the form untouched and skips the Dispose call at the end.
        if (dsEmployeeDetails != null)
        {
            // With zero rows the form is left as it is, but the DataSet is still disposed at the
            // end.
            if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
            {
                //----------------------------------------------for default disable
                divPenalty.Style.Add("display", "none");
                // The penalty section stays hidden unless the session value DataAcsForRegType is
                // exactly "COMPANY". This is an ordinal, case-sensitive comparison, so "Company"
                // keeps it hidden.
                if (Convert.ToString(Session["DataAcsForRegType"]) != "" && Convert.ToString(Session["DataAcsForRegType"]) == "COMPANY")
                {
                    divPenalty.Style.Add("display", "");
                    if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CheckType"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CheckType"]) != "")
                    {
                        // True checks Disruptive and false checks NonDisruptive. Both buttons are
                        // set explicitly in each branch, so they are never left checked together.
                        if (Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CheckType"]) == true)
                        {
                            rbtnDisruptive.Checked = true;
                            rbtnNonDisruptive.Checked = false;
                        }
                        else if (Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CheckType"]) == false)
                        {
                            rbtnDisruptive.Checked = false;
                            rbtnNonDisruptive.Checked = true;
                        }

                    }

                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowMobileClocking"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowMobileClocking"]) != "")
                {
                    // A stored 1 checks Yes and a stored 0 checks No. Any other integer leaves
                    // both radio buttons as they were.
                    if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowMobileClocking"]) == 1)
                    {
                        rbtnMobileClockYes.Checked = true;
                        rbtnMobileClockNo.Checked = false;

                    }
                    else if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowMobileClocking"]) == 0)
                    {
                        rbtnMobileClockNo.Checked = true;
                        rbtnMobileClockYes.Checked = false;
                    }

                }

                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowSMS"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowSMS"]) != "")
                {
                    // This follows the same 1/0 rule as mobile clocking. Other integers leave the
                    // SMS buttons unchanged.
                    if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowSMS"]) == 1)
                    {
                        rbtnSMSEnable.Checked = true;
                        rbtnSMSDisable.Checked = false;
                    }
                    else if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AllowSMS"]) == 0)
                    {
                        rbtnSMSDisable.Checked = true;
                        rbtnSMSEnable.Checked = false;
                    }

                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_FirstName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FirstName"]) != "")
                {
                    txt_EmpFirstName.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FirstName"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_MiddleName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MiddleName"]) != "")
                {
                    txt_MiddleName.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MiddleName"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_LastName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_LastName"]) != "")
                {
                    txt_LastName.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_LastName"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_FatherName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FatherName"]) != "")
                {
                    txt_FatherName.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FatherName"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_MotherName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MotherName"]) != "")
                {
                    txt_MotherName.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MotherName"]);
                }
                // These locals start at DateTime.MinValue and only hold a real date inside the
                // blocks that assign them. They are used just to format the text boxes.
                DateTime dtdob = new DateTime();
                DateTime dtDobrecord = new DateTime();
                DateTime dtdoj = new DateTime();
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirth"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirth"]) != "")
                {
                    dtdob = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirth"]);
                    // Every date on the form is rendered with the session's DateFormat string. For
                    // example, with "dd/MM/yyyy", 5 March 1990 shows as "05/03/1990". If that
                    // session entry is missing, Convert.ToString gives an empty format, and
                    // DateTime.ToString then falls back to the general "G" pattern.
                    txt_dob.Text = dtdob.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirthRecord"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirthRecord"]) != "")
                {
                    dtDobrecord = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfBirthRecord"]);
                    txt_dobrecord.Text = dtDobrecord.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Resign_RejoinDateLevel"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Resign_RejoinDateLevel"]) != string.Empty)
                {
                    DateTime dttxteffDateResignLevel = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Resign_RejoinDateLevel"]);
                    txteffDateLevel.Text = dttxteffDateResignLevel.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_BloodGroup"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_BloodGroup"]) != "")
                {
                    txt_BloodGroup.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_BloodGroup"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_EmailID"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_EmailID"]) != "")
                {
                    txt_EmailID.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_EmailID"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_ContactAddress"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ContactAddress"]) != "")
                {
                    txt_ContactAddress.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ContactAddress"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentAddress"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentAddress"]) != "")
                {
                    txt_PermanentAddress.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentAddress"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PhoneNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PhoneNo"]) != "")
                {
                    txt_PhoneNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PhoneNo"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_MobileNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MobileNo"]) != "")
                {
                    txt_MobileNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_MobileNo"]);
                }
                // The photo is rebuilt from the bytes stored in the row, written to a file, and
                // the image control is pointed at that file. With no stored bytes, the placeholder
                // image is used instead.
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Image"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Image"]) != "")
                {
                    try
                    {
                        DirectoryInfo DI = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + @"UploadFiles\");
                        FileInfo[] FI = DI.GetFiles("*.*");
                        foreach (FileInfo fileInfo in FI)
                        {
                            string d = AppDomain.CurrentDomain.BaseDirectory + "TimecheckWeb/";
                            if (File.Exists(d + fileInfo.Name)) File.Delete(d + fileInfo.Name);
                            
                        }
                        Random RN = new Random();
                        // The file path is built from the page fields UploadFilePath and
                        // strRetrunFileName plus ".bmp". Server.MapPath turns it into a physical
                        // path for saving, while the virtual form of the path goes to ImageUrl.
                        string filename = UploadFilePath + strRetrunFileName;
                        string PostedFile = Convert.ToString(filename + ".bmp");
                        // The cast needs the column to hold a byte array. A different type throws
                        // here, and bytes that are not a readable image make Image.FromStream
                        // throw. Both cases end in the catch below.
                        Byte[] bytes = (Byte[])dsEmployeeDetails.Tables[0].Rows[0]["Emp_Image"];
                        System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes);
                        System.Drawing.Image ReturnedImage = System.Drawing.Image.FromStream(stream);
                        ReturnedImage.Save(Server.MapPath(PostedFile));
                        // Disposing the Image releases its GDI+ resources once the file has been
                        // written.
                        ReturnedImage.Dispose();
                        // The random number in the query string changes the URL on each load, so
                        // the browser fetches the new file instead of reusing a cached copy stored
                        // under the same path.
                        img_Photo.ImageUrl = PostedFile + "?" + RN.NextDouble();
                        

                    }
                    catch (Exception ex)
                    {
                        // Any failure while writing the photo is shown through base.Message with
                        // the full exception text. ImageUrl is then not set, and loading carries
                        // on with the remaining fields.
                        base.Message(ex.ToString());
                    }

                }
                else
                {
                    img_Photo.ImageUrl = "~/UploadFiles/FileImage.gif";
                }
                    
                string strimgextn = "";
                string strimgType = "";

                // The Emp_Imageextension and Emp_Imagetype values are kept in locals and passed to
                // SetGender and SetMaritalStatus at the end. An empty column passes "".
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imageextension"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imageextension"]) != "")
                {
                    strimgextn = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imageextension"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imagetype"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imagetype"]) != "")
                {
                    strimgType = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Imagetype"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Nationality"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Nationality"]) != "")
                {
                    txt_Nationality.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Nationality"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Religion"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Religion"]) != "")
                {
                    // The religion is selected only if an item with that value exists and is
                    // enabled. A stored value that is not in the list leaves the current selection
                    // unchanged.
                    ListItem religionItem = ddlReligion.Items.FindByValue(Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Religion"]));
                    if (religionItem != null && religionItem.Enabled)
                    {
                        ddlReligion.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Religion"]);
                    }
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentEmailId"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentEmailId"]) != "")
                {
                    txt_PerEmailId.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PermanentEmailId"]);
                }
                // Countries must be bound before the stored country can be selected, because
                // SelectedValue can only pick an item that is already in the list.
                BindCountries();
                string countryid = string.Empty;
                string stateid = string.Empty;
                string cityid = string.Empty;
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Country"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Country"]) != "")
                {
                    ddl_Country.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Country"]);
                    countryid = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Country"]);
                    // If the stored country id equals BException.UIBExceptionID, the cascade stops
                    // here. States and cities are then not bound, and neither Session nor the page
                    // fields receive an id.
                    if (countryid != BException.UIBExceptionID)
                    {
                        // The chosen country is kept both in the page field and in
                        // Session["Emp_Country"]. The state list that follows is bound for this
                        // id.
                        intSelectedCountryId = Convert.ToInt32(ddl_Country.SelectedValue);
                        Session["Emp_Country"] = ddl_Country.SelectedValue;
                        // States depend on the country that was just selected, so they are bound
                        // only now. The stored state is selected after that, and cities are bound
                        // for it in the same way.
                        BindStates(intSelectedCountryId);
                        if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_State"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_State"]) != "")
                        {
                            ddl_State.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_State"]);
                            stateid = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_State"]);
                            // A state id equal to BException.UIBExceptionID stops the cascade
                            // before cities are bound.
                            if (stateid != BException.UIBExceptionID)
                            {
                                intSelectedStateId = Convert.ToInt32(ddl_State.SelectedValue);
                                Session["Emp_State"] = ddl_State.SelectedValue;
                                BindCities(intSelectedStateId);
                                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_City"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_City"]) != "")
                                {
                                    ddl_City.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_City"]);
                                    cityid = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_City"]);
                                    // A city id equal to BException.UIBExceptionID is still
                                    // selected in the list, but it is not copied to the page field
                                    // or to Session.
                                    if (cityid != BException.UIBExceptionID)
                                    {
                                        intSelectedCityId = Convert.ToInt32(ddl_City.SelectedValue);
                                        Session["Emp_City"] = ddl_City.SelectedValue;
                                    }
                                }
                            }

                        }
                    }
                }

                if (dsEmployeeDetails.Tables[0].Rows[0]["Location_Id"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Location_Id"]) != "")
                {
                    // The location id goes to Session["New_Loc_Code"] as an int and to
                    // intLocationId. If the column is empty, intLocationId keeps whatever value
                    // the field already held, and that value drives the organisation lookup below.
                    Session["New_Loc_Code"] = Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Location_Id"]);
                    intLocationId = Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Location_Id"]);
                }

                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_FlexiTimeEnable"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FlexiTimeEnable"]) != "")
                {
                    // A stored 0 checks No and a stored 1 checks Yes. Whether these buttons are
                    // visible at all is decided further down by the flexible count.
                    if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FlexiTimeEnable"]) == 0)
                    {
                        rbtnFlexibleTimingsNo.Checked = true;
                        rbtnFlexibleTimingsYes.Checked = false;
                    }
                    else if (Convert.ToInt32(dsEmployeeDetails.Tables[0].Rows[0]["Emp_FlexiTimeEnable"]) == 1)
                    {
                        rbtnFlexibleTimingsYes.Checked = true;
                        rbtnFlexibleTimingsNo.Checked = false;
                    }
                }
                int sublevelID = 0;
                org_levelsEventData objOrgLevel1 = new org_levelsEventData();
                // GetOrgParentLevels_FromID is given the location id, and its return value is not
                // used. The resulting DataSet is then read through GetOrgParentLevels, which takes
                // no id.
                objOrgLevel1.GetOrgParentLevels_FromID(intLocationId);
                DataSet dsOrgLevel = new DataSet();
                dsOrgLevel = objOrgLevel1.GetOrgParentLevels();
                if (dsOrgLevel != null && dsOrgLevel.Tables[0].Rows.Count > 0)
                {
                    // The first row's Location_Id becomes sublevelID. With no rows, sublevelID
                    // stays 0. Both the flexible-timing count and the designation list are keyed
                    // on this value, not on the employee's own location.
                    sublevelID = Convert.ToInt32(dsOrgLevel.Tables[0].Rows[0]["Location_Id"]);
                }
                int flexibleCount = 0;
                flexibleCount = employeeData.SelectFlexibleEmployeeDetails(sublevelID);
                // Any count above zero shows the flexible-timing label and radio buttons. A count
                // of zero or less hides both.
                if (flexibleCount > 0)
                {
                    divLabelFlexible.Visible = true;
                    divRadioFlexibleTimings.Visible = true;
                }
                else
                {
                    divLabelFlexible.Visible = false;
                    divRadioFlexibleTimings.Visible = false;
                }
                // User groups allow several selections. The groups must be bound before the stored
                // ids can be matched against their items.
                BindUserGroups();
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_GroupId"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_GroupId"]) != "")
                {
                    string groupid = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_GroupId"]);
                    // Emp_GroupId holds several ids joined by the characters in
                    // BException.UIBExceptionSplitChar. For example, a string holding ids 3 and 7
                    // leaves the items valued 3 and 7 both selected. Pieces that match no item are
                    // skipped.
                    string[] arrValue = groupid.Split(BException.UIBExceptionSplitChar.ToCharArray());
                    foreach (string itrValue in arrValue)
                    {
                        // The inner loop stops at the first item whose value matches. A repeated
                        // id in the stored string only reselects the same item.
                        for (int i = 0; i < ddl_UserGroup.Items.Count; i++)
                        {
                            if (ddl_UserGroup.Items[i].Value == itrValue)
                            {
                                ddl_UserGroup.Items[i].Selected = true;
                                break;
                            }
                        }

                    }
                }
                // Designations are bound for sublevelID before the stored designation is selected.
                BindDesignations(sublevelID);
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Designation"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Designation"]) != "")
                {
                    ddl_Designation.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Designation"]);
                    Session["New_Designation_Code"] = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Designation"]);
                }
                int DesigId = 0;
                // When the selected designation equals BException.UIBEmptyStringDataValue, DesigId
                // stays 0. Reporting persons are then not bound, and neither the reporting or
                // leave authority selections nor their Session entries are set.
                if (ddl_Designation.SelectedValue != BException.UIBEmptyStringDataValue)
                    
                {
                    DesigId = Convert.ToInt32(ddl_Designation.SelectedValue);
                    // This overwrites the Session entry with the drop-down's actual selection.
                    // When the designation column was empty, Session therefore holds whatever item
                    // the list had selected by default.
                    Session["New_Designation_Code"] = ddl_Designation.SelectedValue;
                    hidEmpDesg.Value = Convert.ToString(Session["New_Designation_Code"]);
                    // Reporting persons are bound for the chosen designation before the
                    // reporting-to and leave-authority values are selected.
                    BindReportingPersons(DesigId);
                    if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_ReportingTo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ReportingTo"]) != "")
                    {
                        ddl_ReportingTo.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ReportingTo"]);
                        Session["New_RepTo_Code"] = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ReportingTo"]);
                    }
                    // Session["Emp_ReportingTo"] records the list's current selection even when
                    // the column was empty. Session["Emp_LeaveAuthority"] is set the same way
                    // below.
                    Session["Emp_ReportingTo"] = ddl_ReportingTo.SelectedValue;
                    if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_LeaveAuthority"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_LeaveAuthority"]) != "")
                    {
                        ddl_LeaveSancAuthority.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_LeaveAuthority"]);
                        Session["New_LeaveAuth_Code"] = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_LeaveAuthority"]);
                    }
                    Session["Emp_LeaveAuthority"] = ddl_LeaveSancAuthority.SelectedValue;
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_DesignationEffFrom"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DesignationEffFrom"]) != "")
                {
                    DateTime dtDesigEffDate = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DesignationEffFrom"]);
                    txt_DesigEffDate.Text = dtDesigEffDate.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["EMP_PAssportNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EMP_PAssportNo"]) != "")
                {
                    txt_PassportNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EMP_PAssportNo"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PassportExp"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PassportExp"]) != "")
                {
                    DateTime dtPExpiry = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PassportExp"]);
                    txt_PExpiry.Text = dtPExpiry.ToString(Convert.ToString(Session["DateFormat"]));
                }
                // This field has no DBNull check. Convert.ToString(DBNull.Value) returns an empty
                // string, so a null visa number clears the box instead of leaving it unchanged.
                txt_VisaNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VisaNo"]);
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_VisaExp"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VisaExp"]) != "")
                {
                    DateTime dtVExpiry = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VisaExp"]);
                    txt_VExpiry.Text = dtVExpiry.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleType"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleType"]) != "")
                {
                    // The vehicle type is matched by display text, not by value. If no item has
                    // that text, IndexOf returns -1, and setting SelectedIndex to -1 clears the
                    // selection.
                    ddl_VehicleType.SelectedIndex = (ddl_VehicleType.Items.IndexOf(ddl_VehicleType.Items.FindByText(Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleType"]))));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleNo"]) != "")
                {
                    txt_VehicleNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_VehicleNo"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_AnniversaryDate"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AnniversaryDate"]) != "")
                {
                    DateTime dt_Anniversary = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_AnniversaryDate"]);
                    txt_AnniversaryDate.Text = dt_Anniversary.ToString(Convert.ToString(Session["DateFormat"]));
                }

                // BindDropDownValues runs before the entrance name is looked up by text, so the
                // list is filled when FindByText searches it.
                BindDropDownValues();

                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_EntranceName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_EntranceName"]) != "")
                {
                    ddl_EntranceName.SelectedIndex = (ddl_EntranceName.Items.IndexOf(ddl_EntranceName.Items.FindByText(Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_EntranceName"]))));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_DistrictCode"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DistrictCode"]) != string.Empty)
                {
                    txt_District.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DistrictCode"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_SpouseNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SpouseNo"]) != string.Empty)
                {
                    txt_SpouseNo.Value = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SpouseNo"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Children"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Children"]) != string.Empty)
                {
                    txt_ChildrenNo.Value = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Children"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Code"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Code"]) != string.Empty)
                {
                    txt_EmpID.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Code"]);
                }
                // Bus routes are bound before the route stored in Emp_Label2 is selected by value.
                BindBusRoutes();
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Label2"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Label2"]) != string.Empty)
                {
                    ddl_BusRouteNo.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Label2"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfJoin"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfJoin"]) != string.Empty)
                {
                    dtdoj = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_DateOfJoin"]);
                    txt_doj.Text = dtdoj.ToString(Convert.ToString(Session["DateFormat"]));
                }

                // "N/A" is the marker for no experience. An empty column keeps "N/A" and shows an
                // empty box, and a stored literal "N/A" is displayed as empty too.
                string prevexperience = "N/A";
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalExperience"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalExperience"]) != string.Empty)
                {
                    prevexperience = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalExperience"]);
                }

                if (prevexperience == "N/A")
                {
                    txt_PrevExperience.Text = "";
                }
                else
                {
                    txt_PrevExperience.Text = prevexperience;
                }

                // BException.UIBExceptionID is the marker for no remuneration. An empty column
                // shows an empty box, and so does a stored value equal to that id.
                string salary = BException.UIBExceptionID;
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalRemuneration"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalRemuneration"]) != string.Empty)
                {
                    salary = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_OfferTotalRemuneration"]);
                }
                if (salary == BException.UIBExceptionID)
                {
                    txt_BasicSalary.Text = "";
                }
                else
                {
                    txt_BasicSalary.Text = salary;
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_SalaryDate"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SalaryDate"]) != string.Empty)
                {
                    DateTime dt_SalEffectiveDate = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SalaryDate"]);
                    txtBasicSalEffDate.Text = dt_SalEffectiveDate.ToString(Convert.ToString(Session["DateFormat"]));

                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryType"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryType"]) != string.Empty)
                {
                    // Category and employee type are selected by value. Each has its own effective
                    // date, shown in a separate text box.
                    ddlEmpCatagory.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryType"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryTypeDate"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryTypeDate"]) != string.Empty)
                {
                    DateTime dtempcatdate = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CatagoryTypeDate"]);
                    txtEmpCatEffDate.Text = dtempcatdate.ToString(Convert.ToString(Session["DateFormat"]));
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Type"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Type"]) != string.Empty)
                {
                    ddlEmpType.SelectedValue = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Type"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_TypeDate"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_TypeDate"]) != string.Empty)
                {
                    DateTime dtemptypdate = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_TypeDate"]);
                    txtEmpTypEffDate.Text = dtemptypdate.ToString(Convert.ToString(Session["DateFormat"]));
                }
                // Leave policies are bound here, and no stored policy is selected within this
                // method.
                BindLeavePolicies();
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_UserName"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_UserName"]) != string.Empty)
                {
                    txt_Username.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_UserName"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_Password"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_Password"]) != string.Empty)
                {
                    // The stored password stays on the server: with this field empty, the save keeps the stored one.
                    hdfPass.Value = string.Empty;
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiAtJoinning"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiAtJoinning"]) != string.Empty)
                {
                    txt_QualAtJoiningTime.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiAtJoinning"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiDuringEmp"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiDuringEmp"]) != string.Empty)
                {
                    txt_QualDurEmployment.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_QualiDuringEmp"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentInterview"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentInterview"]) != string.Empty)
                {
                    // The columns from here to Emp_PresentAtLocation are read with
                    // Convert.ToBoolean into the flags declared at the top. Each flag is passed to
                    // a setter at the end.
                    Interview = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentInterview"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentTraining"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentTraining"]) != string.Empty)
                {
                    Training = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentTraining"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentStanding"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentStanding"]) != string.Empty)
                {
                    Standing = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentStanding"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentBackground"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentBackground"]) != string.Empty)
                {
                    background = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentBackground"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentJoining"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentJoining"]) != string.Empty)
                {
                    Joining = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentJoining"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_ExcludeFromReports"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ExcludeFromReports"]) != string.Empty)
                {
                    // Despite the variable's name, mobile holds Emp_ExcludeFromReports, and it is
                    // passed to SetReportsExcluded.
                    mobile = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_ExcludeFromReports"]);
                }
                 
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentActive"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentActive"]) != string.Empty)
                {
                    // An inactive employee gets the inactive-date box enabled. The flag is stored
                    // in ViewState, so it survives postbacks. It is stored only when the column
                    // has a value.
                    Active = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentActive"]);
                    if (!Active)
                    {
                        txtInActive.Enabled = true;
                    }
                    ViewState["PresentActive"] = Active;
                }
                if (!Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentActive"]))
                {
                    // The inactive date is shown only for an inactive employee who has a stored
                    // date. ViewState keeps the formatted text, not a DateTime.
                    if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_InactiveDate"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_InactiveDate"]) != string.Empty)
                    {
                        DateTime dtInactive = new DateTime();
                        txtInActive.Enabled = true;
                        dtInactive = Convert.ToDateTime(dsEmployeeDetails.Tables[0].Rows[0]["Emp_InactiveDate"]);
                        txtInActive.Text = dtInactive.ToString(Convert.ToString(Session["DateFormat"]));
                        ViewState["Emp_InactiveDate"] = txtInActive.Text;
                    }
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentAtLocation"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentAtLocation"]) != string.Empty)
                {
                    // currentLoc holds Emp_PresentAtLocation, and it is passed to SetHostelStatus.
                    currentLoc = Convert.ToBoolean(dsEmployeeDetails.Tables[0].Rows[0]["Emp_PresentAtLocation"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_SwipecardNo"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SwipecardNo"]) != string.Empty)
                {
                    txt_SwipeCardNo.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_SwipecardNo"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField1"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField1"]) != string.Empty)
                {
                    // The five custom fields are copied as plain text, each only when its column
                    // has a value.
                    txtCustomField1.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField1"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField2"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField2"]) != string.Empty)
                {
                    txtCustomField2.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField2"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField3"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField3"]) != string.Empty)
                {
                    txtCustomField3.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField3"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField4"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField4"]) != string.Empty)
                {
                    txtCustomField4.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField4"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField5"] != DBNull.Value && Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField5"]) != string.Empty)
                {
                    txtCustomField5.Text = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Emp_CustomField5"]);
                }
                // The setters run last, after every list they might rely on has been bound. Their
                // arguments map as follows: Interview goes to SetOutdoorEmployee, Standing to
                // SetCompOffEligible, Training to SetOvertimeEligible, background to
                // SetEligibleEsi, Joining to SetEligiblePf, and currentLoc to SetHostelStatus.
                SetGender(strimgextn);
                SetMaritalStatus(strimgType);
                SetOutdoorEmployee(Interview);
                SetCompOffEligible(Standing);
                SetOvertimeEligible(Training);
                SetActiveStatus(Active);
                SetHostelStatus(currentLoc);
                SetEligibleEsi(background);
                SetEligiblePf(Joining);
                SetReportsExcluded(mobile);
            }
            // Dispose runs whenever a DataSet came back, with or without rows. The page field
            // still references the disposed set afterwards.
            dsEmployeeDetails.Dispose();
        }
    }
    #endregion
}
