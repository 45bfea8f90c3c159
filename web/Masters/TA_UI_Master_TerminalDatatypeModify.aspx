<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.Masters_TA_UI_Master_TerminalDatatypeModify" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/TerminalDatatype.js"></script></asp:Content>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" /> <asp:Label ID="lbl_HeaderTerminalDatatype" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /><br />
  <asp:Label ID="lblmancount" runat="server" /> <asp:Label ID="lbl_BrandType" runat="server" /> <asp:Label ID="lblBrandType" runat="server" /><br />
  <asp:Label ID="lblTerminalType" runat="server" /> <asp:RadioButton ID="rb_Yes" runat="server" GroupName="FreeScan" /> <asp:RadioButton ID="rb_No" runat="server" GroupName="FreeScan" /><br />
  <asp:Label ID="lbl_Rawformat" runat="server" /> <asp:Label ID="lblRawDataFormat" runat="server" /><br />
  <asp:Label ID="lbl_Filetype" runat="server" /> <asp:Label ID="lblFileType" runat="server" /> <asp:Label ID="lblData" runat="server" /><br />
  <div id="divDelimiter">
  <asp:Label ID="lbl_ConStr" runat="server" /><br />
  <asp:Label ID="lbl_FileSourcePath1" runat="server" /> <asp:TextBox ID="txtDelimiterSourePath" runat="server" /><br />
  <asp:Label ID="lbl_FileBackupPath1" runat="server" /> <asp:TextBox ID="txtDelimiterBackupPath" runat="server" /><br />
  <asp:Label ID="lbl_DelBackupType" runat="server" /> <asp:RadioButton ID="rbt_DelMove" runat="server" GroupName="DelBackup" /> <asp:RadioButton ID="rbt_DelRename" runat="server" GroupName="DelBackup" /><br />
  <asp:Label ID="lbl_NumberofFields" runat="server" /> <asp:TextBox ID="txtNumberOfFields" runat="server" AutoPostBack="true" OnTextChanged="txtNumberOfFields_TextChanged" /><br />
  <asp:Label ID="lbl_Delimiter" runat="server" /> <asp:TextBox ID="txtDelimiter" runat="server" /><br />
  <asp:Label ID="lbl_StringEnclosedBy" runat="server" /> <asp:TextBox ID="txtStringEnclosedBy" runat="server" /><br />
  <asp:Label ID="lbl_OurFormat1" runat="server" /> <asp:Label ID="lbl_RawFileFields1" runat="server" /><br />
  <asp:Label ID="lbl_ReaderNo1" runat="server" /> <asp:DropDownList ID="ddlReaderNo" runat="server" /> <asp:CheckBox ID="chk_EmployeeId1" runat="server" /><br />
  <asp:Label ID="lbl_CardNo1" runat="server" /> <asp:DropDownList ID="ddlCardNo" runat="server" /><br />
  <asp:Label ID="lbl_Type1" runat="server" /> <asp:DropDownList ID="ddlType" runat="server" /><br />
  <asp:Label ID="lbl_DateandTime1" runat="server" /> <asp:RadioButton ID="rbtDelDateTimeSeperate" runat="server" GroupName="DelDate" /> <asp:Label ID="lblDelimiterDateTimeSeparate" runat="server" /><br />
  <asp:Label ID="lbl_Date1" runat="server" /> <asp:DropDownList ID="ddlDate" runat="server" /> <asp:Label ID="lbl_DelDateFormat" runat="server" /> <asp:TextBox ID="txt_DelDateFormat" runat="server" /><br />
  <asp:Label ID="lbl_Time1" runat="server" /> <asp:DropDownList ID="ddlTime" runat="server" /> <asp:Label ID="lbl_DelTimeFormat" runat="server" /> <asp:TextBox ID="txt_DelTimeFormat" runat="server" /><br />
  <asp:RadioButton ID="rbtDelDateTime" runat="server" GroupName="DelDate" /> <asp:Label ID="lbl_DateandTime2" runat="server" /> <asp:Label ID="lblDelimiterDateTimeCombine" runat="server" /> <asp:DropDownList ID="ddlDateTime" runat="server" /> <asp:Label ID="lbl_DelDateTimeFormat" runat="server" /> <asp:TextBox ID="txt_DelDateTimeFormat" runat="server" /><br />
  <asp:CheckBox ID="chk_DelTransIdentifier" runat="server" /> <asp:Label ID="lbl_TransactionIdentifier1" runat="server" /> <asp:DropDownList ID="ddlTransactionIdentifier" runat="server" /> <asp:Label ID="lblDel_TIValue" runat="server" /> <asp:TextBox ID="txtDel_TIValue" runat="server" /><br />
  </div>
  <div id="divFixedLength">
  <asp:Label ID="lbl_ConStr1" runat="server" /><br />
  <asp:Label ID="lbl_FileSourcePath2" runat="server" /> <asp:TextBox ID="txtFLSourcePath" runat="server" /><br />
  <asp:Label ID="lbl_FileBackupPath2" runat="server" /> <asp:TextBox ID="txtFLBackupPath" runat="server" /><br />
  <asp:Label ID="lbl_FLBackupType" runat="server" /> <asp:RadioButton ID="rbt_FLMove" runat="server" GroupName="FLBackup" /> <asp:RadioButton ID="rbt_FLRename" runat="server" GroupName="FLBackup" /><br />
  <asp:Label ID="lbl_OurFormat2" runat="server" /> <asp:Label ID="lbl_RawFileFields2" runat="server" /><br />
  <asp:Label ID="lbl_ReaderNo2" runat="server" /> <asp:Label ID="lbl_From1" runat="server" /> <asp:TextBox ID="txtFL_ReaderNoFrom" runat="server" /> <asp:Label ID="lbl_To1" runat="server" /> <asp:TextBox ID="txtFL_ReaderNoTo" runat="server" /> <asp:CheckBox ID="chk_EmployeeId2" runat="server" /><br />
  <asp:Label ID="lbl_CardNo2" runat="server" /> <asp:Label ID="lbl_From2" runat="server" /> <asp:TextBox ID="txtFL_CardNoFrom" runat="server" /> <asp:Label ID="lbl_To2" runat="server" /> <asp:TextBox ID="txtFL_CardNoTo" runat="server" /><br />
  <asp:RadioButton ID="rbtFLDateTimeSeperate" runat="server" GroupName="FLDate" /><br />
  <asp:Label ID="lbl_Date2" runat="server" /> <asp:Label ID="lbl_From3" runat="server" /> <asp:TextBox ID="txtFL_DateFrom" runat="server" /> <asp:Label ID="lbl_To3" runat="server" /> <asp:TextBox ID="txtFL_DateTo" runat="server" /> <asp:Label ID="lbl_FLDateFormat" runat="server" /> <asp:TextBox ID="txt_FLDateFormat" runat="server" /><br />
  <asp:Label ID="lbl_Time2" runat="server" /> <asp:Label ID="lbl_From4" runat="server" /> <asp:TextBox ID="txtFL_TimeFrom" runat="server" /> <asp:Label ID="lbl_To4" runat="server" /> <asp:TextBox ID="txtFL_TimeTo" runat="server" /> <asp:Label ID="lbl_FLTimeFormat" runat="server" /> <asp:TextBox ID="txt_FLTimeFormat" runat="server" /><br />
  <asp:RadioButton ID="rbtFLDateTime" runat="server" GroupName="FLDate" /> <asp:Label ID="lbl_DateandTime3" runat="server" /> <asp:Label ID="lblFixedLengthDateTimeCombine" runat="server" /> <asp:Label ID="lbl_From5" runat="server" /> <asp:TextBox ID="txtFL_DateTimeFrom" runat="server" /> <asp:Label ID="lbl_To5" runat="server" /> <asp:TextBox ID="txtFL_DateTimeTo" runat="server" /> <asp:Label ID="lbl_FLDateTimeFormat" runat="server" /> <asp:TextBox ID="txt_FLDateTimeFormat" runat="server" /><br />
  <asp:Label ID="lbl_Type2" runat="server" /> <asp:Label ID="lbl_From6" runat="server" /> <asp:TextBox ID="txtFL_TypeFrom" runat="server" /> <asp:Label ID="lbl_To6" runat="server" /> <asp:TextBox ID="txtFL_TypeTo" runat="server" /><br />
  <asp:CheckBox ID="chk_FLTransIdentifier" runat="server" /> <asp:Label ID="lbl_From7" runat="server" /> <asp:TextBox ID="txtFL_TransIdentifierFrom" runat="server" /> <asp:Label ID="lbl_To7" runat="server" /> <asp:TextBox ID="txtFL_TransIdentifierTo" runat="server" /> <asp:Label ID="lblFL_TIValue" runat="server" /> <asp:TextBox ID="txtFL_TIValue" runat="server" /><br />
  </div>
  <div id="divDatabase">
  <asp:Label ID="lbl_ConnectionString" runat="server" /> <asp:TextBox ID="txtConnectionString" runat="server" ReadOnly="true" /><br />
  <asp:Label ID="lbl_DBServerName" runat="server" /> <asp:TextBox ID="txtServerName" runat="server" /><br />
  <asp:Label ID="lbl_DBDatabaseName" runat="server" /> <asp:TextBox ID="txtDBName" runat="server" /><br />
  <asp:Label ID="lbl_DBUserName" runat="server" /> <asp:TextBox ID="txtDBUserName" runat="server" /><br />
  <asp:Label ID="lbl_DBPassword" runat="server" /> <asp:TextBox ID="txtDBPassword" runat="server" TextMode="Password" /><br />
  <asp:Label ID="lbl_MDBDataSource" runat="server" /> <asp:TextBox ID="txtMDBDataSource" runat="server" /><br />
  <asp:Label ID="lbl_MDBUserName" runat="server" /> <asp:TextBox ID="txtMDBUserName" runat="server" /><br />
  <asp:Label ID="lbl_MDBPassword" runat="server" /> <asp:TextBox ID="txtMDBPassword" runat="server" TextMode="Password" /><br />
  <asp:Label ID="lbl_TableName" runat="server" /> <asp:TextBox ID="txtTableName" runat="server" /><br />
  <asp:Label ID="lbl_OurFormat3" runat="server" /> <asp:Label ID="lbl_RawFileFields3" runat="server" /><br />
  <asp:Label ID="lbl_ReaderNo3" runat="server" /> <asp:TextBox ID="txtRDBMSReaderNo" runat="server" /> <asp:CheckBox ID="chk_EmployeeId3" runat="server" /><br />
  <asp:Label ID="lbl_CardNo3" runat="server" /> <asp:TextBox ID="txtRDBMSCardNo" runat="server" /><br />
  <asp:Label ID="lbl_Type3" runat="server" /> <asp:TextBox ID="txtRDBMSType" runat="server" /><br />
  <asp:RadioButton ID="rbtDateTimeSeperate" runat="server" GroupName="DBDate" /> <asp:Label ID="lblDBMSDateTimeSeparate" runat="server" /><br />
  <asp:Label ID="lbl_Date3" runat="server" /> <asp:TextBox ID="txtRDBMSDate" runat="server" /> <asp:Label ID="lbl_RDBMSDateFormat" runat="server" /> <asp:TextBox ID="txt_RDBMSDateFormat" runat="server" /> <asp:CheckBox ID="chkEncrypted" runat="server" /><br />
  <asp:Label ID="lbl_Time3" runat="server" /> <asp:TextBox ID="txtRDBMSTime" runat="server" /> <asp:Label ID="lbl_RDBMSTimeFormat" runat="server" /> <asp:TextBox ID="txt_RDBMSTimeFormat" runat="server" /><br />
  <asp:RadioButton ID="rbtDateTime" runat="server" GroupName="DBDate" /> <asp:Label ID="lbl_DateandTime4" runat="server" /> <asp:Label ID="lbl_DateandTime5" runat="server" /> <asp:Label ID="lblDBMSDateTimeCombine" runat="server" /> <asp:TextBox ID="txtRDBMSDateTime" runat="server" /> <asp:Label ID="lbl_RDBMSDateTimeFormat" runat="server" /> <asp:TextBox ID="txt_RDBMSDateTimeFormat" runat="server" /><br />
  <asp:CheckBox ID="chk_TransIdentifier" runat="server" /> <asp:Label ID="lbl_TransactionIdentifier3" runat="server" /> <asp:TextBox ID="txt_RDBMSTransactionIdentifier" runat="server" /> <asp:Label ID="lbl_TIValue" runat="server" /> <asp:TextBox ID="txt_TIValue" runat="server" /><br />
  <asp:Label ID="lbl_FlagField" runat="server" /> <asp:TextBox ID="txt_FlagField" runat="server" /><br />
  </div>
  <asp:LinkButton ID="btnModify" runat="server" OnClick="btnModify_Click" OnClientClick="return TerminalDatatypeCheck()" />
  <asp:LinkButton ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</asp:Content>
