<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_ImportEmployee" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_ImportEmployeeHeader" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <p><asp:Label ID="lbl_Type" runat="server" />
    <asp:RadioButtonList ID="rblType" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="0" Selected="True" /><asp:ListItem Value="1" /></asp:RadioButtonList>
    <asp:LinkButton ID="btnTemplate" runat="server" OnClick="btnTemplate_Click" /></p>
  <p><asp:Label ID="lbl_ImportFilePath" runat="server" /> <asp:FileUpload ID="fp_ImportFilePath" runat="server" />
    <asp:LinkButton ID="btn_Upload" runat="server" OnClick="btn_Upload_Click" />
    <asp:Button ID="btnLoadData" runat="server" OnClick="btnLoadData_Click" Visible="false" /></p>
  <asp:Label ID="lbl_Mag" runat="server" />
  <asp:GridView ID="gvImportMaster" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvImportMaster_RowDataBound">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_Id" runat="server" Text='<%# Eval("Id") %>' /> <asp:LinkButton ID="btnError" runat="server" OnClientClick="return false;" Text='<%# Eval("Error_Message") %>' ToolTip='<%# Eval("Error_Message") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Emp_FirstName"><ItemTemplate><asp:TextBox ID="txt_Emp_FirstName" runat="server" Text='<%# Eval("Emp_FirstName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Emp_MiddleName"><ItemTemplate><asp:TextBox ID="txt_Emp_MiddleName" runat="server" Text='<%# Eval("Emp_MiddleName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Emp_LastName"><ItemTemplate><asp:TextBox ID="txt_Emp_LastName" runat="server" Text='<%# Eval("Emp_LastName") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Father_Name"><ItemTemplate><asp:TextBox ID="txt_Father_Name" runat="server" Text='<%# Eval("Father_Name") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Mother_Name"><ItemTemplate><asp:TextBox ID="txt_Mother_Name" runat="server" Text='<%# Eval("Mother_Name") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="DateOfBirth"><ItemTemplate><asp:TextBox ID="txt_DateOfBirth" runat="server" Text='<%# Eval("DateOfBirth") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="DateOfBirth_Record"><ItemTemplate><asp:TextBox ID="txt_DateOfBirth_Record" runat="server" Text='<%# Eval("DateOfBirth_Record") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Blood_Group"><ItemTemplate><asp:TextBox ID="txt_Blood_Group" runat="server" Text='<%# Eval("Blood_Group") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Email_Id"><ItemTemplate><asp:TextBox ID="txt_Email_Id" runat="server" Text='<%# Eval("Email_Id") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Contact_Address"><ItemTemplate><asp:TextBox ID="txt_Contact_Address" runat="server" Text='<%# Eval("Contact_Address") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Permanent_Address"><ItemTemplate><asp:TextBox ID="txt_Permanent_Address" runat="server" Text='<%# Eval("Permanent_Address") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Phone_Number"><ItemTemplate><asp:TextBox ID="txt_Phone_Number" runat="server" Text='<%# Eval("Phone_Number") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Mobile_Number"><ItemTemplate><asp:TextBox ID="txt_Mobile_Number" runat="server" Text='<%# Eval("Mobile_Number") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Gender"><ItemTemplate><asp:TextBox ID="txt_Gender" runat="server" Text='<%# Eval("Gender") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Marital_Status"><ItemTemplate><asp:TextBox ID="txt_Marital_Status" runat="server" Text='<%# Eval("Marital_Status") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Nationality"><ItemTemplate><asp:TextBox ID="txt_Nationality" runat="server" Text='<%# Eval("Nationality") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Religion"><ItemTemplate><asp:TextBox ID="txt_Religion" runat="server" Text='<%# Eval("Religion") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Personal_EmailID"><ItemTemplate><asp:TextBox ID="txt_Personal_EmailID" runat="server" Text='<%# Eval("Personal_EmailID") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Passport_No"><ItemTemplate><asp:TextBox ID="txt_Passport_No" runat="server" Text='<%# Eval("Passport_No") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Passport_ExpiryDate"><ItemTemplate><asp:TextBox ID="txt_Passport_ExpiryDate" runat="server" Text='<%# Eval("Passport_ExpiryDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Visa_No"><ItemTemplate><asp:TextBox ID="txt_Visa_No" runat="server" Text='<%# Eval("Visa_No") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Visa_ExpiryDate"><ItemTemplate><asp:TextBox ID="txt_Visa_ExpiryDate" runat="server" Text='<%# Eval("Visa_ExpiryDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee_Code"><ItemTemplate><asp:TextBox ID="txt_Employee_Code" runat="server" Text='<%# Eval("Employee_Code") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="DateOfJoining"><ItemTemplate><asp:TextBox ID="txt_DateOfJoining" runat="server" Text='<%# Eval("DateOfJoining") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Qualification_joiningtime"><ItemTemplate><asp:TextBox ID="txt_Qualification_joiningtime" runat="server" Text='<%# Eval("Qualification_joiningtime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Qualification_Employement"><ItemTemplate><asp:TextBox ID="txt_Qualification_Employement" runat="server" Text='<%# Eval("Qualification_Employement") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CompOff_Eligible"><ItemTemplate><asp:TextBox ID="txt_CompOff_Eligible" runat="server" Text='<%# Eval("CompOff_Eligible") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="OT_Eligible"><ItemTemplate><asp:TextBox ID="txt_OT_Eligible" runat="server" Text='<%# Eval("OT_Eligible") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Report_Exclude"><ItemTemplate><asp:TextBox ID="txt_Report_Exclude" runat="server" Text='<%# Eval("Report_Exclude") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee_Status"><ItemTemplate><asp:TextBox ID="txt_Employee_Status" runat="server" Text='<%# Eval("Employee_Status") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="IsDeleted"><ItemTemplate><asp:TextBox ID="txt_IsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Hostel"><ItemTemplate><asp:TextBox ID="txt_Hostel" runat="server" Text='<%# Eval("Hostel") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Designation"><ItemTemplate><asp:TextBox ID="txt_Designation" runat="server" Text='<%# Eval("Designation") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Grade"><ItemTemplate><asp:TextBox ID="txt_Grade" runat="server" Text='<%# Eval("Grade") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="GradeNo"><ItemTemplate><asp:TextBox ID="txt_GradeNo" runat="server" Text='<%# Eval("GradeNo") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee_Type"><ItemTemplate><asp:TextBox ID="txt_Employee_Type" runat="server" Text='<%# Eval("Employee_Type") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee_Category"><ItemTemplate><asp:TextBox ID="txt_Employee_Category" runat="server" Text='<%# Eval("Employee_Category") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="BasicSalary"><ItemTemplate><asp:TextBox ID="txt_BasicSalary" runat="server" Text='<%# Eval("BasicSalary") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level1"><ItemTemplate><asp:TextBox ID="txt_Level1" runat="server" Text='<%# Eval("Level1") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level2"><ItemTemplate><asp:TextBox ID="txt_Level2" runat="server" Text='<%# Eval("Level2") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level3"><ItemTemplate><asp:TextBox ID="txt_Level3" runat="server" Text='<%# Eval("Level3") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level4"><ItemTemplate><asp:TextBox ID="txt_Level4" runat="server" Text='<%# Eval("Level4") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level5"><ItemTemplate><asp:TextBox ID="txt_Level5" runat="server" Text='<%# Eval("Level5") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level6"><ItemTemplate><asp:TextBox ID="txt_Level6" runat="server" Text='<%# Eval("Level6") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level7"><ItemTemplate><asp:TextBox ID="txt_Level7" runat="server" Text='<%# Eval("Level7") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level8"><ItemTemplate><asp:TextBox ID="txt_Level8" runat="server" Text='<%# Eval("Level8") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level9"><ItemTemplate><asp:TextBox ID="txt_Level9" runat="server" Text='<%# Eval("Level9") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Level10"><ItemTemplate><asp:TextBox ID="txt_Level10" runat="server" Text='<%# Eval("Level10") %>' /></ItemTemplate></asp:TemplateField>
    </Columns>
    <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
  </asp:GridView>
  <asp:LinkButton ID="btn_UploadGrid" runat="server" OnClick="btn_UploadGrid_Click" />
</asp:Content>
