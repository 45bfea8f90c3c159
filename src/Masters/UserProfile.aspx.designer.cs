public partial class Masters_UserProfile
{
    protected global::System.Web.UI.WebControls.SiteMapPath site;
    protected global::System.Web.UI.WebControls.HiddenField Hidden1, hid_Children, hid_Spouse;
    protected global::System.Web.UI.WebControls.Image imgUser;
    protected global::System.Web.UI.WebControls.FileUpload fup_Photo;
    protected global::System.Web.UI.WebControls.Label lbl_HeaderEmployeeprofile, lbl_EmployeeName, lbldesignation, lbl_FirstName, lbl_MiddleName, lbl_LastName, lbl_FathersName,
        lbl_MothersName, lbl_BloodGroup, lbl_DateofBirth, lbl_PersonalMailID, lbl_PermanentAddress, lbl_MobileNumber, lbl_Maritalstatus, lbl_NoofSpouse, lbl_NoofChildren;
    protected global::System.Web.UI.WebControls.TextBox txt_FirstName, txt_MiddleName, txt_LastName, txt_FatherName, txt_MotherName, txt_BloodGroup, txt_dob, txt_PersonalMailID,
        txt_PermanentAddress, txt_MobileNo;
    protected global::System.Web.UI.WebControls.RadioButton rbtn_Single, rbtn_Married;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txt_SpouseNo, txt_ChildrenNo;
    protected global::System.Web.UI.WebControls.LinkButton btn_Save, btn_Cancel;
}
