<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_UserProfile" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script><script type="text/javascript" src="../js/Employee.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderEmployeeprofile" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hid_Children" runat="server" />
  <asp:HiddenField ID="hid_Spouse" runat="server" />
  <p><asp:Image ID="imgUser" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:Label ID="lbldesignation" runat="server" /> <asp:FileUpload ID="fup_Photo" runat="server" /></p>
  <p><asp:Label ID="lbl_FirstName" runat="server" /> <asp:TextBox ID="txt_FirstName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_MiddleName" runat="server" /> <asp:TextBox ID="txt_MiddleName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_LastName" runat="server" /> <asp:TextBox ID="txt_LastName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_FathersName" runat="server" /> <asp:TextBox ID="txt_FatherName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_MothersName" runat="server" /> <asp:TextBox ID="txt_MotherName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lbl_BloodGroup" runat="server" /> <asp:TextBox ID="txt_BloodGroup" runat="server" MaxLength="20" /></p>
  <p><asp:Label ID="lbl_DateofBirth" runat="server" /> <asp:TextBox ID="txt_dob" runat="server" MaxLength="11" /></p>
  <p><asp:Label ID="lbl_PersonalMailID" runat="server" /> <asp:TextBox ID="txt_PersonalMailID" runat="server" MaxLength="200" /></p>
  <p><asp:Label ID="lbl_PermanentAddress" runat="server" /> <asp:TextBox ID="txt_PermanentAddress" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Label ID="lbl_MobileNumber" runat="server" /> <asp:TextBox ID="txt_MobileNo" runat="server" MaxLength="30" /></p>
  <p><asp:Label ID="lbl_Maritalstatus" runat="server" /> <asp:RadioButton ID="rbtn_Single" runat="server" GroupName="Marital" /><asp:RadioButton ID="rbtn_Married" runat="server" GroupName="Marital" /></p>
  <p><asp:Label ID="lbl_NoofSpouse" runat="server" /> <input type="text" id="txt_SpouseNo" runat="server" maxlength="2" clientidmode="Static" />
    <asp:Label ID="lbl_NoofChildren" runat="server" /> <input type="text" id="txt_ChildrenNo" runat="server" maxlength="2" clientidmode="Static" /></p>
  <div id="div_Spouse"></div><div id="div_Children"></div>
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" OnClientClick="return EmpFamilyKeep();" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
